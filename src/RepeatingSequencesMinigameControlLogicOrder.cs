/*
 * Forwards one logic-graph node to a repeating-sequences minigame, either as an object click or as
 * a skip. OrderExecutionStart resolves the configured component through ComponentManager by its
 * ID, casts it and its logic object, and calls the method chosen by RepeatingSequencesAction.
 * OrderExecutionFinish then always yields S0. InitialiseLogicOrder and MakeCopyOfLogicOrder keep
 * the node's one-in, one-out, zero-duration shape and carry the configured component and action
 * into copies.
 */
using System;
using UnityEngine;

public class RepeatingSequencesMinigameControlLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// Read only for its ArchitectureComponentID; the live component is fetched from
	/// ComponentManager each time the order starts.
	/// </summary>
	[SerializeField]
	private RepeatingSequencesMinigameComponent _repeatingSequencesMinigameComp;
	public RepeatingSequencesMinigameComponent RepeatingSequencesMinigameComp {
		get {
			return _repeatingSequencesMinigameComp;
		}
		set {
			_repeatingSequencesMinigameComp = value;
		}
	}
	
	
	[SerializeField]
	private RepeatingSequencesMinigameActionEnum _repeatingSequencesMinigameAction;
	public RepeatingSequencesMinigameActionEnum RepeatingSequencesAction {
		get {
			return _repeatingSequencesMinigameAction;
		}
		set {
			_repeatingSequencesMinigameAction = value;
		}
	}
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f); 
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.RepeatingSequencesMinigameActionOrderColor;
		}
	}

	public override string GetHelpString (){
		return "RepeatingSequences Minigame action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (RepeatingSequencesMinigameComp == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		// Any failed lookup or cast returns without logging, so a misconfigured node does nothing
		// yet still finishes on S0.
		if (!ComponentManager.RetrieveBaseGameComponent (RepeatingSequencesMinigameComp.ArchitectureComponentID, out bgc)) {
			return;
		}
		RepeatingSequencesMinigameComponent repeatingSequenceMinigameComponent = (bgc as RepeatingSequencesMinigameComponent);
		if (repeatingSequenceMinigameComponent==null) {
			return;
		}
		RepeatingSequencesMinigameComponentLogic repeatingSequenceMinigameLogic = (repeatingSequenceMinigameComponent.ArchitectureComponentLogic as RepeatingSequencesMinigameComponentLogic);
		if (repeatingSequenceMinigameLogic==null) {
			return;
		}

		// call apropriate RepeatingSequencesMinigame actions
		if (RepeatingSequencesAction == RepeatingSequencesMinigameActionEnum.ObjectClick) {
			// The click is reported with the ArchitectureComponentID of the logic object passed
			// in, which lets the minigame tell which object was clicked.
			repeatingSequenceMinigameLogic.ObjectClickAction(logic.ArchitectureComponentID);
		}
		else if (RepeatingSequencesAction == RepeatingSequencesMinigameActionEnum.SkipMinigame) {
			// Skipping takes no argument, so the caller's ID is not used in this branch.
			repeatingSequenceMinigameLogic.SkipMinigameGame();
		}
		else {
			// Reached only by an enum value that has no branch above; a new
			// RepeatingSequencesMinigameActionEnum member needs its own branch.
			Debug.LogError ("Not all  RepeatingSequencesMinigameActionEnum in Sum15MinigameControlLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		// Constant result: the order never branches, whether or not an action actually ran.
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		// Zero duration matches the "Immediately" duration in the help text.
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
        RepeatingSequencesMinigameControlLogicOrder result = ScriptableObject.CreateInstance<RepeatingSequencesMinigameControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		// The copy points at the same component object as the original.
		result.RepeatingSequencesMinigameComp = this.RepeatingSequencesMinigameComp;
		result.RepeatingSequencesAction = this.RepeatingSequencesAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder for the GUI
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "RepeatingSequences Minigame Action";
	}
}
