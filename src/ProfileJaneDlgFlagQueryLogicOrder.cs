/*
 * Compares the active profile's _ADD_BOOL3 with this node's DifficultySetFlag and branches: S0 on
 * equality, S1 otherwise. OrderExecutionStart reads the profile and stores the slot in _result,
 * and OrderExecutionFinish only returns it, so Start must come first. The node never writes to the
 * profile.
 */
using UnityEngine;

public class ProfileJaneDlgFlagQueryLogicOrder : BaseGUILogicOrder
{
    [SerializeField] bool _difficultySetFlag;

    /// <summary>
    /// Begins at S1 and is replaced on each Start. It is not serialized, so it is not saved with
    /// the node.
    /// </summary>
    NodeSlotsFlags _result = NodeSlotsFlags.S1;

    #region GETTERS-SETTERS
    public bool DifficultySetFlag { get => _difficultySetFlag; set => _difficultySetFlag = value; }

    #endregion

    #region SERIALIZED PROP OVERRIDES

    #region BASE LOGIC ORDER OVERRIDES
    public override Vector2 PrefferedGUISIze => new Vector2(230, 90);
    public override Color NodeColor => LogicGraphColorConstants.ProfileDifficultySetFlagQueryLogicOrderColor;
    #endregion
    #endregion

    public override string GetHelpString()
    {
        return 
            "Profile Jane Dlg Set Flag Query\n" +
            "General: Asks for set flag\n" +
            "GUI: ." +
            "\nLODuration: Immediately.\nSlotsOut: S0 True S1 False.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // This is equality of two bools, so true with true or false with false both give S0.
        if (ProfileManager.Instance.ActiveProfile._ADD_BOOL3 == DifficultySetFlag)
        {
            _result = NodeSlotsFlags.S0;
        }
        else
        {
            _result = NodeSlotsFlags.S1;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    #region INITIA LISERS
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        // S0 | S1 marks both outcomes as usable exits.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;

        OrderDuration = 0;
    }

    #endregion

    #region COPIES AND TOSTRINGS

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The clone gets the ID, the masks and DifficultySetFlag, and its _result starts fresh at
        // S1.
        ProfileJaneDlgFlagQueryLogicOrder o = ScriptableObject.CreateInstance<ProfileJaneDlgFlagQueryLogicOrder>();

        o.LogicOrderID = LogicOrderID;
        o.AvailableSignalsIN = AvailableSignalsIN;
        o.AvailableSignalsOUT = AvailableSignalsOUT;

        o.DifficultySetFlag = DifficultySetFlag;

        return o;
    }

    public override string ToString()
    {
        return "Profile Jane DLG Flag Query";
    }
    #endregion
}
