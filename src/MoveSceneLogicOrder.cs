/*
 * A logic-graph node that moves a scene definition graph to a chosen scene, using two saved
 * references: the graph and the node whose SceneID is the target. OrderExecutionStart checks both
 * references, calls MoveToAnotherScene, and stores S0 on success or S1 on any miss or failure.
 * OrderExecutionFinish returns that stored slot. The move happens only on the graph, and the node
 * creates or destroys no objects.
 */
using System.Xml.Serialization;
using UnityEngine;

public class MoveSceneLogicOrder : BaseGUILogicOrder {
    /// <summary>
    /// We are saving only reference to scene definition graph.
    /// Tried to serialize it all but it causes Unity lot of faults.
    /// </summary>
    [SerializeField]
    private SceneDefinitionGraph _selectedSceneDefinitionGraph = null;

    /// <summary>
    /// Target node; only its SceneID is read when the order runs. It can be left dangling if the
    /// node is deleted from the scene definition graph.
    /// </summary>
    [SerializeField]
    private SceneDefinitionGraphNode _sceneDefNode = null;
    
    #region properties
    // Properties
    public SceneDefinitionGraph SelectedSceneDefinitionGraph {
        get {
            return _selectedSceneDefinitionGraph;
        }

        set {
            _selectedSceneDefinitionGraph = value;
        }
    }

    public SceneDefinitionGraphNode SceneDefNode {
        get {
            return _sceneDefNode;
        }

        set {
            _sceneDefNode = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 115);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.MoveSceneLogicOrderColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Move Scene\n" +
            "General: Tries to move from current scene to specific Scene in state graph " +
            " This is only move on graph this will not instantiate or destry anything.\n" +
            "GUI: Selected graph and selected scene we want to move to.\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0- If we moved to desired state ID.\n" +
            "S1-SceneDefinition graph or sceneID not selected od we could not move to desired scene\nNote: Returns S0 if we already are in desired scene.";
    }

    private NodeSlotsFlags _result;
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // A missing graph counts as not configured and yields S1 silently, whereas a missing node
        // also logs a warning.
        if (this.SelectedSceneDefinitionGraph == null) {
            _result = NodeSlotsFlags.S1;
            return;
        }
        if (this.SceneDefNode == null) {
            Debug.LogWarning("Scene def node is null!  maybe you deleted node from the scene definition graph and forgot to update logic graph.");
            _result = NodeSlotsFlags.S1;
            return;
        }

        // S0 depends only on MoveToAnotherScene returning true, so the help text's
        // already-in-scene case rests on that method returning true.
        if (this.SelectedSceneDefinitionGraph.MoveToAnotherScene(this.SceneDefNode.SceneID)) {
            _result = NodeSlotsFlags.S0;
        } else {
            _result = NodeSlotsFlags.S1;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return _result;
    }

    public override void InitialiseLogicOrder() {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        // Zero duration, so the move and the branch choice both complete within
        // OrderExecutionStart.
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        MoveSceneLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<MoveSceneLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.OrderDuration = this.OrderDuration;
        // Graph and node are copied together, so the copy aims at the same scene of the same
        // graph.
        copyOrder.SelectedSceneDefinitionGraph = this.SelectedSceneDefinitionGraph;
        copyOrder.SceneDefNode = this.SceneDefNode;

        return copyOrder;
    }

    public override string ToString() {
        return "Move To Scene";
    }
}
