/*
 * Sends one logic-graph node to a simple-sequence minigame as either a segment click or a skip.
 * When the order starts, the configured component's ID is looked up in ComponentManager, and the
 * result and its logic object are cast to the minigame types before the chosen method is called.
 * OrderExecutionFinish returns S0 unconditionally. Initialisation fixes one S0 input and output
 * with zero duration, and copying carries over the settings, the component reference and the
 * action.
 */
using System;
using UnityEngine;

public class SimpleSequenceMinigameControlLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// At run time only this reference's ArchitectureComponentID is read.
	/// </summary>
	[SerializeField]
	private SimpleSequenceMinigameComponent _simpleSequenceMinigameComp;
	public SimpleSequenceMinigameComponent SimpleSequenceMinigameComp {
		get {
			return _simpleSequenceMinigameComp;
		}
		set {
			_simpleSequenceMinigameComp = value;
		}
	}

	[SerializeField]
	private SimpleSequenceMinigameActionEnum _simpleSequenceMinigameAction;
	public SimpleSequenceMinigameActionEnum SimpleSequenceAction {
		get {
			return _simpleSequenceMinigameAction;
		}
		set {
			_simpleSequenceMinigameAction = value;
		}
	}
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f); 
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.SimpleSequenceMinigameActionOrderColor;
		}
	}

	public override string GetHelpString (){
		return "SimpleSequence Minigame action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (SimpleSequenceMinigameComp == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		// A missing registration, a wrong component type or a logic object of another type returns
		// without any call or log, yet the node still finishes on S0.
		if (!ComponentManager.RetrieveBaseGameComponent (SimpleSequenceMinigameComp.ArchitectureComponentID, out bgc)) {
			return;
		}
        SimpleSequenceMinigameComponent simpleSequenceMinigameComponent = (bgc as SimpleSequenceMinigameComponent);
		if (simpleSequenceMinigameComponent==null) {
			return;
		}
        SimpleSequenceMinigameComponentLogic simpleSequenceMinigameLogic = (simpleSequenceMinigameComponent.ArchitectureComponentLogic as SimpleSequenceMinigameComponentLogic);
		if (simpleSequenceMinigameLogic==null) {
			return;
		}

		// call apropriate simpleSequenceMinigame actions
		if (SimpleSequenceAction == SimpleSequenceMinigameActionEnum.SequenceSegmentClick) {
			// Reports the click with the ArchitectureComponentID of the logic object handed to
			// this order.
			simpleSequenceMinigameLogic.SequenceSegmentAction(logic.ArchitectureComponentID);
		}
		else if (SimpleSequenceAction == SimpleSequenceMinigameActionEnum.SkipMinigame) {
			// The skip takes no argument, so the caller's ID plays no part in it.
			simpleSequenceMinigameLogic.SkipMinigameGame();
		}
		else {
			// Logged only for a SimpleSequenceMinigameActionEnum value without a branch above;
			// adding a member needs a matching branch.
			Debug.LogError ("Not all  SimpleSequenceMinigameActionEnum in SimpleSequenceMinigameControlLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		// Fixed result: S0 comes back even when OrderExecutionStart returned early.
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		// These are assigned after the base call, so they override anything the base set; the
		// single S0 output matches the fixed finish result.
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
        SimpleSequenceMinigameControlLogicOrder result = ScriptableObject.CreateInstance<SimpleSequenceMinigameControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		// The reference is shared, so the original node and its copy drive the same component.
		result.SimpleSequenceMinigameComp = this.SimpleSequenceMinigameComp;
		result.SimpleSequenceAction = this.SimpleSequenceAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder for the GUI
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "SimpleSequence Minigame Action";
	}
}
