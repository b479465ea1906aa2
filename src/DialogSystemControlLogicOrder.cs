using UnityEngine;

/// <summary>
/// Concrete BaseLogicOrder class which ways are signalIN and signalOUT with logic to
/// manipulate DialogSystemComponent (game component attached to GameObjects).
/// </summary>
public class DialogSystemControlLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	[SerializeField]	
	private DialogSystemComponent _dialogSystemComponent = null;
	
	/// <summary>
	/// What means "do something with component"
	/// </summary>
	[SerializeField]	
	private DialogSystemActionsEnum _dialogSystemAction;
	
	#region Properties
	
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	public DialogSystemComponent DialogSystemComp
	{
		get { return this._dialogSystemComponent; }
		set { this._dialogSystemComponent = value; }
	}

	/// <summary>
	/// What means "do something with component"
	/// </summary>
	public DialogSystemActionsEnum DialogSystemAction
	{
		get { return this._dialogSystemAction; }
		set { this._dialogSystemAction = value; }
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
		get { return LogicGraphColorConstants.DialogSystemActionOrderColor; }
	}
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	[SerializeField]
	private string _dialogID = System.String.Empty;
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	public string DialogID
	{
		get { return this._dialogID; }
		set 
		{	if (value == null) return;
			this._dialogID = value; 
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
		return "DialogSystem action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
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
		if (DialogSystemComp == null)
			return;
		if (logic == null)
			return;
		
		//we need to retrieve architecture component container where is this logic attached
		//and tell him to perform some action
		BaseGameComponent retVal;
		if (!ComponentManager.RetrieveBaseGameComponent(DialogSystemComp.ArchitectureComponentID, out retVal))
			return;
		DialogSystemComponent diaryMapGameComponent = retVal as DialogSystemComponent;
		if (diaryMapGameComponent == null)
			return;
		DialogSystemComponentLogic diaryMapGameComponentLogic = diaryMapGameComponent.ArchitectureComponentLogic as DialogSystemComponentLogic;
		if (diaryMapGameComponentLogic == null)
			return;
		//doing work that was requested
		switch(this.DialogSystemAction)
		{	case DialogSystemActionsEnum.StartDialog:
				diaryMapGameComponentLogic.StartDialogAction(this.DialogID);
				break;			
			case DialogSystemActionsEnum.ContinueInCurrentDialog:
				diaryMapGameComponentLogic.ContinueInCurrentDialogAction();
				break;			
			case DialogSystemActionsEnum.SkipCurrentDialog:
				diaryMapGameComponentLogic.SkipCurrentDialogAction();
				break;	
			default:
				Debug.LogError("Not all  Actions in DialogSystemControlLogicOrder are implemented!");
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
		DialogSystemControlLogicOrder retOrder = ScriptableObject.CreateInstance<DialogSystemControlLogicOrder>();
		//copy base values
		retOrder.LogicOrderID = this.LogicOrderID;
		retOrder.AvailableSignalsIN = this.AvailableSignalsIN;
		retOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
		retOrder.OrderDuration = this.OrderDuration;
		//copy local values
		retOrder.DialogSystemComp = this.DialogSystemComp;
		retOrder.DialogSystemAction = this.DialogSystemAction;
		retOrder.DialogID = this.DialogID;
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
		return "Dialog System Action";
	}
	#endregion
}
