/*
 * Checks whether one item has been collected in an HOB game and routes the graph to S0 if it has
 * and S1 if not. OrderExecutionStart finds the live component by ArchitectureComponentID, casts it
 * and its logic, and calls IsItemCollected with the item's ID. The answer is stored in _result,
 * which OrderExecutionFinish returns, so Finish reflects the state only as of the last start call.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hob object collected
/// </summary>
public class HobObjectCollectedLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    [SerializeField]
    private HOBGameComponent _hobGameComponent;

    /// <summary>
    /// The item whose ArchitectureComponentID is checked.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual _collectingItem;
    
    #endregion SerializeField

    /// <summary>
    /// Result of the last check; it is S1 unless the item was confirmed as collected.
    /// </summary>
    private NodeSlotsFlags _result;

    #region Properties

    /// <summary>
    ///HOB logic component for execution
    /// </summary>
    public HOBGameComponent HobGameComponent
    {
        get { return _hobGameComponent; }
        set { _hobGameComponent = value; }
    }
    /// <summary>
    /// Item we check to see if it's collected 
    /// </summary>
    public PlaneObjectVisual CollectingItem
    {
        get { return _collectingItem; }
        set { _collectingItem = value; }
    }
    #region IBaseLogicOrder

    #region IGUILogicWindowNode

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250f, 100f + 10f); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.HOBObjectCollectedOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HOB object collected.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0- if collected  S1 if not collected.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Defaulting to S1 makes every failure path read as not collected, for example when no
        // CollectingItem is assigned, so S0 always means a positive confirmation.
        _result = NodeSlotsFlags.S1;
        if (HobGameComponent == null)
        {
            return;
        }
        if (CollectingItem == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID.
        if (!ComponentManager.RetrieveBaseGameComponent(HobGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        HOBGameComponent hobGameComponent = baseComponent as HOBGameComponent;
        if (hobGameComponent == null)
        {
            return;
        }
        HOBComponentLogic hobComponentLogic = hobGameComponent.ArchitectureComponentLogic as HOBComponentLogic;

        if (hobComponentLogic == null)
        {
            return;
        }
        // The triggering logic is never consulted; the item comes only from CollectingItem.
        if (hobComponentLogic.IsItemCollected(CollectingItem.ArchitectureComponentID))
        {
            _result = NodeSlotsFlags.S0;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return _result;
    }

    #region InitLogicOrder

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Both outputs are declared because either one can be returned.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        OrderDuration = 0f;
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // _result is not copied; the copy's first start call sets it.
        HobObjectCollectedLogicOrder copy = ScriptableObject.CreateInstance<HobObjectCollectedLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.HobGameComponent = HobGameComponent;
        copy.CollectingItem = CollectingItem;
        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "Hob Object Collected";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
