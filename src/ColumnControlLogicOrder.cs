/*
 * A logic-graph node that forwards a column-minigame event to a column game component's logic.
 * When executed, it resolves the assigned component by ID and checks the type of the component and
 * of its logic. It then calls the click, mouse-enter or mouse-leave handler with the ID of the
 * calling logic, or skips the minigame. It finishes at once on slot S0, and the copy method
 * duplicates its base fields plus the target and the action.
 */
using UnityEngine;
public class ColumnControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private ColumnGameComponent _ColumnGameComponent = null;

    [SerializeField]
    private ColumnObjectActionEnum _objectAction = ColumnObjectActionEnum.ColumnPartClick;
    public ColumnGameComponent ColumnGComponent
    {
        get
        {
            return _ColumnGameComponent;
        }
        set
        {
            _ColumnGameComponent = value;
        }
    }
    public ColumnObjectActionEnum ObjectAction
    {
        get
        {
            return _objectAction;
        }
        set
        {
            _objectAction = value;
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
            return LogicGraphColorConstants.ColumnControlOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Column object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// The caller's logic is required because three of the actions pass its ArchitectureComponentID
    /// on; for example, a ColumnPartClick run from a logic with ID 7 ends in ColumnPartClick(7).
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (ColumnGComponent == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        // Any failed lookup or type check returns without calling anything or logging.
        if (!ComponentManager.RetrieveBaseGameComponent(ColumnGComponent.ArchitectureComponentID, out component))
            return;
        var target = component as ColumnGameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as ColumnComponentLogic;
        if (targetLogic == null)
            return;
        switch (ObjectAction)
        {
            case ColumnObjectActionEnum.ColumnPartClick:
                targetLogic.ColumnPartClick(logic.ArchitectureComponentID);
                break;
            case ColumnObjectActionEnum.ColumnPartMouseEnter:
                targetLogic.ColumnPartMouseEnter(logic.ArchitectureComponentID);
                break;
            case ColumnObjectActionEnum.ColumnPartMouseLeave:
                targetLogic.ColumnPartMouseLeave(logic.ArchitectureComponentID);
                break;
            // Skip ignores the caller's ID.
            case ColumnObjectActionEnum.Skip:
                targetLogic.SkipMinigameGame();
                break;
            default:
                Debug.LogError("Not all  ColumnObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
        }
    }
    /// <summary>
    /// Returns S0 regardless of whether OrderExecutionStart acted, matching the single output slot
    /// set in InitialiseLogicOrder.
    /// </summary>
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
        // Only the base IDs, signal masks and duration plus the two settings are carried over; the
        // component reference is shared with the original.
        var copy = ScriptableObject.CreateInstance<ColumnControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.ColumnGComponent = this.ColumnGComponent;
        copy.ObjectAction = this.ObjectAction;
        return copy;
    }
    public override string ToString()
    {
        return "Column Object Action";
    }
}
