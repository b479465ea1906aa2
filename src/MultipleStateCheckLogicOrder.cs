/*
 * Checks several state graphs at once: entry i pairs a selected StateGraph with a StateGraphNode.
 * The order outputs S0 only when every pair is filled and each graph reports its node's StateID as
 * its current state; otherwise it outputs S1. NumberOfChecks owns the length of both arrays and
 * allocates or resizes them together, and the array getters call it when a field is null.
 * OrderExecutionStart computes the result at once and OrderExecutionFinish returns it, so Start
 * must run before Finish.
 */
using System.Xml.Serialization;
using UnityEngine;

public class MultipleStateCheckLogicOrder : BaseGUILogicOrder {
    /// <summary>
    /// We are saving only reference to state graph.
    /// Tried to serialize it all but it causes Unity lot of faults.
    /// </summary>
    [SerializeField]
    private StateGraph[] _selectedStateGraph;

    [SerializeField]
    private StateGraphNode[] _stateGraphNode;

    /// <summary>
    /// Not serialized; written by OrderExecutionStart and read back by OrderExecutionFinish.
    /// </summary>
    private NodeSlotsFlags _result;

    [SerializeField]
    private int _numberOfChecks = 1;

    #region properties
    // Properties
    public int NumberOfChecks {
        get { return _numberOfChecks; }
        set {
            // Kept between 1 and 25, so 0 becomes 1 and 30 becomes 25.
            int newVal = Mathf.Clamp(value, 1, 25);

            // When either array is missing, both are allocated fresh at the new length, so entries
            // held in the other array are dropped.
            if (_selectedStateGraph == null || _stateGraphNode == null) {
                _numberOfChecks = newVal;
                SelectedStateGraphs = new StateGraph[_numberOfChecks];
                StateGraphNodes = new StateGraphNode[_numberOfChecks];
                return;
            }
            if (newVal == _numberOfChecks) {
                return;
            }

            // Resizing keeps the leading entries. Going from 3 to 2 keeps entries 0 and 1. Going
            // from 2 to 5 keeps both and adds three null slots, which make execution output S1
            // until they are filled.
            _numberOfChecks = newVal;
            StateGraph[] selectedOld = SelectedStateGraphs;
            SelectedStateGraphs = new StateGraph[_numberOfChecks];

            // Copy old states graphs
            int numberOfElementsToCopy = Mathf.Min(selectedOld.Length, SelectedStateGraphs.Length);
            for (int i = 0; i < numberOfElementsToCopy; i++) {
                SelectedStateGraphs[i] = selectedOld[i];
            }

            StateGraphNode[] nodesOld = StateGraphNodes;
            StateGraphNodes = new StateGraphNode[_numberOfChecks];

            // Copy old state graph nodes
            int copy = Mathf.Min(nodesOld.Length, StateGraphNodes.Length);
            for (int i = 0; i < copy; i++) {
                StateGraphNodes[i] = nodesOld[i];
            }
        }
    }

    public StateGraph[] SelectedStateGraphs {
        get {
            // Reading a missing array resets the count to 1 and allocates both arrays with one
            // empty slot.
            if (_selectedStateGraph == null) {
                this.NumberOfChecks = 1;
            }
            return _selectedStateGraph;
        }

        private set {
            _selectedStateGraph = value;
        }
    }

    public StateGraphNode[] StateGraphNodes {
        get {
            if (_stateGraphNode == null) {
                this.NumberOfChecks = 1;
            }
            return _stateGraphNode;
        }

        private set {
            _stateGraphNode = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 150);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.MultipleStateCheckLogicOrdersColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Check Multiple States\n" +
            "General: \n" +
            "GUI .\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0 All states hold true , S1 Otherwise.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // Starts at S0; the first missing graph, missing node or failed state check switches the
        // result to S1 and ends the loop.
        _result = NodeSlotsFlags.S0;
        for (int i = 0; i < NumberOfChecks; i++) {
            if (this.SelectedStateGraphs[i] == null) {
                _result = NodeSlotsFlags.S1;
                return;
            }
            // Prevents nulls.
            if (this.StateGraphNodes[i] == null) {
                Debug.LogWarning("State graph nodes is null!  maybe you deleted node from the state graph and forgot to update logic graph.");
                _result = NodeSlotsFlags.S1;
                return;
            }
            if (!this.SelectedStateGraphs[i].CheckCurrentState(this.StateGraphNodes[i].StateID)) {
                _result = NodeSlotsFlags.S1;
                break;
            }
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return _result;
    }

    public override void InitialiseLogicOrder() {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        // A duration of 0 matches the help text: the order finishes immediately.
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        MultipleStateCheckLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<MultipleStateCheckLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.OrderDuration = this.OrderDuration;
        // The copy's arrays are still null here, so this allocates both at the right length before
        // the clones replace them. Clone is shallow, so the copy refers to the same StateGraph and
        // StateGraphNode objects.
        copyOrder.NumberOfChecks = this.NumberOfChecks;
        copyOrder.SelectedStateGraphs = (StateGraph[])this.SelectedStateGraphs.Clone();
        copyOrder.StateGraphNodes = (StateGraphNode[])this.StateGraphNodes.Clone();

        return copyOrder;
    }

    public override string ToString() {
        return "Multiple state check";
    }
}
