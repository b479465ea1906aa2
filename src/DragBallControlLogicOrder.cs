/*
 * A logic-graph node that forwards a ball click, tagged with the calling logic's ID, to a
 * drag-balls game component's logic, or tells that logic to skip the minigame. The node looks the
 * target up by ID through ComponentManager when it starts, does its work immediately, and then
 * reports slot S0. Its settings are the target component and the action; both are serialized for
 * the editor and carried over by MakeCopyOfLogicOrder.
 */
using UnityEngine;
public class DragBallControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private DragBallsGameComponent _DragBallGameComponent = null;

    [SerializeField]
    private DragBallObjectActionEnum _objectAction = DragBallObjectActionEnum.BallClick;
    public DragBallsGameComponent DragBallGameComponent
    {
        get
        {
            return _DragBallGameComponent;
        }
        set
        {
            _DragBallGameComponent = value;
        }
    }
    public DragBallObjectActionEnum ObjectAction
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
            return LogicGraphColorConstants.DragBallControlOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Dragball object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Guards run in order: target set, caller logic present, component found by ID, then component
    /// and logic types. Failing any one of them returns without effect.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (DragBallGameComponent == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        if (!ComponentManager.RetrieveBaseGameComponent(DragBallGameComponent.ArchitectureComponentID, out component))
            return;
        var target = component as DragBallsGameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as DragBallsComponentLogic;
        if (targetLogic == null)
            return;
        switch (ObjectAction)
        {
            case DragBallObjectActionEnum.BallClick:
                // The caller's ID identifies the clicked object to the drag-balls logic; for
                // example, a logic with ID 12 leads to BallObjectClick(12).
                targetLogic.BallObjectClick(logic.ArchitectureComponentID);
                break;
            case DragBallObjectActionEnum.Skip:
                targetLogic.SkipMinigameGame();
                break;
            default:
                Debug.LogError("Not all  DragBallObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
        }
    }
    /// <summary>
    /// Reports S0 unconditionally, so the graph continues even when the start step did nothing.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        // A single input and a single output slot, both S0, with zero duration so the order
        // completes immediately.
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = ScriptableObject.CreateInstance<DragBallControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.DragBallGameComponent = this.DragBallGameComponent;
        copy.ObjectAction = this.ObjectAction;
        return copy;
    }
    public override string ToString()
    {
        return "Drag Ball Object Action";
    }
}
