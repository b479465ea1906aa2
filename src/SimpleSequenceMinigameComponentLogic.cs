/*
 * Runs the ordered-button puzzle of SimpleSeqWithMix without its shuffling. Each button has a
 * paired indicator object and a SequenceOrder, and presses must follow 0, 1, 2 and so on, each
 * correct press fading its indicator in. Pressing an out-of-order button or one marked IgnoreValue
 * resets: lit indicators fade out and the sequence starts again from 0. The lit state lives in the
 * serialized descriptors; the puzzle is finished when every non-ignored entry is lit. The fades are
 * SimpleSequenceMinigameAnimation entries advanced from one shared clock in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleSequenceMinigameComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Buttons with their indicators; ActiveValue is the lit state, cleared on start.
	/// </summary>
	[SerializeField]
	private List<SimpleSeqWithMixMinigameDescriptor>
		_sequenceSegments
			= new List<SimpleSeqWithMixMinigameDescriptor> ();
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

	/// <summary>
	/// Running indicator fades; they all share _elapsedTime, which restarts at 0 with each press.
	/// </summary>
	private List<SimpleSequenceMinigameAnimation>
		_animations = new List<SimpleSequenceMinigameAnimation> ();
	private float _elapsedTime;

	public List<SimpleSeqWithMixMinigameDescriptor>
		SequenceSegments {
		get {
			if (_sequenceSegments == null) {
				_sequenceSegments
					= new List<
					        SimpleSeqWithMixMinigameDescriptor
					    > ();
			}
			return _sequenceSegments;
		}
		set { _sequenceSegments = value; }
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
		set {
			_buttonControllAnimationDuration
				= Mathf.Max (0, value);
		}
	}

	public string SignalWhenReset {
		get { return _singalWhenReset; }
		set { _singalWhenReset = value; }
	}

	public string SelectCorrectAudioItem {
		get { return _selectCorrectAudioItem; }
		set { _selectCorrectAudioItem = value; }
	}

	public string SelectFailAudioItem {
		get { return _selectFailAudioItem; }
		set { _selectFailAudioItem = value; }
	}

	/// <summary>
	/// Whether a click on an already lit button resets the sequence instead of being ignored.
	/// </summary>
	protected virtual bool LitSegmentResets {
		get { return false; }
	}

	public override void Start ()
	{
		base.Start ();
		StartNewMinigameGame ();
	}

	public override void Update ()
	{
		base.Update ();
		_elapsedTime += Time.deltaTime;
		RunAnimations (false);
	}

	/// <summary>
	/// Clears every lit state, takes each indicator's scene instance (found by ID) and shows every
	/// indicator in its off state at once.
	/// </summary>
	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame ();
		_animations.Clear ();
		foreach (var item in SequenceSegments) {
			item.ActiveValue = false;
			item.ControllObject = GeneralCommands.Get_PlaneObjectVisual_FromScene (item.ControllObject.ArchitectureComponentID);
			item.ControllObject.PlaneObjectAlpha
				= ButtonControllAlphaAnimationTurningOff.Evaluate (1);
		}
	}

	/// <summary>
	/// Ignored entries never count and all others must be lit.
	/// </summary>
	public override bool EndingCondition ()
	{
		foreach (var item in SequenceSegments) {
			if (!item.IgnoreValue && !item.ActiveValue) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Click handler: unknown IDs are ignored, and so are already lit buttons unless
	/// LitSegmentResets. The button whose SequenceOrder equals the number of lit entries lights
	/// up; any other, or an ignored one, resets. Fades still running from an earlier press jump to
	/// their end first.
	/// </summary>
	public virtual void SequenceSegmentAction (string componentID)
	{
		var desc = FindDescriptorByButtonID (componentID);
		if (desc == null || (desc.ActiveValue && !LitSegmentResets)) {
			return;
		}
		RunAnimations (true);
		_elapsedTime = 0;
		if (!desc.IgnoreValue && desc.SequenceOrder == LitCount ()) {
			desc.ActiveValue = true;
			Fade (desc.ControllObject, ButtonControllAlphaAnimationTurningOn);
			AudioManager.PlaySound (SelectCorrectAudioItem);
			CheckForEndgame ();
		} else {
			ResetSequence ();
		}
	}

	private void ResetSequence ()
	{
		NewEvent (new SignalEvent (this, SignalWhenReset));
		foreach (var item in SequenceSegments) {
			if (item.ActiveValue) {
				item.ActiveValue = false;
				Fade (item.ControllObject, ButtonControllAlphaAnimationTurningOff);
			}
		}
		AudioManager.PlaySound (SelectFailAudioItem);
	}

	private int LitCount ()
	{
		int count = 0;
		foreach (var item in SequenceSegments) {
			if (item.ActiveValue) {
				count++;
			}
		}
		return count;
	}

	private void Fade (PlaneObjectVisual visual, AnimationCurve curve)
	{
		_animations.Add (new SimpleSequenceMinigameAnimation (visual, curve, ButtonControllAnimationDuration));
	}

	/// <summary>
	/// Sets each fade's alpha from its curve at the shared clock's phase, or at phase 1 when finish
	/// is set or its time is 0; finished fades leave the list.
	/// </summary>
	private void RunAnimations (bool finish)
	{
		foreach (var anim in _animations) {
			float phase = (finish || anim.Time == 0)
				? 1
				: Mathf.Clamp01 (_elapsedTime / anim.Time);
			anim.PlaneObjectVisual.PlaneObjectAlpha = anim.AlphaAnimationCurve.Evaluate (phase);
			anim.DoneFlag = phase == 1;
		}
		_animations.RemoveAll (anim => anim.DoneFlag);
	}

	private SimpleSeqWithMixMinigameDescriptor
		FindDescriptorByButtonID (string id)
	{
		foreach (var item in SequenceSegments) {
			if (item.ButtonObject.ArchitectureComponentID.Equals (id))
				return item;
		}
		return null;
	}
}
