/*
 * Stores the configured ProfileDifficultyEnum into the active profile's PlayerDifficulty, calls
 * SaveProfilesList, and exits on S0. It is the writing side of the difficulty query node: after
 * this runs, a query whose DifficultyQuery equals Difficulty takes S0 until something changes the
 * profile again.
 */
using UnityEngine;

public class ProfileDifficultySetLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// This serialized difficulty is the value the node assigns, and MakeCopyOfLogicOrder carries
    /// it into clones.
    /// </summary>
    [SerializeField] ProfileDifficultyEnum _difficulty;

    #region GETTERS-SETTERS
    public ProfileDifficultyEnum Difficulty { get => _difficulty; set => _difficulty = value; }

    #endregion

    #region SERIALIZED PROP OVERRIDES

    #region BASE LOGIC ORDER OVERRIDES
    public override Vector2 PrefferedGUISIze => new Vector2(230, 90);
    public override Color NodeColor => LogicGraphColorConstants.ProfileDifficultySetLogicOrderColor;
    #endregion
    #endregion

    public override string GetHelpString()
    {
        return 
            "Profile difficulty Set\n" +
            "General: Sets current profile difficulty\n" +
            "GUI: ." +
            "\nLODuration: Immediately.\nSlotsOut: S0 Allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        ProfileManager.Instance.ActiveProfile.PlayerDifficulty = Difficulty;
        // The save follows every assignment, whether or not the difficulty actually changed.
        ProfileManager.Instance.SaveProfilesList();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    #region INITIA LISERS
    public override void InitialiseLogicOrder()
    {
        // Base setup runs first, so the signal masks and duration set after it are the values this
        // node keeps.
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0;
    }

    #endregion

    #region COPIES AND TOSTRINGS

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileDifficultySetLogicOrder o = ScriptableObject.CreateInstance<ProfileDifficultySetLogicOrder>();

        o.LogicOrderID = LogicOrderID;
        o.AvailableSignalsIN = AvailableSignalsIN;
        o.AvailableSignalsOUT = AvailableSignalsOUT;

        o.Difficulty = Difficulty;

        return o;
    }

    public override string ToString()
    {
        return "Profile Difficulty Set";
    }
    #endregion
}
