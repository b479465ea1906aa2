/*
 * Forwards one configured action to an HOBAnd4Items game's logic when the graph node runs.
 * OrderExecutionStart finds the live component through ComponentManager by the serialized
 * reference's ArchitectureComponentID, casts it and its logic, and switches on ObjectAction. Every
 * click case passes the triggering logic's ArchitectureComponentID, while Hint takes no argument.
 * Nothing is stored between calls: OrderExecutionFinish always returns S0 whether or not the
 * action ran, and InitialiseLogicOrder declares S0 as the only input and output.
 */
using System;
using UnityEngine;
/// <summary>
///LogicOrder hob & 4 items action with game object.
/// </summary>
public class HobAnd4ItemsControlLogicOrder : BaseGUILogicOrder
{
    #region SerializeField

    /// <summary>
    /// Used only for its ArchitectureComponentID; the action runs on the component that
    /// ComponentManager resolves for that ID.
    /// </summary>
    [SerializeField]
    private HOBAnd4ItemsGameComponent _HOBAnd4ItemsGameComponent;

    /// <summary>
    /// Chooses which handler OrderExecutionStart calls.
    /// </summary>
    [SerializeField]
    private HOBAnd4ItemsObjectActionEnum _objectAction;
    #endregion SerializeField

    #region Properties
    
    /// <summary>
    ///HOB game component to execute action on
    /// </summary>
    public HOBAnd4ItemsGameComponent HOBAnd4ItemsGameComp
    {
        get { return _HOBAnd4ItemsGameComponent; }
        set { _HOBAnd4ItemsGameComponent = value; }
    }
    /// <summary>
    ///HOB object action that will be executed
    /// </summary>
    public HOBAnd4ItemsObjectActionEnum ObjectAction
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
        get { return LogicGraphColorConstants.HOBAnd4ItemsPairsControlOrderColor; }
    }

    #endregion IGUILogicWindowNode

    #region ToolTip

    /// <summary>
    /// Gets the help string.
    /// </summary>
    public override string GetHelpString()
    {
        return "HOBAnd4Items object action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
    }

    #endregion ToolTip

    #endregion IBaseLogicOrder

    #endregion Properties

    #region Functions

    #region IBaseLogicOrder

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (HOBAnd4ItemsGameComp == null)
        {
            return;
        }
        // Checked before any lookup, so even Hint, which ignores the ID, does nothing without a
        // triggering logic.
        if (logic == null)
        {
            return;
        }
        BaseGameComponent baseComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(HOBAnd4ItemsGameComp.ArchitectureComponentID, out baseComponent))
        {
            return;
        }
        // The local variable has the same name as its type; in the null check below, the name
        // refers to this variable.
        HOBAnd4ItemsGameComponent HOBAnd4ItemsGameComponent = baseComponent as HOBAnd4ItemsGameComponent;
        if (HOBAnd4ItemsGameComponent == null)
        {
            return;
        }
        // Null when the resolved component's logic is of another type; the check below then skips
        // the action.
        HOBAnd4ItemsComponentLogic HOBAnd4ItemsComponentLogic = HOBAnd4ItemsGameComponent.ArchitectureComponentLogic as HOBAnd4ItemsComponentLogic;

        if (HOBAnd4ItemsComponentLogic == null)
        {
            return;
        }
        switch (ObjectAction)
        {
            case HOBAnd4ItemsObjectActionEnum.FinalItemClick:
                // This and the other click cases pass the triggering object's ID to the game
                // logic.
                HOBAnd4ItemsComponentLogic.FInalObjectClick(logic.ArchitectureComponentID);
                break;

            case HOBAnd4ItemsObjectActionEnum.IntroPhasePanelObjectClick:
                HOBAnd4ItemsComponentLogic.IntroPhasePanelObjectClick(logic.ArchitectureComponentID);
                break;

            case HOBAnd4ItemsObjectActionEnum.IntroPhaseSceneObjectClick:
                HOBAnd4ItemsComponentLogic.IntroPhaseSceneObjectClick(logic.ArchitectureComponentID);
                break;
            case HOBAnd4ItemsObjectActionEnum.OutroPhasePanelObjectClick:
                HOBAnd4ItemsComponentLogic.OutroPhasePanelObjectClick(logic.ArchitectureComponentID);
                break;

            case HOBAnd4ItemsObjectActionEnum.OutroPhaseSceneObjectClick:
                HOBAnd4ItemsComponentLogic.OutroPhaseSceneObjectClick(logic.ArchitectureComponentID);
                break;

            case HOBAnd4ItemsObjectActionEnum.HOBPhaseObjectClick:
                HOBAnd4ItemsComponentLogic.HOBPhaseObjectClick(logic.ArchitectureComponentID);
                break;

            case HOBAnd4ItemsObjectActionEnum.Hint:
                // Hint is the only case that passes no ID.
                HOBAnd4ItemsComponentLogic.HintClick();
                break;

            default:
                // Reached by enum values that have no case; only an error is logged.
                Debug.LogError("Not all  HOBAnd4ItemsObjectActionEnum in FapObjectLogicOrder are implemented!");
                break;
        }
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        // No outcome is tracked, so every run continues on S0, including runs that returned early.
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
        // The clone shares the same game component reference and action value; there is no runtime
        // state to copy.
        HobAnd4ItemsControlLogicOrder copy = ScriptableObject.CreateInstance<HobAnd4ItemsControlLogicOrder>();
        copy.LogicOrderID = LogicOrderID;
        copy.AvailableSignalsIN = AvailableSignalsIN;
        copy.AvailableSignalsOUT = AvailableSignalsOUT;
        copy.OrderDuration = OrderDuration;

        copy.HOBAnd4ItemsGameComp= HOBAnd4ItemsGameComp;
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
        return "Hob and  4 items Object Action";
    }

    #endregion ToString

    #endregion IBaseLogicOrder

    #endregion Functions
}
