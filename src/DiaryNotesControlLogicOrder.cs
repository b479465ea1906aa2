using UnityEngine;

/// <summary>
/// Concrete BaseLogicOrder class which ways are signalIN and signalOUT with logic to
/// manipulate DiaryNotesComponent (game component attached to GameObjects).
/// </summary>
public class DiaryNotesControlLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	[SerializeField]	
	private DiaryNotesComponent _diaryNotesComp = null;
	
	/// <summary>
	/// What means "do something with component"
	/// </summary>
	[SerializeField]	
	private DiaryNotesActionEnum _diaryNotesAction;
	
	#region Properties
	
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	public DiaryNotesComponent DiaryNotesComp
	{
		get { return this._diaryNotesComp; }
		set { this._diaryNotesComp = value; }
	}

	/// <summary>
	/// What means "do something with component"
	/// </summary>
	public DiaryNotesActionEnum DiaryNotesAction
	{
		get { return this._diaryNotesAction; }
		set { this._diaryNotesAction = value; }
	}
	
	#endregion
	
	/// <summary>
	/// Size as seen in GUI editor
	/// </summary>
	public override Vector2 PrefferedGUISIze
	{
		get { return new Vector2(250.0f, 110.0f); }
	}
	
	/// <summary>
	/// Color as seen in GUI editor
	/// </summary>
	public override Color NodeColor
	{
		get { return LogicGraphColorConstants.DiaryNotesActionOrderColor; }
	}
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	[SerializeField]
	private string _noteID = System.String.Empty;
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	public string NoteID
	{
		get { return this._noteID; }
		set 
		{	if (value == null) return;
			this._noteID = value; 
		}
	}
	
	#region Overrides of BaseLogicOrder
	/// <summary>
	/// A string that describes this order
	/// </summary>
	/// <returns>
	/// A <see cref="System.String"/>
	/// </returns>
	public override string GetHelpString()
	{
		return "Diary Note action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
	}
	
	/// <summary>
	/// Start this order execturion
	/// </summary>
	/// <param name="timeStart">
	/// A <see cref="System.Single"/>
	/// </param>
	/// <param name="signalINFlags">
	/// A <see cref="NodeSlotsFlags"/>
	/// </param>
	/// <param name="logic">
	/// A <see cref="ArchitectureComponentLogic"/>
	/// </param>
	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		//doing components action
		if (DiaryNotesComp == null)
			return;
		if (logic == null)
			return;
		
		//we need to retrieve architecture component container where is this logic attached
		//and tell him to perform some action
		BaseGameComponent retVal;
		if (!ComponentManager.RetrieveBaseGameComponent(DiaryNotesComp.ArchitectureComponentID, out retVal))
			return;
		DiaryNotesComponent diaryNotesGameComponent = retVal as DiaryNotesComponent;
		if (diaryNotesGameComponent == null)
			return;
		DiaryNotesComponentLogic diaryNotesGameComponentLogic = diaryNotesGameComponent.ArchitectureComponentLogic as DiaryNotesComponentLogic;
		if (diaryNotesGameComponentLogic == null)
			return;
		//doing work that was requested
		switch(this.DiaryNotesAction)
		{	case DiaryNotesActionEnum.AddDiaryNote:
				diaryNotesGameComponentLogic.AddDiaryNoteAction(this.NoteID);
				break;			
			case DiaryNotesActionEnum.ClearDiaryNotes:
				diaryNotesGameComponentLogic.ClearDiaryNotesAction();
				break;			
			case DiaryNotesActionEnum.HideDiaryNotes:
				diaryNotesGameComponentLogic.HideDiaryNotesAction();
				break;			
			case DiaryNotesActionEnum.RemoveDiaryNote:
				diaryNotesGameComponentLogic.RemoveDiaryNoteAction(this.NoteID);
				break;
			case DiaryNotesActionEnum.ScrollDiaryNotesLeft:
				diaryNotesGameComponentLogic.ScrollDiaryNotesLeftAction();
				break;			
			case DiaryNotesActionEnum.ScrollDiaryNotesRight:
				diaryNotesGameComponentLogic.ScrollDiaryNotesRightAction();
				break;			
			case DiaryNotesActionEnum.ShowDiaryNotes:
				diaryNotesGameComponentLogic.ShowDiaryNotesAction();
				break;			
			default:
				Debug.LogError("Not all  DiaryNotesControlLogicOrder in DiaryNotesControlLogicOrder are implemented!");
				break;
		}
	}
	
	/// <summary>
	/// This node finished execution, return the SignalOut that is next to be executed
	/// </summary>
	/// <returns>
	/// A <see cref="NodeSlotsFlags"/>
	/// </returns>
	public override NodeSlotsFlags OrderExecutionFinish()
	{
		return NodeSlotsFlags.S0;	
	}
	
	/// <summary>
	/// Initialise this Node
	/// </summary>
	public override void InitialiseLogicOrder()
	{
		base.InitialiseLogicOrder();
		this.AvailableSignalsIN = NodeSlotsFlags.S0;
		this.AvailableSignalsOUT = NodeSlotsFlags.S0;
		this.OrderDuration = 0.0f;
	}
	
	/// <summary>
	/// Make a copy of this logic order
	/// </summary>
	/// <returns>
	/// Copy of BaseLogicOrder
	/// </returns>
	public override BaseLogicOrder MakeCopyOfLogicOrder()
	{
		DiaryNotesControlLogicOrder retOrder = ScriptableObject.CreateInstance<DiaryNotesControlLogicOrder>();
		//copy base values
		retOrder.LogicOrderID = this.LogicOrderID;
		retOrder.AvailableSignalsIN = this.AvailableSignalsIN;
		retOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
		retOrder.OrderDuration = this.OrderDuration;
		//copy local values
		retOrder.DiaryNotesComp = this.DiaryNotesComp;
		retOrder.DiaryNotesAction = this.DiaryNotesAction;
		retOrder.NoteID = this.NoteID;		
		return retOrder;
	}

	/// <summary>
	/// ToString method - show type of this order
	/// </summary>
	/// <returns>
	/// A <see cref="System.String"/>
	/// </returns>
	public override string ToString()
	{
		return "Diary Notes Action";
	}
	#endregion
	
}
