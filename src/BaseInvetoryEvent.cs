/*
 * Common base; NewEvent in InventoryComponentLogic routes its subclasses to the inventory
 * dispatch.
 */
using UnityEngine;

public abstract class BaseInvetoryEvent : BaseLogicEvent
{
    public BaseInvetoryEvent(ArchitectureComponentLogic logic)
        : base(logic)
    {
    }
}
