using UnityEngine;

/// <summary>
/// StateGraphColorConstants class that contains colors for diferent nodes in StateGraph. 
/// </summary>
public static class StateGraphColorConstants
{
	#region Nodes

	/// <summary>
	/// Color for the default state node
	/// </summary>
	public static readonly Color StateGraphNodeColorDefault	 	= ColorUtil.FromRGBText("RGB(188,255,201)");

	/// <summary>
	/// Color for the active(current) state node
	/// </summary>
	public static readonly Color StateGraphNodeColorActive	 	= ColorUtil.FromRGBText("RGB(18,255,63)");

	#endregion
}
