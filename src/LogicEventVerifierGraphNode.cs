/*
 * Wraps one event verifier as a node of the logic graph. The node forwards its output slots, size,
 * color and help text to that verifier. While no verifier is assigned it falls back to the base
 * node's size and color, zero output slots and an empty help string. It reports no input slots,
 * and both slot setters discard what they are given, so the slots follow the verifier alone.
 */
using UnityEngine;

public class LogicEventVerifierGraphNode : BaseLogicGraphNode {

    [SerializeField]
    private BaseGUILogicEventVerifier _logicEventVerifier;

    public BaseGUILogicEventVerifier LogicEventVerifier
    {
        get
        {
            return _logicEventVerifier;
        }
        set
        {
            _logicEventVerifier = value;
        }
    }

    public override NodeSlotsFlags SlotsIN
    {
        get
        {
            return 0;
        }
        set
        {
            //do nothig, can't set
        }
    }

    public override NodeSlotsFlags SlotsOUT
    {
        get
        {
            // For a mouse click verifier this yields S0|S1|S2 once its InitialiseEventVerifier has
            // run.
            if(LogicEventVerifier != null)
            {
                return LogicEventVerifier.AvailableSignalsOUT;
            }
            return 0;
        }
        set
        {
            //do nothing,can't set
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            if(LogicEventVerifier != null)
            {
                return LogicEventVerifier.PrefferedGUISIze;
            }
            else
            {
                return base.PrefferedGUISIze;
            }
        }
    }

    public override Color NodeColor
    {
        get
        {
            if(LogicEventVerifier != null)
            {
                return LogicEventVerifier.NodeColor;
            } 
            else
            {
                return base.NodeColor;
            }
        }
    }

    public override string GetNodeHelp()
    {
        if(LogicEventVerifier == null)
        {
            return string.Empty;
        }

        return LogicEventVerifier.GetHelpString();
    }

    public override string ToString()
    {
        return "V: " + (LogicEventVerifier == null ? "null" : LogicEventVerifier.ToString());
    }
}
