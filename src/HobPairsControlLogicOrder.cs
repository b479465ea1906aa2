/*
 * Forwards one configured action to an HOB pairs game's logic, or asks it whether all pairs have
 * been collected. OrderExecutionStart finds the live component through ComponentManager by the
 * serialized reference's ArchitectureComponentID, casts it and its logic, and switches on
 * ObjectAction. CollectItem passes the triggering logic's ArchitectureComponentID, and Hint passes
 * nothing. _result is S0 unless AllPairsCollected returns false, and OrderExecutionFinish returns
 * it.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hob pairs action with game object.
/// </summary>
public class HobPairsControlLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    [SerializeField]
    private HOBPairsGameComponent _HOBPairsGameComponent;

    [SerializeField]
    private HOBPairsObjectActionEnum _objectAction;
    #endregion SerializeField

    /// <summary>
    /// Output of the last start call; the initializer only matters if Finish runs before any start.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S0;
    #region Properties
    
    /// <summary>
    ///HOB game component to execute action on
    /// </summary>
    public HOBPairsGameComponent HOBPairsGameComponent
    {
        get { return _HOBPairsGameComponent; }
        set { _HOBPairsGameComponent = value; }
    }
    /// <summary>
    ///HOB pairs object action that will be executed
    /// </summary>
    public HOBPairsObjectActionEnum ObjectAction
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
        get { return LogicGraphColorConstants.HOBPairsControlOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HOB pairs object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Reset on each run so that an S1 from an earlier AllPairsCollected check does not carry
        // over; every early return therefore reports S0.
        _result = NodeSlotsFlags.S0;
        // The this. prefix makes it explicit that the property is read, since the property has the
        // same name as its type.
        if (this.HOBPairsGameComponent == null)
        {
            return;
        }
        // Checked for every action, although only CollectItem uses the ID.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(this.HOBPairsGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        HOBPairsGameComponent hobPairsGameComponent = baseComponent as HOBPairsGameComponent;
        if (hobPairsGameComponent == null)
        {
            return;
        }
        HOBPairsComponentLogic hobPairsComponentLogic = hobPairsGameComponent.ArchitectureComponentLogic as HOBPairsComponentLogic;

        if (hobPairsComponentLogic == null)
        {
            return;
        }

        switch (ObjectAction)
        {
            case HOBPairsObjectActionEnum.CollectItem:
                hobPairsComponentLogic.CollectItem(logic.ArchitectureComponentID);
                break;

            case HOBPairsObjectActionEnum.Hint:
                hobPairsComponentLogic.HintClick();
                break;
			
			case HOBPairsObjectActionEnum.AllPairsCollected:
                // This is the only case that branches: S1 when AllPairsCollected returns false.
                _result = hobPairsComponentLogic.AllPairsCollected() ? NodeSlotsFlags.S0 : NodeSlotsFlags.S1;
                break;
            default:
                // Enum values without a case only log an error, and _result stays S0.
                Debug.LogError("Not all  HOBPairsObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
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
        // S1 is declared for the AllPairsCollected case.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        OrderDuration = 0f;        
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The clone carries configuration only; its _result starts at S0 from the initializer.
        HobPairsControlLogicOrder copy = ScriptableObject.CreateInstance<HobPairsControlLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.HOBPairsGameComponent= this.HOBPairsGameComponent;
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
        return "Hob Pairs Object Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
