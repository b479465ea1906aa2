/*
 * Maps one logic-graph node onto one of nine calls on a rotated-reconstruction minigame's logic.
 * OrderExecutionStart re-resolves the serialized component through ComponentManager by its ID,
 * casts it and its logic object, and branches on ReconstructionRotatedAction. Some calls pass the
 * ID of the logic object running the order, and others take no argument. OrderExecutionFinish
 * reports S0 unconditionally. InitialiseLogicOrder fixes one S0 input, one S0 output and zero
 * duration, and MakeCopyOfLogicOrder clones those values together with the component reference and
 * the action.
 */
using UnityEngine;

public class ReconstructionRotatedControlLogicOrder : BaseGUILogicOrder {

	/// <summary>
	/// Serves only as a source of ArchitectureComponentID; the object actually driven is the
	/// registered component that ComponentManager returns for that ID.
	/// </summary>
	[SerializeField]
	private ReconstructionRotatedGameComponent _reconstructionRotatedGameComponent;
	public ReconstructionRotatedGameComponent ReconstructionRotatedComponent {
		get {
			return _reconstructionRotatedGameComponent;
		}
		set {
			_reconstructionRotatedGameComponent = value;
		}
	}

	[SerializeField]
	private ReconstructionRotatedActionEnum _reconstructionRotatedAction;
	public ReconstructionRotatedActionEnum ReconstructionRotatedAction {
		get {
			return _reconstructionRotatedAction;
		}
		set {
			_reconstructionRotatedAction = value;
		}
	}
	
	public override Vector2 PrefferedGUISIze {
		get {
			return new Vector2(250.0f,90.0f); 
		}
	}
	
	public override Color NodeColor {
		get {
			return LogicGraphColorConstants.ReconstructionRotatedActionOrderColor;
		}
	}

	public override string GetHelpString (){
		return "ReconstructionRotated action.\n" +
				"General: .\n" +
				"GUI: .\n" +
				"LODuration: Immediately.\n" +
				"SlotsOut: S0-allways.";
	}
	
	public override void OrderExecutionStart (float timeStart, NodeSlotsFlags signalINFlags, ArchitectureComponentLogic logic)
	{
		// verify preconditions: valid references
		if (ReconstructionRotatedComponent == null) {
			return;
		}
		if (logic == null) {
			return;
		}
		BaseGameComponent bgc;
		// A missing registration, a wrong component type or a logic object of another type ends
		// the method quietly; no action runs and no error is logged.
		if (!ComponentManager.RetrieveBaseGameComponent (ReconstructionRotatedComponent.ArchitectureComponentID, out bgc)) {
			return;
		}
		ReconstructionRotatedGameComponent reconstructionComponent = (bgc as ReconstructionRotatedGameComponent);
		if (reconstructionComponent==null) {
			return;
		}
		ReconstructionRotatedComponentLogic reconstructionLogic = (reconstructionComponent.ArchitectureComponentLogic as ReconstructionRotatedComponentLogic);
		if (reconstructionLogic==null) {
			return;
		}

		// call apropriate reconstruction actions
		if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.SnapToPlacePosition) {
			// The snap, leave, click, enter and leave-unplaced actions all receive the
			// ArchitectureComponentID of the logic object handed to this order.
			reconstructionLogic.SnapToPositionAction (logic.ArchitectureComponentID);
		}
		else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.TakeItemIntoHand) {
			// Called with no ID, unlike the position actions around it, so the logic passed to
			// this order has no effect on which object is taken.
			reconstructionLogic.TakeObjectIntoHandAction();
		}
		else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.LeavePlacePosition) {
			reconstructionLogic.LeaveSnappedPositionAction (logic.ArchitectureComponentID);
		}
		else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.ClickPosition){ 
			reconstructionLogic.ClickPositionAction(logic.ArchitectureComponentID);
		}
		else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.EnterUnplacedObject) {
			// EnterToUnplacedObject and LeaveUnplacedObject both receive the same caller ID that
			// the position actions use.
			reconstructionLogic.EnterToUnplacedObject(logic.ArchitectureComponentID);
		}
		else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.LeaveUnplacedObject) {
			reconstructionLogic.LeaveUnplacedObject(logic.ArchitectureComponentID);
		}
        else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.RotateClockWise)
        {
            // Both rotation calls, like SkipMinigameGame, take no argument, so only the configured
            // action decides what happens.
            reconstructionLogic.RotateMouseOverItemClockWise();
        }
        else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.RotateCounterClockWise)
        {
            reconstructionLogic.RotateMouseOverItemCounterClockWise();
        }
        else if (ReconstructionRotatedAction == ReconstructionRotatedActionEnum.SkipGame)
        {
            reconstructionLogic.SkipMinigameGame();
        }
		else {
			// Logged only for an enum value that has no branch above; adding a
			// ReconstructionRotatedActionEnum member requires a matching branch.
			Debug.LogError ("Not all  ReconstructionRotationActions in ReconstructionControlLogicOrder are implemented!");
		} 
	}
	
	/// <returns>The finish.</returns>
	public override NodeSlotsFlags OrderExecutionFinish ()
	{		
		// S0 is returned even when a guard in OrderExecutionStart skipped the action, so the
		// outgoing path never depends on success.
		return NodeSlotsFlags.S0;
	}

	public override void InitialiseLogicOrder ()
	{
		base.InitialiseLogicOrder ();

		// These are assigned after the base call, so they are the values that remain; the single
		// S0 output matches the fixed result of OrderExecutionFinish.
		AvailableSignalsIN = NodeSlotsFlags.S0;
		AvailableSignalsOUT = NodeSlotsFlags.S0;
		OrderDuration = 0.0f;
	}
	
	public override BaseLogicOrder MakeCopyOfLogicOrder(){
		
        ReconstructionRotatedControlLogicOrder result = ScriptableObject.CreateInstance<ReconstructionRotatedControlLogicOrder> ();
		result.LogicOrderID = this.LogicOrderID;
		result.AvailableSignalsIN = this.AvailableSignalsIN;
		result.AvailableSignalsOUT = this.AvailableSignalsOUT;
		result.OrderDuration = this.OrderDuration;
		// The component reference is shared between the original and the copy; the action enum is
		// copied by value.
		result.ReconstructionRotatedComponent = this.ReconstructionRotatedComponent;
		result.ReconstructionRotatedAction = this.ReconstructionRotatedAction;
		
		return result;		
	}
	
	/// <summary>
	/// Return Name of LogicOrder for the GUI
	/// </summary>
	/// <returns>The string.</returns>
	public override string ToString ()
	{
        return "ReconstructionRotated Action";
	}
}
