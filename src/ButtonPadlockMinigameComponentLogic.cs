/*
 * Runs a ring padlock whose segments are kept in CurrentState in ring order, with index 0 as the
 * root position. Start builds that list from StartingState, rotated so the root descriptor comes
 * first, and tints each segment by its value. ButtonPadlockAction turns every segment visual by
 * whole segment steps, shifts the list to match, and starts animations that Update advances on one
 * shared clock. When all of them finish, the segment now at index 0 flips its value, tints are
 * refreshed and CheckForEndgame runs. The padlock is solved once every value is true, and input is
 * ignored while PadlockIsMoving is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonPadlockMinigameComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// List order is the order around the ring, and the first entry marked UseThisAsRoot starts at
	/// index 0 of CurrentState.
	/// </summary>
	[SerializeField]
	private List<ButtonPadlockMinigameDescriptor> _startingState = new List<ButtonPadlockMinigameDescriptor>();
	/// <summary>
	/// Maps an animation phase from 0 to 1 onto the interpolation weight for rotations; the default
	/// is linear.
	/// </summary>
	[SerializeField]
	private AnimationCurve _animationCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);
	/// <summary>
	/// Seconds per turn; only the property setter clamps it to zero or more, so a serialized value
	/// is used as is.
	/// </summary>
	[SerializeField]
	private float _animationDuration = 0.4f;
	[SerializeField]
	private Color _trueValueColor = Color.green;
	[SerializeField]
	private Color _falseValueColor = Color.red;
	/// <summary>
	/// Name passed to AudioManager.PlaySound on every accepted button press.
	/// </summary>
	[SerializeField]
	private string _clickAudioItem = "ChestClick";

	public string ClickAudioItem { get { return _clickAudioItem; } set { _clickAudioItem = value; }}
	public List<ButtonPadlockMinigameDescriptor> StartingState { get { if(_startingState == null){_startingState = new List<ButtonPadlockMinigameDescriptor>();}return _startingState; } private set{ _startingState = value; }}
	public AnimationCurve AnimationCurve { get { return _animationCurve; } set{ _animationCurve = value; }}
	public float AnimationDuration { get { return _animationDuration; } set{ _animationDuration = Mathf.Max(0.0f, value); }}
	public Color FalseValueColor { get { return _falseValueColor; } set{ _falseValueColor = value; }}
	public Color TrueValueColor { get { return _trueValueColor; } set{ _trueValueColor = value; }}
	/// <summary>
	/// Runtime copies of the valid starting descriptors, reordered as the padlock turns; index 0 is
	/// the position that flips after each turn.
	/// </summary>
	private List<ButtonPadlockMinigameDescriptor> _currentState;
	private List<ButtonPadlockMinigameAnimation> _rosetteAnimations = new List<ButtonPadlockMinigameAnimation>();
	/// <summary>
	/// Seconds since the current turn began, shared by every queued animation so that animations
	/// with equal durations finish together.
	/// </summary>
	private float _elapsedTime;
	/// <summary>
	/// Set from StartMovement until MovementFinished; it gates Update and blocks new actions.
	/// </summary>
	private bool _padlockIsMoving;

	public List<ButtonPadlockMinigameDescriptor> CurrentState { get { if(_currentState == null){_currentState = new List<ButtonPadlockMinigameDescriptor>();}return _currentState; } private set{ _currentState = value; }}
	public List<ButtonPadlockMinigameAnimation> ButtonPadlockAnimations{ get { if(_rosetteAnimations == null){_rosetteAnimations = new List<ButtonPadlockMinigameAnimation>();}return _rosetteAnimations; } private set{ _rosetteAnimations = value; }}

	public float ElapsedTime { get { return _elapsedTime; } private set{ _elapsedTime = value; }}
	public bool PadlockIsMoving { get { return _padlockIsMoving; } private set{ _padlockIsMoving = value; }}

	public override void Start ()
	{
		base.Start ();
		StartNewMinigameGame ();
	}

	public override void Update ()
	{
		base.Update ();
		// Between turns there is nothing to advance.
		if(!PadlockIsMoving){return;}

		ElapsedTime += Time.deltaTime;

		for(int i = 0; i < ButtonPadlockAnimations.Count;++i)
		{
			if(ButtonPadlockAnimations[i] == null){continue;}
			if(ButtonPadlockAnimations[i].DoneFlag){continue;}
			float phase = 0.0f;
			// A zero duration would divide by zero, so such an animation jumps straight to its
			// end.
			if(ButtonPadlockAnimations[i].Time == 0.0f)
			{
				phase = 1.0f;
			}
			else
			{
				phase = Mathf.Clamp01(ElapsedTime / ButtonPadlockAnimations[i].Time);
			}

			MovingAlg(ButtonPadlockAnimations[i].PlaneObjectVisual, ButtonPadlockAnimations[i].StartRotation, ButtonPadlockAnimations[i].EndRotation, phase);

			// Clamp01 makes the phase reach exactly 1 once ElapsedTime passes the duration, so
			// this equality test holds.
			if(phase == 1.0f)
			{
				ButtonPadlockAnimations[i].DoneFlag = true;
			}
		}

		// The check skips null entries, so a list holding only nulls also counts as done.
		if(AllButtonedPadlockAnimationsDone())
		{
			MovementFinished();
		}
	}

	/// <summary>
	/// A descriptor is usable only with a non-empty ID and a visual object, and the warning names
	/// whichever is missing.
	/// </summary>
	private bool ValidPadlockSegmentDescriptor(ButtonPadlockMinigameDescriptor desc)
	{
		if(desc == null){return false;}
		if(string.IsNullOrEmpty(desc.ID))
		{
			Debug.LogWarning("ButtonPadlockMinigameDescriptor missing ID");
			return false;
		}
		if(desc.VisualObject == null)
		{
			Debug.LogWarning("ButtonPadlockMinigameDescriptor object is null!");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Solved when no segment in CurrentState holds false.
	/// </summary>
	private bool EverythingPlacedRight()
	{
		for(int i = 0; i < CurrentState.Count;++i)
		{
			if(!CurrentState[i].CurrentValue)
			{
				return false;
			}
		}
		return true;
	}

	private bool AllButtonedPadlockAnimationsDone()
	{
		foreach(ButtonPadlockMinigameAnimation i in ButtonPadlockAnimations)
		{
			if(i == null){continue;}
			if(!i.DoneFlag)
			{
				return false;
			}
		}
		return true;
	}

	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame ();
		// Validity is only reported here; invalid descriptors are dropped later, in AddToCurrent.
		bool hasValidElement = false;
		foreach(ButtonPadlockMinigameDescriptor i in StartingState)
		{
			if(ValidPadlockSegmentDescriptor(i))
			{
				hasValidElement = true;
				break;
			}
		}
		if(!hasValidElement)
		{
			Debug.LogError("ButtonPadlockMinigame needs at least one valid descriptor!");
		}
		// Counting roots only reports a misconfiguration; CopyStartingStateToCurrentState still
		// uses the first root it finds.
		int rootNumber = 0;
		foreach(ButtonPadlockMinigameDescriptor i in StartingState)
		{
			if(i != null && i.UseThisAsRoot)
			{
				rootNumber++;
			}
		}
		if(rootNumber != 1)
		{
			Debug.LogError("ButtonPadlockMinigame needs exactly one root element!");
		}

		CopyStartingStateToCurrentState();
	}

	private void AddToCurrent(ButtonPadlockMinigameDescriptor desc)
	{
		if(!ValidPadlockSegmentDescriptor(desc))
		{
			Debug.LogWarning("Skipping buttonPadlockDescriptor because its not valid!");
			return;
		}

		// A fresh copy leaves the inspector list unchanged, and CurrentValue restarts from
		// StartValue in each new game.
		ButtonPadlockMinigameDescriptor copy = new ButtonPadlockMinigameDescriptor();
		copy.ID = desc.ID;
		copy.CurrentValue = desc.StartValue;
		copy.StartValue = desc.StartValue;
		copy.UseThisAsRoot = desc.UseThisAsRoot;

		BaseArchitectureComponent aObject;
		// The visual is resolved through ComponentManager by its ID and must be a
		// PlaneObjectVisual, because turning and tinting need one. Otherwise the segment is left
		// out, which also changes the rotation step of 360 divided by the segment count.
		if(!ComponentManager.RetrieveAnyObject(desc.VisualObject.ArchitectureComponentID, out aObject))
		{
			Debug.Log("PadlockSegment decribed in descriptor is not part of the scene! " + desc.VisualObject.ArchitectureComponentID);
			return;
		}
		PlaneObjectVisual pSegment = aObject as PlaneObjectVisual;
		if(pSegment == null)
		{
			Debug.Log("PadlockSegment described in descriptor cannot be rotated and tinted by color!");
			return;
		}

		copy.VisualObject = pSegment;

		CurrentState.Add(copy);
	}

	/// <summary>
	/// Rotates the list so the root comes first and then wraps round. For [A, B, R, C] with R as
	/// root, the first loop adds [R, C] and the second adds A and B, giving [R, C, A, B]. Entries
	/// are added only from a root onward.
	/// </summary>
	private void CopyStartingStateToCurrentState()
	{
		CurrentState.Clear();
		bool passedRootElement = false;
		int rootIndex = 0;
		for(int i = 0; i < StartingState.Count;++i)
		{
			if(passedRootElement)
			{
				AddToCurrent(StartingState[i]);
			}
			else
			{
				if(StartingState[i].UseThisAsRoot)
				{
					rootIndex = i;
					passedRootElement = true;

					AddToCurrent(StartingState[i]);
				}
			}
		}

		for(int i = 0; i < rootIndex; ++i)
		{
			AddToCurrent(StartingState[i]);
		}

		MatchTintingOnAll();
	}

	private void MatchTintingOnAll()
	{
		foreach(ButtonPadlockMinigameDescriptor i in CurrentState)
		{
			if(i.CurrentValue)
			{
				i.VisualObject.TintColor = TrueValueColor;
			}
			else
			{
				i.VisualObject.TintColor = FalseValueColor;
			}
		}
	}

	public override bool EndingCondition ()
	{
		return EverythingPlacedRight();
	}

	/// <summary>
	/// Interpolates with Mathf.LerpAngle, which follows the shorter arc, using the phase shaped by
	/// AnimationCurve. At phase 1 the angle is brought inside (-360, 360): 330 turned by +60 ends
	/// at 390 and is stored as 30, so repeated turns do not make the value grow.
	/// </summary>
	private void MovingAlg(BaseLayerComponent visual, float startRotation, float endRotaton, float animationPhase)
	{
		if(visual == null){return;}
		float resRotation = Mathf.LerpAngle(startRotation, endRotaton, AnimationCurve.Evaluate(animationPhase));

		visual.LayeComponentRotation = resRotation;

		if(animationPhase == 1.0f)
		{
			while(visual.LayeComponentRotation >= 360.0f)
			{
				visual.LayeComponentRotation -= 360.0f;
			}
			while(visual.LayeComponentRotation <= -360.0f)
			{
				visual.LayeComponentRotation += 360.0f;
			}
		}
	}

	private void MovementFinished()
	{
		// The flip comes after the list shift, so it hits whichever segment this turn carried into
		// the root position.
		if(CurrentState.Count > 0)
		{
			CurrentState[0].CurrentValue = !CurrentState[0].CurrentValue;
		}
		MatchTintingOnAll();

		PadlockIsMoving = false;
		// Cleared so that the next turn starts with only its own animations.
		ButtonPadlockAnimations.Clear();
		CheckForEndgame();
	}

	/// <summary>
	/// Turns one visual by numberOfSegments steps of 360 divided by the segment count, with
	/// clockwise as negative degrees; with 6 segments, one clockwise step goes from 0 to -60. A
	/// positive time queues an animation, and otherwise the final angle is set at once.
	/// </summary>
	private void AddToMovement(BaseLayerComponent rotatingObject, float startRot, float time, bool clockwise, int numberOfSegments)
	{
		if(rotatingObject == null){return;}
		float step = 360.0f / CurrentState.Count;
		int numberSegments = Mathf.Max(1, numberOfSegments);
		if(time > 0.0f)
		{
			ButtonPadlockAnimations.Add(new ButtonPadlockMinigameAnimation(rotatingObject, rotatingObject.LayeComponentRotation, rotatingObject.LayeComponentRotation + (clockwise? (-(step)) * numberSegments : (step) * numberSegments), time));
		}
		else
		{
			MovingAlg(rotatingObject, rotatingObject.LayeComponentRotation, rotatingObject.LayeComponentRotation + (clockwise? (-(step)) * numberSegments : (step) * numberSegments), 1.0f);
		}
	}

	private void StartMovement()
	{
		if(ButtonPadlockAnimations.Count <= 0){MovementFinished();return;}
		ElapsedTime = 0.0f;
		PadlockIsMoving = true;
	}

	public void ButtonPadlockAction(bool rotateClockwise, int numberOfSegments)
	{
		// A press during a turn is ignored rather than queued.
		if(PadlockIsMoving){return;}
		
		int numSegments = Mathf.Max(1, numberOfSegments);

		// Every segment turns by the same amount, so the ring moves as one piece.
		foreach(ButtonPadlockMinigameDescriptor i in CurrentState)
		{
			AddToMovement(i.VisualObject, i.VisualObject.LayeComponentRotation, AnimationDuration, rotateClockwise, numSegments);
		}

		// The list shift mirrors the visual turn and repeats numSegments times. Clockwise,
		// swapping from the end down moves the last entry to index 0, so [A, B, C] becomes [C, A,
		// B]. Counter-clockwise moves index 0 to the end, giving [B, C, A].
		if(CurrentState.Count > 1)
		{
			for(int j = 0; j < numSegments;++j)
			{
				if(rotateClockwise)
				{
					for(int i = CurrentState.Count - 1; i > 0; --i)
					{
						SwapCurrentPositions(i, i-1);
					}
				}
				else
				{
					for(int i = 0; i < CurrentState.Count - 1; ++i)
					{
						SwapCurrentPositions(i, i+1);
					}
				}
			}
		}

		AudioManager.PlaySound(ClickAudioItem);
		StartMovement();
	}

	/// <summary>
	/// Exchanges two entries, and does nothing if either index is past the end.
	/// </summary>
	private void SwapCurrentPositions(int firstIndex, int secondIndex)
	{
		if(firstIndex >= CurrentState.Count){return;}
		if(secondIndex >= CurrentState.Count){return;}
		ButtonPadlockMinigameDescriptor firstVal = CurrentState[firstIndex];
		CurrentState[firstIndex] = CurrentState[secondIndex];
		CurrentState[secondIndex] = firstVal;
	}
}

/// <summary>
/// Inspector entry for one padlock segment; CurrentValue changes only on the runtime copies held in
/// CurrentState.
/// </summary>
[System.Serializable]
public class ButtonPadlockMinigameDescriptor
{
	[SerializeField]
	private string _id;
	[SerializeField]
	private PlaneObjectVisual _visualObject;
	[SerializeField]
	private bool _startValue;
	[SerializeField]
	private bool _usetThisAsRoot;
	[SerializeField]
	private bool _currentValue;

	public string ID { get { return _id; } set{ _id = value; }}
	public PlaneObjectVisual VisualObject { get { return _visualObject; } set{ _visualObject = value; }}
	public bool StartValue { get { return _startValue; } set{ _startValue = value; }}
	public bool UseThisAsRoot { get { return _usetThisAsRoot; } set{ _usetThisAsRoot = value; }}
	public bool CurrentValue { get { return _currentValue; } set{ _currentValue = value; }}
}
