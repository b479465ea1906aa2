using UnityEngine;

/// <summary>
/// OnMouseleave LogicEvent.
/// </summary>
public class MouseLeaveLogicEvent : BaseLogicEvent
{
	public MouseLeaveLogicEvent(ArchitectureComponentLogic logic) : base(logic)
	{
	}
}
