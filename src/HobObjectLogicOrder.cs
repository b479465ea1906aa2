/*
 * Performs an item action in an HOB game for the object whose logic triggered the graph node.
 * OrderExecutionStart finds the live component through ComponentManager by the serialized
 * reference's ArchitectureComponentID, casts it and its logic, and then switches on ObjectAction.
 * CollectItem is the only case, and it receives the triggering logic's ArchitectureComponentID.
 * OrderExecutionFinish always returns S0, and no state is kept between runs.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hob action with game object.
/// </summary>
public class HobObjectLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    [SerializeField]
    private HOBGameComponent _hobGameComponent;

    /// <summary>
    /// Selects the switch case; any value other than CollectItem only logs an error.
    /// </summary>
    [SerializeField]
    private HOBObjectActionEnum _objectAction;
    #endregion SerializeField

    #region Properties
    
    /// <summary>
    ///HOB game component to execute action on
    /// </summary>
    public HOBGameComponent HobGameComponent
    {
        get { return _hobGameComponent; }
        set { _hobGameComponent = value; }
    }
    /// <summary>
    ///HOB object action that will be executed
    /// </summary>
    public HOBObjectActionEnum ObjectAction
    {
        get { return _objectAction; }
        set { _objectAction = value; }
    }

    #region IBaseLogicOrder

    #region IGUILogicWindowNode

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250f, 70f + 20f); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.HOBObjectOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HOB object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (HobGameComponent == null)
        {
            return;
        }
        // Required because the item to collect is identified by the triggering logic's ID.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID, and then no item is collected.
        if (!ComponentManager.RetrieveBaseGameComponent(HobGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        HOBGameComponent hobGameComponent = baseComponent as HOBGameComponent;
        if (hobGameComponent == null)
        {
            return;
        }
        // Null when the logic is not an HOBComponentLogic.
        HOBComponentLogic hobComponentLogic = hobGameComponent.ArchitectureComponentLogic as HOBComponentLogic;

        if (hobComponentLogic == null)
        {
            return;
        }

        switch (ObjectAction)
        {
            case HOBObjectActionEnum.CollectItem:
                // The ID passed is that of the logic that ran this order, not a configured item.
                hobComponentLogic.CollectItem(logic.ArchitectureComponentID);
                break;

            default:
                Debug.LogError("Not all  HobObjectActionEnum in HobObjectLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // S0 is returned even when an early return skipped the action.
        return NodeSlotsFlags.S0;
    }

    #region InitLogicOrder

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0f;        
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Creates a fresh instance with the same ID, slots, duration, component reference and
        // action.
        HobObjectLogicOrder copy = ScriptableObject.CreateInstance<HobObjectLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.HobGameComponent = HobGameComponent;
        copy.ObjectAction = ObjectAction;

        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "Hob Object Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
