/*
 * Turns one logic-graph node into a single call on a reconstruction minigame's logic.
 * OrderExecutionStart looks the configured component up again in ComponentManager by its
 * ArchitectureComponentID, casts it and then its logic object, and dispatches on
 * ReconstructionAction. OrderExecutionFinish then returns S0. InitialiseLogicOrder sets one S0
 * input and one S0 output with zero duration, and MakeCopyOfLogicOrder carries these settings and
 * the two configured fields into a fresh instance.
 */
using UnityEngine;

public class ReconstructionControlLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// At run time only this reference's ArchitectureComponentID is read; the component that is
	/// acted on is the one the manager returns for that ID.
	/// </summary>
	[SerializeField]
	private ReconstructionGameComponent _reconstructionGameComponent;
	public ReconstructionGameComponent ReconstructionComponent {
		get {
			return _reconstructionGameComponent;
		}
		set {
			_reconstructionGameComponent = value;
		}
	}

	[SerializeField]
	private ReconstructionActionEnum _reconstructionRingAction;
	public ReconstructionActionEnum ReconstructionAction {
		get {
			return _reconstructionRingAction;
		}
		set {
			_reconstructionRingAction = value;
		}
	}
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f); 
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.ReconstructionActionOrderColor;
		}
	}

	public override string GetHelpString (){
		return "Reconstruction action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (ReconstructionComponent == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		// Each failed lookup or cast returns silently, so no action runs, nothing is logged, and
		// the node still finishes on S0.
		if (!ComponentManager.RetrieveBaseGameComponent (ReconstructionComponent.ArchitectureComponentID, out bgc)) {
			return;
		}
		ReconstructionGameComponent ringComponent = (bgc as ReconstructionGameComponent);
		if (ringComponent==null) {
			return;
		}
		ReconstructionComponentLogic ringLogic = (ringComponent.ArchitectureComponentLogic as ReconstructionComponentLogic);
		if (ringLogic==null) {
			return;
		}

		// call apropriate ring actions
		if (ReconstructionAction == ReconstructionActionEnum.SnapToPlacePosition) {
			// Every action except SkipGame gets the ArchitectureComponentID of the logic object
			// passed into this order.
			ringLogic.SnapToPositionAction (logic.ArchitectureComponentID);
		}
		else if (ReconstructionAction == ReconstructionActionEnum.TakeItemIntoHand) {
			ringLogic.TakeObjectIntoHandAction(logic.ArchitectureComponentID);
		}
		else if (ReconstructionAction == ReconstructionActionEnum.LeavePlacePosition) {
			ringLogic.LeaveSnappedPositionAction (logic.ArchitectureComponentID);
		}
		else if (ReconstructionAction == ReconstructionActionEnum.ClickPosition){
			ringLogic.ClickPositionAction(logic.ArchitectureComponentID);
		}
		else if (ReconstructionAction == ReconstructionActionEnum.SkipGame) {
			ringLogic.SkipMinigameGame();
		}
		else {
			// Reached only by an enum value that has no branch above, so a new
			// ReconstructionActionEnum member needs its own branch here.
			Debug.LogError ("Not all  ReconstructionActions in ReconstructionControlLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		// Returned even when OrderExecutionStart stopped at a guard, so the graph always continues
		// through S0.
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		// Zero duration matches the "Immediately" duration stated in the help text.
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
		ReconstructionControlLogicOrder result = ScriptableObject.CreateInstance<ReconstructionControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		// Only the reference is copied, so the original node and its copy act on the same
		// component.
		result.ReconstructionComponent = this.ReconstructionComponent;
		result.ReconstructionAction = this.ReconstructionAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder for the GUI
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
		return "Reconstruction Action";
	}
}
