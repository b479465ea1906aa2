/*
 * Activates the profile selected in a profiles menu as the current player profile and reports the
 * result on S0 to S3. At start the serialized menu reference is resolved by component ID through
 * ComponentManager, and ProfileManager is asked to activate the menu's selected name. The mapped
 * slot is stored in _result, which OrderExecutionFinish returns.
 */
using UnityEngine;

public class SelectProfileLogicOrder : BaseGUILogicOrder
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
    /// Runtime only. It starts at S3, the unknown slot, and is reset by every start.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S3;

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.SelectProfileOrderColor; }
    }

    public override string GetHelpString()
    {
        return 
        "Select profile\n" +
        "General:\n" +
        "GUI:\n" +
        "LODuration: Immediately.\n" +
        "SlotsOut: S0 sucess S1 Empty name S2 Notfound S3 unkwnown.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each failed lookup step ends at S3 without calling ProfileManager.
        if (ProfilesMenuComp == null)
        {
            _result = NodeSlotsFlags.S3;
            return;
        }

        BaseArchitectureComponent baseGameComponent;

        if (false == ComponentManager.RetrieveAnyObject(ProfilesMenuComp.ArchitectureComponentID, out baseGameComponent))
        {
            _result = NodeSlotsFlags.S3;
            return;
        }

        ProfilesMenuComponent profileMenu = baseGameComponent as ProfilesMenuComponent;

        if (profileMenu == null)
        {
            _result = NodeSlotsFlags.S3;
            return;
        }

        // No empty check happens here; an EmptyName result from ProfileManager maps to S1. The
        // selected name is left as it is afterwards, unlike in the delete order.
        ActivateProfileResultEnum addProfResult = MonoSingleton<ProfileManager>.Instance.ActivateAnotherProfile(profileMenu.SelectedProfileName);

        // Success maps to S0, empty name to S1 and name not found to S2. Any other value maps to
        // S3.
        switch (addProfResult)
        {
            case ActivateProfileResultEnum.Succefull:
            {
                _result = NodeSlotsFlags.S0;
                break;
            }
            case ActivateProfileResultEnum.EmptyName:
            {
                _result = NodeSlotsFlags.S1;
                break;
            }
            case ActivateProfileResultEnum.NameNotFound:
            {
                _result = NodeSlotsFlags.S2;
                break;
            }
            default:
            {
                _result = NodeSlotsFlags.S3;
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
        // Four outputs, one for each value the switch can store.
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1 |
                              NodeSlotsFlags.S2 |
                              NodeSlotsFlags.S3;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // CreateInstance runs OnEnable on the copy, so these assignments override its initialised
        // defaults. The menu reference is assigned, not cloned.
        SelectProfileLogicOrder copyLO = ScriptableObject.CreateInstance<SelectProfileLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.ProfilesMenuComp = ProfilesMenuComp;

        return copyLO;
    }

    public override string ToString()
    {
        return "Select profile";
    }
}
