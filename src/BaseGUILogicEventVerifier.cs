/*
 * Adds the sender filter shared by GUI event verifiers, plus values used when drawing them.
 * AcceptFromAnyID turns filtering off. Otherwise, as DisplayTextEventVerifier applies it,
 * AcceptFromMeOnly limits events to the component running the graph, and with both flags off only
 * AcceptFromSpecificID is accepted. Subclasses supply the preferred node size.
 */
using UnityEngine;

/// <summary>
/// Automaton verifing the concrete events for all logic order nodes in LogicGraph and fires the appropriate ouputs.
/// </summary>
public abstract class BaseGUILogicEventVerifier : BaseLogicEventVerifier
{




    #region private fields

    /// <summary>
    /// True if accepted from component defined in _acceptFromID.
    /// </summary>
    [SerializeField]
    private bool _acceptFromMeOnly = false;

    /// <summary>
    /// True if accepted from any componentID.
    /// </summary>
    [SerializeField]
    private bool _acceptFromAnyID = true;

    /// <summary>
    /// Specific componentID from which logic event can be accepted.
    /// </summary>
    [SerializeField]
    private string _acceptFromSpecificID = string.Empty;

    #endregion


    #region public properties
    public bool AcceptFromAnyID
    {
        get { return _acceptFromAnyID; }
        set { _acceptFromAnyID = value; }
    }

    public string AcceptFromSpecificID
    {
        get { return _acceptFromSpecificID; }
        // A null value is ignored, so the ID is never null.
        set { if (value == null) { return; } _acceptFromSpecificID = value; }
    }

    public bool AcceptFromMeOnly
    {
        get { return _acceptFromMeOnly; }
        set { _acceptFromMeOnly = value; }
    }

    /// <summary>
    /// Node color in editor
    /// </summary>
    public virtual Color NodeColor
    {
        get { return Color.white; }
    }

    /// <summary>
    /// Preffered size when drawing in graph.
    /// </summary>
    public abstract Vector2 PrefferedGUISIze
    {
        get;
    }

    #endregion
}
