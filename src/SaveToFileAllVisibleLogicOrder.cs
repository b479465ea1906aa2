/*
 * Forwards a graph signal to GameVisualisationManager.SaveToFileAllVisible and then continues on
 * S0 every time. The order has no configurable fields and keeps no result between
 * OrderExecutionStart and OrderExecutionFinish, so the exit slot does not depend on how the save
 * went.
 */
using UnityEngine;

public class SaveToFileAllVisibleLogicOrder : BaseGUILogicOrder
{
    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f, 70f);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SaveToFileAllvisibleLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Save to file\nGeneral: ." + "\nGUI." + "\nLODuration: immediate." + "\nSlotsOut: S0-Always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Runs once per incoming signal; the call returns no value, so nothing here can route to
        // another slot.
        MonoSingleton<GameVisualisationManager>.Instance.SaveToFileAllVisible();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Only the ID, both slot masks and OrderDuration need copying, because the class adds no
    /// fields of its own.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        SaveToFileAllVisibleLogicOrder profileSoftCursorFlagSetLogicOrder = ScriptableObject.CreateInstance<SaveToFileAllVisibleLogicOrder>();
        profileSoftCursorFlagSetLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        profileSoftCursorFlagSetLogicOrder.OrderDuration = this.OrderDuration;
        return profileSoftCursorFlagSetLogicOrder;
    }

    public override string ToString()
    {
        return "Save to file all visible";
    }
}
