/*
 * Accepts text display events and, before the graph runs, primes two logic orders from the same
 * graph, picked by LOID. A set-text order gets the text and its key flag, and a delay order gets
 * how long the text should show. CheckNewEventOnLogicGraph calls this verifier before orders are
 * copied, so the copies made for this event carry the new values. Acceptance returns S0.
 */
using UnityEngine;

/// <summary>
/// Event verifier accepting display text events, sets the text and dely logic oreder durations after found by LOID.
/// </summary>
public class DisplayTextEventVerifier : BaseGUILogicEventVerifier
{

    #region private fields

    /// <summary>
    /// LOID of set text logic order.
    /// </summary>
    [SerializeField]
    private int _setTextLOID = 0;

    /// <summary>
    /// LOID of delay logic order.
    /// </summary>
    [SerializeField]
    private int _delayLOID = 0;




    #endregion

    #region public properties

    public int DelayLOID
    {
        get { return _delayLOID; }
        set { _delayLOID = value; }
    }

    public int SetTextLOID
    {
        get { return _setTextLOID; }
        set { _setTextLOID = value; }
    }


    /// <summary>
    /// Preffered size when drawing in graph.
    /// </summary>
    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230, 145);
        }
    }

    /// <summary>
    /// Special color just for text display
    /// </summary>
    public override Color NodeColor
    {
        get
        {

            return LogicGraphColorConstants.DisplayTextVerifierColor;
        }
    }
    #endregion

    #region public methods

    /// <summary>
    /// Help string.
    /// </summary>
    /// <returns></returns>

    public override string GetHelpString()
    {
            return "Display text event veerifier,    Sets logic orders SetText(Text,TextAsKey)  Delay(Duration) if found by LOID   orders are searched withing the same graph  then   returned  S0 if accepted.";
    }

    /// <summary>
    /// Sets and delays the logic orders found by LOID if there are any.
    /// </summary>
    /// <param name="logicEvent"></param>
    /// <param name="logic"></param>
    /// <param name="logicGraph"></param>
    /// <returns></returns>
    public override NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic, LogicGraph logicGraph)
    {
        if(logicGraph == null)
        {
            return NodeSlotsFlags.NONE;
        }
        if(logicEvent == null)
        {
            Debug.LogError("VerifyLogicEvent - logic event is null!");
            return NodeSlotsFlags.NONE;
        }
        DisplayTextLogicEvent e = logicEvent as DisplayTextLogicEvent;
        if(e == null)
        {
            return NodeSlotsFlags.NONE;
        }
        // Null or empty text is rejected before the sender checks, so neither order is touched.
        if(string.IsNullOrEmpty(e.TextToDisplay))
        {
            return NodeSlotsFlags.NONE;
        }

        // Sender filter: with AcceptFromAnyID off, AcceptFromMeOnly requires the event to come
        // from this component's own ArchitectureComponentID; with both flags off it must come from
        // AcceptFromSpecificID.
        if(!AcceptFromAnyID)
        {
            if(AcceptFromMeOnly && logicEvent.FromComponentID.Equals(logic.ArchitectureComponentID) == false)
            {
                return NodeSlotsFlags.NONE;
            }
        }

        if(!AcceptFromAnyID)
        {
            if(!AcceptFromMeOnly && logicEvent.FromComponentID.Equals(AcceptFromSpecificID) == false)
            {
                return NodeSlotsFlags.NONE;
            }
        }

        // A missing order, or one of another type, yields null and is skipped; the event is still
        // accepted.
        SetTextLogicOrder setTextOrder = logicGraph.GetLogicOrderByLOID(SetTextLOID) as SetTextLogicOrder;
        if(setTextOrder != null)
        {
            setTextOrder.Text = e.TextToDisplay;
            setTextOrder.TextAsKey = e.TextAsKey;
        }

        DelayLogicOrder delayOrder = logicGraph.GetLogicOrderByLOID(DelayLOID) as DelayLogicOrder;
        if(delayOrder != null)
        {
            if(e.UseDurationAlg)
            {
                if(e.TextAsKey)
                {
                    // With TextAsKey set, the duration is measured on the localised string rather
                    // than on the key.
                    delayOrder.Delay = DurationAlg(LocalisationManager.GetItem(e.TextToDisplay));
                }
                else
                {
                    delayOrder.Delay = DurationAlg(e.TextToDisplay);
                }
            }
            else
            {
                delayOrder.Delay = e.DisplayDuration;
            }

        }

        // S0 is returned even when neither order was found.
        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Duration alg for given text.
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private float DurationAlg(string text)
    {


        // The duration grows linearly with character count: 100 characters give 100 × 0.089 = 8.9.
        return text.Length * 0.089f;
    }

    /// <summary>
    /// Available singnals.
    /// </summary>
    public override void InitialiseEventVerifier()
    {
        base.InitialiseEventVerifier();
        // Declares S0 as the only out signal; AvailableSignalsOUT's getter would force slot zero
        // on anyway.
        AvailableSignalsOUT = NodeSlotsFlags.S0;
    }

    public override string ToString()
    {
        return "Display Text";
    }
    #endregion
}
