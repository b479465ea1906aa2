/*
 * Branches a logic graph on the active profile's difficulty. OrderExecutionStart compares
 * PlayerDifficulty with the configured ProfileDifficultyEnum value and stores S0 on a match or S1
 * otherwise, and OrderExecutionFinish returns that stored slot. The test is an exact enum
 * equality, so one node checks exactly one difficulty value.
 */
using UnityEngine;

public class ProfileDifficultyQueryLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// This serialized enum value is what the node tests against, and it is copied to clones
    /// through DifficultyQuery.
    /// </summary>
    [SerializeField] ProfileDifficultyEnum _difficultyQuery;

    /// <summary>
    /// Holds the answer between Start and Finish. It is neither serialized nor copied, so each
    /// instance keeps its own last answer.
    /// </summary>
    NodeSlotsFlags _result = NodeSlotsFlags.S1;

    #region GETTERS-SETTERS
    public ProfileDifficultyEnum DifficultyQuery { get => _difficultyQuery; set => _difficultyQuery = value; }

    #endregion

    #region SERIALIZED PROP OVERRIDES

    #region BASE LOGIC ORDER OVERRIDES
    public override Vector2 PrefferedGUISIze => new Vector2(230, 90);
    public override Color NodeColor => LogicGraphColorConstants.ProfileDifficultyQueryLogicOrderColor;
    #endregion
    #endregion

    public override string GetHelpString()
    {
        return
            "Profile difficulty query\n" +
            "General: Asks for current difficulty\n" +
            "GUI: ." +
            "\nLODuration: Immediately.\nSlotsOut: S0 True S1 False.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Example: with DifficultyQuery set to one value and the profile on another, the equality
        // fails and S1 is chosen.
        if (ProfileManager.Instance.ActiveProfile.PlayerDifficulty == DifficultyQuery)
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
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;

        OrderDuration = 0;
    }

    #endregion

    #region COPIES AND TOSTRINGS

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileDifficultyQueryLogicOrder o = ScriptableObject.CreateInstance<ProfileDifficultyQueryLogicOrder>();

        o.LogicOrderID = LogicOrderID;
        o.AvailableSignalsIN = AvailableSignalsIN;
        o.AvailableSignalsOUT = AvailableSignalsOUT;

        o.DifficultyQuery = DifficultyQuery;

        return o;
    }

    public override string ToString()
    {
        return "Profile Difficulty Query";
    }
    #endregion
}
