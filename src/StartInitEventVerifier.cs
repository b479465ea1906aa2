/*
 * Reacts to start init events, returning S0 when the event's sender passes the source filter. It
 * returns 0 for a null event (logged as an error), any other event type or a rejected sender. The
 * node is drawn at 230 by 85 in its own color, offers S0 as its single output after
 * initialisation, and its help text describes when the event is raised.
 */
using UnityEngine;

public class StartInitEventVerifier : BaseGUILogicEventVerifier {

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.StartInitVerifierColor;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230,85);
        }
    }

    public override string GetHelpString()
    {
        return "Start Init event verifier: StartInit event is created at objects unity methods Start() before first frame.\nSignals OUT:\nS0 - verified object has started.";
    }

    public override NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic,LogicGraph logicGraph)
    {
        if(logicEvent == null)
        {
            Debug.LogError("StartInitEventVerifier - logic event is null!");
            return 0;
        }

        StartInitLogicEvent e = logicEvent as StartInitLogicEvent;
        
        if(e  == null)
        {
            return 0;
        }

        // The sender filter is skipped under AcceptFromAnyID. Otherwise the ID must equal the
        // running component's ID (when AcceptFromMeOnly is set) or AcceptFromSpecificID.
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
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override string ToString()
    {
        return "Start Init";
    }
}
