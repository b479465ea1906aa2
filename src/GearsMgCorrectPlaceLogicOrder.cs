/*
 * Checks whether one wheel sits in its correct place in a gears minigame and sends the graph on
 * through S0 if it does or S1 if it does not. OrderExecutionStart finds the live minigame through
 * ComponentManager by the serialized component's ArchitectureComponentID, casts it and its logic,
 * and asks that logic about the wheel's ID. The answer is kept in _result, and
 * OrderExecutionFinish returns it, so Finish reflects only the most recent start call.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder Gear object placed Good
/// </summary>
public class GearsMgCorrectPlaceLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    /// <summary>
    /// Only its ArchitectureComponentID is read; the instance actually queried is the one
    /// ComponentManager returns for that ID.
    /// </summary>
    [SerializeField]
    private GearsMinigameComponent _gearGameComponent;

    /// <summary>
    /// The wheel whose ArchitectureComponentID is passed to IsItemPlacedCorrectly.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual _testingWheel;
    
    #endregion SerializeField

    /// <summary>
    /// Outcome of the last OrderExecutionStart, returned by OrderExecutionFinish;
    /// MakeCopyOfLogicOrder does not copy it.
    /// </summary>
    private NodeSlotsFlags _result;

    #region Properties

    /// <summary>
    ///Gear logic component for execution
    /// </summary>
    public GearsMinigameComponent GearGameComponent
    {
        get { return _gearGameComponent; }
        set { _gearGameComponent = value; }
    }
    /// <summary>
    /// Wheel we check to see if it's in correct position
    /// </summary>
    public PlaneObjectVisual TestingWheel
    {
        get { return _testingWheel; }
        set { _testingWheel = value; }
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
        return "Gear object right position.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0- if RightPosition  S1 if not.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // Set to S1 first so that every early return below reports the wheel as not in place,
        // whether the wheel is unassigned, the ID is unknown or the logic is of another type.
        _result = NodeSlotsFlags.S1;
        if (GearGameComponent == null)
        {
            return;
        }
        if (TestingWheel == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID, which leaves the result at S1.
        if (!ComponentManager.RetrieveBaseGameComponent(GearGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        GearsMinigameComponent gearComponent = baseComponent as GearsMinigameComponent;
        if (gearComponent == null)
        {
            return;
        }
        // The as-cast gives null when the component's logic is not a GearsMinigameComponentLogic,
        // and the next check then keeps the S1 result.
        GearsMinigameComponentLogic gearComponentLogic = gearComponent.ArchitectureComponentLogic as GearsMinigameComponentLogic;

        if (gearComponentLogic == null)
        {
            return;
        }
        if (gearComponentLogic.IsItemPlacedCorrectly(TestingWheel.ArchitectureComponentID))
        {
            // This is the only path that produces S0.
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
        // Two outputs are declared because OrderExecutionStart can end on either S0 or S1.
        AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
        // A duration of 0 matches a result that is fully computed within the start call.
        OrderDuration = 0f;
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Builds a new instance with the same ID, slot masks, duration and both references; the
        // copy points at the same component and wheel objects.
        GearsMgCorrectPlaceLogicOrder copy = ScriptableObject.CreateInstance<GearsMgCorrectPlaceLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;
        copy.GearGameComponent = GearGameComponent;
        copy.TestingWheel = TestingWheel;
        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "Gear Object Placed correctly";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
