/*
 * Runs one diary panel command, chosen by DiaryPanelAction, on the diary panel component found at
 * run time. OrderExecutionStart looks up the live component through ComponentManager using the
 * configured component's ArchitectureComponentID, casts it and its logic, and calls one action
 * that takes no arguments. A missing component, missing component logic or null caller logic ends
 * the run silently. OrderExecutionFinish returns S0 in every case, and no state is kept between
 * the two calls.
 */
using UnityEngine;

public class DiaryPanelControlLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// Only its ArchitectureComponentID is read. The component acted on is the one that
    /// ComponentManager returns.
    /// </summary>
    [SerializeField]
    private DiaryPanelComponent _diaryPanelComp;

    [SerializeField]
    private DiaryPanelActionEnum _diaryPanelAction;

	#region BASE

    public DiaryPanelControlLogicOrder() : base()
    {
    }



    #region Properties

    public DiaryPanelComponent DiaryPanelComp
    {
        get { return _diaryPanelComp; }
        set { _diaryPanelComp = value; }
    }

	public DiaryPanelActionEnum DiaryPanelAction
    {
        get { return _diaryPanelAction; }
        set { _diaryPanelAction = value; }
    }
	
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 90); }
    }

	public override Color NodeColor
    {
        get { return LogicGraphColorConstants.DiaryPanelActionOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "DiaryPanel action." +
               "\nGeneral: ." +
               "\nGUI: ." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-allways.";
    }

	#endregion

    #region Execution

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (DiaryPanelComp == null)
            return;    
        
        // A null caller logic stops the order before the lookup, even though it is not used
        // anywhere else.
        if (logic == null)
            return;     

        BaseGameComponent baseGameComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(DiaryPanelComp.ArchitectureComponentID, out baseGameComponent))
        {
            return;
        }

       DiaryPanelComponent diaryPanelComponent = baseGameComponent as DiaryPanelComponent;
        if (diaryPanelComponent == null)
            return;     

        DiaryPanelComponentLogic diaryPanelComponentLogic = diaryPanelComponent.ArchitectureComponentLogic as DiaryPanelComponentLogic;
        if (diaryPanelComponentLogic == null)
            return;

        // Each case maps one enum value to one panel method. Values without a case reach default,
        // which only logs an error.
        switch (DiaryPanelAction)
        {
            case DiaryPanelActionEnum.HideDiaryPanel:
            {
                diaryPanelComponentLogic.HideDiaryPanelAction();
                break;
            }

            case DiaryPanelActionEnum.ShowDiaryPanel:
            {
                diaryPanelComponentLogic.ShowDiaryPanelAction(); 
                break;
            }

            case DiaryPanelActionEnum.ShowGuide:
            {
                diaryPanelComponentLogic.ShowGuideAction(); 
                break;
            }

			case DiaryPanelActionEnum.ShowMap:
			{
				diaryPanelComponentLogic.ShowMapAction();
				break;
			}

            case DiaryPanelActionEnum.ShowNotes:
            {
				diaryPanelComponentLogic.ShowNotesAction();
                break;
            }

            case DiaryPanelActionEnum.ShowObjectives:
            {
				diaryPanelComponentLogic.ShowObjectivesAction();
                break;
            }

            default:
            {
                Debug.LogError("Not all  DiaryPanelControlLogicOrder in Sum15MinigameControlLogicOrder are implemented!");
                break;
            }
        }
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
        
        // One input slot and one output slot, with zero duration.
        AvailableSignalsIN = NodeSlotsFlags.S0;
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // Copies the base values and both configured fields. The panel component reference is
        // shared with the original.
        DiaryPanelControlLogicOrder co = ScriptableObject.CreateInstance<DiaryPanelControlLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
        co.DiaryPanelComp = this.DiaryPanelComp;
        co.DiaryPanelAction = this.DiaryPanelAction;
		
		return co;
    }

	public override string ToString()
    {
        return "DiaryPanel Action";
    }

	#endregion
}
