using System;
using UnityEngine;

/// <summary>
/// Logic order, which sets condition graph into init state.
/// </summary>
public class InitConditionGraphLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Selected condition graph.
    /// </summary>
    [SerializeField]
    private ConditionGraph _selectedConditionGraph;

    /// <summary>
    /// Outslot.
    /// </summary>
    private NodeSlotsFlags _result;

    /// <value>
    /// The _selected condition graph.
    /// </value>
    public ConditionGraph SelectedConditionGraph
    {
        get
        {
            return _selectedConditionGraph;
        }
        set
        {
            _selectedConditionGraph = value;
        }
    }
	
	/// <summary>
	/// Prefered gui size.
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(240, 90);
		}
	}
	
	/// <summary>
	/// Color of logic graph node.
	/// </summary>
	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.InitConditionGraphLogicOrdersColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Init Condition Graph\nGeneral: Inits selected graph.\nGUI SelectedConditionGraph - graph we want to init."
        + "\nLODuration: Immediately.\nSlotsOut: S0- Graph was init, S1-No graph selected.";
    }
	
    /// <summary>
    /// Starts the execution of the logic order.
    /// </summary>
    /// <param name="timeStart">Time of starting the logic order.</param>
    public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (SelectedConditionGraph == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }
        
        SelectedConditionGraph.SetConditionGraphToInitState();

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
        InitConditionGraphLogicOrder returnOrder = ScriptableObject.CreateInstance<InitConditionGraphLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.SelectedConditionGraph = SelectedConditionGraph;

        return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="InitConditionGraphLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="InitConditionGraphLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Init Condition Graph";
    }
}
