/*
 * Runs the three-ring alignment puzzle. A public turn action rotates its ring one symbol step and,
 * through that ring's associations, queues turns of the linked rings. Timed turns become
 * animations that Update interpolates against one shared clock, while zero-time turns apply at
 * once. When every animation is done, the list is cleared, input opens again and the base class
 * checks whether all rings sit at rotation 0. Turn actions are refused while rings move, so a new
 * turn never mixes with a running one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One link from a turned ring to the others: each flagged ring also turns by times symbol steps,
/// either in the same direction or, with moveOppositeToRotation, the reverse way. A list's flag for
/// its own ring is never read.
/// </summary>
[Serializable]
public class AlignSymbolsOnRingsAssociation
{
	public bool assocInnderRing = false;
	public bool assocMiddleRing = false;
	public bool assocOuterRing = false;

	public bool moveOppositeToRotation = false;
	public int times = 1;
}
public class AlignSymbolsOnRingsComponentLogic : BaseMinigameComponentLogic 
{
    #region Inspector Properties

    [SerializeField]
    private List<AlignSymbolsOnRingsAssociation> _innerAssociations = new List<AlignSymbolsOnRingsAssociation>();
    [SerializeField]
    private PlaneObjectVisual _innderRing;
    [SerializeField]
    private List<AlignSymbolsOnRingsAssociation> _middleAssociations = new List<AlignSymbolsOnRingsAssociation>();
    [SerializeField]
    private PlaneObjectVisual _middleRing;
    [SerializeField]
    private List<AlignSymbolsOnRingsAssociation> _outerAssociations = new List<AlignSymbolsOnRingsAssociation>();
    [SerializeField]
    private PlaneObjectVisual _outerRing;

    /// <summary>
    /// Symbols per ring; the step is the integer 360 / this value, so it must be non-zero. 8 gives
    /// 45 degrees, while 7 truncates to 51, so seven steps do not make a full turn.
    /// </summary>
    [SerializeField]
    private int _numberOfSymbolTypes;

	[SerializeField]
	private float _ringAnimationTime;

	/// <summary>
	/// Sound item played once at the start of each movement.
	/// </summary>
	[SerializeField]
    private string _turnSoundItem;

    #endregion

    #region Variables

	/// <summary>
	/// Animations of the current movement: filled by AddToMovement, read by Update, emptied by
	/// MovementFinished.
	/// </summary>
	private List<AlignSymbolsOnRingsRingAnimation> _centeredRingsAnimations = new List<AlignSymbolsOnRingsRingAnimation>();
	/// <summary>
	/// Seconds since StartMovement, shared by all queued animations, so rings given the same time
	/// finish together.
	/// </summary>
	private float _elapsedTime = 0;
	/// <summary>
	/// True from StartMovement until all animations finish; it gates Update's work and blocks new
	/// turn actions.
	/// </summary>
	private bool _ringsAreMoving = false;

    #endregion

    #region Properties

    public PlaneObjectVisual InnerRing
	{
		get { return _innderRing;}
		set { _innderRing = value;}
	}

    public List<AlignSymbolsOnRingsAssociation> InnerAssociations
    {
        get
        {
            if(_innerAssociations == null)
            {
                _innerAssociations = new List<AlignSymbolsOnRingsAssociation>();
            }
            return _innerAssociations;
        }
        private set { _innerAssociations = value; }
    }

	public PlaneObjectVisual MiddleRing
	{
		get { return _middleRing;}
		set { _middleRing = value;}
	}

    public List<AlignSymbolsOnRingsAssociation> MiddleAssociations
    {
        get
        {
            if(_middleAssociations == null)
            {
                _middleAssociations = new List<AlignSymbolsOnRingsAssociation>();
            }
            return _middleAssociations;
        }
        private set { _middleAssociations = value; }
    }

	public PlaneObjectVisual OuterRing
	{
		get { return _outerRing;}
		set { _outerRing = value;}
	}

    public List<AlignSymbolsOnRingsAssociation> OuterAssociations
    {
        get
        {
            if(_outerAssociations == null)
            {
                _outerAssociations = new List<AlignSymbolsOnRingsAssociation>();
            }
            return _outerAssociations;
        }
        private set { _outerAssociations = value; }
    }

    public int NumberOfSymbolTypes
    {
		get { return _numberOfSymbolTypes; }
		set { _numberOfSymbolTypes = value; }
	}

	public float RingAnimationTime
	{
		get { return _ringAnimationTime; }
		set { _ringAnimationTime = Mathf.Max(0, value);}
	}

	public string TurnSoundItem
	{
		get { return _turnSoundItem;}
		set { _turnSoundItem = value;}
	}

    public List<AlignSymbolsOnRingsRingAnimation> CenteredRingsAnimations
    {
        get
        {
            if(_centeredRingsAnimations == null)
            {
                _centeredRingsAnimations = new List<AlignSymbolsOnRingsRingAnimation>();
            }
            return _centeredRingsAnimations;
        }
        private set { _centeredRingsAnimations = value; }
    }

	public float ElapsedTime
	{
		get { return _elapsedTime; }
		private set { _elapsedTime = value; }
	}

	public bool RingsAreMoving
	{
		get { return _ringsAreMoving; }
		private set { _ringsAreMoving = value; }
	}

    #endregion

    #region Unity Methods

  	public override void Start()
   	{
		base.Start();
		StartNewMinigameGame();
	}

    public override void Update()
    {
        base.Update();

		if(!RingsAreMoving)
        {
			return;
        }

		// Each animation's phase is elapsed time over its own duration, clamped to 0..1. With a 1
		// s duration and 0.25 s elapsed, the phase is 0.25 and the ring sits a quarter of the way.
		ElapsedTime += Time.deltaTime;

		for(int i = 0; i < CenteredRingsAnimations.Count; ++i)
		{
			if(CenteredRingsAnimations[i] == null){ continue; }
			if(CenteredRingsAnimations[i].DoneFlag){ continue; }

			float animationPhase = 0;
			if(CenteredRingsAnimations[i].Time == 0)
			{
				animationPhase = 1;
			}
			else
			{
				animationPhase = Mathf.Clamp01(ElapsedTime / CenteredRingsAnimations[i].Time);
			}
			MovingAlg(CenteredRingsAnimations[i].PlaneObjectVisual, CenteredRingsAnimations[i].StartRotation, CenteredRingsAnimations[i].EndRotation, animationPhase);

			// Finished animations are skipped on later frames, so their final rotation, including
			// any reset to 0, is not overwritten.
			if(animationPhase == 1)
			{
				CenteredRingsAnimations[i].DoneFlag = true;
			}
		}

		// Checked after the loop, so the frame in which the last ring reaches phase 1 also ends
		// the movement.
		if(AllCenteredRingsAnimationsDone())
		{
	  		MovementFinished();
        }
    }

    #endregion

    #region Minigame Methods

    public override bool EndingCondition()
    {
        // Solved only when every ring's scene instance has rotation exactly 0; the reset of full
        // turns in MovingAlg is what brings a ring back to 0. All three ring references must be
        // set, because their IDs are read directly.
        PlaneObjectVisual innerRing = GeneralCommands.Get_PlaneObjectVisual_FromScene(InnerRing.ArchitectureComponentID);
        PlaneObjectVisual middleRing = GeneralCommands.Get_PlaneObjectVisual_FromScene(MiddleRing.ArchitectureComponentID);
        PlaneObjectVisual outerRing = GeneralCommands.Get_PlaneObjectVisual_FromScene(OuterRing.ArchitectureComponentID);

        if (innerRing.LayeComponentRotation != 0)
        {
	        return false;
        }

        if (middleRing.LayeComponentRotation != 0)
        {
			return false;
        }

        if (outerRing.LayeComponentRotation != 0)
        {
			return false;
        }

        return true;
    }

	private bool AllCenteredRingsAnimationsDone()
	{
		foreach(AlignSymbolsOnRingsRingAnimation rotation in CenteredRingsAnimations)
		{
			if(rotation == null){ continue; }
			if(!rotation.DoneFlag){ return false; }
		}
		return true;
	}

	/// <summary>
	/// Writes the interpolated angle to the ring. Mathf.LerpAngle takes the shorter way round, so a
	/// turn of more than 180 degrees ends at the same angle modulo 360 but moves the other way.
	/// </summary>
	private void MovingAlg(PlaneObjectVisual visual, float startRotation, float endRotaton, float animationPhase)
	{
		if(visual == null){ return; }

		float newAngle = Mathf.LerpAngle(startRotation, endRotaton, animationPhase);
		visual.LayeComponentRotation = newAngle;
		// On the final phase, an angle at or beyond ±360 is wrapped by 360. Turning counterclockwise
		// by 45 from 315 gives 360, which is stored as 0; eight clockwise steps from 0 reach -360,
		// which is also stored as 0.
		if(animationPhase == 1)
		{
			if(newAngle >= 360)
	        {
	            visual.LayeComponentRotation = newAngle - 360;
	        }
			if(newAngle <= -360)
	        {
	            visual.LayeComponentRotation = newAngle + 360;
	        }
		}
	}
	/// <summary>
	/// Input reopens and the list is emptied before the ending check, so the puzzle's end signal
	/// comes only after the rings are at rest.
	/// </summary>
	private void MovementFinished()
    {
		RingsAreMoving = false;
		CenteredRingsAnimations.Clear();
        CheckForEndgame();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Problems are only logged; setup carries on with null rings or an odd symbol count.
    /// </summary>
    public override void StartNewMinigameGame()
    {
		base.StartNewMinigameGame();
    	if(InnerRing == null){ Debug.LogError("Inner ring = null"); }
    	if(OuterRing == null){ Debug.LogError("Outer ring = null"); }
 		if(MiddleRing == null){ Debug.LogError("Middle ring = null"); }

		if((NumberOfSymbolTypes % 2) != 0){ Debug.LogError("Number of symbols in not even"); }
    }

	/// <summary>
	/// Queues or applies one turn of a ring by direction * byRotation degrees, with -1 for
	/// clockwise and +1 for counterclockwise. The inspector reference supplies only the ID:
	/// rotation is read from and written to the scene object ComponentManager returns, and an
	/// unresolved ID is silently skipped.
	/// </summary>
	private void AddToMovement(PlaneObjectVisual visualObject, float direction, float time, float byRotation)
	{
		if(visualObject == null){ return; }

    	PlaneObject retrievedObject;
    	ComponentManager.RetrievePlaneObject(visualObject.ArchitectureComponentID, out retrievedObject);
    	PlaneObjectVisual planeObjectVisual = retrievedObject as PlaneObjectVisual;
        if(planeObjectVisual == null)
        {
        	return;
        }

		// A timed turn records the ring's current rotation as its start when queued; a ring
		// already queued in this action has that animation's end moved on instead, so no step is
		// lost. Zero or negative times apply immediately, so a later instant turn of the same ring
		// starts from the updated angle.
		if(time > 0)
		{
			AlignSymbolsOnRingsRingAnimation queued = CenteredRingsAnimations.Find(a => a != null && a.PlaneObjectVisual == planeObjectVisual);
			if(queued != null)
			{
				queued.EndRotation += direction * byRotation;
				return;
			}
			CenteredRingsAnimations.Add(new AlignSymbolsOnRingsRingAnimation(planeObjectVisual, planeObjectVisual.LayeComponentRotation, planeObjectVisual.LayeComponentRotation + (direction * byRotation), time));
		}
		else
		{
			MovingAlg(planeObjectVisual, planeObjectVisual.LayeComponentRotation, planeObjectVisual.LayeComponentRotation + (direction * byRotation), 1);
		}
	}

	private void StartMovement()
	{
		// With nothing queued, there is no sound and no movement state; the end is checked at once
		// and the action ends here.
		if(CenteredRingsAnimations.Count <= 0)
		{
			CheckForEndgame();
			return;
		}

		AudioManager.PlaySound(TurnSoundItem);

		ElapsedTime = 0;
		RingsAreMoving = true;
	}

	#region TurnRing

	/// <summary>
	/// Turns the inner ring one step clockwise (a negative angle), plus every ring its associations
	/// link, all over time seconds. The other five actions follow this pattern with their own ring,
	/// list and sign.
	/// </summary>
	public void InnerRing_CW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(InnerRing, -1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in InnerAssociations)
		{
			if(assoc.assocMiddleRing)
			{
				// The sign flips for reversed links: with moveOppositeToRotation, a clockwise
				// inner turn gives +1, so the middle ring turns counterclockwise by times steps.
				AddToMovement(MiddleRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocOuterRing)
			{
				AddToMovement(OuterRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}
	public void InnerRing_CCW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(InnerRing, 1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in InnerAssociations)
		{
			if(assoc.assocMiddleRing)
			{
				AddToMovement(MiddleRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocOuterRing)
			{
				AddToMovement(OuterRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}

	public void MiddleRing_CW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(MiddleRing, -1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in MiddleAssociations)
		{
			if(assoc.assocInnderRing)
			{
				AddToMovement(InnerRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocOuterRing)
			{
				AddToMovement(OuterRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}
	public void MiddleRing_CCW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(MiddleRing, 1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in MiddleAssociations)
		{
			if(assoc.assocInnderRing)
			{
				AddToMovement(InnerRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocOuterRing)
			{
				AddToMovement(OuterRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}

	public void OuterRing_CW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(OuterRing, -1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in OuterAssociations)
		{
			if(assoc.assocInnderRing)
			{
				AddToMovement(InnerRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocMiddleRing)
			{
				AddToMovement(MiddleRing, -1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}
	public void OuterRing_CCW_Action(float time)
	{
		if(RingsAreMoving)
		{
			return;
		}

		AddToMovement(OuterRing, 1, time, (360/NumberOfSymbolTypes));
		foreach(AlignSymbolsOnRingsAssociation assoc in OuterAssociations)
		{
			if(assoc.assocInnderRing)
			{
				AddToMovement(InnerRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
			if(assoc.assocMiddleRing)
			{
				AddToMovement(MiddleRing, 1 * (assoc.moveOppositeToRotation ? -1 : 1), time, (360/NumberOfSymbolTypes) * assoc.times);
			}
		}
		StartMovement();
	}

	#endregion

	#endregion
}
