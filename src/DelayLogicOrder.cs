/*
 * A logic order that does no work of its own when it starts and always finishes on S0. Its one
 * setting, Delay in seconds, is mirrored into OrderDuration, so the order's duration in the graph
 * equals its delay.
 */
using UnityEngine;

public class DelayLogicOrder : BaseGUILogicOrder {
    [SerializeField]
    private float _delay = 0f;

    public float Delay {
        get {
            return _delay;
        }

        // Both fields are written together, so every assignment through this setter keeps
        // OrderDuration equal to the delay.
        set {
            _delay = value;
            OrderDuration = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 70);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.DelayLogicOrderColor;
        }
    }

    public override string GetHelpString() {
        return
            "Delay\n" +
            "General:  Puts delay into logic graph path.\n" +
            "GUI: Delay: duration of the delay in seconds.\n" +
            "LODuration: The same as Delay value.\n" +
            "SlotsOut: S0-Always.";
    }

    /// <summary>
    /// Nothing to do at start; the order's only effect is the duration that the Delay setter gives
    /// it.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder() {
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// OrderDuration is not copied on its own: assigning Delay on the copy sets it through the
    /// setter.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        DelayLogicOrder copyOrder;
        copyOrder = ScriptableObject.CreateInstance<DelayLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.Delay = this.Delay;
        return copyOrder;
    }

    public override string ToString() {
        return "Delay";
    }
}
