/*
 * Writes the configured Flag into the active profile's SoftCursorActvated when a signal arrives
 * and asks ProfileManager to save the profiles list, then continues on S0 every time. Nothing is
 * stored between Start and Finish, so Finish returns the fixed slot regardless of what Start did.
 */
using UnityEngine;

public class ProfileSoftCursorFlagSetLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private bool _flag;

    public bool Flag
    {
        get
        {
            return this._flag;
        }
        set
        {
            this._flag = value;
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
            return LogicGraphColorConstants.ProfileDifficultySetFlagSetLogicOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Soft Cursor Set Flag set\nGeneral: Sets profile Soft cursor set flag difficulty\nGUI: ." + "\nLODuration: Immediately." + "\nSlotsOut: S0 Allways.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The assignment comes before the save so the saved list already holds the new value;
        // every run saves, even when the flag already had that value.
        MonoSingleton<ProfileManager>.Instance.ActiveProfile.SoftCursorActvated = this.Flag;
        MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    /// <summary>
    /// Only S0 is offered in both directions, matching the fixed S0 that OrderExecutionFinish
    /// returns, and OrderDuration 0 matches the immediate duration in the help text.
    /// </summary>
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        this.AvailableSignalsIN = NodeSlotsFlags.S0;
        this.AvailableSignalsOUT = NodeSlotsFlags.S0;
        this.OrderDuration = 0f;
    }

    /// <summary>
    /// Copies the ID, both signal masks and Flag; OrderDuration is not copied.
    /// </summary>
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileSoftCursorFlagSetLogicOrder profileSoftCursorFlagSetLogicOrder = ScriptableObject.CreateInstance<ProfileSoftCursorFlagSetLogicOrder>();
        profileSoftCursorFlagSetLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagSetLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        profileSoftCursorFlagSetLogicOrder.Flag = this.Flag;
        return profileSoftCursorFlagSetLogicOrder;
    }

    public override string ToString()
    {
        return "Soft Cursor Flag Set";
    }
}
