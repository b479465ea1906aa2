/*
 * A logic-graph node that moves a StateGraph to the state held by a chosen StateGraphNode.
 * OrderExecutionStart checks that the graph and node are both set, passes the node's StateID to
 * MoveToAnotherState, and stores S0 when that returns true or S1 otherwise. OrderExecutionFinish
 * returns the stored slot, so Finish must follow Start.
 */
using System.Xml.Serialization;
using UnityEngine;

public class MoveStateLogicOrder : BaseGUILogicOrder {
    /// <summary>
    /// We are saving only reference to state graph.
    /// Tried to serialize it all but it causes Unity lot of faults.
    /// </summary>
    [SerializeField]
    private StateGraph _selectedStateGraph = null;

    /// <summary>
    /// Target state node; only its StateID is used. It goes stale if the node is removed from the
    /// state graph, which Start reports with a warning.
    /// </summary>
    [SerializeField]
    private StateGraphNode _stateGraphNode = null;

    #region properties
    // Properties
    public StateGraph SelectedStateGraph {
        get {
            return _selectedStateGraph;
        }

        set {
            _selectedStateGraph = value;
        }
    }

    public StateGraphNode StateGraphNode {
        get {
            return _stateGraphNode;
        }

        set {
            _stateGraphNode = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 115);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.StateGraphMoveStateLogicOrdersColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "State Graph Move State\n" +
            "General: Tries to move from current state fo specific state in state graph.\n" +
            "GUI: Selected graph and selected state we want to move to.\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0- If we moved to desired state ID.\n" +
            "S1-State graph or state id no selected od we could move to desired state\nNote: Returns S0 if we already are in desired state.";
    }

    private NodeSlotsFlags _result;
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // No graph means the order is unconfigured; S1 is returned without logging.
        if (this.SelectedStateGraph == null) {
            _result = NodeSlotsFlags.S1;
            return;
        }
        // A null node usually means the state graph was edited after this logic graph was set up,
        // so a warning is logged as well as returning S1.
        if (this.StateGraphNode == null) {
            Debug.LogWarning("State graph node is null!  maybe you deleted node from the state graph and forgot to update logic graph.");
            _result = NodeSlotsFlags.S1;
            return;
        }

        // Whether moving to the current state counts as success is decided by MoveToAnotherState;
        // S0 follows only from its true result.
        if (this.SelectedStateGraph.MoveToAnotherState(this.StateGraphNode.StateID)) {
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
        // Zero duration, so the move and the branch choice both finish within OrderExecutionStart.
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        MoveStateLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<MoveStateLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.OrderDuration = this.OrderDuration;
        // Graph and node are copied as a pair so the copy targets the same state.
        copyOrder.SelectedStateGraph = this.SelectedStateGraph;
        copyOrder.StateGraphNode = this.StateGraphNode;

        return copyOrder;
    }

    public override string ToString() {
        return "Move To State";
    }
}
