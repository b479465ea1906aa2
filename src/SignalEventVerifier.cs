/*
 * Passes a signal event on as S0 only when its sender is accepted and its signal string equals the
 * one configured on this verifier, so one graph can react to named signals. The configured string
 * starts empty, and its setter never stores null.
 */
using UnityEngine;

public class SignalEventVerifier : BaseGUILogicEventVerifier {

    [SerializeField]
    private string _signalString = string.Empty;

    public string SignalString
    {
        get
        {
            return _signalString;
        }
        set
        {
            // Null is ignored, which leaves the previous string in place.
            if(value == null)
            {
                return;
            }

            _signalString = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230,50+75);
        }
    }

    #region implemented abstract members of BaseLogicEventVerifier

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SignalVerifierColor;
        }
    }

    public override string GetHelpString()
    {
        return "Signal event verifier S0 verified signal";
    }

    public override NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic, LogicGraph logicGraph)
    {
        if(logicEvent == null)
        {
            Debug.LogError("MouseClickEventVerifier - logic event is null!");
            return 0;
        }

        SignalEvent e = logicEvent as SignalEvent;
        
        if(e  == null)
        {
            return 0;
        }

        // The sender filter runs before the string comparison. AcceptFromAnyID skips it,
        // AcceptFromMeOnly requires this component's ID, and otherwise the ID must match
        // AcceptFromSpecificID.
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

        // string.Equals is ordinal and case-sensitive, so a signal "Open" does not match a
        // configured "open".
        if(e.SignalString.Equals(SignalString))
        {
            return NodeSlotsFlags.S0;
        }

        return 0;
    }

    public override void InitialiseEventVerifier()
    {
        base.InitialiseEventVerifier();
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    #endregion implemented abstract members of BaseLogicEventVerifier
    public override string ToString()
    {
        return "Signal";
    }
}
