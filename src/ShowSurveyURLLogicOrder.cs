/*
 * Turns a graph signal into a call to SurveyManager.CallSurveyWebsite and continues on S0 every
 * time. The node has no settings, so every run makes the same call, and OrderExecutionFinish
 * returns S0 without looking at what Start did.
 */
using UnityEngine;

public class ShowSurveyURLLogicOrder : BaseGUILogicOrder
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
            return LogicGraphColorConstants.ShowSurveyURLLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Show surveys URL\nGeneral: ." + "\nGUI." + "\nLODuration: immediate." + "\nSlotsOut: S0-Always.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Runs once per incoming signal; nothing returned by the call affects the exit slot.
        MonoSingleton<SurveyManager>.Instance.CallSurveyWebsite();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// S0 is the only slot in either direction, matching the fixed result of OrderExecutionFinish.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    /// <summary>
    /// The ID, both masks and OrderDuration are all the state this class has to copy.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ShowSurveyURLLogicOrder profileSoftCursorFlagSetLogicOrder = ScriptableObject.CreateInstance<ShowSurveyURLLogicOrder>();
        profileSoftCursorFlagSetLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        profileSoftCursorFlagSetLogicOrder.OrderDuration = this.OrderDuration;
        return profileSoftCursorFlagSetLogicOrder;
    }

    public override string ToString()
    {
        return "Call survey URL";
    }
}
