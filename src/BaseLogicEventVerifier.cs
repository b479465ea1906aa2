/*
 * Base for ScriptableObject verifiers that turn a logic event into the set of out slots to fire.
 * OnEnable locks the asset against inspector editing and then calls InitialiseEventVerifier, where
 * subclasses declare their available signals.
 */
using UnityEngine;

/// <summary>
/// Basic abstract parent of event recieving and paring in graphicsComponentLogic.
/// </summary>
public abstract class BaseLogicEventVerifier : ScriptableObject
{

    #region private fields
    [SerializeField]
    private NodeSlotsFlags _availableSignalsOUT;




    #endregion

    #region public properties

    public virtual NodeSlotsFlags AvailableSignalsOUT
    {
        get
        {
            // Slot zero is forced on every time the value is read, so every verifier exposes at
            // least that slot.
            if (!NodeSlotsHelper.SlotZeroActive(_availableSignalsOUT))
            {
                _availableSignalsOUT = NodeSlotsHelper.ActivateSlotZero(_availableSignalsOUT);
            }
            return _availableSignalsOUT;
        }
        protected set
        {
            _availableSignalsOUT = value;
        }
    }
    #endregion

    #region unity component cycle methods


    public virtual void OnEnable()
    {
        hideFlags = HideFlags.NotEditable;
        InitialiseEventVerifier();
    }
    #endregion

    #region public methods
    public abstract string GetHelpString();

    /// <summary>
    /// The default returns NONE, which CheckNewEventOnLogicGraph treats as not accepted, so nothing
    /// is followed.
    /// </summary>
    public virtual NodeSlotsFlags VerifyLogicEvent(BaseLogicEvent logicEvent, GraphicArchitectureComponentLogic logic, LogicGraph logicGraph)
    {
        return NodeSlotsFlags.NONE;
    }
    
    /// <summary>
    /// Initialise all  members and variables in verifier. Called on enable.
    /// </summary>
    public virtual void InitialiseEventVerifier()
    {

    }
    #endregion




}
