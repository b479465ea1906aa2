/*
 * A branching query on display mode. At start it asks ResolutionManager.Instance.IsFullScreen and
 * stores S0 for fullscreen or S1 for windowed. At finish it returns the stored slot, so Start must
 * run before Finish for the answer to be current.
 */
using UnityEngine;

public class GetFullscreenLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Runtime-only answer carried from Start to Finish; copies do not inherit it.
    /// </summary>
    NodeSlotsFlags _result;

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 50); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.GetFullscreenLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Get Fullscreen
General: Asks if we are in fullscreen or not.
GUI: 
LODuration: Instant
SlotsOut: S0- We are in fullscreen S1-We are NOT in fullscreen.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The mode is sampled once at start, so a change made between Start and Finish is not
        // reflected in the returned slot.
        if (ResolutionManager.Instance.IsFullScreen())
            _result = NodeSlotsFlags.S0;
        else
            _result = NodeSlotsFlags.S1;
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;

        // Both outputs are enabled, since either slot may come back.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<GetFullscreenLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Get Fullscreen";
    }
}
