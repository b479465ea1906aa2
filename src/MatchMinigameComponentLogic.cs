/*
 * Runs a memory game over cards, each a face visual under a cover visual. On start it checks that
 * every ObjectValue in StartingState appears exactly twice. It then copies the cards into
 * CurrentState with their scene instances and slot positions, and shuffles them by swapping card
 * contents between slots. A click fades the card's cover to alpha 0; all fades share one clock in
 * Update, and when they end MovementFinished compares the two open cards. A match marks both cards
 * and checks for the end, while a mismatch fades both covers back to 1, and clicks are ignored
 * while any fade runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MatchMinigameComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Authored cards, never changed during play; each ObjectValue must appear exactly twice.
	/// </summary>
	[SerializeField]
	private List<MatchMinigameDescriptor> _startingState = new List<MatchMinigameDescriptor>();
	public List<MatchMinigameDescriptor> StartingState
	{
		get
		{
			if (_startingState == null)
				_startingState = new List<MatchMinigameDescriptor>();
			return _startingState;
		}
		private set { _startingState = value; }
	}
	
	
	/// <summary>
	/// Runtime copies: each Position is a fixed slot, and shuffling moves the card contents between
	/// slots.
	/// </summary>
	private List<MatchMinigameDescriptor> _currentState = new List<MatchMinigameDescriptor>();
	public List<MatchMinigameDescriptor> CurrentState
	{
		get
		{
			if (_currentState == null)
				_currentState = new List<MatchMinigameDescriptor>();
			return _currentState;
		}
		private set { _currentState = value; }
	}
	
	
	/// <summary>
	/// Duration of the reveal fade; HideTime below is the duration of the fade back after a
	/// mismatch. Both are clamped at 0, and 0 applies the alpha at once.
	/// </summary>
	[SerializeField]
	private float _animationTime = 1f;
	public float AnimationTime
	{
		get { return _animationTime; }
		set { _animationTime = Mathf.Max(0f, value); }
	}	
	
	[SerializeField]
	private float _hideTime = 1f;
	public float HideTime
	{
		get { return _hideTime; }
		set { _hideTime = Mathf.Max(0f, value); }
	}	
	
	/// <summary>
	/// Maps fade phase to the lerp weight; the default is linear.
	/// </summary>
	[SerializeField]
	private AnimationCurve _animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
	public AnimationCurve AnimationCurve
	{
		get { return _animationCurve; }
		set { _animationCurve = value; }
	}
	
	
	[SerializeField]
	private string _flipSoundItem;
	public string FlipSoundItem
	{
		get { return _flipSoundItem; }
		set { _flipSoundItem = value; }
	}	
	
	[SerializeField]
	private string _flipBackSoundItem;
	public string FlipBackSoundItem
	{
		get { return _flipBackSoundItem; }
		set { _flipBackSoundItem = value; }
	}

	[SerializeField]
	private string _foundMatchSoundItem;
	public string FoundMatchSoundItem
	{
		get { return _foundMatchSoundItem; }
		set { _foundMatchSoundItem = value; }
	}

	/// <summary>
	/// Particle names are shown at each card's position: found on a match, NOT found on a mismatch.
	/// </summary>
	[SerializeField]
	private string _matchFoundParticle;
	public string MatchFoundParticle
	{
		get { return _matchFoundParticle; }
		set { _matchFoundParticle = value; }
	}	
	
	[SerializeField]
	private string _matchNOTFoundParticle;
	public string MatchNOTFoundParticle
	{
		get { return _matchNOTFoundParticle; }
		set { _matchNOTFoundParticle = value; }
	}





	
	/// <summary>
	/// Fades currently running; stepped by Update and emptied by MovementFinished.
	/// </summary>
	private List<MatchMinigameObjectAnimation> _matchMinigameAnimations = new List<MatchMinigameObjectAnimation>();
	public List<MatchMinigameObjectAnimation> MatchMinigameAnimations
	{
		get
		{
			if (_matchMinigameAnimations == null)
				_matchMinigameAnimations = new List<MatchMinigameObjectAnimation>();
			return _matchMinigameAnimations;
		}
		private set { _matchMinigameAnimations = value; }
	}
	
	
	private float _elapsedTime = 0f;
	public float ElapsedTime
	{
		get { return _elapsedTime; }
		private set { _elapsedTime = value; }
	}
	
	/// <summary>
	/// True while fades run, including the reveal of the first card; ObjectClickAction returns
	/// immediately while it is set.
	/// </summary>
	private bool _stonesAreMoving = false;
	public bool StonesAreMoving
	{
		get { return _stonesAreMoving; }
		private set { _stonesAreMoving = value; }
	}
	
	/// <summary>
	/// Backs FirstCard, and _secondCard backs SecondCard. Both null means no card is open; both set
	/// means a pair is waiting to be resolved.
	/// </summary>
	private MatchMinigameDescriptor _firstCard;
	public MatchMinigameDescriptor SecondCard
	{
		get { return _secondCard; }
		private set { _secondCard = value; }
	}
	
	private MatchMinigameDescriptor _secondCard;
	public MatchMinigameDescriptor FirstCard
	{
		get { return _firstCard; }
		private set { _firstCard = value; }
	}
	
	
	
	public override void Start ()
	{
		base.Start();
		StartNewMinigameGame();
	}
	
	public override void Update ()
	{
		base.Update ();
		
		if (!this.StonesAreMoving)
			return;
		
		this.ElapsedTime += Time.deltaTime;
		for (int i = 0; i < this.MatchMinigameAnimations.Count; i++)
		{
			if (this.MatchMinigameAnimations[i] == null)
				continue;
			if (this.MatchMinigameAnimations[i].DoneFlag)
				continue;
			
			float animationPhase = 0f;
			if (this.MatchMinigameAnimations[i].Time == 0f)
			{
				animationPhase = 1f;
			}
			else
			{
				// Example: 0.25 s into a 0.5 s fade gives phase 0.5, which the curve then
				// reshapes.
				animationPhase = Mathf.Clamp01(this.ElapsedTime / this.MatchMinigameAnimations[i].Time);
			}
			
			MovingAlg(this.MatchMinigameAnimations[i].PlaneObjectVisual, this.MatchMinigameAnimations[i].StartAlpha, 
			          this.MatchMinigameAnimations[i].EndAlpha, animationPhase);
			
			if (animationPhase == 1)
				this.MatchMinigameAnimations[i].DoneFlag = true;
		}
		
		// Runs once after the last fade ends, whether that was a reveal or a hide.
		if (AllSwapStonesAnimationsDone())
		{
			MovementFinished();
		}
	}

	/// <summary>
	/// Comparison needs both selections; after only the first reveal, MovementFinished does nothing
	/// more.
	/// </summary>
	private bool BothCardVisible()
	{
		if (FirstCard == null)
			return false;
		
		if (SecondCard == null)
			return false;
		
		return true;
	}

	public override bool EndingCondition ()
	{
		// On an empty CurrentState the loop finds nothing and returns true.
		foreach (MatchMinigameDescriptor mmd in this.CurrentState)
		{
			if (!mmd.MatchFound)
				return false;
		}
		return true;
	}
	
	private bool AllSwapStonesAnimationsDone()
	{
		foreach (MatchMinigameObjectAnimation mmoa in this.MatchMinigameAnimations)
		{
			if (mmoa == null)
				continue;;
			if (!mmoa.DoneFlag)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// A card needs a non-empty ID, a face and a cover; each missing part is logged as a warning.
	/// </summary>
	private bool ValidDescriptor(MatchMinigameDescriptor desc)
	{
		if (desc == null)
			return false;
		if (String.IsNullOrEmpty(desc.ID))
		{
			Debug.LogWarning("MatchMinigameDescriptor missing ID");
			return false;
		}
		if (desc.VisualObject == null)
		{
			Debug.LogWarning("MatchMinigameDescriptor missing VisualObject");
			return false;			
		}
		if (desc.CoverVisualObject == null)
		{
			Debug.LogWarning("MatchMinigameDescriptor missing CoverVisualObject");
			return false;			
		}
		return true;
	}
	
	private bool CorrectStartingState()
	{
		foreach (MatchMinigameDescriptor desc in this.StartingState)
		{
			if (!ValidDescriptor(desc))
				return false;
		}
		
		// Counts cards per ObjectValue; values {1,1,2,2} give {1:2, 2:2} and pass, while {1,1,1,2}
		// gives {1:3, 2:1} and fails. An empty StartingState passes.
		Dictionary<int, int> dict = new Dictionary<int, int>();
		foreach (MatchMinigameDescriptor desc in this.StartingState)
		{
			if (dict.ContainsKey(desc.ObjectValue))
			{
				// Increments the count by removing the entry and re-adding it with the new value.
				int val = dict[desc.ObjectValue];
				val++;
				dict.Remove(desc.ObjectValue);
				dict.Add(desc.ObjectValue, val);
			}
			else
			{
				dict.Add(desc.ObjectValue, 1);
			}
		}
		
		foreach (int val in dict.Values)
		{
			if (val != 2)
				return false;
		}
		
		return true;
	}
	
	private void CopyStartingStateToCurrentState()
	{
		// Builds fresh descriptors, so MatchFound and the swaps never touch StartingState.
		this.CurrentState.Clear();
		foreach (MatchMinigameDescriptor desc in this.StartingState)
		{
			if (!ValidDescriptor(desc))
			{
				Debug.LogWarning("Skipping MatchDescriptor because its not valid!");
				// Stops the copy at the first invalid card, keeping the ones before it.
				// StartNewMinigameGame validates first, so every card passes from there.
				return;
			}
			
			MatchMinigameDescriptor nDesc = new MatchMinigameDescriptor();
			nDesc.ID = desc.ID;
			nDesc.ObjectValue = desc.ObjectValue;
			nDesc.MatchFound = false;
			nDesc.RelativeEndPosition = desc.RelativeEndPosition;
			if (desc.VisualObject != null)
			{
				// Uses the scene instance found by ID, and its current coordinate becomes the slot
				// Position that stays with this descriptor through shuffling.
				nDesc.VisualObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(desc.VisualObject.ArchitectureComponentID);
				nDesc.Position = nDesc.VisualObject.LayerComponentCoord;
			}
			if (desc.CoverVisualObject != null)
			{
				nDesc.CoverVisualObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(desc.CoverVisualObject.ArchitectureComponentID);
			}


			CurrentState.Add(nDesc);
		}
	}
	
	
	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame();
		
		// An invalid starting state leaves CurrentState untouched and unshuffled.
		if (!CorrectStartingState())
		{
			Debug.LogError("Match Minigame Starting state is not correct.");
			return;
		}
		
		CopyStartingStateToCurrentState();
		ShuffleMatches();
	}
	
	/// <summary>
	/// Swaps everything but Position and RelativeEndPosition, then moves the face and cover to
	/// their new slot. If slot (0,0) held value 1 and slot (2,0) value 3, slot (0,0) now holds
	/// value 3, with that card's visuals placed at (0,0).
	/// </summary>
	private void ShuffleSwap(MatchMinigameDescriptor desc1, MatchMinigameDescriptor desc2)
	{
		if (desc1 == null)
			return;
		if (desc2 == null)
			return;
		if (desc1 == desc2)
			return;

		PlaneObjectVisual visObj = desc1.VisualObject;
		PlaneObjectVisual visCover = desc1.CoverVisualObject;
		int val = desc1.ObjectValue;
		string id = desc1.ID;
		bool matched = desc1.MatchFound;
		
		desc1.ID = desc2.ID;
		desc1.ObjectValue = desc2.ObjectValue;
		desc1.MatchFound = desc2.MatchFound;

		desc1.VisualObject = desc2.VisualObject;
		desc1.CoverVisualObject = desc2.CoverVisualObject;
		GeneralCommands.SetCoords(false, desc1.VisualObject, desc1.Position, Vector2.zero);
		GeneralCommands.SetCoords(false, desc1.CoverVisualObject, desc1.Position, Vector2.zero);

		
		desc2.ID = id;
		desc2.ObjectValue = val;
		desc2.MatchFound = matched;
		
		desc2.VisualObject = visObj;
		desc2.CoverVisualObject = visCover;
		GeneralCommands.SetCoords(false, desc2.VisualObject, desc2.Position, Vector2.zero);
		GeneralCommands.SetCoords(false, desc2.CoverVisualObject, desc2.Position, Vector2.zero);
	}
	
	private void ShuffleMatches()
	{
		// Thirty random index pairs; pairs with equal indices are skipped, so fewer swaps may
		// happen.
		int repeatCount = 30;
		for (int i = 0; i < repeatCount; i++)
		{
			int index1 = RandomGenerators.MultipurposeRandomGenerator.Next(0, this.CurrentState.Count);
			int index2 = RandomGenerators.MultipurposeRandomGenerator.Next(0, this.CurrentState.Count);	
			if (index1 == index2)
				continue;
			ShuffleSwap(this.CurrentState[index1], this.CurrentState[index2]);
		}
	}
	
	private void ClearCards()
	{
		FirstCard = null;
		SecondCard = null;
	}
	
	private void MovementFinished()
	{
		this.StonesAreMoving = false;
		// Cleared first, so the hide fade queued below starts a fresh batch.
		this.MatchMinigameAnimations.Clear();

		if (BothCardVisible())
		{
			if (this.FirstCard.ObjectValue == this.SecondCard.ObjectValue)
			{
				this.FirstCard.MatchFound = true;
				this.SecondCard.MatchFound = true;
				// Matched faces are passed to SetVisibleAndEnabled; MatchFound makes later clicks
				// on them ignored.
				GeneralCommands.SetVisibleAndEnabled(true, this.FirstCard.VisualObject, false, false);
				GeneralCommands.SetVisibleAndEnabled(true, this.SecondCard.VisualObject, false, false);

				MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(MatchFoundParticle, 
				                                                                 GeneralCommands.Get_SceneObjectTransormPosition(this.FirstCard.VisualObject));
				MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(MatchFoundParticle, 
				                                                                 GeneralCommands.Get_SceneObjectTransormPosition(this.SecondCard.VisualObject));
				AudioManager.PlaySound(FoundMatchSoundItem);
				ClearCards();				
				CheckForEndgame();
			}
			else
			{
				// Covers fade from their current alpha back to 1. The selections are cleared right
				// away, but clicks stay blocked until this fade ends and MovementFinished runs
				// again with no cards open.
				AddToMovement(this.FirstCard.CoverVisualObject, 1f, HideTime);
				AddToMovement(this.SecondCard.CoverVisualObject, 1f, HideTime);
				MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(MatchNOTFoundParticle, 
				                                                                 GeneralCommands.Get_SceneObjectTransormPosition(this.FirstCard.VisualObject));
				MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(MatchNOTFoundParticle, 
				                                                                 GeneralCommands.Get_SceneObjectTransormPosition(this.SecondCard.VisualObject));
				ClearCards();
				AudioManager.PlaySound(FlipBackSoundItem);
				StartMovement();				
			}
		}
	}
	
	private void StartMovement()
	{
		if (this.MatchMinigameAnimations.Count <= 0)
			return;
		
		this.ElapsedTime = 0f;
		this.StonesAreMoving = true;
	}
	
	
	private MatchMinigameDescriptor FindDescriptorByObjectID(string id)
	{
		// Matches on the face visual's ArchitectureComponentID, which moves with the card during
		// shuffling; returns the first hit or null.
		foreach (MatchMinigameDescriptor mmd in this.CurrentState)
		{
			if (mmd.VisualObject == null)
				continue;;
			if (mmd.VisualObject.ArchitectureComponentID.Equals(id))
				return mmd;
		}
		return null;
	}
	
	private void MovingAlg(PlaneObjectVisual visualObject, float startAlpha, float endAlpha, float animationPhase)
	{
		if (visualObject == null)
			return;
		
		// Mathf.Lerp clamps its weight to [0,1], so curve values outside that range are held at
		// the end alphas.
		GeneralCommands.SetAlpha(false, visualObject, 
		                         Mathf.Lerp(startAlpha, endAlpha, AnimationCurve.Evaluate(animationPhase)));
	}
	
	/// <summary>
	/// Start alpha is read when the fade is queued, so a fade continues from the cover's current
	/// alpha.
	/// </summary>
	private void AddToMovement(PlaneObjectVisual visualObject, float endAlpha, float time)
	{
		if (visualObject == null)
			return;
		
		if (time > 0f)
		{
			this.MatchMinigameAnimations.Add(new MatchMinigameObjectAnimation(visualObject , visualObject.PlaneObjectAlpha, endAlpha, time));
		} 
		else
		{
			MovingAlg(visualObject, visualObject.PlaneObjectAlpha, endAlpha, 1f);
		}
	}
	
	
	public void ObjectClickAction(string ID)
	{
		if (StonesAreMoving)
			return;

		// Clicks are ignored for unknown IDs, matched cards, a repeat click on the first card, and
		// any click once both cards are set.
		MatchMinigameDescriptor toFind = FindDescriptorByObjectID(ID);
		if (toFind == null)
			return;
		
		if (toFind.MatchFound)
			return;

		if (FirstCard == null)
		{
			FirstCard = toFind;
			AddToMovement(toFind.CoverVisualObject, 0f, AnimationTime);
			StartMovement();
			AudioManager.PlaySound(FlipSoundItem);
			return;
		}
		
		if (SecondCard == null)
		{
			if (FirstCard == toFind)
				return;
			
			SecondCard = toFind;			
			AddToMovement(toFind.CoverVisualObject, 0f, AnimationTime);
			AudioManager.PlaySound(FlipSoundItem);
			StartMovement();
			if (!StonesAreMoving)
				MovementFinished();
			return;
		}
	}
}


/// <summary>
/// One card: its ID, face, cover, pair value, matched flag and slot coordinate.
/// </summary>
[System.Serializable]
public class MatchMinigameDescriptor
{
	[SerializeField]
	private string _id;
	public string ID
	{
		get { return _id; }
		set { _id = value; }
	}	
	 
	[SerializeField]
	private PlaneObjectVisual _visualObject;
	public PlaneObjectVisual VisualObject
	{
		get { return _visualObject; }
		set { _visualObject = value; }
	}
	
	/// <summary>
	/// Two cards match when this value is equal.
	/// </summary>
	[SerializeField]
	private int _objectValue;
	public int ObjectValue
	{
		get { return _objectValue; }
		set { _objectValue = value; }
	}

	[SerializeField]
	private PlaneObjectVisual _coverVisualObject;
	public PlaneObjectVisual CoverVisualObject
	{
		get { return _coverVisualObject; }
		set { _coverVisualObject = value; }
	}

	[SerializeField]
	private bool _matchFound;
	public bool MatchFound
	{
		get { return _matchFound; }
		set { _matchFound = value; }
	}
	
	/// <summary>
	/// Slot coordinate, filled from the face's coordinate when CurrentState is built; shuffling
	/// moves visuals here.
	/// </summary>
	[SerializeField]
	private Vector2 _position;
	public Vector2 Position
	{
		get { return _position; }
		set { _position = value; }
	}

	[SerializeField]
	private Vector2 _relativeEndPosition;
	public Vector2 RelativeEndPosition
	{
		get { return _relativeEndPosition; }
		set { _relativeEndPosition = value; }
	}

}
