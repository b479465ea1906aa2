using System;
using UnityEngine;

/// <summary>
/// Logic order instantiate global particle.
/// </summary>
public class InstantiateGlobalParticleLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    ///  Indicates if a vector is used instead of an object.
    /// </summary>
    [SerializeField]
    private bool _useVector;
	
    /// <summary>
    /// Position of the object, which is used for the instantiation of the particle.
    /// </summary>
    [SerializeField]
    private BaseLayerComponent _positionAsComponent;

    /// <summary>
    /// Position of the object as a vector, which is used for the instantiation of the particle.
    /// </summary>
    [SerializeField]
    private Vector2 _positionAsVector;

	/// <summary>
    /// Indicating if mouse position would be a particle's position.
    /// </summary>
    [SerializeField]
    private bool _useMousePosition;
	
	/// <summary>
	/// Indicating if particle needs an ending position
	/// </summary>
	[SerializeField]
	private bool _useEndingPosition;
	
	/// <summary>
	/// Endning position if needed.
	/// </summary>
	[SerializeField]
    private Vector2 _endingPosition;
	
    /// <summary>
    /// GlobalParticle instance ID.
    /// </summary>
    [SerializeField]
    private string _globalParticleID = string.Empty;
	
    /// <value>
    /// Gets or sets a value indicating whether the vector should be used instead of the position of an object.
    /// </value>
    public bool UseVector
    {
        get
        {
            return _useVector;
        }
        set
        {
            _useVector = value;
        }
    }
	
	/// <value>
    /// Gets or sets the position as vector for the instantiation of the particle.
	/// </value>
    public Vector3 PositionAsVector
    {
        get
        {
			return _positionAsVector;
        }
        set
        {
			_positionAsVector = value;
        }
    }
	
	/// <value>
    /// Gets or sets the position as component for the instantiation of the particle.
	/// </value>
    public BaseLayerComponent PositionAsComponent
    {
        get
        {
			return _positionAsComponent;
        }
        set
        {
			_positionAsComponent = value;
        }
    }
	
	/// <value>
	/// Gets or sets the ending position of the particle.
	/// </value>
	public Vector2 EndingPosition
	{
		get
		{
			return _endingPosition;
		}
		set
		{
			_endingPosition = value;
		}
	}
	
	/// <value>
	/// Gets or sets if the particle uses an ending position.
	/// </value>
	public bool UseEndingPosition
	{
		get
		{
			return _useEndingPosition;
		}
		set
		{
			_useEndingPosition = value;
		}
	}
	
	/// <value>
    /// Gets or sets if the mouse position would be a particle's position.
    /// </value>
    public bool UseMousePosition
    {
        get
        {
            return _useMousePosition;
        }
        set
        {
			_useMousePosition = value;
        }
    }
   
    /// <value>
    /// GlobalParticle instance id.
    /// </value>
    public string GlobalParticleID
    {
        get 
        {
            return _globalParticleID;
        }
        set 
        {
            if (value == null)
                return;

            _globalParticleID = value;
        }
    }
		
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 125);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.GlobalParticleInstantiateLogicOrderColor;
		}
	}


	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Instantiate Global Particle \nGeneral: " +
			"\nGUI: " +
			"\n LODuration: Immediately.\nSlotsOut: S0 - allways";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    /// <param name="signalINFlags">Flags for incoming signal</param>
    /// <param name="logic">Logic.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (UseVector)
        {
            if (UseEndingPosition)
			{
                if (UseMousePosition) 
				{
					GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, (Vector3)GlobalParticleManager.MousePositionForGlobalParticle(), 
						(Vector3)EndingPosition);
				}
                else 
				{
					GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, PositionAsVector, (Vector3)EndingPosition);
				}
			}
			else 
			{
                if (UseMousePosition)
				{
                    GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, (Vector3)GlobalParticleManager.MousePositionForGlobalParticle());
				}
                else
				{
					GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, PositionAsVector);
				}
			}
        }
        else
        {
			if (UseEndingPosition) 
			{
				GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, 
					GeneralCommands.Get_SceneObjectTransormPosition(PositionAsComponent), (Vector3)EndingPosition);
			}
			else 
			{
				GlobalParticleManager.Instance.ShowGlobalParticle(GlobalParticleID, PositionAsComponent);
			}
        }
    }
	
	/// <summary>
	/// Finishs the execution of logic order.
	/// </summary>
	/// <returns>SLots out, result of order</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
    {
        return NodeSlotsFlags.S0;
	}

    /// <summary>
    /// Initialises the logic order.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
        this.OrderDuration = 0.0f;
    }

    /// <summary>
    /// Makes the copy of logic order.
    /// </summary>
    /// <returns>The copy of logic order</returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        InstantiateGlobalParticleLogicOrder returnOrder = ScriptableObject.CreateInstance<InstantiateGlobalParticleLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.GlobalParticleID = GlobalParticleID;
        returnOrder.PositionAsComponent = PositionAsComponent;
        returnOrder.UseVector = UseVector;
        returnOrder.UseMousePosition = UseMousePosition;

        returnOrder.PositionAsVector = PositionAsVector;
        returnOrder.UseEndingPosition = UseEndingPosition;
        returnOrder.EndingPosition = EndingPosition;
								
        return returnOrder;
    }
	

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="InstantiateGlobalParticleLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="InstantiateGlobalParticleLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Instantiate Global Particle";
    }
}
