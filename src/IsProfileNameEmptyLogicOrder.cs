/*
 * Tests whether a profiles menu has no selected profile name. It fires S0 for empty, S1 for a
 * non-empty name, and S2 when the menu cannot be resolved. The menu is located at start from the
 * serialized reference's component ID through ComponentManager, and the outcome is stored in
 * _result for OrderExecutionFinish.
 */
using UnityEngine;

public class IsProfileNameEmptyLogicOrder : BaseGUILogicOrder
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
    /// Runtime only. It starts at S2, the unresolved slot.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S2;

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.IsProfileNameEmptyOrderColor; }
    }

    public override string GetHelpString()
    {
        return 
        "Is profile name empty \n" +
        "General:\n" +
        "GUI:\n" +
        "LODuration: Immediately.\n" +
        "SlotsOut: S0 Empty S1 NotEmpty S2 unkwnown.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // A missing reference, an unknown ID or a wrong component type all give S2, so S2 never
        // means the name was inspected.
        if (ProfilesMenuComp == null)
        {
            _result = NodeSlotsFlags.S2;
            return;
        }

        BaseArchitectureComponent baseGameComponent;

        // Only the reference's ID is used here. The name is read from the instance
        // ComponentManager returns.
        if (false == ComponentManager.RetrieveAnyObject(ProfilesMenuComp.ArchitectureComponentID, out baseGameComponent))
        {
            _result = NodeSlotsFlags.S2;
            return;
        }

        ProfilesMenuComponent profileMenu = baseGameComponent as ProfilesMenuComponent;

        if (profileMenu == null)
        {
            _result = NodeSlotsFlags.S2;
            return;
        }

        // Null and empty names both count as empty, while a name made only of spaces goes to S1.
        if (string.IsNullOrEmpty(profileMenu.SelectedProfileName))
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

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Three outputs, matching the three values _result can hold.
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1 |
                              NodeSlotsFlags.S2;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // OnEnable initialises the copy during CreateInstance, and this order's values then
        // overwrite it.
        IsProfileNameEmptyLogicOrder copyLO = ScriptableObject.CreateInstance<IsProfileNameEmptyLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.ProfilesMenuComp = ProfilesMenuComp;

        return copyLO;
    }

    public override string ToString()
    {
        return "Is profile name empty";
    }
}
