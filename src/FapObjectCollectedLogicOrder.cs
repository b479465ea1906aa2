/*
 * A logic-graph node that branches on whether a given item has been collected in a FAP game
 * component. OrderExecutionStart makes the check and stores the outcome in _result, and
 * OrderExecutionFinish returns that outcome. Start must therefore run before Finish for the result
 * to reflect the current state. Slot S0 means collected; S1 means not collected, or that the check
 * could not be made.
 */
using UnityEngine;
public class FapObjectCollectedLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private FAPGameComponent _fapGameComponent = null;
    [SerializeField]
    private PlaneObjectVisual _collectingItem=null;

    /// <summary>
    /// Per-execution outcome; it is not serialized and not copied, since each start sets it anew.
    /// </summary>
    NodeSlotsFlags _result;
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
    public PlaneObjectVisual CollectingItem
    {
        get
        {
            return _collectingItem;
        }
        set
        {
            _collectingItem = value;
        }
    }

    public override Vector2 PrefferedGUISIze
    {
        get
        {
            return new Vector2(250, 110);
        }
    }
    public override Color NodeColor
    {
        get
        {
            return LogicGraphColorConstants.FapObjectCollectedOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "FAP object collected.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0- if collected  S1 if not collected.";
    }
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Defaulting to S1 first makes every early return below route to the not-collected slot;
        // for example, an unset CollectingItem yields S1.
        _result = NodeSlotsFlags.S1;
        if (FapGameComponent == null)
            return;
        if (CollectingItem == null)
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
        // The item is identified by its ArchitectureComponentID, not by the PlaneObjectVisual
        // reference itself.
        if (fapComponentLogic.IsItemCollected(CollectingItem.ArchitectureComponentID))
        {
            _result = NodeSlotsFlags.S0;
        }
    }
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // Returns whatever the latest start stored; it does not run the check again.
        return _result;
    }
    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Both output slots are declared because the result can be either one.
        AvailableSignalsOUT = NodeSlotsFlags.S0|NodeSlotsFlags.S1;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        var copy = ScriptableObject.CreateInstance<FapObjectCollectedLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.FapGameComponent = this.FapGameComponent;
        copy.CollectingItem = this.CollectingItem;
        return copy;
    }
    public override string ToString()
    {
        return "Fap Object Collected";
    }
}
