/*
 * Writes a profile's player name into a text object on the plane. OrderExecutionStart resolves the
 * live PlaneTextObject through ComponentManager using the configured object's
 * ArchitectureComponentID. It then sets that object's Text to either the active profile's name or
 * the name at UsedProfileIndex and records S0; any failed step records S1. OrderExecutionFinish
 * returns the stored slot, so Start must run first.
 */
using UnityEngine;

public class SetTextByProfileLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Serves only as the source of an ArchitectureComponentID; the text is written to the object
    /// that ComponentManager returns for that ID.
    /// </summary>
    [SerializeField]
    private PlaneTextObject _planeTextObject;
    [SerializeField]
    private bool _useActiveProfile;
    /// <summary>
    /// Read only when _useActiveProfile is false, and passed unchanged to
    /// ProfileManager.GetProfileNameAtIndex.
    /// </summary>
    [SerializeField]
    private int _useProfileIndex;

    private NodeSlotsFlags _result = NodeSlotsFlags.S1;

    public int UsedProfileIndex
    {
        get
        {
            return this._useProfileIndex;
        }

        set
        {
            this._useProfileIndex = value;
        }
    }

    public bool UseActiveProfile
    {
        get
        {
            return this._useActiveProfile;
        }

        set
        {
            this._useActiveProfile = value;
        }
    }

    public PlaneTextObject PlaneTextObject
    {
        get
        {
            return this._planeTextObject;
        }

        set
        {
            this._planeTextObject = value;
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
            return LogicGraphColorConstants.SetTextByProfileOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "Set Text\nGeneral: Set text to profile name." + "\nGUI:" + "\nLODuration: Immediately." + "\nSlotsOut: S0-Successfully changed, S1-Not found.";
    }

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (this.PlaneTextObject == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        PlaneObject component;

        // The lookup goes by ID rather than using the serialized reference directly; an ID that is
        // not found routes to S1.
        if (!ComponentManager.RetrievePlaneObject(this.PlaneTextObject.ArchitectureComponentID, out component))
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }
        // The object found must also be a PlaneTextObject; otherwise S1 is recorded and nothing is
        // written.
        PlaneTextObject textobject = component as PlaneTextObject;
        if (textobject == null)
        {
            this._result = NodeSlotsFlags.S1;


            return;
        }

        if (this.UseActiveProfile)
        {
            textobject.Text = MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerName;
            // TextAsKey is cleared in both branches so the name is shown as literal text rather
            // than used as a localisation key.
            textobject.TextAsKey = false;
        }
        else
        {
            textobject.Text = MonoSingleton<ProfileManager>.Instance.GetProfileNameAtIndex(this.UsedProfileIndex);
            textobject.TextAsKey = false;
        }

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
        SetTextByProfileLogicOrder baseLogicOrder = ScriptableObject.CreateInstance<SetTextByProfileLogicOrder>();
        baseLogicOrder.LogicOrderID = this.LogicOrderID;
        baseLogicOrder.AvailableSignalsIN = this.AvailableSignalsIN;
        baseLogicOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
        baseLogicOrder.OrderDuration = this.OrderDuration;
        // The copy shares the same PlaneTextObject reference rather than a new one; _result is not
        // copied, so the copy starts at S1.
        baseLogicOrder.PlaneTextObject = this.PlaneTextObject;
        baseLogicOrder.UseActiveProfile = this.UseActiveProfile;
        baseLogicOrder.UsedProfileIndex = this.UsedProfileIndex;
        return baseLogicOrder;
    }

    public override string ToString()
    {
        return "Set Text By Profile";
    }
}
