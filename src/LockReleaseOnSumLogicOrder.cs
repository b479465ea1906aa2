/*
 * Forwards one configured action to a LockReleaseOnSum game's logic when the graph node runs.
 * OrderExecutionStart finds the live component through ComponentManager by the serialized
 * reference's ArchitectureComponentID, casts it and its logic, and switches on ObjectAction.
 * SwitchClick calls LockSwitchClick with the triggering logic's ArchitectureComponentID, and Skip
 * calls SkipMinigameGame. A failed lookup or cast ends the call without any action, and
 * OrderExecutionFinish always returns S0.
 */
using System;
using UnityEngine;
/// <summary>
/// LogicOrder lockreleaseonsum object action.
/// </summary>
public class LockReleaseOnSumLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    /// <summary>
    /// Read only for its ArchitectureComponentID.
    /// </summary>
    [SerializeField]
    private LockReleaseOnSumGameComponent _lockreleaseGameComponent;

    /// <summary>
    /// Chooses the handler that OrderExecutionStart calls.
    /// </summary>
    [SerializeField]
    private LockReleaseOnSumObjectActionEnum _objectAction;

    #endregion SerializeField

    #region Properties

    /// <summary>
    /// lockreleaseonsum game component to execute action on
    /// </summary>
    public LockReleaseOnSumGameComponent LockRelaseGameComponent
    {
        get { return _lockreleaseGameComponent; }
        set { _lockreleaseGameComponent = value; }
    }

    /// <summary>
    /// LockReleaseOnSum object action that will be executed
    /// </summary>
    public LockReleaseOnSumObjectActionEnum ObjectAction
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
        get { return LogicGraphColorConstants.LockReleaseOnSumControlOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "LockReleaseOnSum object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (LockRelaseGameComponent == null)
        {
            return;
        }
        // Checked for both actions, even though Skip ignores the ID.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID, and then nothing runs.
        if (!ComponentManager.RetrieveBaseGameComponent(LockRelaseGameComponent.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        LockReleaseOnSumGameComponent lockreleaseGameComponent = baseComponent as LockReleaseOnSumGameComponent;
        if (lockreleaseGameComponent == null)
        {
            return;
        }
        // Null when the logic is not a LockReleaseOnSumComponentLogic.
        LockReleaseOnSumComponentLogic lockreleaseComponentLogic = lockreleaseGameComponent.ArchitectureComponentLogic as LockReleaseOnSumComponentLogic;

        if (lockreleaseComponentLogic == null)
        {
            return;
        }

        switch (ObjectAction)
        {
            case LockReleaseOnSumObjectActionEnum.SwitchClick:
                // Passes the ID of the logic that triggered this order.
                lockreleaseComponentLogic.LockSwitchClick(logic.ArchitectureComponentID);
                break;

            case LockReleaseOnSumObjectActionEnum.Skip:
                lockreleaseComponentLogic.SkipMinigameGame();
                break;

            default:
                // Reached by enum values without a case; only an error is logged.
                Debug.LogError("Not all  LockReleaseOnSumObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // Always S0, whether the action ran or an early return skipped it.
        return NodeSlotsFlags.S0;
    }

    #region InitLogicOrder

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();
        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Only S0 is offered as an output, because no case produces a different result.
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0f;
    }

    #endregion InitLogicOrder

    #region MakeCopyOfLogicOrder

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // Copies the configuration onto a new instance; the game component is shared by reference.
        LockReleaseOnSumLogicOrder copy = ScriptableObject.CreateInstance<LockReleaseOnSumLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.LockRelaseGameComponent = LockRelaseGameComponent;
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
        return "Lockrelaseonsum Object Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
