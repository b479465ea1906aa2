using System.Collections.Generic;
using UnityEngine;

public class SceneDefinitionGraph : BaseGraph {
	[SerializeField]
	private string _initSceneID = string.Empty;
	private SceneDefinitionGraphNode _currentSceneDefinitionNode;
	[SerializeField]
	private string[] _sceneNodesIds;
	[SerializeField]
	private List<BaseLayerComponent> _quickComponentList = new List<BaseLayerComponent>();

	public string InitSceneID {
		get { return _initSceneID; }
		set {
			if (value == null) {
				return;
			}
			_initSceneID = value;
		}
	}

	public List<BaseLayerComponent> QuickComponentList { 
		get { 
			if (_quickComponentList == null) {
				_quickComponentList = new List<BaseLayerComponent>();
			}
			return _quickComponentList;
		}
		set { _quickComponentList = value; }
	}

	public string[] SceneNodesIds {
		get {
			if (_sceneNodesIds == null) {
				UpdateSceneNodesIds();
			}
			return _sceneNodesIds;
		}
		private set {
			if (value == null) {
				return;
			}
			_sceneNodesIds = value;
		}
	}

	public SceneDefinitionGraphNode CurrentSceneDefinitionNode { 
		get {
			if (_currentSceneDefinitionNode == null) {
				SetSceneGraphToInitState();
			}
			return _currentSceneDefinitionNode;
		}
		private set { _currentSceneDefinitionNode = value; }
	}

	public override string GetGraphHelp() {
		return "Scene Definition Graph:\n\nThis graph represents different scenes of the game. Only one scene can be active at the time. " +
			"Active scene after initialisation can be specified in panel. On this scee graph we can " +
			"move from one scene to another if the path exists (any connection from that node to desired node).";
	}

	public override void AddGraphNode(BaseGraphNode graphNode) {
		if (graphNode is BaseSceneDefinitionGraphNode == false) {
			Debug.LogWarning("Scene Definition graph -> trying to add node of other type than BaseSceneDefinitionGraphNode!");
			return;
		}
		base.AddGraphNode(graphNode);
		UpdateSceneNodesIds();
	}
	
	public override void AddGraphEdge(BaseGraphEdge graphEdge) {
		if (graphEdge is SceneDefinitionGraphEdge == false) {
			Debug.LogWarning("Scene Definition graph -> trying to add edge of other type than SceneDefinitionGraphEdge!");
			return;
		}
		base.AddGraphEdge(graphEdge);
	}
	
	public override bool RemoveGraphEdge(BaseGraphEdge graphEdge, out ScriptableObject[] removedParts) {
		if (graphEdge is SceneDefinitionGraphEdge == false) {
			Debug.LogWarning("Scene Definition graph -> trying to remove edge of other type than SceneDefinitionGraphEdge!");
			removedParts = null;
			return false;
		}
		return base.RemoveGraphEdge(graphEdge, out removedParts);
	}
	
	public override bool RemoveGraphNode (BaseGraphNode graphNode, out ScriptableObject[] removedParts) {
		if (graphNode is BaseSceneDefinitionGraphNode == false) {
			Debug.LogWarning("Scene Definition graph -> trying to remove node of other type than BaseSceneDefinitionGraphNode!");
			removedParts = null;
			return false;
		}
		bool b = base.RemoveGraphNode(graphNode,out removedParts);
		UpdateSceneNodesIds();
		return b;
	}

	protected override void InitialiseGraphPart() {
		base.InitialiseGraphPart();
		SetSceneGraphToInitState();
	}

	/// <summary>
	/// Sets the scene graph to init state.
	/// </summary>
	public void SetSceneGraphToInitState() {
		bool set = false;
		foreach (var item in NodesList) {
			SceneDefinitionGraphNode s = (item as SceneDefinitionGraphNode);
			if (s == null) {
				continue;
			}
			if (s.SceneID.Equals(InitSceneID)) {
				if (set == false) {
					s.SceneActive = true;
					set = true;
					CurrentSceneDefinitionNode = s;
				} else {
					s.SceneActive = false;
				}
			} else {
				s.SceneActive = false;
			}
		}
		//	če scene definition graf ni imel nobenega inita, vzemi prvega ki ga najdeš in mu daj init
		// če ga nima je error..
		if (set == false) {
			if (NodesList.Count > 0) {
				CurrentSceneDefinitionNode = (NodesList[0] as SceneDefinitionGraphNode);
				if (_currentSceneDefinitionNode == null) {
					Debug.LogWarning("This should not happen: in SceneDefinitionGraph first node is not SceneDefinitionGraphNode!");
				} else {
					CurrentSceneDefinitionNode.SceneActive = true;                                    
				}
			} else {
				Debug.LogError("Scene graph with no nodes. cannot set to init state");
			}
		}
	}

