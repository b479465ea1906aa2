/*
 * A logic-graph node that triggers the hint action of a FAP game component. On start it finds the
 * component by the assigned component's ID, checks the component and logic types, and calls
 * HintClick; it then finishes on slot S0. Only the target component is configured and copied.
 */
using UnityEngine;
public class FapHintClickLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private FAPGameComponent _fapGameComponent = null;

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
            return LogicGraphColorConstants.FapHintClickOrderColor;
        }
    }

    public override string GetHelpString()
    {
        return "FAP Hint Click.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }
    /// <summary>
    /// Unlike the object-action orders, this one does not use the caller's logic, so a null logic
    /// still lets the hint fire.
    /// </summary>
    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (FapGameComponent == null)
            return;
        BaseGameComponent component;
        // If the ID is not registered or the types do not match, the hint is not triggered and
        // nothing is logged.
        if (!ComponentManager.RetrieveBaseGameComponent(FapGameComponent.ArchitectureComponentID, out component))
            return;
        var fapComponent = component as FAPGameComponent;
        if (fapComponent == null)
            return;
        var fapComponentLogic = fapComponent.ArchitectureComponentLogic as FAPComponentLogic;
        if (fapComponentLogic == null)
            return;
        fapComponentLogic.HintClick();
    }
    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }
    public override void InitialiseLogicOrder()
    {
        // Base initialisation runs first; then the slots are narrowed to S0 and the duration is
        // set to zero.
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;

        OrderDuration = 0f;
    }
    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy shares the FAPGameComponent reference with this order.
        var copy = ScriptableObject.CreateInstance<FapHintClickLogicOrder>();

        copy.LogicOrderID = this.LogicOrderID;
        copy.AvailableSignalsIN = this.AvailableSignalsIN;
        copy.AvailableSignalsOUT = this.AvailableSignalsOUT;
        copy.OrderDuration = this.OrderDuration;

        copy.FapGameComponent = this.FapGameComponent;
        return copy;
    }
    public override string ToString()
    {
        return "Fap Hint Click";
    }
}
