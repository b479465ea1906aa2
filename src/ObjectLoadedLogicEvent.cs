using System;
using UnityEngine;

/// <summary>
/// Object loaded LogicEvent.
/// </summary>
public class ObjectLoadedLogicEvent : BaseLogicEvent
{
	public ObjectLoadedLogicEvent(ArchitectureComponentLogic logic) : base(logic)
	{
	}
}
