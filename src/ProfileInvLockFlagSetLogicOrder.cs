/*
 * Writes this node's Flag into the active profile's InventoryLocked, calls SaveProfilesList, and
 * always exits on S0. The InvLock query node reads the same field, so this node decides which exit
 * that query takes later for a given configured value.
 */
using UnityEngine;

public class ProfileInvLockFlagSetLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// This serialized value becomes InventoryLocked when the node runs.
    /// </summary>
    [SerializeField] bool _flag;

    #region GETTERS-SETTERS
    public bool Flag { get => _flag; set => _flag = value; }

    #endregion

    #region SERIALIZED PROP OVERRIDES

    #region BASE LOGIC ORDER OVERRIDES
    public override Vector2 PrefferedGUISIze => new Vector2(230, 90);
    public override Color NodeColor => LogicGraphColorConstants.ProfileDifficultySetFlagSetLogicOrderColor;
    #endregion
    #endregion

    public override string GetHelpString()
    {
        return 
            "InvLock Set Flag set\n" +
            "General: Sets InvLock set flag difficulty\n" +
            "GUI: ." +
            "\nLODuration: Immediately.\nSlotsOut: S0 Allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The write sits in OrderExecutionStart, while OrderExecutionFinish only reports S0 and
        // touches no profile data.
        ProfileManager.Instance.ActiveProfile.InventoryLocked = Flag;
        ProfileManager.Instance.SaveProfilesList();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    #region INITIA LISERS
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        // A zero duration fits a write that happens in one step.
        OrderDuration = 0;
    }

    #endregion

    #region COPIES AND TOSTRINGS

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileInvLockFlagSetLogicOrder o = ScriptableObject.CreateInstance<ProfileInvLockFlagSetLogicOrder>();

        o.LogicOrderID = LogicOrderID;
        o.AvailableSignalsIN = AvailableSignalsIN;
        o.AvailableSignalsOUT = AvailableSignalsOUT;

        // Flag is carried into the copy so the clone writes the same value.
        o.Flag = Flag;

        return o;
    }

    public override string ToString()
    {
        return "InvLock Flag Set";
    }
    #endregion
}
