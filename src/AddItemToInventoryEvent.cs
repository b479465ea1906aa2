/*
 * Event that carries the ID of an item to add and whether to show it in the popup.
 * InventoryComponentLogic passes both values to AddItemToInventory.
 */
using UnityEngine;

public class AddItemToInventoryEvent : BaseInvetoryEvent
{
    private bool _showInPopup;
    private string _inventoryItemID = string.Empty;

    public AddItemToInventoryEvent(ArchitectureComponentLogic logic, string inventoryItemID, bool showInPopup)
        : base(logic)
    {
        this.InventoryItemID = inventoryItemID;
        ShowInPopup = showInPopup;
    }

    /// <summary>
    /// Leaves the ID empty, and AddItemToInventory rejects an empty ID without adding anything.
    /// </summary>
    public AddItemToInventoryEvent(ArchitectureComponentLogic logic)
        : base(logic)
    {
    }


    public bool ShowInPopup
    {
        get { return _showInPopup; }
        set { _showInPopup = value; }
    }

    public string InventoryItemID
    {
        get { return _inventoryItemID; }
        set
        {
            // A null is ignored and the previous value is kept, so the ID is never null.
            if (value == null)
            {
                return;
            }
            _inventoryItemID = value;
        }
    }
}
