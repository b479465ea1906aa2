using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// StateGraph ScriptableObject. 
/// </summary>
public class StateGraph : BaseGraph
{
	#region Properties

	/// <summary>
	/// First(initial) state that will be set upon initialisation.
	/// </summary>
	[SerializeField]	
	private string _initStateID = System.String.Empty;

	/// <summary>
	/// First(initial) state that will be set upon initialisation.
	/// </summary>
	public string InitStateID
	{
		get { return this._initStateID; }
		set 
		{	if (value == null) return;
			this._initStateID = value; 
		}
	}

	/// <summary>
	/// Cached array with available states
	/// </summary>
	[SerializeField]	
	private string[] _stateNodesIds;

	/// <summary>
	/// Cached array with available states
	/// </summary>
	public string[] StateNodesIds
	{
		get 
		{
			if (this._stateNodesIds == null)
				UpdateStateNodesIds();
			return this._stateNodesIds;
		}
		private set 
		{
			if (value == null) return;
			this._stateNodesIds = value;
		}
	}

	private StateGraphNode _currentStateNode = null;

	public StateGraphNode CurrentStateNode
	{
		get 
		{	if (this._currentStateNode == null)
				SetStateGraphToInitState();
			return this._currentStateNode; 
		}
		private set { this._currentStateNode = value; }
	}
	#endregion

	#region Overrides of BaseGraph

	/// <summary>
	/// Return description of this graph
	/// </summary>
	public override string GetGraphHelp()
	{
		return "State Graph:\n\n" + 
			   "This graph represents different states that object can acquire. Only one state can be active. " +
			   "Active state after initialisation can be specified in panel. On this state graph we can move from " +
			   "one state to another if the path exists (any connection from that node to desired node).";
	}

	/// <summary>
	/// Add BaseGraphNode to the graph. Prevent adding node of bad type
	/// </summary>
	/// <param name="graphNode">
	/// A <see cref="BaseGraphNode"/>
	/// </param>
	public override void AddGraphNode(BaseGraphNode graphNode)
	{
		if (graphNode is BaseStateGraphNode == false)
		{	Debug.LogWarning("State graph -> trying to add node of other type than BaseStateGraphNode!");
			return;
		}
		base.AddGraphNode(graphNode);
		UpdateStateNodesIds();
	}

	/// <summary>
	/// Add BaseGraphEdge to the graph. Prevent adding edge of bad type
	/// </summary>
	/// <param name="graphEdge">
	/// A <see cref="BaseGraphEdge"/>
	/// </param>
	public override void AddGraphEdge(BaseGraphEdge graphEdge)
	{
		if (graphEdge is StateGraphEdge == false)
		{	Debug.LogWarning("State graph -> trying to add edge of other type than StateGraphEdge!");
			return;
		}
		//calling base
		base.AddGraphEdge(graphEdge);
	}

