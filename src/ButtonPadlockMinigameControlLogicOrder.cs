/*
 * Runs one action on a button padlock minigame from a logic graph node. On execution it looks up
 * the configured ButtonPadlockMinigameComponent through ComponentManager by its
 * ArchitectureComponentID. If that component's logic is a ButtonPadlockMinigameComponentLogic, it
 * either rotates the padlock by a number of segments in a chosen direction or skips the minigame.
 * The order takes no time and uses only slot S0 for input and output.
 */
using UnityEngine;

public class ButtonPadlockMinigameControlLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private ButtonPadlockMinigameComponent _buttonPadlockMinigameComp;
    [SerializeField]
    private ButtonPadlockMinigameActionEnum _buttonPadlockMinigameAction;
    [SerializeField]
    private bool _clockWise;
    [SerializeField]
    private int _numberOfSegments;
   
    public ButtonPadlockMinigameComponent ButtonPadlockMinigameComp
    {
        get
        {
            return _buttonPadlockMinigameComp;
        }
        set
        {
            _buttonPadlockMinigameComp = value;
        }
    }    
    public ButtonPadlockMinigameActionEnum ButtonPadlockAction
    {
        get
        {
            return _buttonPadlockMinigameAction;
        }
        set
        {
            _buttonPadlockMinigameAction = value;
        }
    }
    /// <summary>
    /// Values below 1 are raised to 1, so 0 or -3 both store 1 and a rotation always moves at least
    /// one segment.
    /// </summary>
    public int NumberOfSegments
    {
        get
        {
            return _numberOfSegments;
        }
        set
        {
            _numberOfSegments = Mathf.Max(1,value);
        }
    }

    public bool ClockWise
    {
        get
        {
            return _clockWise;
        }
        set
        {
            _clockWise = value;
            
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
            return LogicGraphColorConstants.ButtonPadlockMinigameActionOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return @"ButtonPadlock Minigame action.
General: .
GUI: .
LODuration: Immediately.
SlotsOut: S0-allways.";
    }
    /// <summary>
    /// Returns without acting or logging when the component reference or logic is null, the lookup
    /// by ID fails, or the component or its logic has an unexpected type.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (ButtonPadlockMinigameComp == null)
        {
            return;
        }
        if (logic == null)
        {
            return;
        }
        // The action targets the instance registered under this ID at run time, not the serialized
        // reference itself.
        if (!ComponentManager.RetrieveBaseGameComponent(ButtonPadlockMinigameComp.ArchitectureComponentID, out BaseGameComponent baseGameComponent))
        {
            return;
        }
        if (baseGameComponent is ButtonPadlockMinigameComponent buttonPadlockMinigameGameComponent)
        {
            if (buttonPadlockMinigameGameComponent.ArchitectureComponentLogic is ButtonPadlockMinigameComponentLogic buttonPadlockMinigameComponentLogic)
            {
                switch (ButtonPadlockAction)
                {
                    // The direction and segment count are used only by this action; SkipMinigame
                    // ignores them.
                    case ButtonPadlockMinigameActionEnum.PadlockRotation:
                        // Example: ClockWise true with NumberOfSegments 3 passes (true, 3) to the
                        // padlock logic.
                        buttonPadlockMinigameComponentLogic.ButtonPadlockAction(ClockWise, NumberOfSegments);
                        break;
                    case ButtonPadlockMinigameActionEnum.SkipMinigame:
                        buttonPadlockMinigameComponentLogic.SkipMinigameGame();
                        break;
                    // Logged only when an enum value has no case here.
                    default:
                        Debug.LogError("Not all  ButtonPadlockMinigameActions in ButtonPadlockMinigameControlLogicOrder are implemented!");
                        break;
                }
            }

        }

    }

    /// <summary>
    /// The action is immediate, so finishing only reports S0.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {

        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Zero duration lets the graph move on as soon as the order starts.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0f;
    }

    /// <summary>
    /// Copies the base signal and duration settings, then the padlock settings. The component
    /// reference is shared with the source.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ButtonPadlockMinigameControlLogicOrder baseLogicOrder = CreateInstance<ButtonPadlockMinigameControlLogicOrder>();
        baseLogicOrder.LogicOrderID = LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = OrderDuration;
        baseLogicOrder.ButtonPadlockMinigameComp = ButtonPadlockMinigameComp;
        baseLogicOrder.ButtonPadlockAction = ButtonPadlockAction;
        baseLogicOrder.ClockWise = ClockWise;
        baseLogicOrder.NumberOfSegments = NumberOfSegments;
        return baseLogicOrder;
    }
    public override string ToString()
    {
        return "ButtonPadlock Minigame Action";
    }
}
