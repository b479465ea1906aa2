/*
 * Emits signal S0 for a mouse leave event whose sender passes the source filter, and 0 for
 * anything else. A null event is logged as an error first. Apart from the event type it checks, it
 * matches the mouse enter verifier: same color, same size and a single S0 output.
 */
using UnityEngine;

public class MouseLeaveEventVerifier : BaseGUILogicEventVerifier {

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230,100);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.MouseClickVerifierColor;
        }
    }

    public override string GetHelpString()
    {
        return "Mouse leave event verifier:\nSignals OUT:\nS0 - verified event is mouse leave.";
    }

    public override NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic,LogicGraph logicGraph)
    {
        if(logicEvent == null)
        {
            Debug.LogError("MouseLeaveEventVerifier - logic event is null!");
            return 0;
        }

        MouseLeaveLogicEvent e = logicEvent as MouseLeaveLogicEvent;
        
        if(e  == null)
        {
            return 0;
        }

        // Unless any sender is allowed, the ID must equal either the running component's ID or the
        // configured specific ID.
        if (!AcceptFromAnyID)
        {
            if (AcceptFromMeOnly)
            {
                if (!logicEvent.FromComponentID.Equals(logic.ArchitectureComponentID))
                {
                    return 0;
                }
            }
            else
            {
                if (!logicEvent.FromComponentID.Equals(AcceptFromSpecificID))
                {
                    return 0;
                }
            }
        }

        return NodeSlotsFlags.S0;
    }

    public override void InitialiseEventVerifier()
    {
        base.InitialiseEventVerifier();
        // The wrapping graph node's SlotsOUT reads this value.
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override string ToString()
    {
        return "Mouse Leave";
    }
}
