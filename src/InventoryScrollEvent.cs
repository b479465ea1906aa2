/*
 * Event that scrolls the inventory view one item right when ScrollRight is true, and one item left
 * otherwise.
 */
using UnityEngine;

public class InventoryScrollEvent : BaseInvetoryEvent
{
    private bool _scrollRight;

    public InventoryScrollEvent(ArchitectureComponentLogic logic, bool scrollRight)
        : base(logic)
    {
        ScrollRight = scrollRight;
    }

    /// <summary>
    /// Scrolls left, since the flag starts false.
    /// </summary>
    public InventoryScrollEvent(ArchitectureComponentLogic logic)
        : base(logic)
    {
    }

    public bool ScrollRight
    {
        get { return _scrollRight; }
        set { _scrollRight = value; }
    }
}