	/// <summary>
	/// Moves to another scene from current scene if there exist a conenction
	/// </summary>
	/// <returns><c>true</c>, if to another scene was moved, <c>false</c> otherwise.</returns>
	/// <param name="nextSceneID">Next scene I.</param>
	public bool MoveToAnotherScene(string nextSceneID) {
		if (string.IsNullOrEmpty(nextSceneID)) {
			return false;
		}
		if (CurrentSceneDefinitionNode == null) {
			return false;
		}
		// if standing at the same location, we allow this action
		if (nextSceneID.Equals(CurrentSceneDefinitionNode.SceneID)) {
			return true;
		}

		foreach (var item in EdgesList) {
			SceneDefinitionGraphNode onetoCheck = (item.StartNode as SceneDefinitionGraphNode);
			SceneDefinitionGraphNode secondtoCheck = (item.EndNode as SceneDefinitionGraphNode);
			if (onetoCheck == null || secondtoCheck == null) {
				continue;
			} 
			// možnost pridejo edged od A do BX, in pol še od BX do A
			if (onetoCheck == CurrentSceneDefinitionNode && secondtoCheck.SceneID.Equals(nextSceneID)) {
				CurrentSceneDefinitionNode.SceneActive = false;
				secondtoCheck.SceneActive = true;
				CurrentSceneDefinitionNode = secondtoCheck;
				return true;
			} else if (secondtoCheck == CurrentSceneDefinitionNode && onetoCheck.SceneID.Equals(nextSceneID)) {
				CurrentSceneDefinitionNode.SceneActive = false;
				onetoCheck.SceneActive = true;
				CurrentSceneDefinitionNode = onetoCheck;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks the state. Specify node id of some node, and check if thats the current node
	/// </summary>
	/// <returns><c>true</c>, if state was checked, <c>false</c> otherwise.</returns>
	/// <param name="sceneNodeID">Scene node I.</param>
	public bool CheckCurrentState(string sceneNodeID) {
		if (string.IsNullOrEmpty(sceneNodeID)) {
			return false;
		}
		if (CurrentSceneDefinitionNode == null) {
			return false;
		}
		if (CurrentSceneDefinitionNode.SceneID.Equals(sceneNodeID)) {
			return true;
		}
		return false;
	}

	public void UpdateSceneNodesIds() {
		List<string> dirtyList = new List<string>();
		foreach (BaseGraphNode node in NodesList) {
			SceneDefinitionGraphNode sdgn = node as SceneDefinitionGraphNode;
			if (sdgn == null) {
				continue;
			}
			if (string.IsNullOrEmpty(sdgn.SceneID)) {
				continue;
			} else {
				dirtyList.Add(sdgn.SceneID);
			}
		}
		SceneNodesIds = dirtyList.ToArray();
	}
	public bool ContainsSceneID(string sceneID) {
		foreach (BaseGraphNode node in NodesList) {
			SceneDefinitionGraphNode sdgn = node as SceneDefinitionGraphNode;
			if (sdgn == null) {
				continue;
			}
			if (sdgn.SceneID.Equals(sceneID)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Gets the state of the scene def node.
	/// </summary>
	/// <returns>The scene def node.</returns>
	/// <param name="sceneID">Scene I.</param>
	public SceneDefinitionGraphNode GetSceneDefNode(string sceneID) {
		foreach (BaseGraphNode node in NodesList) {
			SceneDefinitionGraphNode sdgn = node as SceneDefinitionGraphNode;
			if (sdgn == null) {
				continue;
			}
			if (string.IsNullOrEmpty(sdgn.SceneID)) {
				continue;
			} else {
				if (sdgn.SceneID.Equals(sceneID)) {
					return sdgn;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Forceibly goes to another scene. No edge restrictions. Falls back to the init state if the sceneID does not exist
	/// </summary>
	/// <param name="sceneID">Scene I.</param>
	public void JumpToAnotherScene(string sceneID) {
		// potrebujem reset current state flag
		bool match = false;
		foreach (BaseGraphNode graphNode in NodesList) {
			SceneDefinitionGraphNode sdgn = graphNode as SceneDefinitionGraphNode;
			if (sdgn == null) {
				continue;
			}
			sdgn.SceneActive = false;
			if (sdgn.SceneID.Equals(sceneID) && match==false) {
				// ga aktiviramo
				sdgn.SceneActive = true;
				CurrentSceneDefinitionNode = sdgn;
				match = true;
			}
		}
		// nismo nasli nekega super, postavimo se na inti stanje
		if (match == false) {
			SetSceneGraphToInitState();
		} 
	}

	public override void LoadObjectFromSavedData(string data) {
		if (string.IsNullOrEmpty(data)) {
			InitialiseGraphPart();
			return;
		}
		// curr scene sdg node id
		JumpToAnotherScene(data);
	}
	public override string GetObjectDataForSaving() {
		if (CurrentSceneDefinitionNode == null) {
			Debug.LogError("Condition graph:" + GraphName + " nothing to save to disk");
			return null;
		}
		return CurrentSceneDefinitionNode.SceneID; // save state is scene code 
	}
}
