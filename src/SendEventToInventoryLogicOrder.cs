/*
 * Forwards one configured inventory action to an inventory component's logic. Three kinds are
 * queued as event objects through NewEvent, and two call the slot enter and leave methods
 * directly. At start the serialized inventory reference is resolved by its component ID through
 * ComponentManager.RetrieveBaseGameComponent, its logic is cast to InventoryComponentLogic, and
 * the event type chooses the call. _result records S0 once the logic is reached and S1 if any
 * lookup fails, and OrderExecutionFinish returns it.
 */
using UnityEngine;

public class SendEventToInventoryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private InventoryGameComponent _inventoryGameComponent = null;

    /// <summary>
    /// Chooses which branch of the switch in OrderExecutionStart runs.
    /// </summary>
    [SerializeField]
    private InventoryEventTypeEnum _inventoryEventType;

    [SerializeField]
    private int _clickedSlot = 0;
    public int ClickedSlot
    {
        get { return _clickedSlot; }
        // Negative slot numbers are stored as 0, so -2 becomes 0. No upper limit is applied here.
        set { _clickedSlot = Mathf.Max(0, value); }
    }

    [SerializeField]
    private bool _scrollingRight = true;
    /// <summary>
    /// Only read for InventoryScroll events.
    /// </summary>
    public bool ScrollingRight
    {
        get { return _scrollingRight; }
        set { _scrollingRight = value; }
    }

    /// <summary>
    /// Runtime only. It starts at S1, the failure slot.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public InventoryEventTypeEnum InventoryEventType
    {
        get { return _inventoryEventType; }
        set { _inventoryEventType = value; }
    }

    public InventoryGameComponent InventoryGameComponent
    {
        get { return _inventoryGameComponent; }
        set { _inventoryGameComponent = value; }
    }

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.SendEventToInventoryOrderColor; }
    }

    public override string GetHelpString()
    {
        return 
        "Send Event To Inventory\n" +
        "General: Sends event to inventory component.\n" +
        "GUI InventoryComponentID-Inventory component we are senting events to, InventoryEventType-Type of event, ClickedSlot- int nuber of slot we clicked, ScrillingRight- are we scrolling to right.\n" +
        "LODuration: Immediately.\n" +
        "SlotsOut: S0-Successfully sent, S1-InventoryComponent not found or the it is not of the correct type.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // A missing reference, an unknown ID, a wrong component type or a logic object of another
        // type all give S1, and nothing is sent.
        if (InventoryGameComponent == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        BaseGameComponent baseGameComponent;

        if (false == ComponentManager.RetrieveBaseGameComponent(InventoryGameComponent.ArchitectureComponentID, out baseGameComponent))
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        InventoryGameComponent inventoryGameComp = baseGameComponent as InventoryGameComponent;

        if (inventoryGameComp == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        InventoryComponentLogic inventoryCompLogic = inventoryGameComp.ArchitectureComponentLogic as InventoryComponentLogic;

        if (inventoryCompLogic == null)
        {
            _result = NodeSlotsFlags.S1;
            return;
        }

        // ClickedSlot is used by both slot click and slot enter. The logic passed into this order
        // is handed to each queued event.
        switch (_inventoryEventType)
        {
            case InventoryEventTypeEnum.InventorySlotClick:
            {
                inventoryCompLogic.NewEvent(new InventorySlotClickEvent(logic, ClickedSlot));
                break;
            }
            case InventoryEventTypeEnum.ClearInventoryHand:
            {
                inventoryCompLogic.NewEvent(new ClearInventoryHandEvent(logic));
                break;
            }
            case InventoryEventTypeEnum.InventoryScroll:
            {
                inventoryCompLogic.NewEvent(new InventoryScrollEvent(logic, ScrollingRight));
                break;
            }
            case InventoryEventTypeEnum.InventorySlotEnter:
            {
                inventoryCompLogic.InventorySlotEnter(ClickedSlot);
                break;
            }
            case InventoryEventTypeEnum.InventorySlotLeave:
            {
                inventoryCompLogic.InventorySlotLeave();
                break;
            }
            // An unhandled event type is logged as an error, and nothing is sent.
            default:
            {
                UnityEngine.Debug.LogError("Send event to inventory: Not all Inventory event types are implemented!");
                break;
            }
        }

        // This line is reached for every event type, including the logged default case, so S0
        // means the inventory logic was found, not that an action ran.
        _result = NodeSlotsFlags.S0;
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // CreateInstance runs OnEnable on the copy first. Copying through the ClickedSlot property
        // applies the clamp again, which leaves an already clamped value unchanged.
        SendEventToInventoryLogicOrder copyLO = ScriptableObject.CreateInstance<SendEventToInventoryLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.InventoryGameComponent = InventoryGameComponent;
        copyLO.InventoryEventType = InventoryEventType;
        copyLO.ClickedSlot = ClickedSlot;
        copyLO.ScrollingRight = ScrollingRight;

        return copyLO;
    }

    public override string ToString()
    {
        return "Send Inventory Event";
    }
}
