/*
 * Turns a graph signal into a branch on the active profile's soft cursor setting.
 * OrderExecutionStart compares ProfileManager's active profile SoftCursorActvated with the
 * configured DifficultySetFlag and stores S0 in _result on a match or S1 otherwise.
 * OrderExecutionFinish hands that stored slot back. The two calls must run in that order, since
 * Finish only reads what Start wrote.
 */
using UnityEngine;

public class ProfileSoftCursorFlagQueryLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private bool _difficultySetFlag;

    /// <summary>
    /// Holds the slot chosen by the last OrderExecutionStart; before any run it is S1, so calling
    /// Finish before Start reports the false branch.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public bool DifficultySetFlag
    {
        get
        {
            return this._difficultySetFlag;
        }
        set
        {
            this._difficultySetFlag = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f, 90f);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.ProfileDifficultySetFlagQueryLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Profile Soft Cursor Flag Query\nGeneral: Asks for soft cursor set flag\nGUI: ." + "\nLODuration: Immediately." + "\nSlotsOut: S0 True S1 False.";
    }

    /// <summary>
    /// Equality, not truth, decides the branch: with DifficultySetFlag false, a profile whose soft
    /// cursor is off also yields S0, while one whose soft cursor is on yields S1.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.SoftCursorActvated == this.DifficultySetFlag)
        {
            this._result = NodeSlotsFlags.S0;
        }
        else
        {
            this._result = NodeSlotsFlags.S1;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return this._result;
    }

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = (NodeSlotsFlags.S0 | NodeSlotsFlags.S1);
        this.OrderDuration = 0f;
    }

    /// <summary>
    /// The copy gets the ID, both signal masks and the flag; _result is not carried over, so the
    /// copy starts at S1 until it runs.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileSoftCursorFlagQueryLogicOrder profileSoftCursorFlagQueryLogicOrder = ScriptableObject.CreateInstance<ProfileSoftCursorFlagQueryLogicOrder>();
        profileSoftCursorFlagQueryLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagQueryLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagQueryLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        profileSoftCursorFlagQueryLogicOrder.DifficultySetFlag = this.DifficultySetFlag;
        return profileSoftCursorFlagQueryLogicOrder;
    }

    public override string ToString()
    {
        return "Profile Soft Cursor Flag Query";
    }
}
