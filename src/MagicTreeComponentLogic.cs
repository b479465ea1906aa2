/*
 * Runs a ring puzzle of three concentric rings, each ring's angle held in its
 * LayeComponentRotation. A ring action turns the chosen ring by one symbol step, which is 360 /
 * NumberOfSymbolTypes. The ring's association list decides which other rings are dragged along,
 * and by how many steps. Every turn is queued in its ring's MagicTreeRingAnimation, and Update
 * advances them all from one shared clock. When all are done, MovementFinished empties the queue
 * and calls CheckForEndgame, and EndingCondition wins once all three rotations are exactly 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MagicTreeComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Turns act on the object ComponentManager returns for this ring's ArchitectureComponentID,
	/// not on this serialized reference itself.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _innderRing;
	public PlaneObjectVisual InnerRing
	{
		get { return _innderRing; }
		set { _innderRing = value; }
	}

	/// <summary>
	/// Rules applied whenever the inner ring turns: each entry can drag the middle and/or outer
	/// ring by times steps, optionally in the opposite direction.
	/// </summary>
	[SerializeField]
	private List<MagicTreeAssociation> _innerAssociations = new List<MagicTreeAssociation>();
	public List<MagicTreeAssociation> InnerAssociations
	{
		get
		{
			if (_innerAssociations == null)
				_innerAssociations = new List<MagicTreeAssociation>();
			return _innerAssociations;
		}
		private set { _innerAssociations = value; }
	}

	[SerializeField]
	private PlaneObjectVisual _middleRing;
	public PlaneObjectVisual MiddleRing
	{
		get { return _middleRing; }
		set { _middleRing = value; }
	}

	[SerializeField]
	private List<MagicTreeAssociation> _middleAssociations = new List<MagicTreeAssociation>();
	public List<MagicTreeAssociation> MiddleAssociations
	{
		get
		{
			if (_middleAssociations == null)
				_middleAssociations = new List<MagicTreeAssociation>();
			return _middleAssociations;
		}
		private set { _middleAssociations = value; }
	}


	[SerializeField]
	private PlaneObjectVisual _outerRing;
	public PlaneObjectVisual OuterRing
	{
		get { return _outerRing; }
		set { _outerRing = value; }
	}

	[SerializeField]
	private List<MagicTreeAssociation> _outerAssociations = new List<MagicTreeAssociation>();
	public List<MagicTreeAssociation> OuterAssociations
	{
		get
		{
			if (_outerAssociations == null)
				_outerAssociations = new List<MagicTreeAssociation>();
			return _outerAssociations;
		}
		private set { _outerAssociations = value; }
	}
	
	
	
	
	
	/// <summary>
	/// When set, the matching ring action turns that ring by a negative step, otherwise by a
	/// positive one; dragged rings take their sign from it.
	/// </summary>
	[SerializeField]
	private bool _innerRingCW = false;
	public bool InnerRingCW
	{
		get { return _innerRingCW; }
		set { _innerRingCW = value; }
	}
	
	[SerializeField]
	private bool _outerRingCW = false;
	public bool OuterRingCW
	{
		get { return _outerRingCW; }
		set { _outerRingCW = value; }
	}

	[SerializeField]
	private bool _middleRingCW = false;
	public bool MiddleRingCW
	{
		get { return _middleRingCW; }
		set { _middleRingCW = value; }
	}	
	
	/// <summary>
	/// One step is 360 / NumberOfSymbolTypes in integer arithmetic, e.g. 6 gives 60 degrees; an odd
	/// count is only logged, and 0 makes the ring actions throw DivideByZeroException.
	/// </summary>
	[SerializeField]
	private int _numberOfSymbolTypes;
	public int NumberOfSymbolTypes
	{
		get { return _numberOfSymbolTypes; }
		set { _numberOfSymbolTypes = value; }
	}


	[SerializeField]
	private float _ringAnimationTime = 0f;
	public float RingAnimationTime
	{
		get { return _ringAnimationTime; }
		set { _ringAnimationTime = Mathf.Max(0f, value); }
	}
	
	[SerializeField]
	private string _turnSoundItem;
	public string TurnSoundItem
	{
		get { return _turnSoundItem; }
		set { _turnSoundItem = value; }
	}






	/// <summary>
	/// Turns queued by the current action; filled by AddToMovement and emptied by MovementFinished.
	/// </summary>
	private List<MagicTreeRingAnimation> _centeredRingsAnimations = new List<MagicTreeRingAnimation>();
	public List<MagicTreeRingAnimation> CenteredRingsAnimations
	{
		get
		{
			if (_centeredRingsAnimations == null)
				_centeredRingsAnimations = new List<MagicTreeRingAnimation>();
			return _centeredRingsAnimations;
		}
		private set { _centeredRingsAnimations = value; }
	}
	
	
	/// <summary>
	/// A single clock for all queued turns, reset by StartMovement, so turns given the same time
	/// finish in the same frame.
	/// </summary>
	private float _elapsedTime = 0f;
	public float ElapsedTime
	{
		get { return _elapsedTime; }
		private set { _elapsedTime = value; }
	}
	
	/// <summary>
	/// True from StartMovement until every queued turn is done; while set, ring actions ignore
	/// input.
	/// </summary>
	private bool _ringsAreMoving = false;
	public bool RingsAreMoving
	{
		get { return _ringsAreMoving; }
		private set { _ringsAreMoving = value; }
	}
	
	
	public override void Start ()
	{
		base.Start();
		StartNewMinigameGame();
	}

	public override void Update ()
	{
		base.Update ();
		
		if (!this.RingsAreMoving)
			return;

		// Phase is elapsed / duration clamped to [0,1], e.g. 0.3 s into a 0.6 s turn gives 0.5,
		// half way from start to end rotation.
		this.ElapsedTime += Time.deltaTime;
		for (int i = 0; i < this.CenteredRingsAnimations.Count; i++)
		{
			if (this.CenteredRingsAnimations[i] == null)
				continue;
			if (this.CenteredRingsAnimations[i].DoneFlag)
				continue;
			
			float animationPhase = 0f;
			if (this.CenteredRingsAnimations[i].Time == 0f)
			{
				animationPhase = 1f;
			}
			else
			{
				animationPhase = Mathf.Clamp01(this.ElapsedTime / this.CenteredRingsAnimations[i].Time);
			}
			
			MovingAlg(this.CenteredRingsAnimations[i].PlaneObjectVisual, 
			          this.CenteredRingsAnimations[i].StartRotation, this.CenteredRingsAnimations[i].EndRotation,
			          animationPhase);
			
			// Clamp01 guarantees the phase reaches exactly 1 once the elapsed time passes the
			// duration, so every turn eventually finishes.
			if (animationPhase == 1)
				this.CenteredRingsAnimations[i].DoneFlag = true;
		}
		
		if (AllCenteredRingsAnimationsDone())
		{
			MovementFinished();
		}
	}

	public override bool EndingCondition ()
	{
		// Exact comparison with 0 relies on MovingAlg wrapping a turn that ends at or past ±360
		// by 360, so that 360 comes back as 0.
		PlaneObjectVisual inner = GeneralCommands.Get_PlaneObjectVisual_FromScene(InnerRing.ArchitectureComponentID);
		PlaneObjectVisual middle = GeneralCommands.Get_PlaneObjectVisual_FromScene(MiddleRing.ArchitectureComponentID);
		PlaneObjectVisual outer = GeneralCommands.Get_PlaneObjectVisual_FromScene(OuterRing.ArchitectureComponentID);
		if (inner.LayeComponentRotation != 0f) return false;
		if (middle.LayeComponentRotation != 0f) return false;		
		if (outer.LayeComponentRotation != 0f) return false;
		return true;
	}
	
	private bool AllCenteredRingsAnimationsDone()
	{
		foreach (MagicTreeRingAnimation mtra in this.CenteredRingsAnimations)
		{
			if (mtra == null)
				continue;;
			if (!mtra.DoneFlag)
				return false;
		}
		return true;
	}
	
	
		
	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame();
		
		if (InnerRing == null)
			Debug.LogError("Inner ring = null");
		if (OuterRing == null)
			Debug.LogError("Outer ring = null");
		if (MiddleRing == null)
			Debug.LogError("Middle ring = null");
		
		if (this.NumberOfSymbolTypes%2 != 0)
			Debug.LogError("Number of symbols in not even");
	}
	
	
	
	private void MovementFinished()
	{
		this.RingsAreMoving = false;
		this.CenteredRingsAnimations.Clear();
		this.CheckForEndgame();
	}
	
	private void MovingAlg(PlaneObjectVisual visual, float startRotation, float endRotaton, float animationPhase)
	{
		if (visual == null)
			return;
		
		// LerpAngle takes the shorter arc, so for steps up to 180 degrees the end value is start
		// plus step, e.g. 300 + 60 = 360, which the check below wraps to 0 (315 + 90 to 45).
		float rotation = Mathf.LerpAngle(startRotation, endRotaton, animationPhase);
		visual.LayeComponentRotation = rotation;

		if (animationPhase == 1f)
		{
			if (rotation >= 360)
			{
				visual.LayeComponentRotation = rotation - 360f;
			}
			if (rotation <= -360)
			{
				visual.LayeComponentRotation = rotation + 360f;
			}
		}
	}
	
	/// <summary>
	/// Captures the current rotation as the start, so the turn continues from where the ring
	/// stands; a ring already queued in this action has that turn's end moved on instead, so no
	/// step is lost. When time is not positive the turn is applied at once and the rotation is
	/// updated before the next call reads it.
	/// </summary>
	private void AddToMovement(PlaneObjectVisual visualObject, float direction, float time, float byRotation)
	{
		if (visualObject == null)
			return;
		
		PlaneObject _po;
		ComponentManager.RetrievePlaneObject(visualObject.ArchitectureComponentID, out _po);
		PlaneObjectVisual po = _po as PlaneObjectVisual;
		if (po == null) return;
		
		if (time > 0f)
		{
			MagicTreeRingAnimation queued = this.CenteredRingsAnimations.Find(a => a != null && a.PlaneObjectVisual == po);
			if (queued != null)
				queued.EndRotation += direction * byRotation;
			else
				this.CenteredRingsAnimations.Add(new MagicTreeRingAnimation(po , po.LayeComponentRotation, po.LayeComponentRotation + direction * byRotation, time));
			return;
		}
		
		MovingAlg(po, po.LayeComponentRotation, po.LayeComponentRotation + direction*byRotation, 1f);
	}
	
	private void StartMovement()
	{
		// With nothing queued, no sound plays and RingsAreMoving stays false, and the end is
		// checked at once.
		if (this.CenteredRingsAnimations.Count <= 0)
		{
			this.CheckForEndgame();
			return;
		}
		
		AudioManager.PlaySound(this.TurnSoundItem);
		
		this.ElapsedTime = 0f;
		this.RingsAreMoving = true;
	}
	
	public void InnerRing_CCW_Action(float time)
	{
		if (RingsAreMoving)
			return;

		// With 6 symbol types and InnerRingCW false, the inner ring turns +60. An entry linking
		// the middle ring with times 2 and moveOppositeToRotation set turns that ring −120.
		float moveDir = InnerRingCW ? -1 : 1;
		AddToMovement(InnerRing, moveDir, time, 360 / NumberOfSymbolTypes);
		foreach (MagicTreeAssociation mta in this.InnerAssociations)
		{
			if (mta.assocMiddleRing)
				AddToMovement(MiddleRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
			if (mta.assocOuterRing)
				AddToMovement(OuterRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
		}
		StartMovement();
	}
	
	public void OuterRing_CCW_Action(float time)
	{
		if (RingsAreMoving)
			return;
		
		// Same scheme as the inner ring: the outer ring's own direction flag, then its
		// associations drag the inner and middle rings.
		float moveDir = OuterRingCW ? -1 : 1;
		AddToMovement(OuterRing, moveDir, time, 360 / NumberOfSymbolTypes);
		foreach (MagicTreeAssociation mta in this.OuterAssociations)
		{
			if (mta.assocInnderRing)
				AddToMovement(InnerRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
			if (mta.assocMiddleRing)
				AddToMovement(MiddleRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
		}
		StartMovement();
	}
	
	public void MiddleRing_CCW_Action(float time)
	{
		if (RingsAreMoving)
			return;
		
		// Same scheme: the middle ring's direction flag, then its associations drag the inner and
		// outer rings.
		float moveDir = MiddleRingCW ? -1 : 1;
		AddToMovement(MiddleRing, moveDir, time, 360 / NumberOfSymbolTypes);
		foreach (MagicTreeAssociation mta in this.MiddleAssociations)
		{
			if (mta.assocInnderRing)
				AddToMovement(InnerRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
			if (mta.assocOuterRing)
				AddToMovement(OuterRing, moveDir * (mta.moveOppositeToRotation ? -1 : 1), time, 360 / NumberOfSymbolTypes * mta.times);
		}
		StartMovement();
	}
}
