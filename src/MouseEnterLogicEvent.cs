using UnityEngine;

/// <summary>
/// OnMouseEnter LogicEvent.
/// </summary>
public class MouseEnterLogicEvent : BaseLogicEvent
{
	public MouseEnterLogicEvent(ArchitectureComponentLogic logic) : base(logic)
	{
	}
}
