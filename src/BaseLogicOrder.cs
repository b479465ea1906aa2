/*
 * Holds the state shared by every logic order asset: an ID, a duration, and the input and output
 * slot masks. It also defines three execution hooks that a runner calls in order: start, a
 * per-frame update until the duration has passed, and finish, whose returned flags name the output
 * slots to fire. Unity calls OnEnable when the asset is created or loaded, and OnEnable runs
 * InitialiseLogicOrder, so subclasses set their slot masks and duration there.
 */
using UnityEngine;

/// <summary>
/// Base class for all Logic Orders.
/// </summary>
[System.Serializable]
public abstract class BaseLogicOrder : ScriptableObject
{
    /// <summary>
    /// This ID marks an order that has no assigned ID, and new orders start with it.
    /// </summary>
    public const int InvalidLOID = 0;

    [SerializeField]
    private float _orderDuration = 0;

    [SerializeField]
    private NodeSlotsFlags _availableSignalsIN = 0;

    [SerializeField]
    private NodeSlotsFlags _availableSignalsOUT = 0;

    [SerializeField]
    private int _logicOrderID = InvalidLOID;

    public virtual float OrderDuration
    {
        get { return _orderDuration; }
        // Negative durations are stored as 0, so -3 becomes 0.
        set { _orderDuration = Mathf.Max(0, value); }
    }

    public int LogicOrderID
    {
        get { return _logicOrderID; }
        set { _logicOrderID = value; }
    }

    public virtual NodeSlotsFlags AvailableSignalsIN
    {
        get
        {
            // When slot zero is missing, the getter writes it back into the field. Reading the
            // mask can therefore change serialized state, and the returned mask always has slot
            // zero activated by the helper.
            if (false == NodeSlotsHelper.SlotZeroActive(_availableSignalsIN))
            {
                _availableSignalsIN = NodeSlotsHelper.ActivateSlotZero(_availableSignalsIN);
            }

            return _availableSignalsIN;
        }

        protected set { _availableSignalsIN = value; }
    }

    public virtual NodeSlotsFlags AvailableSignalsOUT
    {
        get
        {
            if (false == NodeSlotsHelper.SlotZeroActive(_availableSignalsOUT))
            {
                _availableSignalsOUT = NodeSlotsHelper.ActivateSlotZero(_availableSignalsOUT);
            }

            return _availableSignalsOUT;
        }

        protected set { _availableSignalsOUT = value; }
    }
    
    public virtual void OnEnable()
    {
        hideFlags = HideFlags.NotEditable;
        InitialiseLogicOrder();
    }

    /// <summary>
    /// Sealed so that subclasses keep the base object's equality and hashing.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public sealed override bool Equals(object o)
    {
        return base.Equals(o);
    }

    public abstract string GetHelpString();

    /// <summary>
    /// Called when logic order starts.
    /// </summary>
    /// <param name="timeStart"></param>
    /// <param name="signalINFlags"></param>
    /// <param name="logic"></param>
    public virtual void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
    }

    /// <summary>
    /// Called every update until we time out.
    /// </summary>
    /// <param name="deltaTime"></param>
    public virtual void OrderExecutionUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// Called after time out,
    /// </summary>
    public virtual NodeSlotsFlags OrderExecutionFinish()
    {
        // Fire nothing.
        return NodeSlotsFlags.S0_Nothing;
    }

    public virtual void InitialiseLogicOrder()
    {
        OrderDuration = 0;
    }
}
