using UnityEngine;

public class LoadFromFileAllVisibleLogicOrder : BaseGUILogicOrder
{
    /// <summary>
/// Gets the preffered GUI SIze.
/// </summary>
/// <value>
/// The preffered GUI SIze.
/// </value>		
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 70); }
    }

/// <summary>
/// Gets the color of the node.
/// </summary>
/// <value>
/// The color of the node.
/// </value>		
    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.LoadFromFileAllvisibleLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Load to file\n" +
               "General: .\n" +
               "GUI.\n" +
               "LODuration: immediate.\n" +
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
        MonoSingleton<GameVisualisationManager>.Instance.LoadFromFileAllVisible();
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
    }

/// <summary>
/// Makes the copy of logic order.
/// </summary>
/// <returns>
/// Made copy of stored logic order.
/// </returns>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        LoadFromFileAllVisibleLogicOrder copy = ScriptableObject.CreateInstance<LoadFromFileAllVisibleLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;

        copy.OrderDuration = OrderDuration;

        return copy;
    }

    public override string ToString()
    {
        return "Load from file all visible";
    }
}
