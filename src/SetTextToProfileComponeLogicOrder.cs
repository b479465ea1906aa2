/*
 * Copies the current text of one plane text object into a ProfilesMenuComponent's
 * SelectedProfileName. OrderExecutionStart checks both configured references, resolves each to its
 * live object through ComponentManager by ArchitectureComponentID and checks each has the expected
 * type. It then assigns the text and records S0; any failed step records S1 and stops.
 * OrderExecutionFinish returns the stored slot, so Start must run first.
 */
using UnityEngine;

public class SetTextToProfileComponeLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Used only for its ArchitectureComponentID; the text comes from the object that
    /// ComponentManager returns for that ID.
    /// </summary>
    [SerializeField]
    private PlaneTextObject _fromText;
    /// <summary>
    /// Also used only as an ID source; the live ProfilesMenuComponent is looked up on each run.
    /// </summary>
    [SerializeField]
    private ProfilesMenuComponent _toProfilesMenuComp;

    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public PlaneTextObject FromText
    {
        get
        {
            return this._fromText;
        }

        set
        {
            this._fromText = value;
        }
    }

    public ProfilesMenuComponent ToProfilesMenuComp
    {
        get
        {
            return this._toProfilesMenuComp;
        }

        set
        {
            this._toProfilesMenuComp = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(230f, 115f);
        }
    }

    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.SetTextToProfilesMenuCompOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Set Text to profiles menu comp\nGeneral:" + "\nGUI:" + "\nLODuration: Immediately." + "\nSlotsOut: S0-Successfully changed, S1-Not found.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Both references are checked before any lookup, so a missing target stops the order
        // before the source is resolved.
        if (this.FromText == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        if (this.ToProfilesMenuComp == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        PlaneObject component;

        if (!ComponentManager.RetrievePlaneObject(this.FromText.ArchitectureComponentID, out component))
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        PlaneTextObject textobject1 = component as PlaneTextObject;
        if (textobject1 == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        
        BaseArchitectureComponent textobject2;

        // The target uses RetrieveAnyObject, unlike the RetrievePlaneObject used for the source,
        // and its result must then be cast to ProfilesMenuComponent.
        if (!ComponentManager.RetrieveAnyObject(this.ToProfilesMenuComp.ArchitectureComponentID, out textobject2))
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }

        ProfilesMenuComponent toProfilesComponent = textobject2 as ProfilesMenuComponent;

        if (toProfilesComponent == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        // The text is read at run time, so the menu gets whatever the source holds at that moment,
        // not a value stored on the node.
        toProfilesComponent.SelectedProfileName = textobject1.Text;

        this._result = NodeSlotsFlags.S0;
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

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        SetTextToProfileComponeLogicOrder baseLogicOrder = ScriptableObject.CreateInstance<SetTextToProfileComponeLogicOrder>();
        baseLogicOrder.LogicOrderID = this.LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = this.OrderDuration;
        // Both references are shared with the original; _result is not copied, so the copy starts
        // at S1.
        baseLogicOrder.FromText = this.FromText;
        baseLogicOrder.ToProfilesMenuComp = this.ToProfilesMenuComp;
        return baseLogicOrder;
    }

    public override string ToString()
    {
        return "Set From Text To Profiles";
    }
}
