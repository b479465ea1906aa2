/*
 * Runs one action on a ring-puzzle component from a logic graph node. On execution it looks up the
 * configured AlignSymbolsOnRingsGameComponent through ComponentManager by its
 * ArchitectureComponentID. If the looked-up component's logic is an
 * AlignSymbolsOnRingsComponentLogic, it calls the rotation or skip method picked by the stored
 * action. Each rotation call gets either the override time or the logic's own RingAnimationTime.
 * The order takes no time, uses only slot S0 for input and output, and its finish step just
 * returns S0.
 */
using UnityEngine;

public class AlignSymbolsOnRingsControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private AlignSymbolsOnRingsGameComponent _centeredRingsGameComponent;
    [SerializeField]
    private AlignSymbolsOnRingsActionEnum _centeredRingAction;
    [SerializeField]
    private bool _overideTime;
    [SerializeField]
    private float _overridenTimeValue;
    public AlignSymbolsOnRingsGameComponent AlignSymbolsOnRingsComponent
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
    public AlignSymbolsOnRingsActionEnum AlignSymbolsOnRingsAction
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
    /// <summary>
    /// Negative input is stored as 0, so an override of -1 becomes an instant rotation time of 0.
    /// </summary>
    public float OverridenTimeValue
    {
        get
        {
            return _overridenTimeValue;
        }
        set
        {
            _overridenTimeValue = Mathf.Max(0f, value);
        }
    }
    public bool OverrideTime
    { 
        get
        {
            return _overideTime; 
        }
        set
        {
            _overideTime=value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250f, 90f);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.AlignSymbolsOnRingsControlOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return @"AlignSymbolsOnRings action.
General: .
GUI: .
LODuration: Immediately.
SlotsOut: S0-allways.";
    }
    /// <summary>
    /// Any failed step returns silently with no action and no log: a missing component reference, a
    /// null logic, a failed ComponentManager lookup, or a mismatched component or logic type. Only
    /// an unhandled enum value reaches the error log.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (AlignSymbolsOnRingsComponent == null)
        {
            return;
        }
        if (logic == null)
        {
            return;
        }
        // The live component is fetched by ID rather than used straight from the serialized
        // reference. The action therefore runs on whatever instance ComponentManager currently
        // holds for that ID.
        if (!ComponentManager.RetrieveBaseGameComponent(AlignSymbolsOnRingsComponent.ArchitectureComponentID, out BaseGameComponent baseGameComponent))
        {
            return;
        }
        if (baseGameComponent is AlignSymbolsOnRingsGameComponent alignSymbolsOnRingsGameComponent)
        {
            // The rotation and skip methods exist only on AlignSymbolsOnRingsComponentLogic, so
            // any other logic type attached to the component is ignored.
            if (alignSymbolsOnRingsGameComponent.ArchitectureComponentLogic is AlignSymbolsOnRingsComponentLogic alignSymbolsOnRingsComponentLogic)
            {
                switch (AlignSymbolsOnRingsAction)
                {
                    case AlignSymbolsOnRingsActionEnum.innerRingCW:
                        // Example: with OverrideTime false and RingAnimationTime 0.4, the inner
                        // ring turns over 0.4; with OverrideTime true and OverridenTimeValue 1.5,
                        // it turns over 1.5.
                        alignSymbolsOnRingsComponentLogic.InnerRing_CW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    case AlignSymbolsOnRingsActionEnum.innerRingCCW:
                        alignSymbolsOnRingsComponentLogic.InnerRing_CCW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    case AlignSymbolsOnRingsActionEnum.middleRingCW:
                        alignSymbolsOnRingsComponentLogic.MiddleRing_CW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    case AlignSymbolsOnRingsActionEnum.middleRingCCW:
                        alignSymbolsOnRingsComponentLogic.MiddleRing_CCW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    case AlignSymbolsOnRingsActionEnum.outerRingCW:
                        alignSymbolsOnRingsComponentLogic.OuterRing_CW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    case AlignSymbolsOnRingsActionEnum.outerRingCCW:
                        alignSymbolsOnRingsComponentLogic.OuterRing_CCW_Action(OverrideTime? OverridenTimeValue : alignSymbolsOnRingsComponentLogic.RingAnimationTime);
                        break;
                    // Skipping ignores the time settings entirely.
                    case AlignSymbolsOnRingsActionEnum.SkipGame:
                        alignSymbolsOnRingsComponentLogic.SkipMinigameGame();
                        break;
                    // Reached only if the enum gains a member with no case here; new actions need
                    // a matching case to do anything.
                    default:
                        Debug.LogError("Not all  AlignSymbolsOnRingsActionEnum in TripleRingsControlLogicOrder are implemented!");
                        break;
                }
            }

        }

    }

    /// <summary>
    /// Nothing runs over time, so finishing only reports S0 as the outgoing signal.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {

        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Zero OrderDuration marks the order as immediate, matching the help text.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0f;
    }

    /// <summary>
    /// The new instance shares the same component reference as the source, while the action and
    /// time settings are copied as values.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        AlignSymbolsOnRingsControlLogicOrder baseLogicOrder = CreateInstance<AlignSymbolsOnRingsControlLogicOrder>();
        baseLogicOrder.LogicOrderID = LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = OrderDuration;
        baseLogicOrder.AlignSymbolsOnRingsComponent = AlignSymbolsOnRingsComponent;
        baseLogicOrder.AlignSymbolsOnRingsAction = AlignSymbolsOnRingsAction;
        baseLogicOrder.OverrideTime = OverrideTime;
        baseLogicOrder.OverridenTimeValue = OverridenTimeValue;
        return baseLogicOrder;
    }
    public override string ToString()
    {
        return "AlignSymbolsOnRings Action";
    }
}
