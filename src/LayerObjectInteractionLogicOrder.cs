using System;
using UnityEngine;

public class LayerObjectInteractionLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Switch for visible layer object.
    /// </summary>
    [SerializeField]
    private bool _layerVisible;

    /// <summary>
    /// Switch for enabled layer object.
    /// </summary>
    [SerializeField]
    private bool _layerEnabled = true;

    /// <summary>
    /// The layer object on which interaction will be implemented.
    /// </summary>
    [SerializeField]
    private BaseLayerComponent _layerObject;

    /// <summary>
    ///  Indicates if layer object is found and interaction is successfull
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    /// <value>
    /// Layer object.
    /// </value>
    public BaseLayerComponent LayerObject
    {
        get
        {
            return _layerObject;
        }
        set
        {
            _layerObject = value;
        }
    }

    /// <value>
    /// Layer object enabled.
    /// </value>
    public bool LayerEnabled
	{
		get
		{
			return _layerEnabled;
		}
		set
		{
			_layerEnabled = value;
		}
	}
		
	/// <value>
    /// Layer object visible.
    /// </value>
    public bool LayerVisible
    {
        get
		{
			return _layerVisible;
		}
		set
		{
			_layerVisible = value;
		}
    }
		
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(230, 110);
		}
	}

	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.LayerObjectInteractionLogicOrderColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Layer Object Intercation\nGeneral: Sets parameters enabled and hidden on LayerObject !!! this will affect children too!!!  .\n" +
			"GUI: PlaneObjectID - ID of planeObject of interesst, ObjectHidden,ObjectEnabled - properties we want to set.\nLODuration: Immediately.\n" +
			"SlotsSout: S0-PlaneObject found and set, S1-PlaneObject not found.";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (LayerObject == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        BaseLayerComponent baseLayerObject; 
        
        if (!ComponentManager.RetrieveLayerObject(LayerObject.ArchitectureComponentID, out baseLayerObject)) // didnt find layer object
        {
            _result = NodeSlotsFlags.S1;
            return;
        }
        
        baseLayerObject.LayerVisible = LayerVisible;
        baseLayerObject.LayerEnabled = LayerEnabled;
		
		_result = NodeSlotsFlags.S0;
	}
	
	/// <summary>
	/// Finishs the execution of logic order.
	/// </summary>
	/// <returns>S0 - order excecuted, S1 - order didnt execute</returns>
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
        LayerObjectInteractionLogicOrder returnOrder = ScriptableObject.CreateInstance<LayerObjectInteractionLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.LayerObject = LayerObject;
        returnOrder.LayerVisible = LayerVisible;
        returnOrder.LayerEnabled = LayerEnabled;
        
		return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="LayerObjectInteractionLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="LayerObjectInteractionLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Layer Object Interaction";
    }
}
