/*
 * Runs one diary objectives command, chosen by DiaryObjectivesAction, on the diary objectives
 * component found at run time. OrderExecutionStart looks up the live component through
 * ComponentManager using the configured component's ArchitectureComponentID, casts it and its
 * logic, and calls one action method. Any failed lookup returns silently. OrderExecutionFinish
 * always reports S0, so the graph continues the same way whether or not an action ran.
 */
using UnityEngine;

public class DiaryObjectivesControlLogicOrder : BaseGUILogicOrder
{
    /// <summary>
    /// This configured reference is used only to supply an ArchitectureComponentID for the lookup.
    /// </summary>
    [SerializeField]
    private DiaryObjectivesComponent _diaryObjectivesComp;

    [SerializeField]
    private DiaryObjectivesActionEnum _diaryObjectivesAction;

	/// <summary>
	/// Used by the add, mark-as-fulfilled and remove actions. The clear, hide and show actions
	/// ignore it.
	/// </summary>
	[SerializeField]
	private string _objectiveID = string.Empty;

    /// <summary>
    /// Passed only to AddDiaryObjectiveAction.
    /// </summary>
    [SerializeField]
    private bool _showInPopup = true;

	#region BASE

    public DiaryObjectivesControlLogicOrder() : base()
    {
    }



    #region Properties

    public DiaryObjectivesComponent DiaryObjectivesComp
    {
        get { return _diaryObjectivesComp; }
        set { _diaryObjectivesComp = value; }
    }

	public DiaryObjectivesActionEnum DiaryObjectivesAction
    {
        get { return _diaryObjectivesAction; }
        set { _diaryObjectivesAction = value; }
    }



	public bool ShowInPopup
    {
        get { return _showInPopup; }
        set { _showInPopup = value; }
    }

	public string ObjectiveID
    {
        get { return _objectiveID; }
        set
        {
            // Null is ignored, so ObjectiveID is never null. An empty string is accepted and
            // passed on unchanged.
            if(value == null)
                return;    
             
            _objectiveID = value;
        }
    }
	
    public override Vector2 PrefferedGUISIze
    {
        get { return new Vector2(250, 120); }
    }

	public override Color NodeColor
    {
        get { return LogicGraphColorConstants.DiaryObjectivesActionOrderColor; }
    }

    #endregion


    public override string GetHelpString()
    {
        return "Diary Objectives action." +
               "\nGeneral: ." +
               "\nGUI: ." +
               "\nLODuration: Immediately." +
               "\nSlotsOut: S0-allways.";
    }

	#endregion

    #region Execution

    public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
    {
        if (DiaryObjectivesComp == null)
            return;    
        
        // The logic argument is used only for this check, but a null value still stops the order
        // before any action runs.
        if (logic == null)
            return;     

        BaseGameComponent baseGameComponent;
        if (!ComponentManager.RetrieveBaseGameComponent(DiaryObjectivesComp.ArchitectureComponentID, out baseGameComponent))
        {
            return;
        }

       DiaryObjectivesComponent diaryObjectivesComponent = baseGameComponent as DiaryObjectivesComponent;
        if (diaryObjectivesComponent == null)
            return;     

        DiaryObjectivesComponentLogic diaryObjectivesComponentLogic = diaryObjectivesComponent.ArchitectureComponentLogic as DiaryObjectivesComponentLogic;
        if (diaryObjectivesComponentLogic == null)
            return;

        // Each case calls exactly one method. An enum value without a case logs an error and does
        // nothing else.
        switch (DiaryObjectivesAction)
        {
            case DiaryObjectivesActionEnum.AddDiaryObjective:
            {
                diaryObjectivesComponentLogic.AddDiaryObjectiveAction(ObjectiveID, ShowInPopup);
                break;
            }

            case DiaryObjectivesActionEnum.ClearDiaryObjectives:
            {
                diaryObjectivesComponentLogic.ClearDiaryObjectivesAction(); 
                break;
            }

            case DiaryObjectivesActionEnum.HideDiaryObjectives:
            {
                diaryObjectivesComponentLogic.HideDiaryObjectivesAction(); 
                break;
            }

            case DiaryObjectivesActionEnum.MarkAsFulfilled:
            {
                diaryObjectivesComponentLogic.MarkDiaryObjectiveAsFulfilledAction(ObjectiveID);
                break;
            }
			
            case DiaryObjectivesActionEnum.RemoveDiaryObjective:
            {
                diaryObjectivesComponentLogic.RemoveDiaryObjectiveAction(ObjectiveID); 
                break;
            }

            case DiaryObjectivesActionEnum.ShowDiaryObjectives:
            {
                diaryObjectivesComponentLogic.ShowDiaryObjectivesAction(); 
                break;
            }

            default:
            {
                Debug.LogError("Not all  DiaryObjectivesControlLogicOrder in DiaryObjectivesControlLogicOrder are implemented!");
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
        
        AvailableSignalsIN = NodeSlotsFlags.S0;
        // Only S0 is offered as an output, which matches the fixed value that OrderExecutionFinish
        // returns.
        AvailableSignalsOUT = NodeSlotsFlags.S0;
        OrderDuration = 0;
    }

	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
        // The order keeps no run state, so copying the base values and the four configured fields
        // recreates it. The component reference is shared with the original.
        DiaryObjectivesControlLogicOrder co = ScriptableObject.CreateInstance<DiaryObjectivesControlLogicOrder>();

        co.LogicOrderID = this.LogicOrderID;
        co.AvailableSignalsIN = this.AvailableSignalsIN;
        co.AvailableSignalsOUT = this.AvailableSignalsOUT;
        co.OrderDuration = this.OrderDuration;
 
        co.DiaryObjectivesComp = this.DiaryObjectivesComp;
        co.DiaryObjectivesAction = this.DiaryObjectivesAction;
		
        co.ObjectiveID = this.ObjectiveID;
        co.ShowInPopup = this.ShowInPopup;

		return co;
    }

	public override string ToString()
    {
        return "Diary Objectives Action";
    }

	#endregion
}
