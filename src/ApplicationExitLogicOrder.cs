/*
 * A logic-graph node that quits the application as soon as it runs, then reports S0 from
 * OrderExecutionFinish. Application.Quit is ignored inside the Unity editor, so there the graph
 * carries on through S0.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ApplicationExitLogicOrder : BaseGUILogicOrder {
   
    #region properties
    // Properties

    public override Vector2 PrefferedGUISIze {
        get {
            return new Vector2(230, 70);
        }
    }

    public override Color NodeColor {
        get {
            return LogicGraphColorConstants.ApplicationExitLogicOrderColor;
        }
    }
    #endregion

    public override string GetHelpString() {
        return
            "Application Exit\n" +
            "General:  .\n" +
            "LODuration: TImmediate.\n" +
            "SlotsOut: S0-Always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic) {
        Application.Quit();       
    }

    public override NodeSlotsFlags OrderExecutionFinish() {
        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Unlike the other orders here, this initialiser does not set OrderDuration, which keeps
    /// whatever value the base initialiser gives it.
    /// </summary>
    public override void InitialiseLogicOrder() {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder() {
        ApplicationExitLogicOrder copyOrder;
        // The copy holds no settings of its own beyond the ID and the slot masks, because this
        // node has none.
        copyOrder = ScriptableObject.CreateInstance<ApplicationExitLogicOrder>();
        copyOrder.LogicOrderID = this.LogicOrderID;
        copyOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        copyOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        return copyOrder;
    }

    public override string ToString() {
        return "Application exit";
    }
}
