using UnityEngine;

/// <summary>
/// Mouse click LogicEvent.
/// </summary>
public class MouseClickLogicEvent : BaseLogicEvent
{
	/// <summary>
	/// What kind of mouse button click
	/// </summary>
	private MouseClickType _mouseClickType;
	
	/// <summary>
	/// What kind of mouse button click
	/// </summary>
	public MouseClickType MouseClickType
	{
		get{ return _mouseClickType; }
		private set{ _mouseClickType = value;}
	}
	
	public MouseClickLogicEvent(ArchitectureComponentLogic logic
	                            , MouseClickType mouseClickType) : base(logic)
	{
		//init
		this.MouseClickType = mouseClickType;
	}
}
