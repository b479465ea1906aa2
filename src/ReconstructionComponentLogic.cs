/*
 * Runs the reconstruction minigame. On Start it checks the inspector-set ReconstructionDescriptor
 * list and wraps each valid entry in a fresh ReconstructionInnerDescriptor, which tracks whether
 * that piece is placed. Other game components report clicks and hovers by component ID. Clicking a
 * loose piece takes it into the hand: the piece fades and its texture becomes the cursor. Hovering
 * over the piece's target fades in a placed preview, leaving the target fades it out, and clicking
 * the target places the piece. ItemInHandDesc is the state every action reads. LateUpdate clears
 * the hand on any other mouse press, and a one-frame flag stops it from dropping a piece on the
 * same press that picked it up.
 */
using UnityEngine;
using System.Collections.Generic;

// this is a wild card, the most customized by game editors is allowed, this desired to be most like the
// stand alone game. will check to see whats available using the other architecture components already
// created and try to create the rest.

// clicking on a piece, animates it towards the hand/cursor. then everything works like puzzle.

public class ReconstructionComponentLogic : BaseMinigameComponentLogic {

	#region Player Settings
	/// <summary>
	/// The particle name is passed to GlobalParticleManager on each placement, with the placed
	/// object as the target.
	/// </summary>
	[SerializeField]
	private string _placeItemGlobalParticle;
	#endregion

	#region Starting State
	/// <summary>
	/// This code only reads the list and never changes it. Every new game rebuilds the current
	/// state from it, so the game always starts over from these entries.
	/// </summary>
	[SerializeField]
	private List<ReconstructionDescriptor> _startingState = new List<ReconstructionDescriptor>(); //set in inspector, create a copy and put into the current state
	/// <summary>
	/// Holds one inner descriptor per valid starting descriptor, in the same order. Invalid entries
	/// are skipped.
	/// </summary>
	private List<ReconstructionInnerDescriptor> _currentState;
	
	/// <summary>
	/// If the current state is modified by this architecture component at some point in the game then when the user reloads
	/// the webplayer then the current state should start from where the current state is now, so this method is available.
	/// </summary>	
	public List<ReconstructionDescriptor> StartingState {
		// The lazy guard means callers never get null, even when serialization left the field
		// unset.
		get { if(_startingState == null){ _startingState = new List<ReconstructionDescriptor>();} return _startingState; }
		private set { _startingState = value; }
	}
	#endregion


	#region Global Actions - These can be called from other scripts

	#region Drop Action
	/// <summary>
	/// Null means the hand is empty. Only TakeIntoHand sets it to a non-null value, and that value
	/// is always an element of CurrentState.
	/// </summary>
	private ReconstructionInnerDescriptor _itemInHandDesc;
    [SerializeField]
    private float _takeItemAnimDuration = 0.1f;
    [SerializeField]
    private float _placeItemAnimDuration = 0.1f;

	/// <summary>
	/// Each duration setter clamps negative values to zero; for example, -0.5 becomes 0. Only the
	/// snap and unsnap code treats zero as instant. Taking and placing always issue over-time
	/// orders.
	/// </summary>
	public float PlaceItemAnimDuration {
		get { return _placeItemAnimDuration; }
		set { _placeItemAnimDuration = Mathf.Max(0, value); }
	}
	public float TakeItemAnimDuration {
		get { return _takeItemAnimDuration; }
		set { _takeItemAnimDuration = Mathf.Max(0, value); }
	}

    [SerializeField]
	private AnimationCurve _alphaCurvePlaceItem = AnimationCurve.Linear(0, 0.7f, 1, 1);
	public AnimationCurve AlphaCurvePlaceItem {
		get { return _alphaCurvePlaceItem; }
		set { _alphaCurvePlaceItem = value; }
	}

	[SerializeField]
	private AnimationCurve _alphaCurveTakeItem = AnimationCurve.Linear(0, 1, 1, 0);
	public AnimationCurve AlphaCurveTakeItem {
		get { return _alphaCurveTakeItem; }
		set { _alphaCurveTakeItem = value; }
	}

	public string PlaceItemGlobalParticle {
		get { return _placeItemGlobalParticle; }
		set { _placeItemGlobalParticle = value; }
	}
	#endregion

	#region SnapPlace
	/// <summary>
	/// just a private val that's needed by the animations to know 1) what animations animate the player's holding of an item and 2) what the final state of the animations are
	/// </summary>
    [SerializeField]
    private float _snapPlaceDuration = 0.1f;
	public float SnapPlaceDuration {
		get { return _snapPlaceDuration; }
		set { _snapPlaceDuration = Mathf.Max(0, value); }
	}

