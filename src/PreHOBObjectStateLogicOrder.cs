using System;
using UnityEngine;

public class PreHobObjectStateLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// The pre HOB Game Component.
	/// </summary>
	[SerializeField]
	private PreHOBComponent _preHOBGameComponent;	
	
	/// <summary>
	/// Gets or sets the pre HOB Game Component.
	/// </summary>
	public PreHOBComponent PreHOBGameComponent {
		get {
			return _preHOBGameComponent;
		}
		set {
			_preHOBGameComponent = value;
		}
	}

	/// <summary>
	/// The Item whose state is computed
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _item;
	/// <summary>
	/// Gets or sets the Item itself.
	/// </summary>
	public PlaneObjectVisual Item {
		get {
			return _item;
		}
		set {
			_item = value;
		}
	}

	/// <summary>
	/// The Object state dectected by this order
	/// </summary>
	[SerializeField]
	private PreHOBObjectStateEnum _objectState;
	/// <summary>
	/// Gets or sets the Object state.
	/// </summary>
	public PreHOBObjectStateEnum ObjectState {
		get {
			return _objectState;
		}
		set {
			_objectState = value;
		}
	}

	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,110.0f);
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.PreHOBObjectCollectedOrderColor;
		}
	}

	public override string GetHelpString (){
		return "PreHOB object state Query.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0- if collected  S1 if not collected.";
	}

	/// <summary>
	/// The _result with which the logic order is to terminate
	/// </summary>
	NodeSlotsFlags _result;

	public override void OrderExecutionStart(float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// default value if some variable is not set
		_result = NodeSlotsFlags.S1; 

		if (PreHOBGameComponent == null) {
			return;
		}
		if (Item == null) {
			return;
		}
		BaseGameComponent bgc;
		if (!ComponentManager.RetrieveBaseGameComponent (PreHOBGameComponent.ArchitectureComponentID, out bgc)) {
			return;
		}
		PreHOBComponent prehobComponent = (bgc as PreHOBComponent);
		if (prehobComponent==null) {
			return;
		}
		PreHOBComponentLogic prehobLogic = (prehobComponent.ArchitectureComponentLogic as PreHOBComponentLogic);
		if (prehobLogic==null) {
			return;
		}

		if (ObjectState == PreHOBObjectStateEnum.Collected) {
			if (prehobLogic.IsItemCollected(Item.ArchitectureComponentID)) {
				_result = NodeSlotsFlags.S0;
			}
		} else if (ObjectState == PreHOBObjectStateEnum.Placed) {
			if (prehobLogic.IsItemPlaced(Item.ArchitectureComponentID)) {
				_result = NodeSlotsFlags.S0;
			}
		}
	}
	
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		return _result;
	}

	/// <summary>
	/// The initialize the standard values of the logic order
	/// </summary>
	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0 | NodeSlotsFlags.S1;
		OrderDuration = 0.0f;
	}

	/// <summary>
	/// Makes the copy of logic order.
	/// </summary>
	/// <returns>The copy of logic order.</returns>
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
		PreHobObjectStateLogicOrder result = ScriptableObject.CreateInstance<PreHobObjectStateLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		result.PreHOBGameComponent = this.PreHOBGameComponent;
		result.ObjectState = this.ObjectState;
		result.Item = this.Item;
		
		return result;		
	}

	/// <summary>
	/// Return Name of this instance
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "PreHOB Object state query";
	}
}
