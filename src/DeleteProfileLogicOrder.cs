/*
 * Deletes the profile currently selected in a profiles menu and reports the outcome on one of five
 * output slots. OrderExecutionStart resolves the serialized menu reference by its component ID
 * through ComponentManager and asks ProfileManager to remove the selected name. It maps the result
 * into _result, which OrderExecutionFinish returns, so start has to run first on each execution.
 */
using UnityEngine;

public class DeleteProfileLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Has value only for C# scipt so Post inspector serlialisation works properly.
    /// </summary>
    [SerializeField]
    private ProfilesMenuComponent _profilesMenuComp = null;
    public ProfilesMenuComponent ProfilesMenuComp
    {
        get { return _profilesMenuComp; }
        set { _profilesMenuComp = value; }
    }

    /// <summary>
    /// Runtime only. It starts at S4, the unknown slot, and is overwritten on every start.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S4;

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.DeleteProfileOrderColor; }
    }

    public override string GetHelpString()
    {
        return 
        "Delete profile\n" +
        "General:\n" +
        "GUI:\n" +
        "LODuration: Immediately.\n" +
        "SlotsOut: S0 sucess + Source string is set to empty !!!!! , " +
        " S1 Empty name S2 Curently active S3 Not found S4 unkwnown.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // A missing reference, an unknown ID or a component of another type all end at S4 before
        // ProfileManager is called.
        if (ProfilesMenuComp == null)
        {
            _result = NodeSlotsFlags.S4;
            return;
        }

        BaseArchitectureComponent baseGameComponent;

        if (false == ComponentManager.RetrieveAnyObject(ProfilesMenuComp.ArchitectureComponentID, out baseGameComponent))
        {
            _result = NodeSlotsFlags.S4;
            return;
        }

        ProfilesMenuComponent profileMenu = baseGameComponent as ProfilesMenuComponent;

        if (profileMenu == null)
        {
            _result = NodeSlotsFlags.S4;
            return;
        }

        // Unlike profile creation, the name is read straight from the menu component rather than
        // from a logic object.
        RemoveProfileResultEnum removeProfResult = MonoSingleton<ProfileManager>.Instance.RemovePlayerProfile(profileMenu.SelectedProfileName);

        // Results map as follows: success to S0, empty name to S1, currently active to S2, not
        // found to S3, and anything else to S4. Only success changes the menu.
        switch (removeProfResult)
        {
            case RemoveProfileResultEnum.Succefull:
            {
                // Set name to empy, so it is not added in anothre LO action in chain.
                profileMenu.SelectedProfileName = string.Empty;
                _result = NodeSlotsFlags.S0;
                break;
            }
            case RemoveProfileResultEnum.EmptyName:
            {
                _result = NodeSlotsFlags.S1;
                break;
            }
            case RemoveProfileResultEnum.CurrentlyActive:
            {
                _result = NodeSlotsFlags.S2;
                break;
            }
            case RemoveProfileResultEnum.NotFound:
            {
                _result = NodeSlotsFlags.S3;
                break;
            }
            default:
            {
                _result = NodeSlotsFlags.S4;
                break;
            }
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }   

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Five slots are declared, one for each value the switch can store.
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1 |
                              NodeSlotsFlags.S2 |
                              NodeSlotsFlags.S3 |
                              NodeSlotsFlags.S4;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy gets its defaults from OnEnable during CreateInstance, then this order's values
        // replace them. _result is not copied.
        DeleteProfileLogicOrder copyLO = ScriptableObject.CreateInstance<DeleteProfileLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.ProfilesMenuComp = ProfilesMenuComp;

        return copyLO;
    }

    public override string ToString()
    {
        return "Delete profile";
    }
}