    [SerializeField]
	private AnimationCurve _alphaCurveSnapPlace = AnimationCurve.Linear(0, 0, 1, 0.7f);
	public AnimationCurve AlphaCurveSnapPlace {
		get { return _alphaCurveSnapPlace; }
		set { _alphaCurveSnapPlace = value; }
	}

	#endregion

	#region UnSnapPlace
    [SerializeField]
    private float _unsnapAnimDuration = 0.1f;
	public float UnSnapAnimDuration {
		get { return _unsnapAnimDuration; }
		set { _unsnapAnimDuration = Mathf.Max(0, value); }
	}

    [SerializeField]
	private AnimationCurve _alphaCurveUnsnapPlace = AnimationCurve.Linear(0, 0.7f, 1, 0);
	public AnimationCurve AlphaCurveUnsnapPlace {
		get { return _alphaCurveUnsnapPlace; }
		set { _alphaCurveUnsnapPlace = value; }
	}

	#endregion

	#endregion


	#region Global Settings - can be accessed or set by other scripts

	#region Current State - assets currently interacted with and updated each interaction
	public List<ReconstructionInnerDescriptor> CurrentState {
		get { if(_currentState == null){ _currentState = new List<ReconstructionInnerDescriptor>();} return _currentState; }
		private set { _currentState = value; }
	}

	public ReconstructionInnerDescriptor ItemInHandDesc {
		get { return _itemInHandDesc; }
		private set { _itemInHandDesc = value; }
	}

	#endregion

    #region Audio
    [SerializeField]
    private string _placeBoneAudioItem = "BonesPlace";

    public string PlaceBoneAudioItem
    {
        get { return _placeBoneAudioItem; }
        set { _placeBoneAudioItem = value; }
    }
    #endregion

    #region DoNotClearHandInLateUpdate (private but with a get)
    /// <summary>
    /// This is a one-shot flag. TakeIntoHand sets it, and the next mouse press seen in LateUpdate
    /// consumes it.
    /// </summary>
    private bool _doNotClearHandInLateUpdate;
    public bool DoNotClearHandInLateUpdate {
        get { return _doNotClearHandInLateUpdate; }
        private set { _doNotClearHandInLateUpdate = value; }
    }
    #endregion
    #endregion


    #region MonoBehaviour
    void LateUpdate() {
        //the only reason to handle the following click in the LateUpdate rather than in the TakeObjectIntoHandAction is because:
        //... this allows to have the click happen (takeItemInHand) then it 
        //... then in the LateUpdate because the click already happened then we will clear the hand (clicking elsewhere that doesn't have data-pointers on it).
        //... But in the TakeObjectIntoHandAction, we don't want to do the clear (because the click action we want to do is pick up an item)
        //... (use DoNotClearHandInLateUpdate to achieve this)
        if(MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown())
        {
            // The flag is reset on the first press after it was set, so only the pick-up press is
            // skipped. A press on a wrong target or on an already placed piece leaves the flag
            // false, so the hand gets cleared.
            if(DoNotClearHandInLateUpdate)
            {
                DoNotClearHandInLateUpdate = false; 
                return;
            }
            else
            {
                ClearHand();
            }
        }
    }

    public override void Start() {
        // The base setup runs first, and then the current state is rebuilt from the starting list.
        base.Start();
        StartNewMinigameGame();
	}
    #endregion

