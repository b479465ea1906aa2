using System;
using UnityEngine;
using System.Linq;
public class ConditionQueryLogicOrder : BaseGUILogicOrder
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
    /// The condition query option.
    /// </summary>
    [SerializeField]
    private ConditionQueryEnum _contitionQueryOption = ConditionQueryEnum.IsConditionFulfilled;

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
    /// The condition query option.
    /// </value>
    public ConditionQueryEnum ConditionQueryOption
    {
        get
        {
            return _contitionQueryOption;
        }
        set
        {
            _contitionQueryOption = value;
        }
    }
	
	/// <summary>
	/// Prefered gui size.
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get
		{
			return new Vector2(250, 125);
		}
	}
	
	/// <summary>
	/// Color of logic graph node.
	/// </summary>
	public override Color NodeColor
	{
		get
		{
			return LogicGraphColorConstants.ConditionGraphQueryLogicOrdersColor;
		}
	}

	/// <summary>
	/// Gets the help string.
	/// </summary>
	/// <returns>Helpt string</returns>
	public override string GetHelpString()
    {
        return "Condition Graph Query\nGeneral: Query condition graph.\nGUI: Query: What question to query." +
        	"\nLODuration: Immediately.\nSlotsOut: S0-If answer to query is Yes, S1-No Graph selected/No condition selected or If answer to query is No.";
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

        switch (ConditionQueryOption)
        {
            case ConditionQueryEnum.AllPreconditionsFulfilled:

                if (SelectedConditionGraph.AllPreconditionsFulfilled(ConditionGraphNode.ConditionID))
                {
                    _result = NodeSlotsFlags.S0;
                }
                else
                {
                    _result = NodeSlotsFlags.S1;
                }

                break;

            case ConditionQueryEnum.AllPreconditionsNotFulfilled:

                if (SelectedConditionGraph.AllPreconditionsNOTFulfilled(ConditionGraphNode.ConditionID))
                {
                    _result = NodeSlotsFlags.S0;
                }
                else
                {
                    _result = NodeSlotsFlags.S1;
                }

                break;

            case ConditionQueryEnum.AllPostconditionsFulfilled:

                if (SelectedConditionGraph.AllPostconditionsFulfilled(ConditionGraphNode.ConditionID))
                {
                    _result = NodeSlotsFlags.S0;
                }
                else
                {
                    _result = NodeSlotsFlags.S1;
                }

                break;

            case ConditionQueryEnum.AllPostconditionsNotFulfilled:

                if (SelectedConditionGraph.AllPostconditionsNOTFulfilled(ConditionGraphNode.ConditionID))
                {
                    _result = NodeSlotsFlags.S0;
                }
                else
                {
                    _result = NodeSlotsFlags.S1;
                }

                break;

            case ConditionQueryEnum.IsConditionFulfilled:

                if (ConditionGraphNode.ConditionFulfilled)
                {
                    _result = NodeSlotsFlags.S0;
                }
                else
                {
                    _result = NodeSlotsFlags.S1;
                }

                break;

            default:
                Debug.LogError("Not all Condition query options are implemented!");
                break;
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
        ConditionQueryLogicOrder returnOrder = ScriptableObject.CreateInstance<ConditionQueryLogicOrder>();

		returnOrder.LogicOrderID = LogicOrderID;
		returnOrder.AvailableSignalsIN = AvailableSignalsIN;
		returnOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        returnOrder.OrderDuration = OrderDuration;

        returnOrder.SelectedConditionGraph = SelectedConditionGraph;
        returnOrder.ConditionGraphNode = ConditionGraphNode;

        returnOrder.ConditionQueryOption = ConditionQueryOption;

        return returnOrder;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ConditionQueryLogicOrder"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ConditionQueryLogicOrder"/>.</returns>
    public override string ToString()
    {
        return "Condition Query";
    }
}
