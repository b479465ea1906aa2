/*
 * Runs the ordered-button puzzle. Each button has a paired indicator object and a SequenceOrder,
 * and presses must follow 0, 1, 2 and so on, each correct press fading its indicator in. Pressing
 * an out-of-order button or one marked IgnoreValue resets: lit indicators fade out, the counter
 * returns to 0, and every button moves with its indicator to a randomly chosen authored slot.
 * StartNewMinigameGame copies the authored StartingState into CurrentState, fetching the
 * referenced objects again by ID, and all later play works only on those copies. The puzzle is
 * finished when every non-ignored entry is lit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleSeqWithMixMinigameComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Authored positions for shuffling. The count must match CurrentState, which
	/// StartNewMinigameGame checks, because ResetSequence indexes this list with one shuffled slot
	/// index per entry.
	/// </summary>
	[SerializeField]
	private List<SimpleSeqWithMixSlotDescriptor>
		_startingStateSlots
			= new List<SimpleSeqWithMixSlotDescriptor> ();
	/// <summary>
	/// Authored descriptors; play never changes them, it only copies them into CurrentState.
	/// </summary>
	[SerializeField]
	private List<SimpleSeqWithMixMinigameDescriptor>
		_startingState
			= new List<SimpleSeqWithMixMinigameDescriptor> ();
	/// <summary>
	/// Indicator alpha curves run over ButtonControllAnimationDuration; their value at 1 is also
	/// the alpha set instantly on start.
	/// </summary>
	[SerializeField]
	private AnimationCurve
		_buttonControllAlphaAnimationTurningOn
			= AnimationCurve.Linear (0, 0, 1, 1);
	[SerializeField]
	private AnimationCurve
		_buttonControllAlphaAnimationTurningOff
			= AnimationCurve.Linear (0, 1, 1, 0);
	[SerializeField]
	private float
		_buttonControllAnimationDuration
			= 0.25f;
	[SerializeField]
	private AnimationCurve
		_mixingMoveAnimationCurve
			= AnimationCurve.Linear (0, 0, 1, 1);
	[SerializeField]
	private float
		_mixingMoveAnimationDuration
			= 0.25f;

	/// <summary>
	/// While set, SequenceSegmentAction ignores every press.
	/// </summary>
	private bool _animationsAreMoving;

	[SerializeField]
	private string
		_selectGlobalParticle
			= string.Empty;
	[SerializeField]
	private string
		_singalWhenReset
			= "resetSignal";
	[SerializeField]
	private string
		_selectCorrectAudioItem
			= "select_correct";
	[SerializeField]
	private string
		_selectFailAudioItem
			= "select_fail";

	public string SelectFailAudioItem {
		get { return _selectFailAudioItem; }
		set { _selectFailAudioItem = value; }
	}

	public string SelectCorrectAudioItem {
		get { return _selectCorrectAudioItem; }
		set { _selectCorrectAudioItem = value; }
	}

	/// <summary>
	/// Runtime copies of the valid StartingState entries, holding the lit state and the fetched
	/// object references.
	/// </summary>
	private List<SimpleSeqWithMixMinigameDescriptor>
		_currentState = new List<SimpleSeqWithMixMinigameDescriptor> ();

	public List<SimpleSeqWithMixSlotDescriptor>
		StartingStateSlots {
		get {
			if (_startingStateSlots == null) {
				_startingStateSlots
					= new List<
					        SimpleSeqWithMixSlotDescriptor
					    > ();
			}
			return _startingStateSlots;
		}
		private set { _startingStateSlots = value; }
	}

	public List<SimpleSeqWithMixMinigameDescriptor>
		StartingState {
		get {
			if (_startingState == null) {
				_startingState
					= new List<
					        SimpleSeqWithMixMinigameDescriptor
					    > ();
			}
			return _startingState;
		}
		private set { _startingState = value; }
	}

	public AnimationCurve ButtonControllAlphaAnimationTurningOn {
		get { return _buttonControllAlphaAnimationTurningOn; }
		set { _buttonControllAlphaAnimationTurningOn = value; }
	}

	public AnimationCurve ButtonControllAlphaAnimationTurningOff {
		get {
			return _buttonControllAlphaAnimationTurningOff;
		}
		set {
			_buttonControllAlphaAnimationTurningOff = value;
		}
	}

	public float ButtonControllAnimationDuration {
		get { return _buttonControllAnimationDuration; }
		// The setter clamps negatives to 0; a value set in the inspector goes straight to the
		// field unclamped.
		set {
			_buttonControllAnimationDuration
				= Mathf.Max (0, value);
		}
	}

	public AnimationCurve MixingMoveAnimationCurve {
		get { return _mixingMoveAnimationCurve; }
		set { _mixingMoveAnimationCurve = value; }
	}

	public float MixingMoveAnimationDuration {
		get { return _mixingMoveAnimationDuration; }
		set {
			_mixingMoveAnimationDuration
				= Mathf.Max (0, value);
		}
	}

	public bool AnimationsAreMoving {
		get { return _animationsAreMoving; }
		set { _animationsAreMoving = value; }
	}

	public string SignalWhenReset {
		get { return _singalWhenReset; }
		set { _singalWhenReset = value; }
	}

	public string SelectGlobalParticle {
		get { return _selectGlobalParticle; }
		set { _selectGlobalParticle = value; }
	}

	public List<SimpleSeqWithMixMinigameDescriptor>
		CurrentState {
		get {
			if (_currentState == null) {
				_currentState
					= new List<
					        SimpleSeqWithMixMinigameDescriptor
					    > ();
			}
			return _currentState;
		}
		private set { _currentState = value; }
	}

	/// <summary>
	/// Order number the next correct press must carry; it equals the number of lit non-ignored
	/// entries.
	/// </summary>
	private int _sequenceCounter;

	public int SequenceCounter {
		get { return _sequenceCounter; }
		private set { _sequenceCounter = value; }
	}

	public override void Start ()
	{
		base.Start ();
		StartNewMinigameGame ();
	}

	/// <summary>
	/// Slot entries need only a non-empty ID; the coordinates are not checked.
	/// </summary>
	private bool ValidSequenceDescriptor (
	    SimpleSeqWithMixSlotDescriptor desc)
	{
		if (desc == null) {
			return false;
		}
		if (string.IsNullOrEmpty (desc.ID)) {
			Debug.LogWarning (
			    "SimpleSeqWithMixSlotDescriptor missing ID");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Play entries also need both object references, since AddToCurrent looks them up by their
	/// IDs.
	/// </summary>
	private bool ValidSequenceDescriptor (
	    SimpleSeqWithMixMinigameDescriptor desc)
	{
		if (desc == null) {
			return false;
		}
		if (string.IsNullOrEmpty (desc.ID)) {
			Debug.LogWarning (
			    "SimpleSeqWithMixMinigameDescriptor missing ID");
			return false;
		}
		if (desc.ButtonObject == null) {
			Debug.LogWarning (
			    "SimpleSeqWithMixMinigameDescriptor ButtonObject is null!");
			return false;
		}
		if (desc.ControllObject == null) {
			Debug.LogWarning (
			    "SimpleSeqWithMixMinigameDescriptor ControllObject is null!");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Failed checks here only log errors; the game is still built from whatever entries are valid.
	/// </summary>
	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame ();

		// Basic check for starting state
		var atLeastOneIsValid = false;
		foreach (var item in StartingState) {
			if (ValidSequenceDescriptor (item)) {
				atLeastOneIsValid = true;
				break;
			}
		}
		if (!atLeastOneIsValid) {
			Debug.LogError (
			    "SimpleSeqWithMixMinigame needs at least one valid descriptor!");
		}
		// Basic check for slots
		atLeastOneIsValid = false;
		foreach (var item in StartingStateSlots) {
			if (ValidSequenceDescriptor (item)) {
				atLeastOneIsValid = true;
				break;
			}
		}
		if (!atLeastOneIsValid) {
			Debug.LogError (
			    "SimpleSeqWithMixMinigame needs at least one valid slot descriptor!");
		}
		// Init sequence counter
		SequenceCounter = 0;

		// Copy starting states to current state
		CopyStartingStateToCurrentState ();
		// Counts differ when AddToCurrent skipped any starting entry or when the slot list was
		// authored with another length.
		if (StartingStateSlots.Count != CurrentState.Count) {
			Debug.LogError (
			    "Number of slots does not equal number of current descriptors!");
		}
	}

	private void CopyStartingStateToCurrentState ()
	{
		CurrentState.Clear ();
		for (int i = 0; i < StartingState.Count; i++) {
			AddToCurrent (StartingState [i]);
		}
		// Alphas are set instantly, not animated, so a restart shows every indicator in its off
		// state at once.
		InitMatchAlphasOnAll ();
	}

	/// <summary>
	/// Copies ID, order and ignore flag, and forces the lit state off whatever was authored. Both
	/// objects are looked up by ArchitectureComponentID, so the copy holds whatever
	/// ComponentManager returns for each ID. Any failed lookup, or a result that is not a
	/// PlaneObjectVisual, drops the whole entry.
	/// </summary>
	private void AddToCurrent (
	    SimpleSeqWithMixMinigameDescriptor desc)
	{
		if (!ValidSequenceDescriptor (desc)) {
			Debug.LogWarning (
			    "Skipping SimpleSequenceMinigameDescriptor because its not valid!");
			return;
		}
		SimpleSeqWithMixMinigameDescriptor newDesc
			= new SimpleSeqWithMixMinigameDescriptor ();

		newDesc.ID = desc.ID;
		newDesc.ActiveValue = false;
		newDesc.SequenceOrder = desc.SequenceOrder;
		newDesc.IgnoreValue = desc.IgnoreValue;

		BaseArchitectureComponent tempComponent;
		if (!ComponentManager.RetrieveAnyObject (
		        desc.ButtonObject.ArchitectureComponentID,
		        out tempComponent)) {
			Debug.Log (
			    "ButtonObject decribed in descriptor is not part of the scene! " +
			    desc.ButtonObject.ArchitectureComponentID);
			return;
		}
		var tempPlaneObj = tempComponent as PlaneObjectVisual;
		if (tempPlaneObj == null) {
			Debug.Log (
			    "ButtonObject described in descriptor cannot change alpha!");
			return;
		}

		newDesc.ButtonObject = tempPlaneObj;
		if (!ComponentManager.RetrieveAnyObject (
		        desc.ControllObject.ArchitectureComponentID,
		        out tempComponent)) {
			Debug.Log (
			    "ControllObject decribed in descriptor is not part of the scene! " +
			    desc.ControllObject.ArchitectureComponentID);
			return;
		}
		tempPlaneObj = tempComponent as PlaneObjectVisual;
		if (tempPlaneObj == null) {
			Debug.Log (
			    "ControllObject described in descriptor cannot change alpha!");
			return;
		}
		newDesc.ControllObject = tempPlaneObj;

		CurrentState.Add (newDesc);
	}

	/// <summary>
	/// Sets each indicator to the end value of its curve; an unlit one gets TurningOff.Evaluate(1),
	/// which is 0 with the default curve from (0,1) to (1,0).
	/// </summary>
	private void InitMatchAlphasOnAll ()
	{
		foreach (var item in CurrentState) {
			item.ControllObject.PlaneObjectAlpha = item.ActiveValue
			    ? ButtonControllAlphaAnimationTurningOn.
			    Evaluate (1)
			    : ButtonControllAlphaAnimationTurningOff.
			    Evaluate (1);
		}
	}

	/// <summary>
	/// Ignored entries never count and all others must be lit; an empty CurrentState counts as
	/// finished.
	/// </summary>
	public override bool EndingCondition ()
	{
		for (int i = 0; i < CurrentState.Count; i++) {
			if (CurrentState [i].IgnoreValue)
				continue;
			if (!CurrentState [i].ActiveValue) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Fades out and clears only the indicators that are lit, then resets the counter and shuffles
	/// the layout.
	/// </summary>
	private void ResetSequence ()
	{
		NewEvent (new SignalEvent (this, _singalWhenReset));
		foreach (var item in CurrentState) {
			if (!item.ActiveValue) {
				continue;
			}
			item.ControllObject.ArchitectureComponentLogic.
			    ExecuteLogicOrder (
			        GeneralCommands.
			        CreateChangeAlphaLogicOrderOverTime (
			            item.ControllObject,
			            ButtonControllAnimationDuration,
			            ButtonControllAlphaAnimationTurningOff,
			            false));
			item.ActiveValue = false;
		}
		// Reset all values
		SequenceCounter = 0;

		// Generate new layout
		var order = RandomGenerators.
		            GetRandomListOfNonrepeatingIndexes (
		                CurrentState.Count,
		                CurrentState.Count);

		// order[i] is the slot for entry i. The button and the indicator go to the same
		// coordinates, so each indicator moves with its button. Example: with three entries and
		// order 2,0,1, entry 0 goes to slot 2.
		for (int i = 0; i < CurrentState.Count; i++) {
			CurrentState [i].ButtonObject.
			ArchitectureComponentLogic.ExecuteLogicOrder (
			    GeneralCommands.
			    CreateChangeCoordsLogicOrderOverTime (
			        CurrentState [
			            i].
			        ButtonObject,
			        MixingMoveAnimationDuration,
			        MixingMoveAnimationCurve,
			        MixingMoveAnimationCurve,
			        StartingStateSlots [
			            order [
			                i]].
			        SlotCoords));
			CurrentState [i].ControllObject.
			ArchitectureComponentLogic.ExecuteLogicOrder (
			    GeneralCommands.
			    CreateChangeCoordsLogicOrderOverTime (
			        CurrentState [
			            i].
			        ControllObject,
			        MixingMoveAnimationDuration,
			        MixingMoveAnimationCurve,
			        MixingMoveAnimationCurve,
			        StartingStateSlots [
			            order [
			                i]].
			        SlotCoords));
		}
		// Sound effect
		AudioManager.PlaySound (SelectFailAudioItem);
	}

	/// <summary>
	/// Lights one indicator and advances the counter; callers must already have checked its order
	/// against SequenceCounter.
	/// </summary>
	private void TurnOnSegment (
	    SimpleSeqWithMixMinigameDescriptor desc)
	{
		if (desc == null)
			return;

		desc.ControllObject.ArchitectureComponentLogic.
		    ExecuteLogicOrder (
		        GeneralCommands.
		        CreateChangeAlphaLogicOrderOverTime (
		            desc.ControllObject,
		            ButtonControllAnimationDuration,
		            ButtonControllAlphaAnimationTurningOn,
		            false));
		// The particle is shown at the indicator, not at the pressed button.
		MonoSingleton<GlobalParticleManager>.Instance.
		    ShowGlobalParticle (SelectGlobalParticle, desc.ControllObject);
		desc.ActiveValue = true;
		SequenceCounter++;

		// Sound effect
		AudioManager.PlaySound (SelectCorrectAudioItem);
	}

	/// <summary>
	/// Click handler: unknown IDs, presses while animating and already lit buttons are ignored
	/// without a reset. Example with orders 0,1,2: pressing 0 then 1 lights both and the counter
	/// reaches 2. Pressing 0 again is then ignored since it is lit, but pressing any ignored button
	/// resets everything.
	/// </summary>
	public void SequenceSegmentAction (string componentID)
	{
		if (AnimationsAreMoving)
			return;
		var desc = FindDescriptorByButtonID (componentID);
		if (desc == null)
			return;
		if (desc.ActiveValue) {
			// Allready on
			return;
		}
		// An ignored entry always resets, even if its SequenceOrder equals the counter.
		if (desc.IgnoreValue) {
			ResetSequence ();
		}

		else if (desc.SequenceOrder == SequenceCounter) {
			// Orders must run from 0 without gaps or duplicates: if two entries share order 1, the
			// counter moves to 2 after one of them and the other can never match.
			TurnOnSegment (desc);
			CheckForEndgame ();
		} else {
			ResetSequence ();
		}
	}

	/// <summary>
	/// Returns the first entry whose button has this ID, or null when the click was on something
	/// else.
	/// </summary>
	private SimpleSeqWithMixMinigameDescriptor
		FindDescriptorByButtonID (string id)
	{
		foreach (var item in CurrentState) {
			if (item.ButtonObject.ArchitectureComponentID.Equals (id))
				return item;
		}
		return null;
	}
}
