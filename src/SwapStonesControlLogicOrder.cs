/*
 * Sends a stone action to a swap-sequence minigame each time its node runs, with no choice of
 * action. The target is resolved by ID through ComponentManager and cast to
 * SwapSequenceMinigameComponent and then to SwapSequenceMinigameComponentLogic. Action then
 * receives an ID and a duration, each taken from the node when its override flag is set and
 * otherwise from the caller or the target logic. The order completes immediately and reports S0.
 */
using UnityEngine;
public class SwapStonesControlLogicOrder : BaseGUILogicOrder
{

    /// <summary>
    /// Serialized target; only its ArchitectureComponentID is used, to fetch the registered
    /// component.
    /// </summary>
    [SerializeField]
    private SwapSequenceMinigameComponent _swapStonesGameComponent = null;

    /// <summary>
    /// When true, Action receives OverridenTimeValue instead of the target logic's
    /// StoneAnimationTime.
    /// </summary>
    [SerializeField]
    private bool _overideTime = false;

    [SerializeField]
    private float _overridenTimeValue = 0f;

    /// <summary>
    /// When true, Action receives OverridenStoneIDValue instead of the running logic's
    /// ArchitectureComponentID.
    /// </summary>
    [SerializeField]
    private bool _overideStoneID = false;

    [SerializeField]
    private string _overrideStoneIDValue = string.Empty;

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
            return LogicGraphColorConstants.SwapStonesControlOrderColor;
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
            // Negative values are stored as zero.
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
            // Null is ignored, so the ID keeps its previous value.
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
        return "SwapStones control.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Any missing reference or type mismatch stops the call without calling the minigame or
        // logging anything.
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

        // Every run that passes the guards sends this action; for example, with only OverrideTime
        // on and OverridenTimeValue 0.5, the caller's ID is sent with 0.5.
        targetLogic.Action(OverideStoneID ? OverridenStoneIDValue : logic.ArchitectureComponentID,
            OverrideTime ? OverridenTimeValue : targetLogic.StoneAnimationTime);
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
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
        // The copy carries the target reference and both override pairs alongside the base fields;
        // the reference is shared, not cloned.
        SwapStonesControlLogicOrder copy = ScriptableObject.CreateInstance<SwapStonesControlLogicOrder>();

        // base class variables
        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        // derived class variables
        copy.SwapStonesComponent = this.SwapStonesComponent;
        copy.OverrideTime = this.OverrideTime;
        copy.OverridenTimeValue = this.OverridenTimeValue;
        copy.OverideStoneID = this.OverideStoneID;
        copy.OverridenStoneIDValue = this.OverridenStoneIDValue;

        return copy;
    }

    public override string ToString()
    {
        return "Swap Stones Object control";
    }
}
