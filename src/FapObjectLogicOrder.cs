/*
 * A logic-graph node that passes a FAP item event to a FAP game component's logic, naming the item
 * by the calling logic's ID. The event can be collecting or placing an item, entering or leaving a
 * silhouette, or taking an item into hand. On start the node resolves the component by ID, checks
 * types and dispatches at once. It then finishes on slot S0, and the copy method carries the
 * target and the action across.
 */
using UnityEngine;
public class FapObjectLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private FAPGameComponent _fapGameComponent = null;

    [SerializeField]
    private FapObjectActionEnum _objectAction = FapObjectActionEnum.CollectItem;
    public FAPGameComponent FapGameComponent
    {
        get
        {
            return _fapGameComponent;
        }
        set
        {
            _fapGameComponent = value;
        }
    }
    public FapObjectActionEnum ObjectAction
    {
        get
        {
            return _objectAction;
        }
        set
        {
            _objectAction = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250, 90);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.FapObjectOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "FAP object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// The caller logic must be present because every handled action sends its
    /// ArchitectureComponentID; missing references, failed lookups and type mismatches all return
    /// quietly.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (FapGameComponent == null)
            return;
        if (logic == null)
            return;
        BaseGameComponent component;
        if (!ComponentManager.RetrieveBaseGameComponent(FapGameComponent.ArchitectureComponentID, out component))
            return;
        var fapComponent = component as FAPGameComponent;
        if (fapComponent == null)
            return;
        var fapComponentLogic = fapComponent.ArchitectureComponentLogic as FAPComponentLogic;
        if (fapComponentLogic == null)
            return;
        // The same ID goes to whichever handler is chosen; for instance, with ObjectAction set to
        // PlaceItem and a caller ID of 3, the call is PlaceItem(3).
        switch (ObjectAction)
        {
            case FapObjectActionEnum.CollectItem:
                fapComponentLogic.CollectItem(logic.ArchitectureComponentID);
                break;
            case FapObjectActionEnum.PlaceItem:
                fapComponentLogic.PlaceItem(logic.ArchitectureComponentID);
                break;
            case FapObjectActionEnum.SilhouetteEnter:
                fapComponentLogic.SilhouetteEnter(logic.ArchitectureComponentID);
                break;
            case FapObjectActionEnum.SilhouetteExit:
                fapComponentLogic.SilhouetteExit(logic.ArchitectureComponentID);
                break;
            case FapObjectActionEnum.TakeItemIntoHand:
                fapComponentLogic.TakeItemIntoHand(logic.ArchitectureComponentID);
                break;
            // Only enum values without a case reach here; they are logged and skipped.
            default:
                Debug.LogError("Not all  FapObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
        }
    }
    /// <summary>
    /// Returns S0 whether or not a handler ran.
    /// </summary>
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Base fields and both settings are copied; the FAP component reference is shared with the
        // original.
        var copy = ScriptableObject.CreateInstance<FapObjectLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.FapGameComponent = this.FapGameComponent;
        copy.ObjectAction = this.ObjectAction;
        return copy;
    }
    public override string ToString()
    {
        return "Fap Object Action";
    }
}
