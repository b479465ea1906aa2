/*
 * Forwards one configured action to a gears minigame's logic when the graph node runs.
 * OrderExecutionStart finds the live minigame by the serialized component's
 * ArchitectureComponentID, casts it and its logic, and switches on GearsAction. The click and
 * place cases pass the ArchitectureComponentID of the logic that triggered the order, so the
 * minigame learns which object was involved. _result stays S0 except in the HandIsEmpty case,
 * which can route to S1, and OrderExecutionFinish returns whatever the last start call left there.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder gear minigame action with game object.
/// </summary>
public class GearsMinigameControlLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    [SerializeField]
    private GearsMinigameComponent _gearsMinigameComp;

    /// <summary>
    /// Chooses the switch case in OrderExecutionStart; MakeCopyOfLogicOrder copies it into clones.
    /// </summary>
    [SerializeField]
    private GearsMinigameActionEnum _gearsMinigameAction;
    
    #endregion SerializeField

    /// <summary>
    /// Output slot chosen by the last OrderExecutionStart; the initializer only matters if
    /// OrderExecutionFinish is called before any start.
    /// </summary>
    private NodeSlotsFlags _result = NodeSlotsFlags.S0;
    #region Properties
    
    /// <summary>
    ///Gear minigame component to execute action on
    /// </summary>
    public GearsMinigameComponent GearsMinigameComp
    {
        get { return _gearsMinigameComp; }
        set { _gearsMinigameComp = value; }
    }

    /// <summary>
    ///Gear minigame action that will be executed
    /// </summary>
    public GearsMinigameActionEnum GearsAction
    {
        get { return _gearsMinigameAction; }
        set { _gearsMinigameAction = value; }
    }

    #region IBaseLogicOrder

    #region IGUILogicWindowNode

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250f, 70f + 20f); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.GearsMinigameActionOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "Gears Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Reset on each run so that an S1 from an earlier HandIsEmpty check cannot leak into a
        // later action, and so that every early return yields S0.
        _result = NodeSlotsFlags.S0;
        if (GearsMinigameComp == null)
        {
            return;
        }
        // The triggering logic is required even by cases that ignore its ID, such as SkipMinigame,
        // GearTest and HandIsEmpty; when it is null, nothing runs.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(GearsMinigameComp.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        GearsMinigameComponent gearComponent = baseComponent as GearsMinigameComponent;
        if (gearComponent == null)
        {
            return;
        }
        // Null when the component's logic is of another type, in which case no action runs.
        GearsMinigameComponentLogic gearComponentLogic = gearComponent.ArchitectureComponentLogic as GearsMinigameComponentLogic;

        if (gearComponentLogic == null)
        {
            return;
        }

        switch (GearsAction)
        {
            case GearsMinigameActionEnum.GearClick:
                // Passes the triggering object's ID, as the three GearPlace cases below also do.
                gearComponentLogic.GearClickAction(logic.ArchitectureComponentID);
                break;

            case GearsMinigameActionEnum.GearPlaceMouseEnter:
                gearComponentLogic.GearPlaceMouseEnterAction(logic.ArchitectureComponentID);
                break;

            case GearsMinigameActionEnum.GearPlaceMouseExit:
                gearComponentLogic.GearPlaceMouseExitAction(logic.ArchitectureComponentID);
                break;

            case GearsMinigameActionEnum.GearPlaceClick:
                gearComponentLogic.GearPlaceClickAction(logic.ArchitectureComponentID);
                break;

            case GearsMinigameActionEnum.SkipMinigame:
                gearComponentLogic.SkipMinigameGame();
                break;
            case GearsMinigameActionEnum.GearTest:
                gearComponentLogic.TestGears();
                break;
            case GearsMinigameActionEnum.HandIsEmpty:
                // This is the only case that can change _result: S0 when HandIsEmpty returns true,
                // otherwise S1.
                _result = gearComponentLogic.HandIsEmpty() ? NodeSlotsFlags.S0 : NodeSlotsFlags.S1;
                break;
			default:
                // Any enum value without a case ends here; nothing is executed and _result stays
                // S0.
                Debug.LogError("Not all GearsMinigameActionEnum in GearMinigameControlLogicOrder are implemented!");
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
        // S1 is declared because the HandIsEmpty case can produce it.
        AvailableSignalsOUT = NodeSlotsFlags.S0| NodeSlotsFlags.S1;
        OrderDuration = 0f;        
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The clone gets the configuration but not _result, which starts at S0 from the field
        // initializer.
        GearsMinigameControlLogicOrder copy = ScriptableObject.CreateInstance<GearsMinigameControlLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.GearsMinigameComp = GearsMinigameComp;
        copy.GearsAction = GearsAction;

        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "Gears Minigame Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
