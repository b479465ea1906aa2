/*
 * Passes one logic-graph node on to a rosette minigame as either a rotation or a skip.
 * OrderExecutionStart finds the live component in ComponentManager by the configured component's
 * ID, casts it and its logic object, and then calls the method chosen by RosetteAction.
 * OrderExecutionFinish returns S0 in every case. The remaining members set the node's single S0
 * slots, its zero duration and its GUI appearance, and clone the configuration.
 */
using UnityEngine;

public class RosetteMinigameControlLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// Only its ArchitectureComponentID is used when the order runs.
	/// </summary>
	[SerializeField]
	private RosetteMinigameComponent _rosetteMinigameComp;
	public RosetteMinigameComponent RosetteMinigameComp {
		get {
			return _rosetteMinigameComp;
		}
		set {
			_rosetteMinigameComp = value;
		}
	}
	
	
	[SerializeField]
	private RosetteMinigameActionEnum _rosetteMinigameAction;
	public RosetteMinigameActionEnum RosetteAction {
		get {
			return _rosetteMinigameAction;
		}
		set {
			_rosetteMinigameAction = value;
		}
	}
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f); 
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.RosetteMinigameActionOrderColor;
		}
	}

	public override string GetHelpString (){
		return "Rosette Minigame action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (RosetteMinigameComp == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		// A failed lookup or a cast that yields null ends the method with no action and no log
		// entry.
		if (!ComponentManager.RetrieveBaseGameComponent (RosetteMinigameComp.ArchitectureComponentID, out bgc)) {
			return;
		}
		RosetteMinigameComponent rosetteMinigameComponent = (bgc as RosetteMinigameComponent);
		if (rosetteMinigameComponent==null) {
			return;
		}
		RosetteMinigameComponentLogic rosetteMinigameLogic = (rosetteMinigameComponent.ArchitectureComponentLogic as RosetteMinigameComponentLogic);
		if (rosetteMinigameLogic==null) {
			return;
		}

		// call apropriate rosetteMinigame actions
		if (RosetteAction == RosetteMinigameActionEnum.RosetteRotation) {
			// The rotation receives the ArchitectureComponentID of the logic object handed to this
			// order.
			rosetteMinigameLogic.RosetteRotationAction(logic.ArchitectureComponentID);
		}
		else if (RosetteAction == RosetteMinigameActionEnum.SkipMinigame) {
			rosetteMinigameLogic.SkipMinigameGame();
		}
		else {
			// Logged only for a RosetteMinigameActionEnum value that has no branch above.
			Debug.LogError ("Not all  RosetteMinigameActions in RosetteMinigameControlLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		// S0 is returned even if a guard skipped the action.
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		// Set after the base call so these values take effect; the single S0 output matches the
		// fixed result of OrderExecutionFinish.
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
        RosetteMinigameControlLogicOrder result = ScriptableObject.CreateInstance<RosetteMinigameControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		// Shares the component reference with the original instead of duplicating the component.
		result.RosetteMinigameComp = this.RosetteMinigameComp;
		result.RosetteAction = this.RosetteAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder for the GUI
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "Rosette Minigame Action";
	}
}
