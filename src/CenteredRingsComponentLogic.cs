/*
 * Runs a puzzle of four rings with four pieces each, held as 16 descriptors in CurrentState, where
 * indices 0-3, 4-7, 8-11 and 12-15 form the groups. StartNewMinigameGame checks the inspector
 * setup and copies StartingState into CurrentState. Each RingNAction turns one group a quarter
 * turn and another a half turn, queues the rotations as animations, and rotates the matching list
 * slices so that positions follow the visuals. Update advances the animations on a shared clock
 * and calls CheckForEndgame when all are done. The puzzle is solved when each position holds the
 * same identity as the matching EndingState entry.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One piece: the win check compares its identity, and associatedPlaneObject names the visual to
/// turn.
/// </summary>
[System.Serializable]
public class CenteredRingDescriptor
{
	public int identity;
	public PlaneObjectVisual associatedPlaneObject;

	/// <summary>
	/// Only identities are compared, not visuals, and other must not be null.
	/// </summary>
	public bool HasTheSameIdentityAs(CenteredRingDescriptor other)
	{
		return identity == other.identity;
	}

	/// <summary>
	/// The new descriptor refers to the same PlaneObjectVisual and only the wrapper is new, so
	/// reordering the copies never touches StartingState.
	/// </summary>
	public CenteredRingDescriptor MakeCopy()
	{
		return new CenteredRingDescriptor () {identity = this.identity, associatedPlaneObject = this.associatedPlaneObject};
	}

	/// <summary>
	/// Gives the identity and the visual's component ID, or the identity followed by a space when
	/// there is no visual.
	/// </summary>
	public override string ToString()
	{
		return identity.ToString() + " " + (associatedPlaneObject == null ? string.Empty : associatedPlaneObject.ArchitectureComponentID);
	}
}

/// <summary>
/// Tween data for one visual: Update interpolates from StartRotation to EndRotation over Time
/// seconds and then sets DoneFlag.
/// </summary>
public class CenteredRingsAnimation
{
	public CenteredRingsAnimation(PlaneObjectVisual visualObject, float startRotation, float endRotation, float time)
	{
		PlaneObjectVisual = visualObject;
		StartRotation = startRotation;
		EndRotation = endRotation;
		// Assigning through the property clamps a negative time to zero, and Update finishes a
		// zero-time animation at once.
		Time = time;
	}

	private PlaneObjectVisual _planeObjectVisual;
	private float _startRotation;
	private float _endRotation;
	private float _time;
	private bool _doneFlag;

	public bool DoneFlag { get { return _doneFlag; } set{ _doneFlag = value; }}
	public float EndRotation { get { return _endRotation; } set{ _endRotation = value; }}
	public float StartRotation { get { return _startRotation; } set{ _startRotation = value; }}
	public PlaneObjectVisual PlaneObjectVisual { get { return _planeObjectVisual; } set{ _planeObjectVisual = value; }}
	public float Time { get { return _time; } set{ _time = Mathf.Max(0.0f, value); }}
}

public class CenteredRingsComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Number of entries required in both StartingState and EndingState, as four groups of four.
	/// </summary>
	private const int StartingStateNumber = 16;
	/// <summary>
	/// Number of starting entries whose identity must equal 1.
	/// </summary>
	private const int RingsNumber = 4;
	/// <summary>
	/// Default turn in degrees for the group an action is named after; the other group turns 180.
	/// </summary>
	private const float BaseEulerRotation = 90f;

	[SerializeField]
	private List<CenteredRingDescriptor> _startingState = new List<CenteredRingDescriptor>();
	[SerializeField]
	private List<CenteredRingDescriptor> _endingState = new List<CenteredRingDescriptor>();
	[SerializeField]
	private float _ringAnimationTime;
	/// <summary>
	/// Played once per action, by StartMovement.
	/// </summary>
	[SerializeField]
	private string _turnSoundItem;

	public List<CenteredRingDescriptor> StartingState { get { if(_startingState == null){_startingState = new List<CenteredRingDescriptor>();}return _startingState; } private set{ _startingState = value; }}
	public List<CenteredRingDescriptor> EndingState { get { if(_endingState == null){_endingState = new List<CenteredRingDescriptor>();}return _endingState; } set{ _endingState = value; }}
	public float RingAnimationTime { get { return _ringAnimationTime; } set{ _ringAnimationTime = Mathf.Max(0.0f, value); }}
	public string TurnSoundItem { get { return _turnSoundItem; } set{ _turnSoundItem = value; }}
	private List<CenteredRingDescriptor> _currentState;
	private List<CenteredRingsAnimation> _centeredRingsAnimations = new List<CenteredRingsAnimation>();
	private float _elapsedTime;
	private bool _ringsAreMoving;
	public List<CenteredRingDescriptor> CurrentState { get { if(_currentState == null){_currentState = new List<CenteredRingDescriptor>();}return _currentState; } private set{ _currentState = value; }}
	public List<CenteredRingsAnimation> CenteredRingsAnimations{ get { if(_centeredRingsAnimations == null){_centeredRingsAnimations = new List<CenteredRingsAnimation>();}return _centeredRingsAnimations; } private set{ _centeredRingsAnimations = value; }}

	public float ElapsedTime { get { return _elapsedTime; } private set{ _elapsedTime = value; }}
	public bool RingsAreMoving { get { return _ringsAreMoving; } private set{ _ringsAreMoving = value; }}

	public override void Start ()
	{
		base.Start ();
		StartNewMinigameGame ();
	}

	public override void Update ()
	{
		base.Update ();
		// No turn is running, so nothing needs advancing.
		if(!RingsAreMoving){return;}

		ElapsedTime += Time.deltaTime;

		for(int i = 0; i < CenteredRingsAnimations.Count;++i)
		{
			if(CenteredRingsAnimations[i] == null){continue;}
			if(CenteredRingsAnimations[i].DoneFlag){continue;}
			float phase = 0.0f;
			// A zero duration avoids the division and finishes in this frame.
			if(CenteredRingsAnimations[i].Time == 0.0f)
			{
				phase = 1.0f;
			}
			else
			{
				phase = Mathf.Clamp01(ElapsedTime / CenteredRingsAnimations[i].Time);
			}

			MovingAlg(CenteredRingsAnimations[i].PlaneObjectVisual, CenteredRingsAnimations[i].StartRotation, CenteredRingsAnimations[i].EndRotation, phase);

			if(phase == 1.0f)
			{
				CenteredRingsAnimations[i].DoneFlag = true;
			}
		}

		// All queued pieces share ElapsedTime, so with one time value they finish in the same
		// frame.
		if(AllCenteredRingsAnimationsDone())
		{
			MovementFinished();
		}
	}

	/// <summary>
	/// Uses no curve and no wrapping: Mathf.LerpAngle follows the shorter arc and the raw angle is
	/// stored, so two quarter turns from 0 leave the piece at -180.
	/// </summary>
	private void MovingAlg(PlaneObjectVisual visual, float startRotation, float endRotaton, float animationPhase)
	{
		if(visual == null){return;}
		float resRotation = Mathf.LerpAngle(startRotation, endRotaton, animationPhase);

		visual.LayeComponentRotation = resRotation;
	}

	/// <summary>
	/// Requires exactly 16 starting and 16 ending entries with none null, and exactly four starting
	/// entries with identity 1; any failure stops the new game from being set up.
	/// </summary>
	private bool CorrectStartingState()
	{
		if (StartingState.Count != StartingStateNumber)
		{
			return false;
		}
		if (EndingState.Count != StartingStateNumber)
		{
			return false;
		}

		int countOfOnly1 = 0;
		foreach (CenteredRingDescriptor aRingDescriptor in StartingState)
		{
			if (aRingDescriptor == null)
			{
				return false;
			}
			if (aRingDescriptor.identity == 1)
			{
				countOfOnly1++;
			}
		}

		if (countOfOnly1 != RingsNumber)
		{
			return false;
		}

		foreach (CenteredRingDescriptor aRingDescriptor in EndingState)
		{
			if (aRingDescriptor == null)
			{
				return false;
			}
		}
		return true;
	}

	private bool AllCenteredRingsAnimationsDone()
	{
		foreach(CenteredRingsAnimation i in CenteredRingsAnimations)
		{
			if(i == null){continue;}
			if(!i.DoneFlag)
			{
				return false;
			}
		}
		return true;
	}

	private bool CurrentStateIsTheSameAsEnding()
	{
		// Compares position by position over CurrentState, so only the order of identities
		// matters, not the angles of the visuals.
		for (int i = 0; i < CurrentState.Count ; i++)
		{
			if (!CurrentState [i].HasTheSameIdentityAs(EndingState [i]))
			{
				return false;
			}
		}
		return true;
	}

	private void CopyStartingStateToCurrentState()
	{
		CurrentState.Clear();
		// Skips null entries; CorrectStartingState has already rejected them before
		// StartNewMinigameGame calls this.
		foreach (CenteredRingDescriptor aRingDescriptor in StartingState)
		{
			if (aRingDescriptor == null)
			{
				continue;
			}
			CurrentState.Add (aRingDescriptor.MakeCopy());
		}
	}

	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame ();

		// On a bad setup an error is logged and the copy into CurrentState is skipped.
		if (!CorrectStartingState())
		{
			Debug.LogError("Starting new Centered Rings minigame: CorrectStartingState is FALSE please check correctness.");
			return;
		}
		CopyStartingStateToCurrentState ();
	}

	public override bool EndingCondition ()
	{
		return CurrentStateIsTheSameAsEnding();
	}

	private void SwapRingPositions(int firstIndex, int secondIndex)
	{
		// Swaps only while all 16 entries are present.
		if (CurrentState.Count != StartingStateNumber)
			return;

		CenteredRingDescriptor firstVal = CurrentState[firstIndex];
		CurrentState[firstIndex] = CurrentState[secondIndex];
		CurrentState[secondIndex] = firstVal;
	}

	private void MovementFinished()
	{
		RingsAreMoving = false;
		// Cleared so that the next action starts with only its own animations.
		CenteredRingsAnimations.Clear();
		CheckForEndgame();
	}

	/// <summary>
	/// Queues or applies a turn of direction times byRotation degrees. The visual is looked up
	/// again through ComponentManager by its component ID and must be a PlaneObjectVisual before it
	/// is turned.
	/// </summary>
	private void AddToMovement(
			PlaneObjectVisual visualObject,
			float direction, // -1 or +1
			float time, // how long to do the rotation
			float byRotation = BaseEulerRotation)
	{
		if (visualObject == null)
		{
			return;
		}

		PlaneObject invokedObject;
		ComponentManager.RetrievePlaneObject(visualObject.ArchitectureComponentID, out invokedObject);
		if (invokedObject == null)
		{
			return;
		}
		if (!(invokedObject is PlaneObjectVisual))
		{
			return;
		}
		PlaneObjectVisual visualPlane = invokedObject as PlaneObjectVisual;

		// A positive time animates; zero sets the final angle straight away, and with nothing
		// queued StartMovement then returns early.
		if(time > 0.0f)
		{
			CenteredRingsAnimations.Add(
				new CenteredRingsAnimation (
					visualPlane,
					visualPlane.LayeComponentRotation,
					visualPlane.LayeComponentRotation + (direction) * byRotation,
					time));
		}
		else
		{
			MovingAlg (
				visualPlane,
				visualPlane.LayeComponentRotation,
				visualPlane.LayeComponentRotation + (direction) * byRotation,
				1
			);
		}
	}

	private void StartMovement()
	{
		// When no animation was queued, checks for the end at once and returns without playing a sound.
		if(CenteredRingsAnimations.Count <= 0){CheckForEndgame();return;}
		AudioManager.PlaySound(TurnSoundItem);
		ElapsedTime = 0.0f;
		RingsAreMoving = true;
	}

	// true right, false left
	private void SwapRing(int offset, bool right, int numberOfTimes)
	{
		// Rotates the four entries from offset. Right moves the last entry to the front, turning
		// [a, b, c, d] into [d, a, b, c]; left moves the first to the end, giving [b, c, d, a].
		// Two left shifts give the half-turn order [c, d, a, b].
		for (int i = 0; i < numberOfTimes; i++)
		{
			if (right)
			{
				SwapRingPositions (offset + 2, offset + 3);
				SwapRingPositions (offset + 1, offset + 2);
				SwapRingPositions (offset + 0, offset + 1);
			}
			else
			{
				SwapRingPositions (offset + 0, offset + 1);
				SwapRingPositions (offset + 1, offset + 2);
				SwapRingPositions (offset + 2, offset + 3);
			}
		}
	}

	/// <summary>
	/// Quarter-turns group 0-3 by -90 degrees and half-turns group 12-15. The list slices shift
	/// before the animations start, so CurrentState already holds the end positions.
	/// </summary>
	public void Ring1Action(float time)
	{
		// Ignored while a turn is animating; the fixed indices expect all 16 entries.
		if(RingsAreMoving){return;}
		AddToMovement(CurrentState[0].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[1].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[2].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[3].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[12].associatedPlaneObject,  1, time, 180f);
		AddToMovement(CurrentState[13].associatedPlaneObject,  1, time, 180f);
		AddToMovement(CurrentState[14].associatedPlaneObject,  1, time, 180f);
		AddToMovement(CurrentState[15].associatedPlaneObject,  1, time, 180f);
		SwapRing (0, true, 1);
		SwapRing (12, false, 2);
		StartMovement();
	}

	/// <summary>
	/// Same pattern, with group 4-7 quarter-turned and group 8-11 half-turned.
	/// </summary>
	public void Ring2Action(float time)
	{
		if(RingsAreMoving){return;}
		AddToMovement(CurrentState[4].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[5].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[6].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[7].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[8].associatedPlaneObject,   1, time, 180f);
		AddToMovement(CurrentState[9].associatedPlaneObject,   1, time, 180f);
		AddToMovement(CurrentState[10].associatedPlaneObject,  1, time, 180f);
		AddToMovement(CurrentState[11].associatedPlaneObject,  1, time, 180f);
		SwapRing (4, true, 1);
		SwapRing (8, false, 2);
		StartMovement();
	}

	/// <summary>
	/// Same pattern, with group 8-11 quarter-turned and group 4-7 half-turned.
	/// </summary>
	public void Ring3Action(float time)
	{
		if(RingsAreMoving){return;}
		AddToMovement(CurrentState[8].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[9].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[10].associatedPlaneObject, -1, time);
		AddToMovement(CurrentState[11].associatedPlaneObject, -1, time);
		AddToMovement(CurrentState[4].associatedPlaneObject,   1, time, 180f);
		AddToMovement(CurrentState[5].associatedPlaneObject,   1, time, 180f);
		AddToMovement(CurrentState[6].associatedPlaneObject,   1, time, 180f);
		AddToMovement(CurrentState[7].associatedPlaneObject,   1, time, 180f);
		SwapRing (8, true, 1);
		SwapRing (4, false, 2);
		StartMovement();
	}

	/// <summary>
	/// Same pattern, with group 12-15 quarter-turned and group 0-3 half-turned.
	/// </summary>
	public void Ring4Action(float time)
	{
		if(RingsAreMoving){return;}
		AddToMovement(CurrentState[12].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[13].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[14].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[15].associatedPlaneObject,  -1, time);
		AddToMovement(CurrentState[0].associatedPlaneObject,    1, time, 180f);
		AddToMovement(CurrentState[1].associatedPlaneObject,    1, time, 180f);
		AddToMovement(CurrentState[2].associatedPlaneObject,    1, time, 180f);
		AddToMovement(CurrentState[3].associatedPlaneObject,    1, time, 180f);
		SwapRing (12, true, 1);
		SwapRing (0, false, 2);
		StartMovement();
	}
}