	#region Private Actions
	/// <summary>
	/// Returns a carried piece to its loose spot: its alpha is set to 1 at once, its visibility is
	/// updated, and then the hand reference and the custom cursor are cleared. On an empty hand it
	/// does nothing.
	/// </summary>
	private void ClearHand() {
		if(HandIsEmpty() == true) {
			return;
		}

		//first change the alpha to 1
		GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.notPlacedObject, GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.notPlacedObject, 1, 0)); //add order on the "not placed object" which is the one in hand.
		//then set the not placed object to invisible
		GeneralCommands.SetVisibleAndEnabled(true, ItemInHandDesc.objectDescriptor.notPlacedObject, false, true);
		
		ItemInHandDesc = null;
		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
	}

	private void PlaceItemFromHand() {
		if(ItemInHandDesc == null) {
			return;
		}

        // This must happen before the reference is nulled, because here the descriptor can only be
        // reached through ItemInHandDesc. It is also what EndingCondition counts.
        ItemInHandDesc.reconstructed = true;
		//turn off the hand version then show the placed version
		GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.placedObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, PlaceItemAnimDuration, AlphaCurvePlaceItem, false, 0));
		GeneralCommands.SetVisibleAndEnabled(true, ItemInHandDesc.objectDescriptor.placedObject, false, false);
		MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PlaceItemGlobalParticle, ItemInHandDesc.objectDescriptor.placedObject);
		ItemInHandDesc = null;
		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
        AudioManager.PlaySound(PlaceBoneAudioItem);
	}
	

	/// <summary>
	/// If another piece is already held, it is cleared first and returns to its spot, so picking up
	/// B while holding A swaps them.
	/// </summary>
	private void TakeIntoHand(ReconstructionInnerDescriptor desc) {
		//checks are being done before this function is even called

        if (desc == null)
        {
            return;
        }

		//the item selected is the inner desc that was picked once elements are already checked (baseclass, innterclass, etc)

		ClearHand(); //if something is in hand then put it back where it was
		
		//make the not placed object to fade 
		GeneralCommands.ApplyLogicOrder(true, desc.objectDescriptor.notPlacedObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(desc.objectDescriptor.notPlacedObject, TakeItemAnimDuration, AlphaCurveTakeItem, false, 0));
		// The hand is set before the cursor and flag steps, so the later snap, unsnap and place
		// actions see this piece.
		ItemInHandDesc = desc;
		MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.objectDescriptor.inHandTexture, desc.objectDescriptor.inHandTextureOffset); //just copies the normal desc sprite image
		
		DoNotClearHandInLateUpdate = true; //this is what prevents it from clearing the cursor that was just requested in the line above

		GeneralCommands.SetVisibleAndEnabled(true, desc.objectDescriptor.notPlacedObject, false, false); // so it still clicks even though invisible
	}

	/// <summary>
	/// The piece stays in the hand. Only the placed preview is faded in, and the custom cursor is
	/// hidden so the preview stands in for the carried piece.
	/// </summary>
	private void SnapIntoPosition() {

		if(HandIsEmpty() == true) {
			return;
		}

        // Zero is the clamp floor and means instant. The alpha jumps straight to the curve's end
        // value, which is 0.7 with the default curve.
        if (SnapPlaceDuration == 0) {
			//it wants to be done now.
            //pick the final value along the curve, and use that as instant value
			GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.placedObject, GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.placedObject, AlphaCurveSnapPlace.Evaluate(1), 0));
		}
		else {
			GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.placedObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, SnapPlaceDuration, AlphaCurveSnapPlace, false, 0));
		}

		MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
	}

	/// <summary>
	/// This reverses SnapIntoPosition. The preview fades along the unsnap curve (to 0 by default,
	/// instantly when the duration is zero), and the carried piece's texture and offset return as
	/// the cursor.
	/// </summary>
	private void UnSnapFromPosition() {

		if(HandIsEmpty() == true) {
			return;
		}
		
		if(UnSnapAnimDuration == 0) {
            GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.placedObject, GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(ItemInHandDesc.objectDescriptor.placedObject, AlphaCurveUnsnapPlace.Evaluate(1), 0));
		} else {
			GeneralCommands.ApplyLogicOrder(true, ItemInHandDesc.objectDescriptor.placedObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ItemInHandDesc.objectDescriptor.placedObject, UnSnapAnimDuration, AlphaCurveUnsnapPlace, false, 0));
		}
		
		MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(ItemInHandDesc.objectDescriptor.inHandTexture, ItemInHandDesc.objectDescriptor.inHandTextureOffset);
	}		

	#endregion

	#region Helper Methods
	/// <summary>
	/// Examines a single reconstruction desc and throws errors and warnings when missing anything. Anything that can be invalid
	/// or missing, if they forget to assign in inspector, needs to be caught here if they are missing anything.
	/// </summary>
	/// <param name="desc"></param>
	/// <returns></returns>
	private bool ValidReconstructionDescriptor(ReconstructionDescriptor desc)
	{
		// The checks run in a fixed order, and the first failure returns false, so each descriptor
		// logs at most one warning. A null entry fails without any warning.
		if(desc == null)
		{
			return false;
		}
		
		if(string.IsNullOrEmpty(desc.objectDescID))
		{
			Debug.LogWarning("ReconstructionDescriptor missing ID");
			return false;
		}
		
		if(desc.notPlacedObject == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing notPlacedObject");
			return false;
		}
		
		if(desc.placedObject == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing placedObject");
			return false;
		}
		
		if(desc.inHandTexture == null)
		{
			Debug.LogWarning("ReconstructionDescriptor missing inHandTexture");
			return false;
		}
		
		return true;
    }

    /// <summary>
    /// checks whether everything has reconstruction set to true.
    /// </summary>
    /// <returns></returns>
	private bool EverythingReconstructed() {
		// An empty CurrentState returns true, so with no valid descriptors the ending condition
		// holds at once.
		for(int i = 0; i < CurrentState.Count; i++) {
			if(!CurrentState[i].reconstructed) {
				return false;
			}
		}
		return true;
	}

	private bool HandIsEmpty() {
		if(ItemInHandDesc == null) {
			return true;
		} else {
			return false;
		}
	}

	#endregion

	#region BaseArchitectureComponentLogic
	/// <summary>
	/// The first loop only confirms that at least one valid descriptor exists and stops at the
	/// first one. If none is found, an error is logged, but the copy still runs and may leave
	/// CurrentState empty.
	/// </summary>
	public override void StartNewMinigameGame() {
		base.StartNewMinigameGame();

		//create the copy and put it into the list
		//content there will be evaluated as it gets copied over
		bool foundAValidDesc = false;
		foreach(ReconstructionDescriptor desc in StartingState)
		{
			if(ValidReconstructionDescriptor(desc))
			{
				foundAValidDesc = true;
				break;
			}
		}
		
		if(foundAValidDesc == false)
		{
			Debug.LogError("ReconstructionMinigame needs at least one valid descriptor");
		}
		CopyStartingStateToCurrentState();   
    }
    
    /// <summary>
    /// makes a copy of the starting state then enters it in the current state. Passes over invalid descriptors.
    /// </summary>
	private void CopyStartingStateToCurrentState()
	{
		// Clearing first means a restart neither duplicates entries nor keeps old reconstructed
		// flags. Every entry is rebuilt with the flag set to false.
		CurrentState.Clear();
		foreach(ReconstructionDescriptor desc in StartingState)
		{
			if(!ValidReconstructionDescriptor(desc))
			{
				Debug.LogWarning("Skipping reconstructionDescriptor because its not valid");
				continue;
			}
			// The inner descriptor holds a reference to the same ReconstructionDescriptor object,
			// so its visuals and textures are shared with the starting list.
			CurrentState.Add(new ReconstructionInnerDescriptor(desc));
		}
	}
	
	/// <summary>
	/// Checks whether all objects are reconstructed. (uses the completed variable on the inner desc for this purpose)
    /// Useful for a minigame when you want to stop gameplay, give "yeah good job" message, show final image.
    /// </summary>
    /// <returns></returns>
    public override bool EndingCondition() 
    {
		return EverythingReconstructed();
    }
    
    /// <summary>
    /// Find the inner desc with a given notPlacedObject. Early returns null if the ID is null or emtpy string. Otherwse goes through current state
	/// return the inner desc with the same ID (not placed object).
    /// </summary>
    /// <returns></returns>
    private ReconstructionInnerDescriptor FindInnerDescByNotPlacedObjectID(string ID) 
    {
        // The lookup matches on the loose object's ArchitectureComponentID, and the first match
        // wins, so duplicate IDs resolve to the earliest entry in CurrentState.
        if(string.IsNullOrEmpty(ID)) 
        {
            return null;
        }

        foreach(ReconstructionInnerDescriptor innerDesc in CurrentState) 
        {
            if(innerDesc.objectDescriptor.notPlacedObject.ArchitectureComponentID.Equals(ID)) {
                return innerDesc;
            }
        }

        return null;
    }
    #endregion

	#region Ux Actions triggered by architecture game components

	/// <summary>
	/// An unknown ID or an already placed piece is ignored. The flag then stays false, so
	/// LateUpdate clears whatever is currently held on this press.
	/// </summary>
	public void TakeObjectIntoHandAction(string componentID)
	{
		ReconstructionInnerDescriptor innerDesc = FindInnerDescByNotPlacedObjectID(componentID);
		if(innerDesc == null)
		{
			return;
		}
		
		//completed don't do anything
		if(innerDesc.reconstructed)
		{
			return;
		}

        TakeIntoHand(innerDesc);
	}

	/// <summary>
	/// A hover only counts when it is over the carried piece's own placedObject, so a preview can
	/// appear only at that piece's own spot.
	/// </summary>
	public void SnapToPositionAction(string componentID) {

		if(HandIsEmpty() == true) {
			return;
		}

		if(ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID) == true) {
			SnapIntoPosition();
		}
	}

	public void LeaveSnappedPositionAction(string componentID) {

		if(HandIsEmpty() == true) {
			return;
		}

		if(ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID) == true) {
			UnSnapFromPosition();
		}
	}

	/// <summary>
	/// After placing, the base class's endgame check runs. A click on any other target does nothing
	/// here, and LateUpdate then clears the hand.
	/// </summary>
	public void ClickPositionAction(string componentID) {

		if(HandIsEmpty() == true) {
			return;
		}
		
		if(ItemInHandDesc.objectDescriptor.placedObject.ArchitectureComponentID.Equals(componentID) == true) {
			PlaceItemFromHand();
			CheckForEndgame();
		}
		
	}
	#endregion
}
