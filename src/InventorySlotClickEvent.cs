/*
 * Event naming the visible slot clicked; the inventory takes the item at that slot plus its scroll
 * offset into hand.
 */
using UnityEngine;

public class InventorySlotClickEvent : BaseInvetoryEvent
{
    private int _clickedSlot;

    public InventorySlotClickEvent(ArchitectureComponentLogic logic, int clickedSlot)
        : base(logic)
    {
        ClickedSlot = clickedSlot;
    }

    public InventorySlotClickEvent(ArchitectureComponentLogic logic)
        : base(logic)
    {
    }

    public int ClickedSlot
    {
        get { return _clickedSlot; }
        // Negative values become 0, so slot 0 is the lowest value this event can carry.
        set { _clickedSlot = Mathf.Max(0, value); }
    }
}
