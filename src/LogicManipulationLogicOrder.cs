using System;
using System.Collections.Generic;

using UnityEngine;

public class LogicManipulationLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private LogicManipulationTypeEnum _logicManipulationType;

    [SerializeField]
    private Vector2 _scrollVectorForObjectsArray;

    [SerializeField]
    private BaseArchitectureComponent[] _multipleObjectsArray;

    [SerializeField]
    private string _logicOrdersList = string.Empty;

    [SerializeField]
    private bool _sendToSelf = true;

    [SerializeField]
    private int _multipleObjectsCount = 1;

/// <summary>
/// Gets or sets a value indicating whether [send to self].
/// If [send to self] is false the LogicManipulation is sent to selected array of componets. 
/// If [send to self] is set, it removes order from its self.
/// </summary>
/// <value>
///   <c>true</c> if [send to self]; otherwise, <c>false</c>.
/// </value>		
    public bool SendToSelf
    {
        get { return _sendToSelf; }
        set
        {
            _sendToSelf = value;

            if (!value)
                MultipleObjectsCount = MultipleObjectsCount;
            else
                MultipleObjectsArray = null;
        }
    }

/// <summary>
/// Gets or sets the scroll vector for object array.
/// </summary>
/// <value>
/// The scroll vector for object array.
/// </value>
    public Vector2 ScrollVectorForObjectArray
    {
        get { return _scrollVectorForObjectsArray; }
        set
        {
            _scrollVectorForObjectsArray = value;
        }
    }
/// <summary>
/// Gets the multiple objects array.
/// </summary>
/// <value>
/// The multiple objects array.
/// </value>
    public BaseArchitectureComponent[] MultipleObjectsArray
    {
        get
        {
            if (_multipleObjectsArray == null)
                MultipleObjectsCount = 1;

            return _multipleObjectsArray;
        }
        private set
        {
            _multipleObjectsArray = value;
        }
    }

/// <summary>
/// Gets or sets the multiple objects count.
/// </summary>
/// <value>
/// The multiple objects count.
/// </value>
    public int MultipleObjectsCount
    {
        get { return _multipleObjectsCount; }
        set
        {
            int val = Mathf.Clamp(value, 1, 25);

            if (_multipleObjectsArray == null)
            {
                _multipleObjectsCount = val;
                MultipleObjectsArray = new BaseArchitectureComponent[_multipleObjectsCount];
            }
            else
            {
                if (val == _multipleObjectsCount)
                    return;

                _multipleObjectsCount = val;
                MultipleObjectsArray = new BaseArchitectureComponent[_multipleObjectsCount];
            }
        }
    }
    /// <summary>
/// Gets or sets the logic orders list.
/// </summary>
/// <value>
/// The logic orders list.
/// </value>		
    public string LogicOrdersList
    {
        get { return _logicOrdersList; }
        set
        {
            if (value == null)
                return;
            _logicOrdersList = value;
        }
    }

/// <summary>
/// Gets or sets the type of the logic manipulation.
/// </summary>
/// <value>
/// The type of the logic manipulation.
/// </value>		
    public LogicManipulationTypeEnum LogicManipulationType
    {
        get { return _logicManipulationType; }
        set { _logicManipulationType = value; }
    }

/// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(245, 210); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.LogicManipulationLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Logic Mnipulation\n" +
               "General: Can remove logic orders by specific LOID from currently executing logic orders.\n" +
               " GUI: LogicOrderList-Logic orders by LOID we want to manipulate.\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0-Always";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        string[] temp = LogicOrdersList.Split(new char[] { ' ' });
        List<int> tempList = new List<int>();
        int tempID;
        for (int i = 0; i < temp.Length; i++)
        {
            if (int.TryParse(temp[i], out tempID))
                tempList.Add(tempID);
        }
        int[] LOIDs = tempList.ToArray();

        BaseArchitectureComponent targetCommonComponent;

        switch (LogicManipulationType)
        {
            case LogicManipulationTypeEnum.RemoveLogicOrders:
                if (SendToSelf)
                {
                    logic.RemoveFromLogicOrderListByLOID(LOIDs);
                }
                else
                {                    
                    foreach (BaseArchitectureComponent comp in MultipleObjectsArray)
                    {
                        if (comp == null) continue;

                        ComponentManager.RetrieveAnyObject(
                            comp.ArchitectureComponentID, 
                            out targetCommonComponent);
                        
                        if (targetCommonComponent != null)
                        {
                            targetCommonComponent.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(LOIDs);
                        }
                    }
                }
                break;
            default:
                Debug.LogError("Not all LogicManipulation types are implemented!");
                break;
        }
    }

/// <summary>
/// Orders the execution finish.
/// </summary>
/// <returns>
/// All available flags to be fired
/// </returns>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

/// <summary>
/// Initialises the logic order.
/// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0; //immediately
    }

/// <summary>
/// Makes the copy of logic order.
/// </summary>
/// <returns>
/// Made copy of stored logic order.
/// </returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        LogicManipulationLogicOrder copy = ScriptableObject.CreateInstance<LogicManipulationLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.OrderDuration = OrderDuration;
        copy.LogicOrdersList = LogicOrdersList;
        copy.LogicManipulationType = LogicManipulationType;
        copy.SendToSelf = SendToSelf;
        if (!SendToSelf)
        {
            copy.MultipleObjectsCount = MultipleObjectsCount;
            copy.MultipleObjectsArray = (BaseArchitectureComponent[])MultipleObjectsArray.Clone();
        }

        return copy;
    }

    public override string ToString()
    {
        return "Logic Manipulation";
    }
}
