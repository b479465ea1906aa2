/*
 * Asks an HOB game for a hint when the graph node runs. OrderExecutionStart finds the live
 * component by the serialized reference's ArchitectureComponentID through ComponentManager, casts
 * it and its logic, and calls HintClick; if any step fails, the call ends without doing anything.
 * OrderExecutionFinish always returns S0, so the graph continues the same way whether or not the
 * hint was requested.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hob hint click.
/// </summary>
public class HobHintClickLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    /// <summary>
    /// Only its ArchitectureComponentID is read.
    /// </summary>
    [SerializeField]
    private HOBGameComponent _hobGameComponent;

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

    #region IBaseLogicOrder

    #region IGUILogicWindowNode

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250f, 70f + 20f); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.HOB0HintClickOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HOB Hint Click.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        // The triggering logic is not checked here, because HintClick takes no object ID.
        if (HobGameComponent == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID, and then no hint is given.
        if (!ComponentManager.RetrieveBaseGameComponent(HobGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        HOBGameComponent hobGameComponent = baseComponent as HOBGameComponent;
        if (hobGameComponent == null)
        {
            return;
        }
        // Null if the logic is not an HOBComponentLogic.
        HOBComponentLogic hobComponentLogic = hobGameComponent.ArchitectureComponentLogic as HOBComponentLogic;

        if (hobComponentLogic == null)
        {
            return;
        }
        hobComponentLogic.HintClick();
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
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
        // Copies the configuration onto a fresh instance; the game component is shared by
        // reference.
        HobHintClickLogicOrder copy = ScriptableObject.CreateInstance<HobHintClickLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.HobGameComponent = HobGameComponent;

        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "Hob Hint Click";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
