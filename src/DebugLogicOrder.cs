using System;

using UnityEngine;

public class DebugLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private DebugMessageTypeEnum _messageType;

    [SerializeField]
    private string _debugMessage = string.Empty;

/// <summary>
/// Gets or sets the type of the message.
/// </summary>
/// <value>
/// The type of the message.
/// </value>		
    public DebugMessageTypeEnum MessageType
    {
        get { return _messageType; }
        set { _messageType = value; }
    }
/// <summary>
/// Gets or sets the debug message.
/// </summary>
/// <value>
/// The debug message.
/// </value>		
    public string DebugMessage
    {
        get { return _debugMessage; }
        set
        {
            if (value == null)
                return;

            _debugMessage = value;
        }
    }

/// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 90); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.DebugLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Debug Message\n" +
               "General: Writes debug message into console.\n" +
               "GUI: DebugType-Type or the message, DebugMessage- What to show.\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0-Always.";
    }

/// <summary>
/// Starts the order execution.
/// </summary>
/// <param name="timeStart">The time start.</param>
/// <param name="signalINFlags">The signal i n flags.</param>
/// <param name="logic">The logic.</param>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        switch (MessageType)
        {
            case DebugMessageTypeEnum.Log:
                Debug.Log(DebugMessage);
                break;
            case DebugMessageTypeEnum.LogError:
                Debug.LogError(DebugMessage);
                break;
            case DebugMessageTypeEnum.LogWarning:
                Debug.LogWarning(DebugMessage);
                break;
            default:
                Debug.Log(DebugMessage);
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
        DebugLogicOrder copy = ScriptableObject.CreateInstance<DebugLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.DebugMessage = DebugMessage;
        copy.MessageType = MessageType;

        return copy;
    }

    public override string ToString()
    {
        return "Debug Message";
    }
}
