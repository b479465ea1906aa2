/*
 * Forwards one configured action to a HutShelf minigame's logic when the graph node runs.
 * OrderExecutionStart finds the live component through ComponentManager by the serialized
 * reference's ArchitectureComponentID, casts it and its logic, and then switches on
 * HutShelfAction. SymbolClick passes the ArchitectureComponentID of the logic that triggered the
 * order, and Skip calls SkipMinigameGame. No outcome is kept, so OrderExecutionFinish always
 * returns S0.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hutShelf minigame action with game object.
/// </summary>
public class HutShelfMinigameControlLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    /// <summary>
    /// Only its ArchitectureComponentID is used.
    /// </summary>
    [SerializeField]
    private HutShelfGameComponent _hutShelfMinigameComp;

    /// <summary>
    /// Chooses the case in OrderExecutionStart; values without a case only log an error.
    /// </summary>
    [SerializeField]
    private HutShelfObjectActionEnum _hutShelfAction;
    
    #endregion SerializeField

    #region Properties
    
    /// <summary>
    ///HutShelf minigame component to execute action on
    /// </summary>
    public HutShelfGameComponent HutShelfMinigameComp
    {
        get { return _hutShelfMinigameComp; }
        set { _hutShelfMinigameComp = value; }
    }

    /// <summary>
    ///HutShelf minigame action that will be executed
    /// </summary>
    public HutShelfObjectActionEnum HutShelfAction
    {
        get { return _hutShelfAction; }
        set { _hutShelfAction = value; }
    }

    #region IBaseLogicOrder

    #region IGUILogicWindowNode

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250f, 70f + 20f); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.HutShelfMinigameActionOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HutShelf Minigame action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (HutShelfMinigameComp == null)
        {
            return;
        }
        // Required for both actions, although Skip does not use the triggering ID.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        // False when no component is registered under that ID, and then nothing runs.
        if (!ComponentManager.RetrieveBaseGameComponent(HutShelfMinigameComp.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        // The local variable has the same name as its type; the null check that follows tests the
        // variable.
        HutShelfGameComponent HutShelfGameComponent = baseComponent as HutShelfGameComponent;
        if (HutShelfGameComponent == null)
        {
            return;
        }
        HutShelfComponentLogic HutShelfComponentLogic = HutShelfGameComponent.ArchitectureComponentLogic as HutShelfComponentLogic;

        if (HutShelfComponentLogic == null)
        {
            return;
        }

        switch (HutShelfAction)
        {
            case HutShelfObjectActionEnum.SymbolClick:
                // Passes the triggering object's ID to SymbolClick.
                HutShelfComponentLogic.SymbolClick(logic.ArchitectureComponentID);
                break;

            case HutShelfObjectActionEnum.Skip:
                HutShelfComponentLogic.SkipMinigameGame();
                break;

            default:
                Debug.LogError("Not all  HutShelfObjectActionEnum in HutShelfMinigameControlLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // Always S0, even when an early return skipped the action.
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
        // Creates a fresh instance with the same configuration; the component reference is shared.
        HutShelfMinigameControlLogicOrder copy = ScriptableObject.CreateInstance<HutShelfMinigameControlLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.HutShelfMinigameComp = HutShelfMinigameComp;
        copy.HutShelfAction = HutShelfAction;

        return copy;
    }

    #endregion MakeCopyOfLogicOrder

    #region ToString

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override String ToString()
    {
        return "HutShelf Minigame Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
