using UnityEngine;

/// <summary>
/// StartInit LogicEvent.
/// </summary>
public class StartInitLogicEvent : BaseLogicEvent
{
	public StartInitLogicEvent(ArchitectureComponentLogic logic) : base(logic)
	{
	}
}
