/*
 * Triggers a teleport by asking the hint jumps component to act for the component whose logic runs
 * this order. OrderExecutionStart finds the live hint jumps component through ComponentManager,
 * casts its logic, and passes the caller's ArchitectureComponentID to HintJumpsTeleport. Any
 * failed step returns without a teleport. OrderExecutionFinish returns S0 regardless of the
 * outcome.
 */
using UnityEngine;

public class HintJumpsLogicOrder : BaseGUILogicOrder
{
    [SerializeField]
    private HintJumpsComponent _hintJumpsComp;

    #region BASE

    public HintJumpsLogicOrder()
        : base()
    {
    }

    #region Properties

    public HintJumpsComponent HintJumpsComp
    {
        get { return _hintJumpsComp; }
        set { _hintJumpsComp = value; }
    }

    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 110); }
    }

    public override Color NodeColor
    {
        get { return LogicGraphColorConstants.DiaryMapActionOrderColor; }
    }

    #endregion

    public override string GetHelpString()
    {
        return "HintJump teleport." +
               "\nGeneral: ." +
               "\nGUI: ." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-allways.";
    }

    #endregion

    #region Execution

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (HintJumpsComp == null)
            return;

        // Unlike the earlier check, logic is needed further down, because its
        // ArchitectureComponentID is the argument passed to the teleport.
        if (logic == null)
            return;

        BaseGameComponent baseGameComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(HintJumpsComp.ArchitectureComponentID, out baseGameComponent))
        {
            return;
        }

        HintJumpsComponent hintJumpsComponent = baseGameComponent as HintJumpsComponent;
        if (hintJumpsComponent == null)
            return;

        HintJumpsComponentLogic hintJumpsComponentLogic = hintJumpsComponent.ArchitectureComponentLogic as HintJumpsComponentLogic;
        if (hintJumpsComponentLogic == null)
            return;

        // Passes the ID of the calling component's logic, not the ID of the hint jumps component.
        hintJumpsComponentLogic.HintJumpsTeleport(logic.ArchitectureComponentID);
    }

    public override NodeSlotsFlags OrderExecutionFinish()
    {
        return NodeSlotsFlags.S0;
    }

    #endregion

    #region Initialisation

    public override void InitialiseLogicOrder()
    {
        base.InitialiseLogicOrder();

        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0;
    }

    public override BaseLogicOrder MakeCopyOfLogicOrder()
    {
        // The copy shares the same HintJumpsComp reference.
        HintJumpsLogicOrder co = ScriptableObject.CreateInstance<HintJumpsLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;

        co.HintJumpsComp = this.HintJumpsComp;

        return co;
    }

    public override string ToString()
    {
        return "Hint Jump teleport";
    }

    #endregion
}
