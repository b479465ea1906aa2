/*
 * A logic-graph node that, when run, finds a centered-rings game component by its ID and tells
 * that component's logic to play one ring action or to skip the minigame. The editor sets the
 * target component, the action and an optional time override through the serialized fields and
 * their properties. OrderExecutionStart does the work at once, and OrderExecutionFinish then
 * reports slot S0. InitialiseLogicOrder sets both slot masks to S0 with zero duration, and
 * MakeCopyOfLogicOrder builds a new instance carrying the same settings.
 */
using UnityEngine;
public class CenteredRingsControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private CenteredRingsGameComponent _centeredRingsGameComponent = null;

    [SerializeField]
    private CenteredRingsActionEnum _centeredRingAction = CenteredRingsActionEnum.Ring1Action;

    /// <summary>
    /// When true, ring actions use _overridenTimeValue instead of the target logic's
    /// RingAnimationTime.
    /// </summary>
    [SerializeField]
    private bool _overideTime = false;
    [SerializeField]
    private float _overridenTimeValue;
    public CenteredRingsGameComponent CenteredRingsGameComponent
    {
        get
        {
            return _centeredRingsGameComponent;
        }
        set
        {
            _centeredRingsGameComponent = value;
        }
    }
    public CenteredRingsActionEnum CenteredRingAction
    {
        get
        {
            return _centeredRingAction;
        }
        set
        {
            _centeredRingAction = value;
        }
    }
    public float OverridenTimeValue
    {
        get { return _overridenTimeValue; }
        // Negative input is clamped to zero, so setting -2 stores 0 while 1.5 stays 1.5.
        set { _overridenTimeValue = Mathf.Max(0,value); }
    }
    public bool OverrideTime
    {
        get { return _overideTime; }
        set { _overideTime = value; }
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
            return LogicGraphColorConstants.CenteredRingsActionOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Centered rings action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Each guard returns silently, so a missing reference, a failed lookup, or a wrong component
    /// or logic type means no action and no error.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (CenteredRingsGameComponent == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        // The target is looked up again by the ID of the assigned component, so the action goes to
        // whatever the manager holds under that ID.
        if (!ComponentManager.RetrieveBaseGameComponent(CenteredRingsGameComponent.ArchitectureComponentID, out component))
            return;
        var target = component as CenteredRingsGameComponent;
        if (target == null)
            return;
        var targetLogic = target.ArchitectureComponentLogic as CenteredRingsComponentLogic;
        if (targetLogic == null)
            return;
        // For the four ring cases the duration is OverridenTimeValue when OverrideTime is set,
        // otherwise the target's RingAnimationTime; SkipGame takes no duration.
        switch (CenteredRingAction)
        {
            case CenteredRingsActionEnum.Ring1Action:
                targetLogic.Ring1Action(OverrideTime ? OverridenTimeValue : targetLogic.RingAnimationTime);
                break;
            case CenteredRingsActionEnum.Ring2Action:
                targetLogic.Ring2Action(OverrideTime ? OverridenTimeValue : targetLogic.RingAnimationTime);
                break;
            case CenteredRingsActionEnum.Ring3Action:
                targetLogic.Ring3Action(OverrideTime ? OverridenTimeValue : targetLogic.RingAnimationTime);
                break;
            case CenteredRingsActionEnum.Ring4Action:
                targetLogic.Ring4Action(OverrideTime ? OverridenTimeValue : targetLogic.RingAnimationTime);
                break;
            case CenteredRingsActionEnum.SkipGame:
                targetLogic.SkipMinigameGame();
                break;
            default:
                Debug.LogError("Not all  TripleRingActions in TripleRingsControlLogicOrder are implemented!");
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

        // Zero duration matches the help text's immediate completion.
        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Component references are copied as references, so the copy drives the same target, and
        // the override value passes through the clamping setter.
        var copy = ScriptableObject.CreateInstance<CenteredRingsControlLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.CenteredRingsGameComponent = this.CenteredRingsGameComponent;
        copy.CenteredRingAction = this.CenteredRingAction;
        copy.OverrideTime = this.OverrideTime;
        copy.OverridenTimeValue = this.OverridenTimeValue;
        return copy;
    }
    public override string ToString()
    {
        return "Centered rings Action";
    }
}
