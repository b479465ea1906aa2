/*
 * Tries to create a new player profile from the text typed into an add-profile menu and turns the
 * outcome into one of seven output slots. OrderExecutionStart resolves the serialized component
 * reference to its live instance through ComponentManager and reaches that instance's logic
 * object. It passes the logic's current input value to ProfileManager and stores the mapped slot
 * in _result. OrderExecutionFinish only returns that value, so start must run before finish on
 * each execution.
 */
using UnityEngine;

public class CreateNewProfileLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Has value only for C# scipt so Post inspector serlialisation works properly.
    /// </summary>
    [SerializeField]
    private AddProfileMenuComponent _addProfileComponent = null;
    public AddProfileMenuComponent AddProfileComponent
    {
        get { return _addProfileComponent; }
        set { _addProfileComponent = value; }
    }

    /// <summary>
    /// Runtime result that is neither serialized nor copied. It starts at S6, the unknown slot, so
    /// a finish without a preceding start reports unknown.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S6;

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(230, 115); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.AddNewProfileOrderColor; }
    }

    public override string GetHelpString()
    {
        return
        "Add new profile\n" +
        "General:\n" +
        "GUI:\n" +
        "LODuration: Immediately.\n" +
        "SlotsOut: S0 Succes  S1 EmptyName  S2 Duplicit name  S3 WrongCharacters S4 NameTooLong S5 too many profiles S6 unkwnown.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Each lookup step below falls back to S6 when it fails: no reference, ID not found, wrong
        // component type, or a logic object of another type.
        if (AddProfileComponent == null)
        {
            _result = NodeSlotsFlags.S6;
            return;
        }

        BaseArchitectureComponent baseGameComponent;

        // Only the ID of the serialized reference is used. The instance actually acted on is the
        // one ComponentManager returns for that ID.
        if (false == ComponentManager.RetrieveAnyObject(AddProfileComponent.ArchitectureComponentID, out baseGameComponent))
        {
            _result = NodeSlotsFlags.S6;
            return;
        }

        AddProfileMenuComponent addProfileMenu = baseGameComponent as AddProfileMenuComponent;

        if (addProfileMenu == null)
        {
            _result = NodeSlotsFlags.S6;
            return;
        }

        AddProfileMenuComponentLogic addProfileMenuLogic = addProfileMenu.ArchitectureComponentLogic as AddProfileMenuComponentLogic;

        if (addProfileMenuLogic == null)
        {
            _result = NodeSlotsFlags.S6;
            return;
        }

        // The name is the menu logic's input value at the moment the order starts.
        AddProfileResultEnum addProfResult = MonoSingleton<ProfileManager>.Instance.AddNewPlayerProfile(addProfileMenuLogic.ActualInputValue);

        // Success, empty name, duplicate, wrong characters, too long and too many profiles map to
        // S0 through S5 in that order. Any other value goes to S6.
        switch (addProfResult)
        {
            case AddProfileResultEnum.Succefull:
            {
                _result = NodeSlotsFlags.S0;
                break;
            }
            case AddProfileResultEnum.EmptyName:
            {
                _result = NodeSlotsFlags.S1;
                break;
            }
            case AddProfileResultEnum.DuplicitName:
            {
                _result = NodeSlotsFlags.S2;
                break;
            }
            case AddProfileResultEnum.WrongCharacters:
            {
                _result = NodeSlotsFlags.S3;
                break;
            }
            case AddProfileResultEnum.NameTooLong:
            {
                _result = NodeSlotsFlags.S4;
                break;
            }
            case AddProfileResultEnum.TooManyProfiles:
            {
                _result = NodeSlotsFlags.S5;
                break;
            }
            default:
            {
                _result = NodeSlotsFlags.S6;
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
        // All seven result slots are declared, so every value the switch can store is an available
        // output.
        AvailableSignalsOUT = NodeSlotsFlags.S0 |
                              NodeSlotsFlags.S1 |
                              NodeSlotsFlags.S2 |
                              NodeSlotsFlags.S3 |
                              NodeSlotsFlags.S4 |
                              NodeSlotsFlags.S5 |
                              NodeSlotsFlags.S6;

        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // CreateInstance runs OnEnable, and so InitialiseLogicOrder, on the copy first. The
        // assignments below then overwrite those defaults with this order's values. The component
        // reference is assigned, not cloned.
        CreateNewProfileLogicOrder copyLO = ScriptableObject.CreateInstance<CreateNewProfileLogicOrder>();
        copyLO.LogicOrderID = LogicOrderID;
        copyLO.AvailableSignalsIN = AvailableSignalsIN;
        copyLO.AvailableSignalsOUT = AvailableSignalsOUT;
        copyLO.OrderDuration = OrderDuration;

        copyLO.AddProfileComponent = AddProfileComponent;

        return copyLO;
    }

    public override string ToString()
    {
        return "Add profile";
    }
}
