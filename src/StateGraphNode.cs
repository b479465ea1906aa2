using System;
using UnityEngine;

/// <summary>
/// StateGraphNode that represents a state in a state graph. 
/// </summary>
public class StateGraphNode : BaseStateGraphNode
{
	#region Property fields

	/// <summary>
	/// True if this state is the one that is in current state.
	/// Will not be saved to disk (runtime variable)
	/// </summary>
	[SerializeField]	
	private bool _stateActive = false;

	/// <summary>
	/// State identification string.
	/// </summary>
	[SerializeField]	
	private string _stateID = System.String.Empty;

	#endregion

	#region Properties

	/// <summary>
	/// State name/description.
	/// </summary>
	public string StateID
	{
		get { return this._stateID; }
		set 
		{	if (value == null) return;
			this._stateID = value; 
		}
	}

	/// <summary>
	/// True if this state is the one that is in current state.
	/// Will not be saved to disk (runtime variable)
	/// </summary>
	public bool StateActive
	{
		get { return this._stateActive; }
		set { this._stateActive = value; }
	}

	/// <summary>
	/// The size of this node in GUI
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(230.0f, 80.0f); }
	}

	#endregion

	#region Overrides of BaseGraphNode

	/// <summary>
	/// NodeSlotsFlags default is these node has Input node slot
	/// </summary>
	public override NodeSlotsFlags SlotsIN
	{
		get	{ return NodeSlotsFlags.S0; }//as default with one node slot
		set {}
	}

	/// <summary>
	/// NodeSlotsFlags default is these node has output node slot
	/// </summary>
	public override NodeSlotsFlags SlotsOUT
	{
		get	{ return NodeSlotsFlags.S0; }//as default with one node slot
		set {}
	}

	/// <summary>
	/// Rectangle where this node is situated in graph editor window
	/// </summary>
	public override Rect NodeWinRect
	{
		get 
		{	if (base.NodeWinRect.width == 0.0f)
			{	if (base.NodeWinRect.height == 0.0f)
				{	base.NodeWinRect = new Rect(0, 0, this.PrefferedGUISIze.x, this.PrefferedGUISIze.y);
				}
			}
			return base.NodeWinRect;
		}	
		set { base.NodeWinRect = value; }
	}

	/// <summary>
	/// Color that this node has in graph editor window
	/// </summary>
	public override Color NodeColor
	{
		get 
		{	if (this.StateActive)
				return StateGraphColorConstants.StateGraphNodeColorActive;
			else
				return StateGraphColorConstants.StateGraphNodeColorDefault; 
		}
	}

	#endregion
	
	#region Common

	/// <summary>
	/// Return description of the node
	/// </summary>
	public override string GetNodeHelp()
	{
		return "Node help";
	}

	/// <summary>
	/// Override of the toString method. Current implementation writes the type of the node
	/// </summary>
	public override string ToString()
	{
		return "State: ";
	}
	#endregion
}
