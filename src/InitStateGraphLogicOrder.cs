/*
 * A logic-graph node that resets a chosen StateGraph to its init state and branches on whether a
 * graph was selected. OrderExecutionStart stores S0 after calling SetStateGraphToInitState, or S1
 * when no graph is set. OrderExecutionFinish returns that stored slot, so Finish has to follow
 * Start. Copies share the selected graph rather than duplicating it.
 */
using System.Xml.Serialization;
using UnityEngine;

public class InitStateGraphLogicOrder : BaseGUILogicOrder {
    /// <summary>
    /// We are saving only reference to state graph.
    /// Tried to serialize it all but it causes Unity lot of faults.
    /// </summary>
    [SerializeField]
    private StateGraph _selectedStateGraph = null;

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

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 90);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.InitStateGraphLogicOrdersColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Init State graph\n" +
            "General: Sets specific state graph to init state.\n" +
            "GUI SelectedStateGraph- Graph we want to init.\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0-Graph successfully init, " +
            "S1-Graph was not init- no graph selected.";
    }

    /// <summary>
    /// Slot picked by the last Start and read by Finish; it has no initializer, so before any Start
    /// it holds the enum's default value.
    /// </summary>
    private NodeSlotsFlags _result;
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // With no graph selected, the reset is skipped and S1 is reported; nothing is logged.
        if (this.SelectedStateGraph == null) {
            _result = NodeSlotsFlags.S1;
            return;
        }

        // S0 is set after this call, so S0 means the reset was requested, not that the graph
        // confirmed it.
        this.SelectedStateGraph.SetStateGraphToInitState();

        _result = NodeSlotsFlags.S0;
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return _result;
    }

    public override void InitialiseLogicOrder() {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        InitStateGraphLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<InitStateGraphLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.OrderDuration = this.OrderDuration;
        // Only the selection is copied, so the original and the copy act on the same graph.
        copyOrder.SelectedStateGraph = this.SelectedStateGraph;

        return copyOrder;
    }

    public override string ToString() {
        return "Init State Graph";
    }
}
