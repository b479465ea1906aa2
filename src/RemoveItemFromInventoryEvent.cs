/*
 * Event that carries the ID of an item to remove; InventoryComponentLogic passes it to
 * RemoveItemFromInventory.
 */
using UnityEngine;

public class RemoveItemFromInventoryEvent : BaseInvetoryEvent
{
    private string _inventoryItemID = string.Empty;

    public RemoveItemFromInventoryEvent(ArchitectureComponentLogic logic, string inventoryItemID)
        : base(logic)
    {
        InventoryItemID = inventoryItemID;
    }

    /// <summary>
    /// Leaves the ID empty, which RemoveItemFromInventory rejects.
    /// </summary>
    public RemoveItemFromInventoryEvent(ArchitectureComponentLogic logic)
        : base(logic)
    {
    }


    public string InventoryItemID
    {
        get { return _inventoryItemID; }
        set
        {
            // A null is ignored and the previous value is kept.
            if (value == null)
            {
                return;
            }
            _inventoryItemID = value;
        }
    }
}
