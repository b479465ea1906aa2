/*
 * A logic-graph node that sends an action to a doll-minigame component: either starting a part's
 * movement, identified by the calling logic's ID, or skipping the minigame. Execution resolves the
 * assigned component through ComponentManager by its ID, verifies the component and logic types,
 * and acts at once; the node then finishes on slot S0. InitialiseLogicOrder fixes one input slot,
 * one output slot and zero duration. MakeCopyOfLogicOrder clones those values along with the
 * target and the action.
 */
using UnityEngine;
public class DollMinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private DollMinigameComponent _dollMinigameComp = null;

    [SerializeField]
    private DollMinigameActionEnum _dollMinigameAction = DollMinigameActionEnum.StartMovingPart;
    public DollMinigameComponent DollMinigameComp
    {
        get
        {
            return _dollMinigameComp;
        }
        set
        {
            _dollMinigameComp = value;
        }
    }
    public DollMinigameActionEnum DollAction
    {
        get
        {
            return _dollMinigameAction;
        }
        set
        {
            _dollMinigameAction = value;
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
            return LogicGraphColorConstants.DollMinigameActionOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Doll Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Returns silently on a null target or caller logic, a failed lookup, or a mismatched
    /// component or logic type.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (DollMinigameComp == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        if (!ComponentManager.RetrieveBaseGameComponent(DollMinigameComp.ArchitectureComponentID, out component))
            return;
        var target = component as DollMinigameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as DollMinigameComponentLogic;
        if (targetLogic == null)
            return;
        switch (DollAction)
        {
            // StartMovingPart passes the caller's ArchitectureComponentID, identifying the part by
            // the logic that ran this order.
            case DollMinigameActionEnum.StartMovingPart:
                targetLogic.ActivateDollPartAction(logic.ArchitectureComponentID);
                break;
            case DollMinigameActionEnum.SkipGame:
                targetLogic.SkipMinigameGame();
                break;
            // Reached only for enum values not handled above; it logs and does nothing else.
            default:
                Debug.LogError("Not all  DollMinigameActions in DollMinigameControlLogicOrder are implemented!");
                break;
        }
    }
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // CreateInstance is needed because the order type derives from ScriptableObject; the
        // component reference is shared, not cloned.
        var copy = ScriptableObject.CreateInstance<DollMinigameControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.DollMinigameComp = this.DollMinigameComp;
        copy.DollAction = this.DollAction;
        return copy;
    }
    public override string ToString()
    {
        return "Doll Minigame Action";
    }
}