	public override bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts)
	{
		if (graphEdge is StateGraphEdge == false)
		{	Debug.LogWarning("State graph -> trying to remove edge of other type than StateGraphEdge!");
			removedParts = null;
			return false;
		}
		return base.RemoveGraphEdge(graphEdge, out removedParts);
	}
	
	/// <summary>
	/// Remove passed BaseStateGraphNode. 
	/// </summary>
	/// <param name="graphNode">
	/// <see cref="BaseGraphNode"/>
	/// </param>
	public override bool RemoveGraphNode(BaseGraphNode graphNode, out ScriptableObject[] removedParts)
	{	
		if (graphNode is BaseStateGraphNode == false)
		{	Debug.LogWarning("State graph -> trying to remove node of other type than BaseStateGraphNode!");
			removedParts = null;
			return false;
		}
		bool retVal = base.RemoveGraphNode(graphNode, out removedParts);
		UpdateStateNodesIds();
		return retVal;
	}

	#endregion

	#region Overrides of BaseGraphPart

	protected override void InitialiseGraphPart()
	{
		base.InitialiseGraphPart();
		SetStateGraphToInitState();
	}
	#endregion

	#region Load, save

	public void SetStateGraphToInitState()
	{
		bool initSet = false;
		foreach(BaseGraphNode graphNode in this.NodesList)
		{	
			StateGraphNode stateGraphNode = graphNode as StateGraphNode;
			if (stateGraphNode == null)
				continue;
			if (stateGraphNode.StateID.Equals(this.InitStateID))
			{	
				if (!initSet)
				{	stateGraphNode.StateActive = true;
					initSet = true;
					CurrentStateNode = stateGraphNode;	
				}
				else
					stateGraphNode.StateActive = false;
			}
			else
				stateGraphNode.StateActive = false;
		}
		if (!initSet)
		{	if (this.NodesList.Count > 0) 
			{	CurrentStateNode = this.NodesList[0] as StateGraphNode;
				if (this._currentStateNode == null)
					Debug.LogWarning("This should not happen: in StateGraph first node is not StateGraphNode!");
				else
					this._currentStateNode.StateActive = true;
			}
			else
				Debug.LogError("State graph with no nodes. cannot set to init state");
		}
	}

	public bool MoveToAnotherState(string nextStateID)
	{
		if (string.IsNullOrEmpty(nextStateID)) 
			return false;
			
		if (CurrentStateNode == null)
			return false;

		if (nextStateID.Equals(CurrentStateNode.StateID))
			return true; //desired state is already set
			
		//finding StateGraphEdge that connects currentState with nextState
		foreach (BaseGraphEdge graphEdge in this.EdgesList)
		{	
			StateGraphNode startNode = graphEdge.StartNode as StateGraphNode;
			StateGraphNode endNode = graphEdge.EndNode as StateGraphNode;
			if (startNode == null)
				continue;
			if (endNode == null)
				continue;
			//comparing
			if (startNode == CurrentStateNode)
			{	//this is OUT edge from the state that is active now
				//check if this is desired edge
				if (endNode.StateID.Equals(nextStateID))
				{	//this is right state - moving to another state (this one)
					CurrentStateNode.StateActive = false;
					endNode.StateActive = true;
					CurrentStateNode = endNode;
					return true;
				}
			}
			else if (endNode == CurrentStateNode)
			{	//this is INcoming edge to the current state that is active now
				//check if this is desired edge
				 if (startNode.StateID.Equals(nextStateID))
				{	//this is right state - moving to another state (this one)
					CurrentStateNode.StateActive = false;
					startNode.StateActive = true;
					CurrentStateNode = startNode;
					return true;
				}
			}
		}
		//found no proper edge
		return false;
	}

	/// <summary>
	/// Method used when we need to check if the current state is the one with specified ID
	/// </summary>
	/// <param name="stateNodeID">
	/// A <see cref="System.String"/>
	/// State with this ID we want to check
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// True if CurrentStateNode has tha same stateID as given parameter
	/// </returns>
	public bool CheckCurrentState(string stateNodeID)
	{
		if (string.IsNullOrEmpty(stateNodeID)) 
			return false;
			
		if (this.CurrentStateNode == null)
			return false;
		
		if (this.CurrentStateNode.StateID.Equals(stateNodeID))
			return true; 
		else
			return false;
	}

	/// <summary>
	/// Update cached state node ids array
	/// </summary>
	public void UpdateStateNodesIds()
	{
		List<string> stateList = new List<string>();
		foreach (BaseGraphNode graphNode in this.NodesList)
		{	
			StateGraphNode stateGraphNode = graphNode as StateGraphNode;
			if (stateGraphNode == null)
				continue;
			if (string.IsNullOrEmpty(stateGraphNode.StateID)) 
				continue;
			stateList.Add(stateGraphNode.StateID);
		}
		this.StateNodesIds = stateList.ToArray();
	}

	/// <summary>
	/// Retrieve StateNode with specified stateID
	/// </summary>
	/// <param name="stateID">
	/// A <see cref="System.String"/>
	/// </param>
	/// <returns>
	/// A <see cref="StateGraphNode"/>
	/// </returns>
	public StateGraphNode GetStateNode(string stateID)
	{
		foreach(BaseGraphNode graphNode in this.NodesList)
		{	
			StateGraphNode stateGraphNode = graphNode as StateGraphNode;
			if (stateGraphNode == null)
				continue;
			if (string.IsNullOrEmpty(stateGraphNode.StateID)) 
				continue;
			if (stateGraphNode.StateID.Equals(stateID))
				return stateGraphNode;
		}
		return null;
	}

	/// <summary>
	/// Performs loading of state graph node with specified state in saved data
	/// </summary>
	/// <param name="stateID">
	/// A <see cref="System.String"/>
	/// </param>
	private void SetDefiniteState(string stateID)
	{
		bool initSet = false;
		foreach(BaseGraphNode graphNode in this.NodesList)
		{	
			StateGraphNode stateGraphNode = graphNode as StateGraphNode;
			if (stateGraphNode == null)
				continue;
			stateGraphNode.StateActive = false; //set initially
			if (stateGraphNode.StateID.Equals(stateID))
			{	
				if (!initSet)
				{	stateGraphNode.StateActive = true;
					CurrentStateNode = stateGraphNode;
					initSet = true;
				}
			}
		}
		if (!initSet) //no state node matching data, setting to init state
			SetStateGraphToInitState();
	}
	
	public override void LoadObjectFromSavedData(string data)
	{	
		if (string.IsNullOrEmpty(data)) 
		{	//no saved data for this state graph
			//initialising to init state
			InitialiseGraphPart();
			return;
		}
		
		//data is string containing name of the state node from graph
		SetDefiniteState(data);
	}
	
	public override string GetObjectDataForSaving()
	{	
		if (CurrentStateNode == null)
		{	
			Debug.LogError("State graph:" + this.GraphName + " nothing to save to disk");
			return null;
		}
		return CurrentStateNode.StateID;
	}
	#endregion
}
