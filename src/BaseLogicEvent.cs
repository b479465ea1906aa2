using System;
using UnityEngine;

/// <summary>
/// Base Logic Event. 
/// Any event fired form Logic Component must be derived from this.
/// </summary>
public abstract class BaseLogicEvent 
{
	/// <summary>
	/// ArchitectureComponentLogicID string. From where is this event fired
	/// </summary>
	private string _fromComponentID = System.String.Empty;

	public BaseLogicEvent(ArchitectureComponentLogic logic)
	{
		if (logic == null)
			return;

		this.FromComponentID = logic.ArchitectureComponentID;
	}
	
	/// <summary>
	/// ArchitectureComponentLogicID string. From where is this event fired
	/// </summary>
	public string FromComponentID
	{
		get { return this._fromComponentID; }
		private set 
		{
			this._fromComponentID = value; 
		}
	}
}
