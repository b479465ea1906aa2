using System;
using UnityEngine;

/// <summary>
/// Instance manipulation logic order. Manipulations (instantiate,destroy) layer component object at given MainLayerComponent.
/// </summary>
public class InstanceManipulationLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// The main LayerComponent.
    /// </summary>
    [SerializeField]
    private BaseLayerComponent _mainComponent;

    /// <summary>
    /// The LayerComponent, which wil be instantiated.
    /// </summary>
    [SerializeField]
    private BaseLayerComponent _internalComponent;

    /// <summary>
    /// The manipulation type.
    /// </summary>
    [SerializeField]
    private InstanceManipulationTypeEnum _manipulationType;

    /// <summary>
    /// Indicating if logic order should check for instances with the same name instance sign.
    /// </summary>
    [SerializeField]
    private bool checkExistence = true;

    /// <summary>
    /// If existing sending output S0, else S1..
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    /// <summary>
    /// The instance sign.
    /// </summary>
    [SerializeField]
    private string _instanceSign = string.Empty;

    /// <value>
    /// The _internal component.
    /// </value>
    public BaseLayerComponent InternalComponent
    {
        get
        {
            return _internalComponent;
        }
        set
        {
            _internalComponent = value;
        } 
    }

    /// <value>
    /// The _main component.
    /// </value>
    public BaseLayerComponent MainComponent
    {
        get
        {
            return _mainComponent;
        }
        set
        {
            _mainComponent = value;
        }
    }

    /// <value>
    /// _manipulation type.
    /// </value>
    public InstanceManipulationTypeEnum ManipulationType
    {
        get
        {
            return _manipulationType;
        }
        set
        {
            _manipulationType = value;
        }
    }

    /// <value>
    /// If set, logic order will check existance of instances with the same instance sign.
    /// </value>
    public bool CheckExistence
    {
        get
        {
            return checkExistence;
        }
        set
        {
            checkExistence = value;
        } 
    }

    /// <value>
    /// Instance sign.
    /// </value>
    public string InstanceSign
    {
        get
        {
            return _instanceSign;
        }
        set
        {
            if (value == null)
                return;

            _instanceSign = value;
        }
    }
		
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 160);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.ComponentsOrdersColor;
		}
	}
	
	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Instance Manipulation\nGeneral: Instantiates or Destroys layer component defined by InternalComponentID." +
			" When Instancing/destroying this component must be in availiable components / scene children in MainComponent.\n" +
			"GUI: MainComponent - parent of the InternalComponent, Manipulation - performed action on InternalComponent, " +
			"CheckExistence - Do not instantiate if already exists or Do not destroy if doesnt exist.\n" +
			" LODuration: Immediately.\nSlotsOut: S1-MainComponent not found, Existence condition did not hold. S0-Successfully destroyed or instantiated.";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    /// <param name="signalINFlags">Flags for incoming signal</param>
    /// <param name="logic">Logic.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (MainComponent == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        if (InternalComponent == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        BaseLayerComponent mainLayerComponent;

        if (!ComponentManager.RetrieveLayerObject(MainComponent.ArchitectureComponentID, out mainLayerComponent))
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        switch (ManipulationType)
        {
            case InstanceManipulationTypeEnum.Instantiate:
                if (CheckExistence && mainLayerComponent.LayerSystemCache.ExistsInSceneComponents(InternalComponent.ArchitectureComponentID, _instanceSign))
                {
                    _result = NodeSlotsFlags.S1;
                    return;
                }
                
                if (mainLayerComponent.LayerSystemCache.VisualiseLayerComponentFromAvailableComponents(InternalComponent.ArchitectureComponentID, _instanceSign) == null)
                {
                    _result = NodeSlotsFlags.S1;
                    return;
                }
                
                break;

            case InstanceManipulationTypeEnum.Destroy:
                if (CheckExistence && !mainLayerComponent.LayerSystemCache.ExistsInSceneComponents(InternalComponent.ArchitectureComponentID, _instanceSign))
                {
                    _result = NodeSlotsFlags.S1;
                    return;
                }
                
                if (!mainLayerComponent.LayerSystemCache.DestroyLayerComponentFromSceneChildren(InternalComponent.ArchitectureComponentID, _instanceSign))
                {
                    _result = NodeSlotsFlags.S1;
                    return;
                }
                
                break;

            default:
                Debug.LogError("Not all Instance Manipulations inplemented in InstanceManipulation Logic Order!");
                break;
        }

        _result = NodeSlotsFlags.S0;

        return;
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
        InstanceManipulationLogicOrder returnOrder = ScriptableObject.CreateInstance<InstanceManipulationLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.MainComponent = MainComponent;
        returnOrder.InternalComponent = InternalComponent;
        returnOrder.ManipulationType = ManipulationType;
        returnOrder.CheckExistence = CheckExistence;
        returnOrder.InstanceSign = InstanceSign;

        return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="InstanceManipulationLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="InstanceManipulationLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Instance Manipulation";
    }
}
