/*
 * Controls a tokens minigame from the logic graph by reporting an object click or skipping the
 * game. OrderExecutionStart fetches the assigned component through ComponentManager by ID and
 * requires a TokkensMinigameComponent whose logic is a TokkensMinigameComponentLogic. A click
 * passes an ID and an animation time, each taken from the node's stored override when its flag is
 * set and otherwise from the caller or from the logic's AnimationTime. Failed checks end the call
 * silently; the node finishes immediately and reports S0.
 */
using UnityEngine;
public class TokkensMinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private TokkensMinigameComponent _tokkensMinigameComp = null;

    /// <summary>
    /// Chooses between the click and skip branches; any other value reaches the default branch and
    /// only logs an error.
    /// </summary>
    [SerializeField]
    private TokkensMinigameActionEnum _tokkensMinigameAction;

    /// <summary>
    /// When true, a click uses OverridenTimeValue instead of targetLogic.AnimationTime.
    /// </summary>
    [SerializeField]
    private bool _overideTime = false;

    [SerializeField]
    private float _overridenTimeValue = 0f;

    /// <summary>
    /// When true, a click uses OverridenStoneIDValue instead of the running logic's
    /// ArchitectureComponentID.
    /// </summary>
    [SerializeField]
    private bool _overideStoneID = false;

    [SerializeField]
    private string _overrideStoneIDValue = string.Empty;

    public TokkensMinigameComponent TokkensMinigameComp
    {
        get
        {
            return _tokkensMinigameComp;
        }
        set
        {
            _tokkensMinigameComp = value;
        }
    }

    public TokkensMinigameActionEnum TokkensAction
    {
        get
        {
            return _tokkensMinigameAction;
        }
        set
        {
            _tokkensMinigameAction = value;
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
            return LogicGraphColorConstants.TokkensMinigameActionOrderColor;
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
            // Clamped at zero: a value of -4 is stored as 0, and 2 stays 2.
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
            // A null value is dropped, so the previously stored ID remains.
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
        return "Tokkens Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // These checks return one after another without any action or log when the target, the
        // caller, the registered component or the logic type is not usable.
        if (TokkensMinigameComp == null)
            return;

        if (logic == null)
            return;
        BaseGameComponent tempComp;
        if (!ComponentManager.RetrieveBaseGameComponent(TokkensMinigameComp.ArchitectureComponentID, out tempComp))
            return;

        TokkensMinigameComponent targetComponent = tempComp as TokkensMinigameComponent;
        if (targetComponent == null)
            return;
        TokkensMinigameComponentLogic targetLogic = targetComponent.ArchitectureComponentLogic as TokkensMinigameComponentLogic;
        if (targetLogic == null)
            return;


        switch (TokkensAction)
        {
            case TokkensMinigameActionEnum.ObjectClick:
                {
                    // similar control as with SceneObject.IterateObjectAnimation() only that the animation is triggered by a different command
                    targetLogic.ObjectClickAction(OverideStoneID ? OverridenStoneIDValue : logic.ArchitectureComponentID,
                        OverrideTime ? OverridenTimeValue : targetLogic.AnimationTime);
                }
                break;
            case TokkensMinigameActionEnum.SkipMinigame:
                {
                    // as if winner is victorious in given minigame
                    targetLogic.SkipMinigameGame();
                }
                break;


            default:
                Debug.LogError("Not all  TokkensMinigameControlLogicOrder in " +
                    "Sum15MinigameControlLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // The output slot does not depend on the action taken or on whether a guard stopped
        // execution.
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
        // All six settings of this class and the four base fields are copied by hand; the
        // component reference is shared, and the time passes through its clamp again without
        // change when it is already non-negative.
        TokkensMinigameControlLogicOrder copy = ScriptableObject.CreateInstance<TokkensMinigameControlLogicOrder>();

        // base class variables
        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        // derived class variables
        copy.TokkensMinigameComp = this.TokkensMinigameComp;
        copy.TokkensAction = this.TokkensAction;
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
