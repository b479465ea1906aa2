using System;
using UnityEngine;

public class SafeControlLogicOrder :BaseGUILogicOrder {
	
	/// <summary>
	/// The safe object Component.
	/// </summary>
	[SerializeField]
	private SafeGameComponent _SafeGameComponent; //with the safe object script

	/// <summary>
	///  Gets or sets the safe object Component.
	/// </summary>
	public SafeGameComponent SafeGComponent {
		get {
			return _SafeGameComponent;
		}
		set {
			_SafeGameComponent = value;
		}
	}
	
	/// <summary>
	///  The object's action
	/// </summary>
	[SerializeField]
	private SafeObjectActionEnum _objectAction;

	/// <summary>
	/// Gets or sets the object's action.
	/// </summary>
	public SafeObjectActionEnum ObjectAction {
		get {
			return _objectAction;
		}
		set {
			_objectAction = value;
		}
	}
	
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f);
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.SafeControlOrderColor;
		}
	}
	
	public override string GetHelpString (){
		return "Safe object action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (SafeGComponent == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		if (!ComponentManager.RetrieveBaseGameComponent (SafeGComponent.ArchitectureComponentID, out bgc)) {
			return;
		}
		SafeGameComponent safeObjectComponent = (bgc as SafeGameComponent);
		if (safeObjectComponent==null) {
			return;
		}
		SafeComponentLogic safeObjectLogic = (safeObjectComponent.ArchitectureComponentLogic as SafeComponentLogic);
		if (safeObjectLogic==null) {
			return;
		}
		if (ObjectAction == SafeObjectActionEnum.HandleClick) {
			safeObjectLogic.SafeHandleClick(logic.ArchitectureComponentID);
		}
		else if (ObjectAction == SafeObjectActionEnum.Skip) {
			safeObjectLogic.SkipMinigameGame();
		}
		else {
			Debug.LogError ("Not all  SafeObjectActionEnum in FapObjectLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		return NodeSlotsFlags.S0;
	}
	
	
	/// <summary>
	///  Sets the basic defaults
	/// </summary>
	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();
		
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	/// <summary>
	/// Makes an next copy of logic order to be added to the graph nodes.
	/// </summary>
	/// <returns>The copy of logic order.</returns>
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
		SafeControlLogicOrder result = ScriptableObject.CreateInstance<SafeControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		result.SafeGComponent = this.SafeGComponent;
		result.ObjectAction = this.ObjectAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "Safe Object Action";
	}
}
