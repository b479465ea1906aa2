/*
 * Event with no data that makes the inventory empty its hand.
 */
using UnityEngine;

public class ClearInventoryHandEvent : BaseInvetoryEvent
{
    public ClearInventoryHandEvent(ArchitectureComponentLogic logic) : base(logic) { }
}
