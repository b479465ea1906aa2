/*
 * Switches the display mode through ResolutionManager as soon as the order starts. When
 * EnableFullscreen is true it calls SetToFullscreen; when false it calls SetToWindowed. Finishing
 * always yields S0, with no waiting.
 */
using UnityEngine;

public class FullscreenLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    bool _enableFullscreen;

    public bool EnableFullscreen
    {
        get { return _enableFullscreen; }
        set { _enableFullscreen = value; }
    }

    #region implemeted abstract members of BaseLogicOrder

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 80); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.FullscreenLogicOrderColor; }
    }

    public override string GetHelpString()
    {
        return
@"Fullscreen
General: Sets if we wanto be in fullscreen or not.
GUI: 
LODuration: Instant
SlotsOut: S0-Always returned.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if(EnableFullscreen)
            ResolutionManager.Instance.SetToFullscreen();
        else
            ResolutionManager.Instance.SetToWindowed();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        // Base initialisation runs first, so the signal masks assigned after it win over anything
        // the base sets.
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;

        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = CreateInstance<FullscreenLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        // Only the flag and the shared base fields are carried over; there is no runtime state to
        // copy.
        copy.EnableFullscreen = EnableFullscreen;

        return copy;
    }
    #endregion

    public override string ToString()
    {
        return "Fullscreen";
    }
}
