/*
 * Runs a pairing minigame in which each configured descriptor names two symbol objects, and
 * clicking both halves of the same descriptor one after the other fades them out and marks that
 * pair done. At start the configured descriptors are validated and wrapped in runtime descriptors
 * that hold the selection and done flags. SymbolClick finds the clicked symbol's runtime
 * descriptor. It either selects that half by fading the first selector in over it, or, if the
 * other half of the same pair is already selected, completes the pair and flashes the second
 * selector. Every handled click then defers to the base class's end check, and EndingCondition
 * reports true once all pairs are done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HutShelfComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Highlight faded in over the half selected first and moved to that symbol's
	/// LayerComponentCoord; it is faded out again when a pair completes.
	/// </summary>
	[SerializeField]
	PlaneObjectVisual _selector1Object;
	[SerializeField]
	private List<HutShelfDescriptor> _hutShelfPairDescriptors=new List<HutShelfDescriptor>();
	
	/// <summary>
	/// Alpha curve for fading the first selector in; the default rises linearly from 0 to 1.
	/// </summary>
	[SerializeField]
	AnimationCurve _selectorTurningOnAnim = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	
	/// <summary>
	/// Alpha curve for fading out. It is used for the first selector at the base duration and for
	/// matched symbols at four times that duration.
	/// </summary>
	[SerializeField]
	AnimationCurve _selectorTurningOffAnim = AnimationCurve.Linear(0f, 1f, 1f, 0f);
	
	/// <summary>
	/// Base fade time in seconds. The match flash lasts twice this and the symbol fade four times
	/// this, so the default 0.25 gives 0.5 s and 1 s.
	/// </summary>
	[SerializeField]
	private float _selectorTurningDuration=0.25f;
	
	/// <summary>
	/// Flashed over the symbol clicked second when a pair completes.
	/// </summary>
	[SerializeField]
	PlaneObjectVisual _selector2Object;
	
	/// <summary>
	/// Per-play state, rebuilt by StartNewMinigameGame from the configured descriptors.
	/// </summary>
	private List<HutShelfCurrentDescriptor> _hutShelfCurrentDescriptors;
	
	[SerializeField]
	string _selectAudioItem="crystal_put";
	[SerializeField]
	string _correctAudioItem="correct";
	
	public string CorrectAudioItem { get{return _correctAudioItem;} set{_correctAudioItem=value;} }
	public string SelectAudioItem { get{return _selectAudioItem;} set{_selectAudioItem=value;} }
	/// <summary>
	/// A null list is replaced lazily so callers can always iterate it.
	/// </summary>
	public List<HutShelfDescriptor> HutShelfPairDescriptors { 
		get{
			if(_hutShelfPairDescriptors==null)
				_hutShelfPairDescriptors=new List<HutShelfDescriptor>();
			return _hutShelfPairDescriptors;
		} 
		set{
			_hutShelfPairDescriptors=value;
		} 
	}
	
	
	public AnimationCurve SelectorTurningOnAnim { get{return _selectorTurningOnAnim;} set{_selectorTurningOnAnim=value;} }
	public AnimationCurve SelectorTurningOffAnim { get{return _selectorTurningOffAnim;} set{_selectorTurningOffAnim=value;} }
	
	/// <summary>
	/// The setter clamps, so -1 becomes 0; the serialized field can still be set in the inspector
	/// without passing through this clamp.
	/// </summary>
	public float SelectorTurningDuration { get{return _selectorTurningDuration;} set{_selectorTurningDuration = Mathf.Max(0f, value);} }
	
	public PlaneObjectVisual Selector1Object { get{return _selector1Object;} set{_selector1Object=value;} }
	public PlaneObjectVisual Selector2Object { get{return _selector2Object;} set{_selector2Object=value;} }
	
	public List<HutShelfCurrentDescriptor> HutShelfCurrentDescriptors { get{ if(_hutShelfCurrentDescriptors==null) _hutShelfCurrentDescriptors=new List<HutShelfCurrentDescriptor>(); return _hutShelfCurrentDescriptors; }  private set{_hutShelfCurrentDescriptors=value;} }
	
	
	/// <summary>
	/// The base start runs first, and then the runtime state for a fresh game is built.
	/// </summary>
	public override void Start ()
	{
		base.Start();
		
		
		StartNewMinigameGame();
	}
	
	/// <summary>
	/// Accepts a descriptor only when it is non-null, its ID is non-empty and both symbol objects
	/// are set. Each failure logs a warning and returns false, so that descriptor is left out of
	/// play.
	/// </summary>
	bool HasNeccessaryDescriptorFields(HutShelfDescriptor descriptor)
	{
		if(descriptor==null)
		{
			Debug.LogWarning("Checking neccessary field of HutShelfDescriptor , but entire descriptor is null.");
			return false;	
		}
		if(string.IsNullOrEmpty(descriptor.itemID))
		{
			Debug.LogWarning("In HutShelfDescriptor is object with null or empty ID");
			return false;
		}
		if(descriptor.symbolObjectPair1==null)
		{
			Debug.LogWarning("In HutShelfDescriptor is symbolObjectPair1 is null ");
			return false;	
		}		
		if(descriptor.symbolObjectPair2==null)
		{
			Debug.LogWarning("In HutShelfDescriptor is symbolObjectPair2 is null ");
			return false;	
		}	
		return true;
	}
	
	/// <summary>
	/// Wraps the configured descriptor by reference in a runtime entry with all three flags
	/// cleared; null in gives null out.
	/// </summary>
	HutShelfCurrentDescriptor CreateNewCurrentDescriptor(HutShelfDescriptor item)
	{
		if(item==null)
			return null;
		HutShelfCurrentDescriptor newDescriptor=new HutShelfCurrentDescriptor();
		newDescriptor.finalFightDesscriptor=item;
		newDescriptor.pair1Selected=false;
		newDescriptor.pair2Selected=false;
		newDescriptor.pairDone=false;
		
		return newDescriptor;		
	}
	
	/// <summary>
	/// Clearing first lets a restart drop earlier progress. Entries failing validation are skipped,
	/// so an empty or fully invalid configuration yields an empty list, and EndingCondition then
	/// returns true at once.
	/// </summary>
	public override void StartNewMinigameGame()
	{
		base.StartNewMinigameGame();
		HutShelfCurrentDescriptors.Clear();
	
		foreach(HutShelfDescriptor item in HutShelfPairDescriptors)
		{
			if(item==null)
				continue;
			
			if(!HasNeccessaryDescriptorFields(item))
				continue;
			
			HutShelfCurrentDescriptor newCurrentDescriptor=CreateNewCurrentDescriptor(item);
			if(newCurrentDescriptor!=null)
			{
				HutShelfCurrentDescriptors.Add(newCurrentDescriptor);
				
			}
		}
		
	}
	
	/// <summary>
	/// An empty list counts as finished.
	/// </summary>
	public override bool EndingCondition ()
	{
		foreach(HutShelfCurrentDescriptor currentCol in HutShelfCurrentDescriptors)
		{
			if(!currentCol.pairDone)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// With excludeAnim false, the first selector is also faded out with the off curve. In either
	/// case every selection flag in the list is cleared, which is what keeps at most one half
	/// selected after each click.
	/// </summary>
	void CancelAllSelectors(bool excludeAnim)
	{
		if(Selector1Object!=null && !excludeAnim)
		{
			PlaneObjectVisual st1=GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
			st1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOffAnim, false, 0));	
		}
		
		foreach(HutShelfCurrentDescriptor item in HutShelfCurrentDescriptors)
		{		
			item.pair1Selected=false;
			item.pair2Selected=false;
		}
		
	}
	
	/// <summary>
	/// Tells which half of a descriptor the clicked ID matched; None means nothing matched.
	/// </summary>
	enum WhichPairEnum{Pair1,Pair2,None}
	
	/// <summary>
	/// Linear search in list order that checks pair1 before pair2 in each entry. The first match
	/// wins, so an ID used by two descriptors always resolves to the earlier one.
	/// </summary>
	HutShelfCurrentDescriptor FindCurrentColumnDescBySymbolObjectID(string id, out WhichPairEnum whichPair)
	{
		whichPair=WhichPairEnum.None;
		foreach(HutShelfCurrentDescriptor item in HutShelfCurrentDescriptors)
		{
			if(item.finalFightDesscriptor==null)
				continue;
			
			
			if(item.finalFightDesscriptor.symbolObjectPair1!=null)
			if(item.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID.Equals(id))
			{
				whichPair=WhichPairEnum.Pair1;
				return item;
			}
			
			if(item.finalFightDesscriptor.symbolObjectPair2!=null)
			if(item.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID.Equals(id))
			{
				whichPair=WhichPairEnum.Pair2;
				return item;
			}
		}
		return null;
	}
	
	/// <summary>
	/// A pair completes only when its two halves are clicked in direct succession. Selecting pair1
	/// of A and then pair2 of B selects B's half and clears A's, because CancelAllSelectors resets
	/// every flag before the new one is set.
	/// </summary>
	public void SymbolClick(string componentID)
	{
		WhichPairEnum p_pair;
		HutShelfCurrentDescriptor item=FindCurrentColumnDescBySymbolObjectID(componentID, out p_pair);
		if(item==null)
			return;
		
		// Completed pairs ignore further clicks.
		if(item.pairDone)
			return;
		
		
		if(p_pair==WhichPairEnum.Pair1)
		{
			// The other half of this pair is already selected, so this click completes it.
			if(item.pair2Selected)
			{
				CancelAllSelectors(false);
				FadeOutSymbolAndMarkAsDone(item);
				
				if(Selector2Object!=null)
				{
					PlaneObjectVisual st2=GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector2Object.ArchitectureComponentID);
					// The flash curve rises to 0.7 at mid-time and falls back to 0, over twice the
					// base duration.
					if(st2!=null)
					st2.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector2Object, SelectorTurningDuration*2f, new AnimationCurve(new Keyframe(0f,0f),new Keyframe(0.5f,0.7f),new Keyframe(1f,0f)), false, 0));
					
					// The flash is placed on the symbol just clicked.
					PlaneObjectVisual objectPair1=GeneralCommands.Get_PlaneObjectVisual_FromScene(item.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);
					if(objectPair1!=null)
					{
						st2.LayerComponentCoord=objectPair1.LayerComponentCoord;
					}
				}
							
			}
			else
			{
				// Clicking a half that is not yet matched, including the half already selected,
				// clears all flags without a fade-out and restarts the fade-in over this symbol.
				CancelAllSelectors(true);
				
				if(Selector1Object!=null)
				{	
					PlaneObjectVisual st=GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
					if(st!=null)
					st.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOnAnim, false, 0));
				
					PlaneObjectVisual objectPair1=GeneralCommands.Get_PlaneObjectVisual_FromScene(item.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);
					if(objectPair1!=null)
					{
						st.LayerComponentCoord=objectPair1.LayerComponentCoord;
					}
				}
				AudioManager.PlaySound(SelectAudioItem);	
				item.pair1Selected=true;
			}
		}
		else if(p_pair==WhichPairEnum.Pair2)
		{
			// Mirror of the pair1 branch with the halves swapped.
			if(item.pair1Selected)
			{
				CancelAllSelectors(false);
				FadeOutSymbolAndMarkAsDone(item);
				
				if(Selector2Object!=null)
				{
					PlaneObjectVisual st2=GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector2Object.ArchitectureComponentID);
					if(st2!=null)
					st2.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector2Object, SelectorTurningDuration*2f, new AnimationCurve(new Keyframe(0f,0f),new Keyframe(0.5f,0.7f),new Keyframe(1f,0f)), false, 0));
					
					PlaneObjectVisual objectPair2=GeneralCommands.Get_PlaneObjectVisual_FromScene(item.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);
					if(objectPair2!=null)
					{
						st2.LayerComponentCoord=objectPair2.LayerComponentCoord;
					}
				}
				
			}
			else
			{
				CancelAllSelectors(true);
				
				if(Selector1Object!=null)
				{	
					PlaneObjectVisual st1=GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
					if(st1!=null)
					st1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOnAnim, false, 0));
					
					PlaneObjectVisual objectPair2=GeneralCommands.Get_PlaneObjectVisual_FromScene(item.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);
					if(objectPair2!=null)
					{
						st1.LayerComponentCoord=objectPair2.LayerComponentCoord;
					}
				}
				AudioManager.PlaySound(SelectAudioItem);	
				item.pair2Selected=true;
			}
		}
		
		// Runs after every handled click, including plain selections, not only after completions.
		CheckForEndgame();	
	}
	
	/// <summary>
	/// Sets pairDone before the visuals, so the pair is final while its symbols are still fading.
	/// Both symbols fade with the off curve over four times the base duration and are then passed
	/// to SetVisibleAndEnabled with all flags false; the correct sound plays once per pair.
	/// </summary>
	void FadeOutSymbolAndMarkAsDone(HutShelfCurrentDescriptor curDes)
	{
		if(curDes==null)
			return;
		if(curDes.finalFightDesscriptor==null)
			return;
		
		curDes.pairDone=true;
		
		PlaneObjectVisual pair1go=GeneralCommands.Get_PlaneObjectVisual_FromScene(curDes.finalFightDesscriptor.symbolObjectPair1.ArchitectureComponentID);
		
		pair1go.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.symbolObjectPair1, SelectorTurningDuration*4f, SelectorTurningOffAnim, false, 0));
		GeneralCommands.SetVisibleAndEnabled(false, pair1go, false, false);
		
		
		PlaneObjectVisual pair2go=GeneralCommands.Get_PlaneObjectVisual_FromScene(curDes.finalFightDesscriptor.symbolObjectPair2.ArchitectureComponentID);		
		pair2go.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(curDes.finalFightDesscriptor.symbolObjectPair2, SelectorTurningDuration*4f, SelectorTurningOffAnim, false, 0));
		GeneralCommands.SetVisibleAndEnabled(false, pair2go, false, false);
		AudioManager.PlaySound(CorrectAudioItem);
	}

}

/// <summary>
/// Per-play state for one configured pair, created by StartNewMinigameGame; finalFightDesscriptor
/// refers to the configured descriptor itself.
/// </summary>
[Serializable]
public class HutShelfCurrentDescriptor 
{
	public HutShelfDescriptor finalFightDesscriptor;
	public bool pairDone;
	public bool pair1Selected;
	public bool pair2Selected;
}

/// <summary>
/// itemID is only checked to be non-empty; clicks are matched through the symbol objects'
/// ArchitectureComponentID.
/// </summary>
[Serializable]
public class HutShelfDescriptor
{
	public string itemID=string.Empty;
	
	public PlaneObjectVisual symbolObjectPair1;
	public PlaneObjectVisual symbolObjectPair2;

}
