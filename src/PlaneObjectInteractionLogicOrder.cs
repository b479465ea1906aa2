using System;
using UnityEngine;
public class PlaneObjectInteractionLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Switch for hidden planeObject.
    /// </summary>
    [SerializeField]
    private bool _objectHidden;

    /// <summary>
    /// Indicates if alpha should be changed.
    /// </summary>
    [SerializeField]
    private bool _alphaChange;

    /// <summary>
    /// Switch for enabled planeObject.
    /// </summary>
    [SerializeField]
    private bool _objectEnabled = true;

    /// <summary>
    /// Plane object alpha.
    /// </summary>
    [SerializeField]
    private float _newAlpha = 0.5f;

    /// <summary>
    /// The plane object on which interaction will be implemented.
    /// </summary>
    [SerializeField]
    private PlaneObject _planeObject;

    /// <summary>
    ///  Indicates if plane object is found and interaction is successfull
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    /// <value>
    /// Plane object.
    /// </value>
    public PlaneObject PlaneObject
    {
        get
        {
            return _planeObject;
        }
        set
        {
            _planeObject = value;
        }
    }

    /// <value>
    /// PlaneObject enabled.
    /// </value>
    public bool ObjectEnabled
	{
		get
		{
			return _objectEnabled;
		}
		set
		{
			_objectEnabled = value;
		}
	}
		
	/// <value>
    /// PlaneObject alpha.
    /// </value>
    public float NewAlpha
    {
        get
        {
			return _newAlpha;
		}
		set
		{
			_newAlpha = Mathf.Clamp01(value);
		}
    }

    /// <value>
    /// Indicates if alpha should be changed.
    /// </value>
    public bool AlphaChange
    {
        get
        {
            return _alphaChange;
        }
        set
        {
            _alphaChange = value;
        }
    }

    /// <value>
    /// PlaneObject hidden.
    /// </value>
    public bool ObjectHidden
	{
		get
		{
			return _objectHidden;
		}
		set
		{
			_objectHidden = value;
		}
	}
		
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(230, 150);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.PlaneObjectInteractionLogicOrderColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Plane Object Intercation\nGeneral: Sets parameters enabled and hidden on PlaneObject.\nGUI: PlaneObjectID - ID of planeObject of interesst, ObjectHidden,ObjectEnabled - properties we want to set.\nLODuration: Immediately.\nSlotsSout: S0-PlaneObject found and set, S1-PlaneObject not found.";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (this.PlaneObject == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        PlaneObject planeObject; 
        
        if (!ComponentManager.RetrievePlaneObject(this.PlaneObject.ArchitectureComponentID, out planeObject)) // didnt found PlaneObject
        {
            _result = NodeSlotsFlags.S1;
            return;
        }
        
        planeObject.PlaneObjectHidden = ObjectHidden;
        planeObject.PlaneObjectEnabled = ObjectEnabled;

        if (AlphaChange)
        {
            PlaneObjectVisual planeObjectVisual = planeObject as PlaneObjectVisual;

            if (planeObjectVisual != null)
            {
                planeObjectVisual.PlaneObjectAlpha = NewAlpha;
            }
        }

        _result = NodeSlotsFlags.S0;
    }
	
	/// <summary>
	/// Finishs the execution of logic order.
	/// </summary>
	/// <returns>SLots out, result of order</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
    {
        return _result;
	}

    /// <summary>
    /// Initialises the logic order.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        this.OrderDuration = 0.0f;
    }

    /// <summary>
    /// Makes the copy of logic order.
    /// </summary>
    /// <returns>The copy of logic order</returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        PlaneObjectInteractionLogicOrder returnOrder = ScriptableObject.CreateInstance<PlaneObjectInteractionLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.PlaneObject = this.PlaneObject;
        returnOrder.ObjectHidden = ObjectHidden;
        returnOrder.ObjectEnabled = ObjectEnabled;
        returnOrder.AlphaChange = AlphaChange;
        returnOrder.NewAlpha = NewAlpha;
        
		return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="PlaneObjectInteractionLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="PlaneObjectInteractionLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Plane Object Interaction";
    }
}
