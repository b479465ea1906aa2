/*
 * A logic-graph node that forwards a final-fight minigame event to the logic of a final-fight game
 * component. The event is a symbol click, a conceal-object mouse enter or a conceal-object mouse
 * leave, each tagged with the calling logic's ID, or a skip. Start resolves the component by ID,
 * checks its type and its logic's type, and dispatches immediately; Finish then reports slot S0.
 * The editor-set target and action are serialized and carried over by MakeCopyOfLogicOrder.
 */
using UnityEngine;
public class FinalFightMinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private FinalFightGameComponent _finalFightMinigameComp = null;

    [SerializeField]
    private FinalFightObjectActionEnum _finalFightAction = FinalFightObjectActionEnum.SymbolClick;
    public FinalFightGameComponent FinalFightMinigameComp
    {
        get
        {
            return _finalFightMinigameComp;
        }
        set
        {
            _finalFightMinigameComp = value;
        }
    }
    public FinalFightObjectActionEnum FinalFightAction
    {
        get
        {
            return _finalFightAction;
        }
        set
        {
            _finalFightAction = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250, 90);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.FinalFightMinigameActionOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "FinalFight Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Any missing reference, failed lookup or type mismatch ends the call with no action and no
    /// log.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (FinalFightMinigameComp == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        if (!ComponentManager.RetrieveBaseGameComponent(FinalFightMinigameComp.ArchitectureComponentID, out component))
            return;
        var target = component as FinalFightGameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as FinalFightComponentLogic;
        if (targetLogic == null)
            return;
        // Three cases pass the caller's ArchitectureComponentID; for example, ConcealMouseEnter
        // from a caller with ID 9 calls ConcealObjectMouseEnter(9).
        switch (FinalFightAction)
        {
            case FinalFightObjectActionEnum.SymbolClick:
                targetLogic.SymbolClick(logic.ArchitectureComponentID);
                break;
            case FinalFightObjectActionEnum.ConcealMouseEnter:
                targetLogic.ConcealObjectMouseEnter(logic.ArchitectureComponentID);
                break;
            case FinalFightObjectActionEnum.ConcealMouseLeave:
                targetLogic.ConcealObjectMouseLeave(logic.ArchitectureComponentID);
                break;
            // Skip sends no ID.
            case FinalFightObjectActionEnum.Skip:
                targetLogic.SkipMinigameGame();
                break;
            // Unhandled enum values are logged as errors and otherwise ignored.
            default:
                Debug.LogError("Not all  FinalFightObjectActionEnum in FinalFightMinigameControlLogicOrder are implemented!");
                break;
        }
    }
    /// <summary>
    /// Returns S0 whether or not Start reached a handler.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        // A single input and output slot, S0, and zero duration make the order complete at once.
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy shares the target component reference and keeps the same LogicOrderID.
        var copy = ScriptableObject.CreateInstance<FinalFightMinigameControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.FinalFightMinigameComp = this.FinalFightMinigameComp;
        copy.FinalFightAction = this.FinalFightAction;
        return copy;
    }
    public override string ToString()
    {
        return "FinalFight Minigame Action";
    }
}
