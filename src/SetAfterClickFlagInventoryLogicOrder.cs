/*
 * Sets the DoNotClearHandInLateUpdate flag on an inventory component's logic to a configured
 * value. At start the serialized inventory reference is resolved by component ID through
 * ComponentManager.RetrieveBaseGameComponent, and its logic is cast to InventoryComponentLogic.
 * Success stores S0 in _result, any failed step stores S1, and OrderExecutionFinish returns it.
 */
using UnityEngine;

public class SetAfterClickFlagInventoryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private InventoryGameComponent _inventoryGameComponent = null;

    [SerializeField]
    private bool _flag = true;
    public bool Flag
    {
        get { return _flag; }
        set { _flag = value; }
    }

    /// <summary>
    /// Runtime only. It starts at S1 and is overwritten on every start.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public InventoryGameComponent InventoryGameComponent
    {
        get { return _inventoryGameComponent; }
        set { _inventoryGameComponent = value; }
    }

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 90); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.ClearFlagInventoryOrderColor; }
    }

    public override string GetHelpString()
    {
        return "Clear Flag.\n" +
               "General: If flag is set to TRUE in next LATER UPDATE item from inventory is not cleared from hand .\n" +
               "GUI: .\n" +
               "LODuration: Immediately.\n" +
               "SlotsOut: S0-Successfully set added, S1-InventoryComponent not fount - flag not set.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each of the four lookup checks below ends at S1 and leaves the flag unchanged.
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

        // The flag is only stored here; acting on it is left to the inventory logic.
        inventoryCompLogic.DoNotClearHandInLateUpdate = Flag;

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
        // Two outputs: S0 when the flag was written, S1 when the lookup failed.
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy is initialised through OnEnable during CreateInstance, then receives this
        // order's inventory reference and flag value.
        SetAfterClickFlagInventoryLogicOrder copyLO = ScriptableObject.CreateInstance<SetAfterClickFlagInventoryLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.InventoryGameComponent = InventoryGameComponent;
        copyLO.Flag = Flag;

        return copyLO;
    }

    public override string ToString()
    {
        return "Clear Hand Flag";
    }
}
