/*
 * Runs a pairs hunt: configured pair descriptors become per-pair progress records, clicks arrive
 * through CollectItem, and clicking both items of one pair fades them out, marks the record
 * collected and removes the next obstruction. Once every record is collected, the final item
 * becomes clickable, and collecting it makes EndingCondition true. A hint click shows a particle
 * on a random uncollected pair or on the final item; a coroutine then waits a profile-defined time
 * before returning the hint state graph to its ready node. Progress is saved as a record count
 * plus an ID line and a collected line per record, and visuals are reapplied when
 * ObjectLoadedLogicEvent arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Text;
using System.IO;

/// <summary>
/// Public entry points are CollectItem for scene clicks and HintClick for the hint icon; the
/// selection fields carry state between consecutive CollectItem calls.
/// </summary>
public class HOBPairsComponentLogic : BaseMinigameComponentLogic {
	/// <summary>
	/// Reward item: CollectItem compares every clicked ID with its ArchitectureComponentID, and it
	/// is revealed only once all pairs are collected. StartNewMinigameGame logs an error when it is
	/// unset.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _finalItemPlaneObect;
	[SerializeField]
	private string _finalItemTextKey;
	[SerializeField]
	private string _pickItemAudioItem;
	/// <summary>
	/// Hint state graph; RechargeHint moves it to the ready-for-charged node unless it is already
	/// in the charged node. Both hint methods do nothing when any of these three references is
	/// missing.
	/// </summary>
	[SerializeField]
	private StateGraph _minigameHintStateGraph;
	[SerializeField]
	private StateGraphNode _readyForChargedStateNode;
	[SerializeField]
	private StateGraphNode _hintChargedStateNode;
	/// <summary>
	/// Particle shown by HintClick; an empty value makes HintClick skip the particle and the sound,
	/// though the recharge wait still starts.
	/// </summary>
	[SerializeField]
	private string _hintParticleID;
	[SerializeField]
	private PlaneTextObject _generalTextObject;
	/// <summary>
	/// Text key shown in GeneralTextObject while pairs remain; the next field replaces it once
	/// every pair is collected.
	/// </summary>
	[SerializeField]
	private string _generalTextKeyWhenCollectionPairs;
	[SerializeField]
	private string _generalTextKeyWhenCollectionFinalItem;
	/// <summary>
	/// Shows "(collected/total)" while pairs remain and FinalItemTextKey once they are all
	/// collected.
	/// </summary>
	[SerializeField]
	private PlaneTextObject _pairsCountTextObject;
	/// <summary>
	/// Particle played on the item that was clicked when a pair becomes selected.
	/// </summary>
	[SerializeField]
	private string _pairSelectParticle;
	[SerializeField]
	private string _obstructionRemoveAudioItem;
	/// <summary>
	/// Both selectors are moved onto the same selected item and faded in by ShowSelectorAt, and
	/// faded out by CancelAllSelectors when the pair is matched.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _selector1Object;
	[SerializeField]
	private PlaneObjectVisual _selector2Object;
	/// <summary>
	/// Brief selectors flash on the item that completes a match, rising to 0.25 alpha and back to
	/// zero over twice SelectorTurningDuration.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual _selectorBrief1Object;
	[SerializeField]
	private PlaneObjectVisual _selectorBrief2Object;

	/// <summary>
	/// Runtime progress, one record per valid configured pair, in HobPairsDescriptors order. This
	/// list is exactly what is saved and loaded; the configured list is only read.
	/// </summary>
	private List<HOBPairCurrentDescriptor> _currentPairsDescriptors;
	private bool _finalItemCollected;
	/// <summary>
	/// Null means no pair is selected. It is set by the first click on a pair item and cleared when
	/// the pair's other item is clicked.
	/// </summary>
	private HOBPairCurrentDescriptor _currentSelectedPair;
	/// <summary>
	/// True when the selection began on firstPairItem, false when it began on secondPairItem;
	/// clicking the opposite side completes the match.
	/// </summary>
	private bool _currentSelectedPairFirstItemActive;

	[SerializeField]
	private List<HOBPairDescriptor> _hobPairsDescriptors = new List<HOBPairDescriptor>();
	/// <summary>
	/// Obstructions are removed in list order, one per collected pair, whichever pair it was: the
	/// n-th collected pair hides element n-1.
	/// </summary>
	[SerializeField]
	private List<PlaneObjectVisual> _obstructionList = new List<PlaneObjectVisual>();
	/// <summary>
	/// Fades from alpha 1 to 0 by default. It is used over the full duration for collected pair
	/// items and the final item, and over half the duration for obstructions.
	/// </summary>
	[SerializeField]
	private AnimationCurve _collectedItemAlphaAnim = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
	[SerializeField]
	private float _collectedItemAnimDuration = 0.5f;
	/// <summary>
	/// Fade-in curve for the two main selectors; the off curve below is played over twice
	/// SelectorTurningDuration.
	/// </summary>
	[SerializeField]
	private AnimationCurve _selectorTurningOnAnim = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	[SerializeField]
	private AnimationCurve _selectorTurningOffAnim = AnimationCurve.Linear(0f, 1f, 1f, 0f);
	[SerializeField]
	private float _selectorTurningDuration = 0.25f;

	public PlaneObjectVisual SelectorBrief2Object {
		get {
			return this._selectorBrief2Object;
		}
		set {
			this._selectorBrief2Object = value;
		}
	}

	public PlaneObjectVisual SelectorBrief1Object {
		get {
			return this._selectorBrief1Object;
		}
		set {
			this._selectorBrief1Object = value;
		}
	}

	public AnimationCurve SelectorTurningOnAnim {
		get {
			return this._selectorTurningOnAnim;
		}
		set {
			this._selectorTurningOnAnim = value;
		}
	}

	public AnimationCurve SelectorTurningOffAnim {
		get {
			return this._selectorTurningOffAnim;
		}
		set {
			this._selectorTurningOffAnim = value;
		}
	}

	public float SelectorTurningDuration {
		get {
			return this._selectorTurningDuration;
		}
		set {
			// Negative durations are clamped to zero.
			this._selectorTurningDuration = Mathf.Max(0f, value);
		}
	}

	public PlaneObjectVisual Selector1Object {
		get {
			return this._selector1Object;
		}
		set {
			this._selector1Object = value;
		}
	}

	public PlaneObjectVisual Selector2Object {
		get {
			return this._selector2Object;
		}
		set {
			this._selector2Object = value;
		}
	}

	public string ObstructionRemoveAudioItem {
		get {
			return this._obstructionRemoveAudioItem;
		}
		set {
			this._obstructionRemoveAudioItem = value;
		}
	}

	public List<PlaneObjectVisual> ObstructionList {
		get {
			return this._obstructionList;
		}
		set {
			this._obstructionList = value;
		}
	}

	public string PairSelectParticle {
		get {
			return this._pairSelectParticle;
		}
		set {
			// Null is ignored, so this setter never makes the particle ID null; an empty string is
			// still accepted.
			if (value == null) {
				return;
			}
			this._pairSelectParticle = value;
		}
	}

	public List<HOBPairDescriptor> HobPairsDescriptors {
		get {
			// Created lazily, so callers always get a list even if serialization left the field
			// null.
			if (this._hobPairsDescriptors == null) {
				this._hobPairsDescriptors = new List<HOBPairDescriptor>();
			}
			return this._hobPairsDescriptors;
		}
		set {
			this._hobPairsDescriptors = value;
		}
	}

	public PlaneObjectVisual FinalItemPlaneObject {
		get {
			return this._finalItemPlaneObect;
		}
		set {
			this._finalItemPlaneObect = value;
		}
	}

	public string FinalItemTextKey {
		get {
			return this._finalItemTextKey;
		}
		set {
			this._finalItemTextKey = value;
		}
	}

	public string PickItemAudioItem {
		get {
			return this._pickItemAudioItem;
		}
		set {
			this._pickItemAudioItem = value;
		}
	}

	public AnimationCurve CollectedItemAlphaAnim {
		get {
			return this._collectedItemAlphaAnim;
		}
		set {
			this._collectedItemAlphaAnim = value;
		}
	}

	public float CollectedItemAnimDuration {
		get {
			return this._collectedItemAnimDuration;
		}
		set {
			this._collectedItemAnimDuration = Mathf.Max(0f, value);
		}
	}

	public StateGraph HintStateGraph {
		get {
			return this._minigameHintStateGraph;
		}
		set {
			this._minigameHintStateGraph = value;
		}
	}

	public StateGraphNode HintReadyForChargedStateNode {
		get {
			return this._readyForChargedStateNode;
		}
		set {
			this._readyForChargedStateNode = value;
		}
	}

	public StateGraphNode HintChargedStateNode {
		get {
			return this._hintChargedStateNode;
		}
		set {
			this._hintChargedStateNode = value;
		}
	}

	public string HintParticleID {
		get {
			return this._hintParticleID;
		}
		set {
			if (value == null) {
				return;
			}
			this._hintParticleID = value;
		}
	}

	public PlaneTextObject PairsCountTextObject {
		get {
			return this._pairsCountTextObject;
		}
		set {
			this._pairsCountTextObject = value;
		}
	}

	public PlaneTextObject GeneralTextObject {
		get {
			return this._generalTextObject;
		}
		set {
			this._generalTextObject = value;
		}
	}

	public string GeneralTextKeyWhenCollectionPairs {
		get {
			return this._generalTextKeyWhenCollectionPairs;
		}
		set {
			this._generalTextKeyWhenCollectionPairs = value;
		}
	}

	public string GeneralTextKeyWhenCollectionFinalItem {
		get {
			return this._generalTextKeyWhenCollectionFinalItem;
		}
		set {
			this._generalTextKeyWhenCollectionFinalItem = value;
		}
	}

	public List<HOBPairCurrentDescriptor> CurrentItemsDescriptors {
		get {
			// Created lazily, so the Clear and Add calls made when starting and loading never meet
			// null.
			if (this._currentPairsDescriptors == null) {
				this._currentPairsDescriptors = new List<HOBPairCurrentDescriptor>();
			}
			return this._currentPairsDescriptors;
		}
		private set {
			this._currentPairsDescriptors = value;
		}
	}

	public bool FinalitemCollected {
		get {
			return this._finalItemCollected;
		}
		set {
			this._finalItemCollected = value;
		}
	}

	/// <summary>
	/// The click manager stays active for the minigame's lifetime; EndMinigame or OnDestroy
	/// deactivates it.
	/// </summary>
	public override void Start() {
		base.Start();
		MonoSingleton<RapidClickManager>.Instance.ActivateClickManagerFromOutside();
	}

	public override void OnDestroy() {
		base.OnDestroy();
		// EndMinigame already performs the deactivation, so it is repeated here only while
		// MinigameEnded reports the game as still running.
		if (!base.MinigameEnded) {
			MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
		}
	}

	//returns false if essential parameters are missing
	private bool HasNeccessaryDescriptorFields(HOBPairDescriptor descriptor) {
		// Fields are checked in this order and only the first missing one is logged; the obscured
		// flags are not validated.
		if (descriptor == null) {
			UnityEngine.Debug.LogWarning("Checking neccessary field of HOBPair descriptor, but entire descriptor is null.");
			return false;
		}

		if (string.IsNullOrEmpty(descriptor.itemID)) {
			UnityEngine.Debug.LogWarning("In HOBPair Descriptors is object with null or empty ID");
			return false;
		}

		if (descriptor.firstPairItem == null) {
			UnityEngine.Debug.LogWarning("HOBPair descriptor with id:" + descriptor.itemID + " does not have defined firstPairItem.");
			return false;
		}

		if (descriptor.secondPairItem == null) {
			UnityEngine.Debug.LogWarning("HOBPair descriptor with id:" + descriptor.itemID + " does not have defined secondPairItem.");
			return false;
		}

		return true;
	}

	//this solution appeared in rush during initializing possibilities, it should not be
	//used externally to HOBPairsComponentLogic class
	public bool AllPairsCollected() {
		// Null records are skipped, so an empty record list counts as all collected. With no valid
		// pairs configured, the final item is available immediately.
		foreach (HOBPairCurrentDescriptor hcd in this.CurrentItemsDescriptors) {
			if (hcd == null) {
				continue;
			} else {
				if (hcd.collected == false) {
					return false;
				}
			}
		}
		return true;
	}

	//again, shouldnt be used externally
	private bool FinalItemCollected() {
		return FinalitemCollected;
	}

	private HOBPairCurrentDescriptor CreateNewCurrentDescriptor(HOBPairDescriptor item) {
		if (item == null) {
			return null;
		}

		// The record points at the configured descriptor itself, so descriptor data is shared with
		// HobPairsDescriptors and only the collected flag is per-run state.
		HOBPairCurrentDescriptor newItem = new HOBPairCurrentDescriptor();
		newItem.hobPairDesscriptor = item;
		newItem.collected = false;
		return newItem;
	}

	public override void StartNewMinigameGame() {
		// Starts from scratch: previous progress is dropped, and descriptors that fail validation
		// are left out, so they are neither counted nor saved. LoadObjectFromSavedData also falls
		// back to this.
		base.StartNewMinigameGame();

		// A missing final item is only logged; setup continues.
		if (FinalItemPlaneObject == null) {
			UnityEngine.Debug.LogError("HobPairs Final item is null!");
		}

		CurrentItemsDescriptors.Clear();

		foreach (HOBPairDescriptor item in this.HobPairsDescriptors) {
			if (item == null) {
				continue;
			}

			if (!HasNeccessaryDescriptorFields(item)) {
				continue;
			}

			HOBPairCurrentDescriptor current = CreateNewCurrentDescriptor(item);
			if (current != null) {
				CurrentItemsDescriptors.Add(current);
			}
		}


		// Puts the hint graph into its ready-for-charged state for a fresh game.
		RechargeHint();
	}

	private void RechargeHint() {
		//hint can be pressed only every some time, when it's recharged, it reacts on clicking
		//when not recharged, it does nothing
		//sadly this is not really state of minigame
		if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == ProfileDifficultyEnum.Expert) {
			return;
		}

		// A missing graph reference, or a graph already in the charged node, leaves the state
		// untouched.
		if (HintStateGraph == null) {
			return;
		}
		if (HintReadyForChargedStateNode == null) {
			return;
		}

		if (HintChargedStateNode == null) {
			return;
		}

		if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID)) {
			return;
		}

		HintStateGraph.MoveToAnotherState(HintReadyForChargedStateNode.StateID);
	}

	/// <summary>
	/// Scans forward from the clamped start index and wraps to the beginning, returning the first
	/// uncollected record. Example: collected flags [true, false, true, true] with startIndex 2
	/// check indices 2 and 3, then 0 and 1, and return index 1. HintClick calls it only when some
	/// record is uncollected.
	/// </summary>
	private HOBPairCurrentDescriptor FindClosestNotCollectedItem(int startIndex) {
		int startPos = Mathf.Clamp(startIndex, 0, this.CurrentItemsDescriptors.Count - 1);
		for (int i = startPos; i < this.CurrentItemsDescriptors.Count; ++i) {
			if (this.CurrentItemsDescriptors[i].collected == false) {
				return this.CurrentItemsDescriptors[i];
			}
		}

		for (int i = 0; i < startPos; ++i) {
			if (this.CurrentItemsDescriptors[i].collected == false) {
				return this.CurrentItemsDescriptors[i];
			}
		}

		return null;
	}

	public void HintClick() { //click on hint icon
		// The recharge wait starts first, so it runs even when no particle ID is set and the rest
		// of the method returns early.
		StartCoroutine(WaitForRecharge());

		if (string.IsNullOrEmpty(HintParticleID)) {
			return;
		}

		// When every pair is done, the hint points at the final item instead of a pair.
		if (AllPairsCollected() == true) {
			MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, this.FinalItemPlaneObject);

		} else {
			//the most professional solution
			HOBPairCurrentDescriptor currentDescriptorWithParticle = FindClosestNotCollectedItem(RandomGenerators.MultipurposeRandomGenerator.Next(0, (int)this.CurrentItemsDescriptors.Count)); //select ne random from items which are not collected yet

			// The random index only chooses where the wrap-around scan starts, so a record that
			// follows collected ones is hinted more often. Example: with flags [true, true, false,
			// false], index 2 is chosen for starts 0, 1 and 2, and index 3 only for start 3.
			if (currentDescriptorWithParticle == null) {
				return;
			}

			if (currentDescriptorWithParticle.hobPairDesscriptor == null) {
				return;
			}

			// Both items of the pair get the particle, showing the player the whole match.
			MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDescriptorWithParticle.hobPairDesscriptor.firstPairItem);
			MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDescriptorWithParticle.hobPairDesscriptor.secondPairItem);
		}

		// HintAudioItem comes from the base class; it plays only when a particle was shown.
		AudioManager.PlaySound(this.HintAudioItem);
	}

	/// <summary>
	/// Each call starts an independent coroutine. It exits at once when references are missing or
	/// the hint is already charged. Otherwise it waits the profile's recharge time and calls
	/// RechargeHint, which checks the same conditions again.
	/// </summary>
	private IEnumerator WaitForRecharge() {
		//wait for hint recharging
		if (HintStateGraph == null) {
			yield break;
		}
		if (HintReadyForChargedStateNode == null) {
			yield break;
		}
		if (HintChargedStateNode == null) {
			yield break;
		}
		if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID)) {
			yield break;
		}

		// The wait length is read once, when the wait begins.
		yield return new WaitForSeconds(MonoSingleton<ProfileManager>.Instance.ActiveProfile.QueryHintRechargeTimeInMinigameFromThisProfile());
		RechargeHint();
	}

	/// <summary>
	/// Restores one pair's items from its record. Collision detection is always enabled, and
	/// visibility follows the collected and obscured state.
	/// </summary>
	private void SetMinigameObjects(HOBPairCurrentDescriptor collectingItem) {
		if (collectingItem == null) {
			return;
		}
		if (collectingItem.hobPairDesscriptor == null) {
			return;
		}
		if (collectingItem.hobPairDesscriptor.firstPairItem == null) {
			return;
		}
		if (collectingItem.hobPairDesscriptor.secondPairItem == null) {
			return;
		}

		//set collision detection
		//set visible as expected
		GeneralCommands.SetCollisionDetection(true, collectingItem.hobPairDesscriptor.firstPairItem);
		GeneralCommands.SetCollisionDetection(true, collectingItem.hobPairDesscriptor.secondPairItem);

		// Collected items get the same two-argument SetVisibleAndEnabled form that
		// FullRefreshAccordingToCurrentDescriptors applies to removed obstructions.
		if (collectingItem.collected) {
			GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.firstPairItem);
			GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.secondPairItem);
		} else {
			// Obscured items get the same two-argument call as collected ones. Only unobscured
			// items get the (false, true) form, which CollectItem also uses to reveal the final
			// item.
			if (collectingItem.hobPairDesscriptor.firstItemObscured == false) {
				GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.firstPairItem, false, true);
			} else {
				GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.firstPairItem);
			}
			if (collectingItem.hobPairDesscriptor.secondItemObscured == false) {
				GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.secondPairItem, false, true);
			} else {
				GeneralCommands.SetVisibleAndEnabled(true, collectingItem.hobPairDesscriptor.secondPairItem);
			}
		}
	}

	private void FullRefreshAccordingToCurrentDescriptors() {
		//sets visibility of items to deifne, which can be clicked, current state of collected items, etc.
		foreach (HOBPairCurrentDescriptor hcd in this.CurrentItemsDescriptors) {
			if (hcd == null) {
				continue;
			}
			SetMinigameObjects(hcd);
		}

		// The final item always gets collision detection. It gets the (false, true) form while
		// pairs remain, and also once all pairs are collected as long as it has not been taken.
		GeneralCommands.SetCollisionDetection(true, FinalItemPlaneObject);
		if (AllPairsCollected() == true) {
			if (FinalItemCollected() == false) {
				GeneralCommands.SetVisibleAndEnabled(true, FinalItemPlaneObject, false, true);
			} else {
				GeneralCommands.SetVisibleAndEnabled(true, FinalItemPlaneObject);

				// When FinalitemCollected is already set, the refresh also runs the end-of-game
				// check.
				CheckForEndgame();
			}
			// Texts match the live path in CollectItem: the final-item key replaces both the
			// general text and the counter.
			GeneralCommands.SetText(true, GeneralTextObject, GeneralTextKeyWhenCollectionFinalItem);
			GeneralCommands.SetText(true, PairsCountTextObject, FinalItemTextKey);
		} else {
			GeneralCommands.SetVisibleAndEnabled(true, FinalItemPlaneObject, false, true);
			GeneralCommands.SetText(true, GeneralTextObject, GeneralTextKeyWhenCollectionPairs);
			RefreshCollectedPairsCounter();
		}

		// Obstructions for already collected pairs are reapplied to the first N list entries, N
		// being the collected count. Example: 2 collected pairs with 4 obstructions hide entries 0
		// and 1. With 3 collected and only 2 obstructions, the method returns before hiding any.
		int obstructionCount = 0;
		foreach (HOBPairCurrentDescriptor hcd in CurrentItemsDescriptors) {
			if (hcd.collected) {
				++obstructionCount;
			}
		}

		if (obstructionCount == 0) {
			return;
		}

		if (ObstructionList == null) {
			return;
		}

		if (ObstructionList.Count < obstructionCount) {
			return;
		}

		// Entries are set directly, with none of the fade or sound that HideNextObstruction plays.
		for (int i = 0; i < obstructionCount; ++i) {
			if (ObstructionList[i] == null) {
				continue;
			}
			GeneralCommands.SetVisibleAndEnabled(true, ObstructionList[i]);
		}
	}

	/// <summary>
	/// Counts non-null records. Example: 5 records with 2 collected display "(2/5)".
	/// </summary>
	private void RefreshCollectedPairsCounter() {
		int numOfCollected = 0;
		int allCount = 0;

		foreach (HOBPairCurrentDescriptor hcd in CurrentItemsDescriptors) {
			if (hcd == null) {
				continue;
			}

			if (hcd.collected == true) {
				++numOfCollected;
			}
			++allCount;
		}

		GeneralCommands.SetText(true, PairsCountTextObject, "(" + numOfCollected + "/" + allCount + ")", false);
	}

	/// <summary>
	/// Linear search that returns the first record whose first or second item has the clicked
	/// component ID. The out flag tells which side matched, and the first item is checked first.
	/// Collected records are not skipped. When nothing matches, it returns null with the flag
	/// false.
	/// </summary>
	private HOBPairCurrentDescriptor FindCurrentDescriptorByCollectingItemID(string id, out bool firstItemClicked) {
		foreach (HOBPairCurrentDescriptor hpcd in CurrentItemsDescriptors) {
			if (hpcd.hobPairDesscriptor == null) { //just because data corruption, disk data writing failure, coding sin, bad luck
				continue;
			}

			if (hpcd.hobPairDesscriptor.firstPairItem == null) { //just because data corruption, disk data writing failure, coding sin, bad luck
				continue;
			}
			if (hpcd.hobPairDesscriptor.secondPairItem == null) { //just because data corruption, disk data writing failure, coding sin, bad luck
				continue;
			}

			if (hpcd.hobPairDesscriptor.firstPairItem.ArchitectureComponentID.Equals(id)) {
				firstItemClicked = true;
				return hpcd;
			}

			if (hpcd.hobPairDesscriptor.secondPairItem.ArchitectureComponentID.Equals(id)) {
				firstItemClicked = false;
				return hpcd;
			}
		}

		firstItemClicked = false;
		return null;
	}

	/// <summary>
	/// Both selectors are looked up in the scene by ID, given a fade-in order over
	/// SelectorTurningDuration, and moved to the coordinate of the destination's scene instance.
	/// They share one destination, so both sit on the same item.
	/// </summary>
	private void ShowSelectorAt(PlaneObjectVisual destination) {
		if (destination == null) {
			return;
		}

		if (Selector1Object != null) {

			PlaneObjectVisual selector1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
			if (selector1 != null) {
				selector1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOnAnim));
				PlaneObjectVisual destination1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(destination.ArchitectureComponentID);
				if (destination1 != null) {
					selector1.LayerComponentCoord = destination1.LayerComponentCoord;
				}
			}
		}

		if (Selector2Object != null) {

			PlaneObjectVisual selector2 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector2Object.ArchitectureComponentID);
			if (selector2 != null) {
				selector2.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector2Object, SelectorTurningDuration, SelectorTurningOnAnim));
				PlaneObjectVisual destination2 = GeneralCommands.Get_PlaneObjectVisual_FromScene(destination.ArchitectureComponentID);
				if (destination2 != null) {
					selector2.LayerComponentCoord = destination2.LayerComponentCoord;
				}
			}
		}
	}

	/// <summary>
	/// Same lookup-and-move pattern as ShowSelectorAt, but with a fixed curve. Example: with the
	/// default 0.25 s SelectorTurningDuration, the flash lasts 0.5 s and peaks at 0.25 alpha after
	/// 0.25 s.
	/// </summary>
	private void ShowBriefSelectorAt(PlaneObjectVisual destination) {
		if (destination == null) {
			return;
		}

		if (SelectorBrief1Object != null) {
			PlaneObjectVisual selectorBrief1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(SelectorBrief1Object.ArchitectureComponentID);
			if (selectorBrief1 != null) {
				// A new curve is built on each call: 0 at the start, 0.25 at the midpoint, 0 at
				// the end.
				AnimationCurve briefAlphaAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, .25f), new Keyframe(1, 0));
				selectorBrief1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(SelectorBrief1Object, SelectorTurningDuration * 2f, briefAlphaAnim));
				PlaneObjectVisual destination1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(destination.ArchitectureComponentID);
				if (destination1 != null) {
					selectorBrief1.LayerComponentCoord = destination1.LayerComponentCoord;
				}
			}
		}

		if (SelectorBrief2Object != null) {
			PlaneObjectVisual selectorBrief2 = GeneralCommands.Get_PlaneObjectVisual_FromScene(SelectorBrief2Object.ArchitectureComponentID);
			if (selectorBrief2 != null) {
				AnimationCurve briefAlphaAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, .25f), new Keyframe(1, 0));
				selectorBrief2.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(SelectorBrief2Object, SelectorTurningDuration * 2f, briefAlphaAnim));
				PlaneObjectVisual destination2 = GeneralCommands.Get_PlaneObjectVisual_FromScene(destination.ArchitectureComponentID);
				if (destination2 != null) {
					selectorBrief2.LayerComponentCoord = destination2.LayerComponentCoord;
				}
			}
		}
	}

	/// <summary>
	/// Single click handler. A pair item click selects the pair when nothing is selected, and
	/// switches the selection when another pair is selected. Clicking the same item again does
	/// nothing. Clicking the other item of the selected pair completes the match. Example: clicking
	/// A's first item selects A, clicking B's second item switches to B, then clicking B's first
	/// item collects B.
	/// </summary>
	public void CollectItem(string componentID) {
		// Before all pairs are collected, a click on the final item changes nothing and only falls
		// through to CheckForEndgame.
		if (FinalItemPlaneObject.ArchitectureComponentID == componentID) {
			if (AllPairsCollected() == true) {
				GeneralCommands.ApplyLogicOrder(true, FinalItemPlaneObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(FinalItemPlaneObject, CollectedItemAnimDuration, CollectedItemAlphaAnim));
				// Hidden right after its fade order is applied. The flag set here is what
				// EndingCondition reads.
				GeneralCommands.SetVisibleAndEnabled(true, FinalItemPlaneObject, false, false);
				this.FinalitemCollected = true;
			}
		} else {
			bool firstItemClicked = false;
			HOBPairCurrentDescriptor hpcd = FindCurrentDescriptorByCollectingItemID(componentID, out firstItemClicked);
			if (hpcd == null) {
				return;
			}

			// No selection yet: remember the pair and which side was clicked, then mark that item
			// with the particle and the selectors.
			if (_currentSelectedPair == null) {
				_currentSelectedPair = hpcd;
				_currentSelectedPairFirstItemActive = firstItemClicked;

				if (_currentSelectedPairFirstItemActive) {
					MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PairSelectParticle, _currentSelectedPair.hobPairDesscriptor.firstPairItem);
					ShowSelectorAt(_currentSelectedPair.hobPairDesscriptor.firstPairItem);
				} else {
					MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PairSelectParticle, _currentSelectedPair.hobPairDesscriptor.secondPairItem);
					ShowSelectorAt(_currentSelectedPair.hobPairDesscriptor.secondPairItem);
				}
			} else if (_currentSelectedPair != hpcd) {
				// Another pair was selected, so the selection simply moves. ShowSelectorAt
				// relocates the same two selectors, so no cancel is needed.
				_currentSelectedPair = hpcd;
				_currentSelectedPairFirstItemActive = firstItemClicked;

				if (_currentSelectedPairFirstItemActive) {
					MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PairSelectParticle, _currentSelectedPair.hobPairDesscriptor.firstPairItem);
					ShowSelectorAt(_currentSelectedPair.hobPairDesscriptor.firstPairItem);
				} else {
					MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PairSelectParticle, _currentSelectedPair.hobPairDesscriptor.secondPairItem);
					ShowSelectorAt(_currentSelectedPair.hobPairDesscriptor.secondPairItem);
				}

			} else if (_currentSelectedPairFirstItemActive != firstItemClicked) {
				// Reached only for the selected pair's other item. The main selectors fade out and
				// the brief selector flashes on the item just clicked.
				CancelAllSelectors(false);

				if (firstItemClicked) {
					ShowBriefSelectorAt(_currentSelectedPair.hobPairDesscriptor.firstPairItem);
				} else {
					ShowBriefSelectorAt(_currentSelectedPair.hobPairDesscriptor.secondPairItem);
				}

				// Both items fade out and are hidden, with each fade order applied before its hide
				// call, as in the final-item branch.
				GeneralCommands.ApplyLogicOrder(true, _currentSelectedPair.hobPairDesscriptor.firstPairItem, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(_currentSelectedPair.hobPairDesscriptor.firstPairItem, CollectedItemAnimDuration, CollectedItemAlphaAnim));
				GeneralCommands.SetVisibleAndEnabled(true, _currentSelectedPair.hobPairDesscriptor.firstPairItem, false, false);

				GeneralCommands.ApplyLogicOrder(true, _currentSelectedPair.hobPairDesscriptor.secondPairItem, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(_currentSelectedPair.hobPairDesscriptor.secondPairItem, CollectedItemAnimDuration, CollectedItemAlphaAnim));
				GeneralCommands.SetVisibleAndEnabled(true, _currentSelectedPair.hobPairDesscriptor.secondPairItem, false, false);

				// Must be set before HideNextObstruction, which counts collected records to pick
				// the obstruction index.
				_currentSelectedPair.collected = true;
				_currentSelectedPair = null; //just for case, but it should be detected by next condition
				HideNextObstruction();
				// If this was the last pair, the final item is revealed and the texts switch;
				// otherwise only the counter is refreshed.
				if (AllPairsCollected() == true) {
					GeneralCommands.SetText(true, GeneralTextObject, GeneralTextKeyWhenCollectionFinalItem);
					GeneralCommands.SetText(true, PairsCountTextObject, FinalItemTextKey);
					GeneralCommands.SetVisibleAndEnabled(true, FinalItemPlaneObject, false, true);
				} else {
					RefreshCollectedPairsCounter();
				}
			}
		}	

		// Reached on every path, including ignored clicks; EndingCondition becomes true only after
		// the final item is collected.
		CheckForEndgame();
	}

	/// <summary>
	/// Hides the obstruction at index collected count minus one. Example: after the third pair is
	/// collected, it fades ObstructionList[2] over half of CollectedItemAnimDuration (0.25 s by
	/// default) and plays the removal sound. If the list has fewer entries than collected pairs,
	/// nothing happens and no sound plays.
	/// </summary>
	private void HideNextObstruction() {
		int obstructionCount = 0;
		foreach (HOBPairCurrentDescriptor hcd in CurrentItemsDescriptors) {
			if (hcd.collected) {
				++obstructionCount;
			}
		}

		if (obstructionCount == 0) {
			return;
		}

		if (ObstructionList == null) {
			return;
		}

		if (ObstructionList.Count < obstructionCount) {
			return;
		}

		if (ObstructionList[obstructionCount - 1] == null) {
			return;
		}

		GeneralCommands.ApplyLogicOrder(true, ObstructionList[obstructionCount - 1], GeneralCommands.CreateChangeAlphaLogicOrderOverTime(ObstructionList[obstructionCount - 1], CollectedItemAnimDuration / 2f, CollectedItemAlphaAnim));
		GeneralCommands.SetVisibleAndEnabled(true, ObstructionList[obstructionCount - 1], false, false);
		AudioManager.PlaySound(ObstructionRemoveAudioItem);
	}

	public override void EndMinigame() {
		base.EndMinigame();
		// Matches the activation in Start; after this, OnDestroy skips its own deactivation while
		// MinigameEnded is true.
		MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
	}

	public override bool EndingCondition() {
		return AllPairsCollected() && FinalItemCollected(); //if all pairs and reward found, the minigame is over
	}

	/// <summary>
	/// Records are rebuilt in LoadObjectFromSavedData, but scene objects are refreshed only here,
	/// after the base class has handled the loaded event.
	/// </summary>
	public override void NewEvent(BaseLogicEvent logicEvent) {
		base.NewEvent(logicEvent);
		if (logicEvent is ObjectLoadedLogicEvent) {
			AfterLoadedFromDisk();
		}
	}

	/// <summary>
	/// Linear search that returns the first configured descriptor with a matching itemID. A null
	/// id, which ReadLine gives past the end of the data, matches nothing, so truncated save data
	/// ends in the corrupted-data exception.
	/// </summary>
	private HOBPairDescriptor FindHobPairDescriptorByID(string id) {
		foreach (HOBPairDescriptor hpcd in this.HobPairsDescriptors) {
			if (hpcd == null) {
				continue;
			}

			if (hpcd.itemID.Equals(id)) {
				return hpcd;
			}
		}

		return null;
	}

	/// <summary>
	/// Passing true skips both selectors entirely; false fades them out over twice
	/// SelectorTurningDuration. Brief selectors are not touched.
	/// </summary>
	private void CancelAllSelectors(bool excludeAnim) {
		if (Selector1Object != null && !excludeAnim) {
			PlaneObjectVisual selector1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
			if (selector1 != null) {
				selector1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration * 2f, SelectorTurningOffAnim));
			}
		}

		if (Selector2Object != null && !excludeAnim) {
			PlaneObjectVisual selector2 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector2Object.ArchitectureComponentID);
			if (selector2 != null) {
				selector2.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector2Object, SelectorTurningDuration * 2f, SelectorTurningOffAnim));
			}
		}
	}

	//everything what should be ecxecuted after loading pair data from besk
	private void AfterLoadedFromDisk() {
		// The hint charge is not part of the saved data, so the recharge wait starts again after
		// every load.
		StartCoroutine(WaitForRecharge());
		FullRefreshAccordingToCurrentDescriptors();
	}

	//load current minigame state and pay debt for saving on clicking events
	public override void LoadObjectFromSavedData(string[] dataHolders) {
		// Exactly one data string is expected; anything else falls back to a fresh game.
		if (dataHolders == null) {
			StartNewMinigameGame();
			return;
		}

		if (dataHolders.Length != 1) {
			StartNewMinigameGame();
			return;
		}

		StringReader reader = null;

		// Expected text: a record count line, then an itemID line and a collected line per record.
		// Example: "2", "itemA", "True", "itemB", "False" gives two records with only itemA
		// collected. A non-numeric count, an unknown or missing ID or a bad bool throws. The catch
		// then restarts the game, and its Clear drops any records added so far.
		try {
			reader = new StringReader(dataHolders[0]);

			// Records come only from the saved data, so configured pairs that are not in the save
			// get no record.
			this.CurrentItemsDescriptors.Clear();
			int count = int.Parse(reader.ReadLine());
			for (int i = 0; i < count; ++i) {
				string currentID = reader.ReadLine();
				HOBPairDescriptor currHPD = FindHobPairDescriptorByID(currentID);
				if (currHPD == null) {
					throw new Exception("Corrupted data");
				}

				HOBPairCurrentDescriptor hpcd = new HOBPairCurrentDescriptor();
				// bool.Parse reads the "True"/"False" text written by GetObjectDataForSaving,
				// ignoring case.
				hpcd.collected = bool.Parse(reader.ReadLine());
				hpcd.hobPairDesscriptor = currHPD;
				this.CurrentItemsDescriptors.Add(hpcd);
			}
		} catch {
			StartNewMinigameGame();
		} finally {
			if (reader != null) {
				reader.Close();
				reader = null;
			}
		}

		// Runs on both the parsed and the fallback path.
		CheckForEndgame();
	}

	/// <summary>
	/// Returns null when there are no records. Otherwise it returns one string in the layout
	/// LoadObjectFromSavedData reads back.
	/// </summary>
	public override string[] GetObjectDataForSaving() {
		if (this.CurrentItemsDescriptors.Count <= 0) {
			return null;
		}

		// Exactly one element, matching the length check in LoadObjectFromSavedData.
		string[] locReturn = new string[1];
		StringBuilder builder = new StringBuilder();
		// AppendLine writes the platform newline, and StringReader.ReadLine splits on either
		// newline convention.
		builder.AppendLine(CurrentItemsDescriptors.Count.ToString());
		foreach(HOBPairCurrentDescriptor current in this.CurrentItemsDescriptors) {
			builder.AppendLine(current.hobPairDesscriptor.itemID);
			// bool.ToString writes "True" or "False".
			builder.AppendLine(current.collected.ToString());
		}

		locReturn[0] = builder.ToString();
		return locReturn;
	}
}
