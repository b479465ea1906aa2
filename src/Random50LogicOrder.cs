/*
 * Splits an incoming signal into two outputs at random. OrderExecutionStart does nothing, and the
 * choice is drawn inside OrderExecutionFinish from MultipurposeRandomGenerator, so each call to
 * Finish draws anew and repeated calls can give different slots.
 */
using UnityEngine;
using static RandomGenerators;

public class Random50LogicOrder : BaseGUILogicOrder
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
            return LogicGraphColorConstants.DelayLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Random 50\nGeneral:  50 percent chance to Get S0 or S1." + "\nGUI: " + "\nLODuration: SlotsOut: S0-Always.";
    }
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {

    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // Next(0, 2) is asked for a value in that range; 0 maps to S0 and 1 maps to S1, while the
        // default arm sends any other value to S0, so a slot is returned in every case.
        int v = MultipurposeRandomGenerator.Next(0, 2);
        switch (v)
        {
            case 0:
                {
                    return NodeSlotsFlags.S0;

                }
            case 1:
                {
                    return NodeSlotsFlags.S1;

                }
            default:
                return NodeSlotsFlags.S0;
        }
    }

    /// <summary>
    /// Sets only the slot masks: S0 in, and S0 and S1 out, covering both results that
    /// OrderExecutionFinish can return.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = (NodeSlotsFlags.S0 | NodeSlotsFlags.S1);
    }

    /// <summary>
    /// The copy takes the ID, both masks and OrderDuration; the class has no other state to carry.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        Random50LogicOrder profileSoftCursorFlagSetLogicOrder = ScriptableObject.CreateInstance<Random50LogicOrder>();
        profileSoftCursorFlagSetLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        profileSoftCursorFlagSetLogicOrder.OrderDuration = this.OrderDuration;
        return profileSoftCursorFlagSetLogicOrder;
    }

    public override string ToString()
    {
        return "Random 50";
    }
}
