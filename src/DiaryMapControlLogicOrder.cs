using UnityEngine;

/// <summary>
/// Concrete BaseLogicOrder class which ways are signalIN and signalOUT with logic to
/// manipulate DiaryMapComponent (game component attached to GameObjects).
/// </summary>
public class DiaryMapControlLogicOrder : BaseGUILogicOrder
{
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	[SerializeField]	
	private DiaryMapComponent _diaryMapComp = null;
	
	/// <summary>
	/// What means "do something with component"
	/// </summary>
	[SerializeField]	
	private DiaryMapActionEnum _diaryMapAction;
	
	#region Properties
	
	/// <summary>
	/// The concrete game component to perform action on
	/// </summary>
	public DiaryMapComponent DiaryMapComp
	{
		get { return this._diaryMapComp; }
		set { this._diaryMapComp = value; }
	}

	/// <summary>
	/// What means "do something with component"
	/// </summary>
	public DiaryMapActionEnum DiaryMapAction
	{
		get { return this._diaryMapAction; }
		set { this._diaryMapAction = value; }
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
		get { return LogicGraphColorConstants.DiaryMapActionOrderColor; }
	}
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	[SerializeField]
	private string _mapID = System.String.Empty;
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	public string MapID
	{
		get { return this._mapID; }
		set 
		{	if (value == null) return;
			this._mapID = value; 
		}
	}
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	[SerializeField]
	private string _locationID = System.String.Empty;
	
	/// <summary>
	/// String that needs to be inserted into order node as param, not null or empty.
	/// </summary>
	public string LocationID
	{
		get { return this._locationID; }
		set 
		{	if (value == null) return;
			this._locationID = value; 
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
		return "Diary map action.\nGeneral: .\nGUI: .\nLODuration: Immediately.\nSlotsOut: S0-allways.";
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
		if (DiaryMapComp == null)
			return;
		if (logic == null)
			return;
		
		//we need to retrieve architecture component container where is this logic attached
		//and tell him to perform some action
		BaseGameComponent retVal;
		if (!ComponentManager.RetrieveBaseGameComponent(DiaryMapComp.ArchitectureComponentID, out retVal))
			return;
		DiaryMapComponent diaryMapGameComponent = retVal as DiaryMapComponent;
		if (diaryMapGameComponent == null)
			return;
		DiaryMapComponentLogic diaryMapGameComponentLogic = diaryMapGameComponent.ArchitectureComponentLogic as DiaryMapComponentLogic;
		if (diaryMapGameComponentLogic == null)
			return;
		//doing work that was requested
		switch(this.DiaryMapAction)
		{	case DiaryMapActionEnum.AddDiaryMap:
				diaryMapGameComponentLogic.AddDiaryMapAction(this.MapID);
				break;			
			case DiaryMapActionEnum.ClearDiaryMap:
				diaryMapGameComponentLogic.ClearDiaryMapAction();
				break;			
			case DiaryMapActionEnum.HideDiaryMap:
				diaryMapGameComponentLogic.HideDiaryMapAction();
				break;			
			case DiaryMapActionEnum.LockDiaryMapLocation:
				diaryMapGameComponentLogic.LockDiaryMapLocationAction(this.LocationID);
				break;			
			case DiaryMapActionEnum.ShowDiaryMap:
				diaryMapGameComponentLogic.ShowDiaryMapAction();
				break;			
			case DiaryMapActionEnum.TransportToMapLocation:
				diaryMapGameComponentLogic.TransportToLocationAction(logic.ArchitectureComponentID);
				break;			
			case DiaryMapActionEnum.UnlockDiaryMapLocation:
				diaryMapGameComponentLogic.UnlockDiaryMapLocationAction(this.LocationID);
				break;				
			default:
				Debug.LogError("Not all DiaryMapControlLogicOrder in DiaryMapControlLogicOrder are implemented!");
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
		DiaryMapControlLogicOrder retOrder = ScriptableObject.CreateInstance<DiaryMapControlLogicOrder>();
		//copy base values
		retOrder.LogicOrderID = this.LogicOrderID;
		retOrder.AvailableSignalsIN = this.AvailableSignalsIN;
		retOrder.AvailableSignalsOUT = this.AvailableSignalsOUT;
		retOrder.OrderDuration = this.OrderDuration;
		//copy local values
		retOrder.DiaryMapComp = this.DiaryMapComp;
		retOrder.DiaryMapAction = this.DiaryMapAction;
		retOrder.MapID = this.MapID;
		retOrder.LocationID = this.LocationID;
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
		return "Diary Map Action";
	}
	#endregion
	
}
