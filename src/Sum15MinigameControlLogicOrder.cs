/*
 * Sends a click or a skip to a sum-items minigame whose logic is a Sum15MinigameComponentLogic.
 * OrderExecutionStart looks up the assigned component by ID through ComponentManager and checks
 * the component type and the logic type before it acts. A click carries an object ID and an
 * animation time. Each of these two values can be replaced by one stored on the node when its
 * override flag is set. Any failed lookup or cast ends the call silently; the order completes
 * immediately and reports S0.
 */
using UnityEngine;
public class Sum15MinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private SumItemsMinigameComponent _sum15MinigameComp = null;

    [SerializeField]
    private Sum15MinigameActionEnum _sum15MinigameAction;

    /// <summary>
    /// When true, a click sends OverridenTimeValue instead of the AnimationTime reported by the
    /// target logic.
    /// </summary>
    [SerializeField]
    private bool _overideTime = false;

    [SerializeField]
    private float _overridenTimeValue = 0f;

    /// <summary>
    /// When true, a click sends OverridenStoneIDValue instead of the caller's
    /// ArchitectureComponentID.
    /// </summary>
    [SerializeField]
    private bool _overideStoneID = false;

    [SerializeField]
    private string _overrideStoneIDValue = string.Empty;

    public SumItemsMinigameComponent Sum15MinigameComp
    {
        get
        {
            return _sum15MinigameComp;
        }
        set
        {
            _sum15MinigameComp = value;
        }
    }

    public Sum15MinigameActionEnum Sum15Action
    {
        get
        {
            return _sum15MinigameAction;
        }
        set
        {
            _sum15MinigameAction = value;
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
            return LogicGraphColorConstants.Sum15MinigameActionOrderColor;
        }
    }

    public float OverridenTimeValue
    {
        get
        {
            return _overridenTimeValue;
        }
        set
        {
            // Negative input is clamped to zero: assigning -2 stores 0, while 1.5 is kept as is.
            _overridenTimeValue = Mathf.Max(0, value);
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
            _overideTime = value;
        }
    }

    public string OverridenStoneIDValue
    {
        get
        {
            return _overrideStoneIDValue;
        }
        set
        {
            // A null assignment is ignored and keeps the previous value, so the stored ID stays a
            // non-null string.
            if (value == null)
                return;

            _overrideStoneIDValue = value;
        }
    }

    public bool OverideStoneID
    {
        get
        {
            return _overideStoneID;
        }
        set
        {
            _overideStoneID = value;
        }
    }

    public override string GetHelpString()
    {
        return "Sum15 Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Any failed guard returns without calling the minigame or logging anything;
        // OrderExecutionFinish still reports S0 afterwards.
        if (Sum15MinigameComp == null)
            return;

        if (logic == null)
            return;
        BaseGameComponent tempComp;
        if (!ComponentManager.RetrieveBaseGameComponent(Sum15MinigameComp.ArchitectureComponentID, out tempComp))
            return;

        SumItemsMinigameComponent targetComponent = tempComp as SumItemsMinigameComponent;
        if (targetComponent == null)
            return;
        Sum15MinigameComponentLogic targetLogic = targetComponent.ArchitectureComponentLogic as Sum15MinigameComponentLogic;
        if (targetLogic == null)
            return;


        // The two ternaries in the click branch are independent: with OverideStoneID on and
        // OverrideTime off, the stored ID is sent together with targetLogic.AnimationTime.
        switch (Sum15Action)
        {
            case Sum15MinigameActionEnum.ObjectClick:
                {
                    // similar control as with SceneObject.IterateObjectAnimation() only that the animation is triggered by a different command
                    targetLogic.ObjectClickAction(OverideStoneID ? OverridenStoneIDValue : logic.ArchitectureComponentID,
                        OverrideTime ? OverridenTimeValue : targetLogic.AnimationTime);
                }
                break;
            case Sum15MinigameActionEnum.SkipMinigame:
                {
                    // as if winner is victorious in given minigame
                    targetLogic.SkipMinigameGame();
                }
                break;


            default:
                Debug.LogError("Not all  Sum15MinigameActionEnum in " +
                    "Sum15MinigameControlLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // The single output slot is the same for a click, a skip, an unknown action or an early
        // return.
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
        // All four override settings and the two target settings are copied by hand alongside the
        // base fields. OverridenTimeValue passes through its clamp again, which leaves an already
        // non-negative value unchanged.
        Sum15MinigameControlLogicOrder copy = ScriptableObject.CreateInstance<Sum15MinigameControlLogicOrder>();

        // base class variables
        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        // derived class variables
        copy.Sum15MinigameComp = this.Sum15MinigameComp;
        copy.Sum15Action = this.Sum15Action;
        copy.OverideStoneID = this.OverideStoneID;
        copy.OverridenStoneIDValue = this.OverridenStoneIDValue;
        copy.OverridenTimeValue = this.OverridenTimeValue;
        copy.OverrideTime = this.OverrideTime;

        return copy;
    }

    public override string ToString()
    {
        return "Sum15 Minigame Action";
    }
}
