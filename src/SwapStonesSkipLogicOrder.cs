/*
 * Skips a swap-sequence minigame when its node runs. The target component is fetched by ID through
 * ComponentManager and cast to the swap-sequence component and logic types. If every check passes,
 * SkipMinigameGame is called; otherwise nothing happens. The order takes no time and reports S0.
 */
using UnityEngine;
public class SwapStonesSkipLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// The only setting of this node; its ArchitectureComponentID selects the minigame to skip.
    /// </summary>
    [SerializeField]
    private SwapSequenceMinigameComponent _swapStonesGameComponent = null;

    public SwapSequenceMinigameComponent SwapStonesComponent
    {
        get
        {
            return _swapStonesGameComponent;
        }
        set
        {
            _swapStonesGameComponent = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250, 150);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SwapStonesSkipOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "SwapStones skip.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each guard returns without skipping and without logging when a reference is missing or a
        // lookup or cast fails.
        if (SwapStonesComponent == null)
            return;

        if (logic == null)
            return;
        BaseGameComponent tempComp;
        if (!ComponentManager.RetrieveBaseGameComponent(SwapStonesComponent.ArchitectureComponentID, out tempComp))
            return;

        SwapSequenceMinigameComponent targetComponent = tempComp as SwapSequenceMinigameComponent;
        if (targetComponent == null)
            return;
        SwapSequenceMinigameComponentLogic targetLogic = targetComponent.ArchitectureComponentLogic as SwapSequenceMinigameComponentLogic;
        if (targetLogic == null)
            return;

        // No action choice and no click path: any run that passes the guards ends the minigame
        // through the skip call.
        targetLogic.SkipMinigameGame();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // S0 is returned whether or not the skip took place.
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        // this logic order is not a derivation of TimedLogicOrder, so reset values that don't apply it:
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0.0f;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Beyond the base fields, only the component reference is copied, since it is the class's
        // only own setting.
        SwapStonesSkipLogicOrder copy = ScriptableObject.CreateInstance<SwapStonesSkipLogicOrder>();

        // base class variables
        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        // derived class variables
        copy.SwapStonesComponent = this.SwapStonesComponent;

        return copy;
    }

    public override string ToString()
    {
        return "Swap Stones Skip";
    }
}
