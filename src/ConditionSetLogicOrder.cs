using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// Logic order, which sets the condition in condition graph.
/// </summary>
public class ConditionSetLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Selected condition graph.
    /// </summary>
    [SerializeField]
    private ConditionGraph _selectedConditionGraph;

    /// <summary>
    /// Condition in graph we want to set.
    /// </summary>
    [SerializeField]
    private ConditionGraphNode _conditionGraphNode;

    /// <summary>
    /// Outslot.
    /// </summary>
    private NodeSlotsFlags _result;

    /// <summary>
    /// Should condition be set to fulfilled or not fulfilled.
    /// </summary>
    [SerializeField]
    private bool _markAsFulfilled = true;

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

    /// <value>
    /// The condition graph node.
    /// </value>
    public ConditionGraphNode ConditionGraphNode
    {
        get
        {
            return _conditionGraphNode;
        }
        set
        {
            _conditionGraphNode = value;
        }
    }

    /// <value>
    /// The _mark as fulfilled.
    /// </value>
    public bool MarkAsFulfilled
    {
        get
        {
            return _markAsFulfilled;
        }
        set
        {
            _markAsFulfilled = value;
        }
    }
	
	/// <summary>
	/// Prefered gui size.
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 130);
		}
	}
	
	/// <summary>
	/// Color of logic graph node.
	/// </summary>
	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.ConditionGraphSetLogicOrdersColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Set Condition\nGeneral: Sets condition in condition graph.\nGUI: MarkAsFulfilled - how to try to mark the condition" +
			"\nLODuration: Immediately.\nSlotsOut: S0-Successfully set S1-No Graph selected/No condition selected or Not set to desired value." +
			" Note: Mark as fulfilled can be only if all preconditions are met, mark as not fulfilled can be only if all postcondition are not fulfilled.";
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

        if (ConditionGraphNode == null)
        {
            Debug.LogWarning("Condition graph node is null!  maybe you deleted node from the condition graph and forgot to update logic graph.");
            _result = NodeSlotsFlags.S1;
            return;
        }
        
        if (MarkAsFulfilled)
        {
            if (SelectedConditionGraph.SetConditonFulfilled(ConditionGraphNode.ConditionID))
            {
                _result = NodeSlotsFlags.S0;
            }
            else
            {
                _result = NodeSlotsFlags.S1;
            }
        }
        else
        {
            if (SelectedConditionGraph.SetConditionNOTfulfilled(ConditionGraphNode.ConditionID))
            {
                _result = NodeSlotsFlags.S0;
            }
            else
            {
                _result = NodeSlotsFlags.S1;
            }
        }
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
        ConditionSetLogicOrder returnOrder = ScriptableObject.CreateInstance<ConditionSetLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.SelectedConditionGraph = SelectedConditionGraph;
        returnOrder.ConditionGraphNode = ConditionGraphNode;

        returnOrder.MarkAsFulfilled = MarkAsFulfilled;

        return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ConditionSetLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ConditionSetLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Condition Set";
    }
}
