/*
 * Sorts the active profile into one of three output slots by its player name and
 * DifficultySetFlag: S2 when the name differs from ProfileData.DefaultPlayerName, S0 when the name
 * is the default and the flag is set, and S1 when the name is the default and the flag is clear.
 * OrderExecutionStart stores the slot in _result and OrderExecutionFinish returns it, so Start
 * must run first.
 */
using UnityEngine;

public class ProfileWantedDefProfileLogicOrder : BaseGUILogicOrder
{

    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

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
        return "Is default profile name wanted  S0 - is wanted S1 Is Potentionaly. NOT Wanted, S3 is not default profile no action";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The name test runs first, so a profile with a custom name reaches S2 whatever its flag;
        // a default name with the flag true gives S0, and with the flag false gives S1.
        if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerName != ProfileData.DefaultPlayerName)
        {
            this._result = NodeSlotsFlags.S2;
        }
        else if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.DifficultySetFlag && MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerName == ProfileData.DefaultPlayerName)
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
        // All three slots that OrderExecutionStart can pick are offered as outputs.
        this.AvailableSignalsOUT = (NodeSlotsFlags.S0 | NodeSlotsFlags.S1| NodeSlotsFlags.S2);
        this.OrderDuration = 0f;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        ProfileWantedDefProfileLogicOrder profileSoftCursorFlagQueryLogicOrder = ScriptableObject.CreateInstance<ProfileWantedDefProfileLogicOrder>();
        profileSoftCursorFlagQueryLogicOrder.LogicOrderID = this.LogicOrderID;
        profileSoftCursorFlagQueryLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        profileSoftCursorFlagQueryLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        return profileSoftCursorFlagQueryLogicOrder;
    }

    public override string ToString()
    {
        return "Wanted def profile.";
    }
}
