using System;
using UnityEngine;

/// <summary>
/// SceneDefinitionGraphNode class that represents scene definition graph node. 
/// </summary>
public class SceneDefinitionGraphNode : BaseSceneDefinitionGraphNode, IComparable<SceneDefinitionGraphNode>
{
	#region Property fields

	/// <summary>
	/// True if this screen is in current scene definition.
	/// Will not be saved to disk (runtime variable)
	/// </summary>
	[SerializeField]	
	private bool _sceneActive = false;

	/// <summary>
	/// True if in this scene is going to load SceneDefinitionDescriptor of type screen
	/// </summary>
	[SerializeField]	
	private bool _isMainScreen = false;

	/// <summary>
	/// Scene identification string.
	/// </summary>
	[SerializeField]
	private string _sceneID = System.String.Empty;

	/// <summary>
	/// Number of scene definitions in this node (max 10)
	/// </summary>
	[SerializeField]
	private int _numberOfSceneDescriptors = 1;

	/// <summary>
	/// All elements that should be loaded in scene
	/// </summary>
	[SerializeField]
	public SceneDefinitionDescriptor[] _sceneDescriptors = new SceneDefinitionDescriptor[]{new SceneDefinitionDescriptor()};


	#endregion

	[SerializeField]	
	private Vector2 _sceneDefinitionsScroll = Vector2.zero;


	#region Properties

	/// <summary>
	/// Scene identification string.
	/// </summary>
	public string SceneID
	{
		get { return this._sceneID; }
		set 
		{	if (value == null) return;
			this._sceneID = value; 
		}
	}

	/// <summary>
	/// True if this screen is in current scene definition.
	/// Will not be saved to disk (runtime variable)
	/// </summary>
	public bool SceneActive
	{
		get { return this._sceneActive; }
		set { this._sceneActive = value; }
	}

	/// <summary>
	/// True if in this scene is going to load SceneDefinitionDescriptor of type screen
	/// </summary>
	public bool IsMainScreen
	{
		get { return this._isMainScreen; }
		set { this._isMainScreen = value; }
	}

	/// <summary>
	/// Number of available elements (max 10)
	/// </summary>
	public int NumberOfSceneDescriptors
	{
		get { return this._numberOfSceneDescriptors; }
		set 
		{	int newNumber = Mathf.Clamp(value, 1, 10);
			if (this._sceneDescriptors == null)
			{	this._numberOfSceneDescriptors = newNumber;
				this._sceneDescriptors = new SceneDefinitionDescriptor[this._numberOfSceneDescriptors];
				for (int k = 0; k < this._sceneDescriptors.Length; k++)
					this._sceneDescriptors[k] = new SceneDefinitionDescriptor();	
			}
			else
			{	if (newNumber == this._numberOfSceneDescriptors) return;
				this._numberOfSceneDescriptors = newNumber;
				SceneDefinitionDescriptor[] oldArray = this.SceneDescriptors;
				this.SceneDescriptors = new SceneDefinitionDescriptor[this._numberOfSceneDescriptors];
				for (int j = 0; j < this.SceneDescriptors.Length; j++)
					this.SceneDescriptors[j] = new SceneDefinitionDescriptor();
				int min = Mathf.Min(oldArray.Length, this.SceneDescriptors.Length);
				for (int i = 0; i < min; i++)
					this.SceneDescriptors[i] = oldArray[i];
			}
		}
	}

	/// <summary>
	/// Available elements
	/// </summary>
	public SceneDefinitionDescriptor[] SceneDescriptors
	{
		get 
		{	if (this._sceneDescriptors == null)
				this.NumberOfSceneDescriptors = 1;
			return this._sceneDescriptors;
		}
		private set { this._sceneDescriptors = value; }
	}

	public Vector2 SceneDefinitionsScroll
	{
		get { return _sceneDefinitionsScroll; }
		set { _sceneDefinitionsScroll = value; }
	}


	#endregion

	/// <summary>
	/// The size of this node in GUI
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(260.0f, 200.0f); }
	}

	#region Overrides of BaseSceneDefinitionGraphNode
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
		{	if (this.SceneActive)
				return SceneDefinitionGraphColorConstants.SceneDefinitionGraphNodeColorActive;
			else
				return SceneDefinitionGraphColorConstants.SceneDefinitionGraphNodeColorDefault; 
		}
	}

	#endregion
	
	#region Common

	/// <summary>
	/// Return description of the node
	/// </summary>
	public override string GetNodeHelp()
	{
		return "Scene Definition Node help";
	}

	/// <summary>
	/// Override of the toString method. Current implementation writes the description of the node
	/// </summary>
	public override string ToString()
	{
		return "Scene: " + this.SceneID;
	}
	#endregion

	public int CompareTo(SceneDefinitionGraphNode other)
	{
		return this.SceneID.CompareTo(other.SceneID);
	}
}
