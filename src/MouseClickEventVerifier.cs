/*
 * Checks whether an incoming logic event is a mouse click from an accepted component and maps the
 * click type to an output signal: left to S0, right to S1, middle to S2, and pinch also to S0.
 * Each click type passes only while its accept flag is set, and by default only left clicks do.
 * InitialiseEventVerifier declares all three signals as available outputs.
 */
using UnityEngine;

public class MouseClickEventVerifier : BaseGUILogicEventVerifier {

    [SerializeField]
    private bool _acceptLeftClick = true;
    [SerializeField]
    private bool _acceptRightClick = false;
    [SerializeField]
    private bool _acceptMiddleClick = false;
    [SerializeField]
    private bool _acceptPinch = false;

    public bool AcceptRightClick
    {
        get
        {
            return _acceptRightClick;
        }

        set
        {
            _acceptRightClick = value;
        }
    }

    public bool AcceptPinch
    {
        get
        {
            return _acceptPinch;
        }

        set
        {
            _acceptPinch = value;
        }
    }

    public bool AcceptMiddleClick
    {
        get
        {
            return _acceptMiddleClick;
        }

        set
        {
            _acceptMiddleClick = value;
        }
    }

    public bool AcceptLeftClick
    {
        get
        {
            return _acceptLeftClick;
        }

        set
        {
            _acceptLeftClick = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f,145f);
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
        return "Mouse click event verifier:\nSignals OUT:\nS0 - verified event is left click\nS1 - verified event is right click\nS2 - verified event is middle click ,  AK pouzivam pinch tak to sprav osobitne verifier pre pinch prtoze vracia S1 akoze left click";
    }

    public override NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic,LogicGraph logicGraph)
    {
        if(logicEvent == null)
        {
            Debug.LogError("MouseClickEventVerifier - logic event is null!");
            return 0;
        }

        MouseClickLogicEvent e = logicEvent as MouseClickLogicEvent;
        
        if(e  == null)
        {
            return 0;
        }

        // This is the source filter. With AcceptFromAnyID off, the event must come either from the
        // component running this logic (when AcceptFromMeOnly is set) or from
        // AcceptFromSpecificID. Any other sender yields no signal.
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

        // The flag stays 0 when the click type is disabled or unlisted, so one flag or none comes
        // back. For example, a right click with AcceptRightClick false returns 0.
        NodeSlotsFlags flag = 0;
        switch(e.MouseClickType)
        {
            case MouseClickType.LeftClick:
                if (_acceptLeftClick) flag = NodeSlotsFlags.S0;
                break;
            case MouseClickType.RightClick:
                if (_acceptRightClick) flag = NodeSlotsFlags.S1;
                break;
            case MouseClickType.MiddleClick:
                if (_acceptMiddleClick) flag = NodeSlotsFlags.S2;
                break;
            case MouseClickType.Pinch:
                // Pinch shares S0 with left click, so downstream nodes cannot tell the two apart
                // from the signal alone.
                if (_acceptPinch) flag = NodeSlotsFlags.S0;
                break;
        }

        return flag;
    }

    public override void InitialiseEventVerifier()
    {
        base.InitialiseEventVerifier();
        // Pinch needs no slot of its own because it reuses S0.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1 | NodeSlotsFlags.S2;
    }

    public override string ToString()
    {
        return "Mouse Click";
    }
}
