/*
 * Two immediate logic-graph nodes that work through the AchievementsManager singleton: one asks
 * whether a chosen achievement is complete and branches on the answer, and the other reports an
 * achievement event and always continues. In each node, OrderExecutionStart does the work and
 * OrderExecutionFinish returns the output slot. For the branching node, Finish must follow Start,
 * because it only reads the slot that Start stored. MakeCopyOfLogicOrder builds a fresh
 * ScriptableObject that carries the ID, the slot masks and the chosen achievement or event.
 */
using System.Xml.Serialization;
using UnityEngine;

public class AchievementCompleteLogicOrder : BaseGUILogicOrder {

    [SerializeField]
    private AchievementType _achievement;

    /// <summary>
    /// Output slot chosen by the last OrderExecutionStart; it starts at S1, so a Finish with no
    /// earlier Start reports not complete.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;


    #region properties
    // Properties
    public AchievementType Achievement {
        get {
            return _achievement;
        }

        set {
            _achievement = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 90);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.AchievementCompleteLogicOrderColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Achievement Complete\n" +
            "General:\n" +
            "GUI: .\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0 True S1 False.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // The manager's answer maps to S0 when the achievement is complete and S1 when it is not,
        // matching the help text.
        if (MonoSingleton<AchievementsManager>.Instance.AchievementComplete(this.Achievement)) {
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
        // Both output slots are exposed because this node branches; the event node below exposes
        // only S0.
        this.AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        AchievementCompleteLogicOrder copyOrder;
        // CreateInstance is needed because these orders derive from ScriptableObject, which must
        // not be built with new.
        copyOrder = ScriptableObject.CreateInstance<AchievementCompleteLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.Achievement = this.Achievement;
        return copyOrder;
    }

    public override string ToString() {
        return "Achievement Complete";
    }
}


public class AchievementEventLogicOrder : BaseGUILogicOrder {

    [SerializeField]
    private AchievementEventType _achiEvent;

    #region properties
    // Properties
    public AchievementEventType AchiEvent {
        get {
            return _achiEvent;
        }

        set {
            _achiEvent = value;
        }
    }

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 90);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.AchievementEventLogicOrderColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Achievement Event\n" +
            "General:\n" +
            "GUI: .\n" +
            "LODuration: Immediately.\n" +
            "SlotsOut: S0 allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        // The event is sent without checking any result, so the node goes on through S0 whatever
        // the manager does with it.
        MonoSingleton<AchievementsManager>.Instance.AchievementEvent(this.AchiEvent);
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder() {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        // A single output slot, since Finish returns S0 unconditionally.
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
        this.OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        AchievementEventLogicOrder copyOrder;
        // The copy carries the selected event through the property, so it fires the same event as
        // the original.
        copyOrder = ScriptableObject.CreateInstance<AchievementEventLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copyOrder.AchiEvent = this.AchiEvent;
        return copyOrder;
    }

    public override string ToString() {
        return "Achievement Event";
    }
}
