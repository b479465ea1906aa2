/*
 * Runs a minigame in which each of five configured items is put together from three collectable
 * parts and then placed on its own target object. StartNewMinigameGame builds
 * CurrentItemsDescriptors, one runtime state record per valid PreHOBItemDescriptor, and
 * LoadObjectFromSavedData can rebuild that list instead. The refresh methods turn this state into
 * visibility, alpha and panel text on scene objects that are looked up by component ID. Input
 * arrives through the public methods: CollectItem marks a part found, TakeItemIntoHand puts a
 * whole item on the cursor, and PlaceItem drops it on the matching target and checks for the end
 * of the game. The held item is shared state that LateUpdate clears on a mouse press unless
 * TakeItemIntoHand has just set it. Hint clicks highlight an unfinished part or placement,
 * starting the search at a random index, and the hint is recharged through a state graph after a
 * delay taken from the profile.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
public class PreHOBComponentLogic : BaseMinigameComponentLogic
{
    #region constants
    /// <summary>
    /// Names which of a descriptor's three parts a collectable matched. NONE means there was no
    /// match, and CollectItem then returns without changing anything.
    /// </summary>
    private enum ItemPart { part1, part2, part3, NONE}
    /// <summary>
    /// Expected number of items, panel text slots and done checks. StartNewMinigameGame only logs
    /// an error when a count differs and carries on. FullRefreshAccordingToCurrentDescriptors stops
    /// after this many descriptors.
    /// </summary>
    private const int MaxNumberOfItems = 5;
    #endregion

    #region audio
    /// <summary>
    /// Audio item names passed to AudioManager.PlaySound: this one when a part is collected, the
    /// next one when an item is placed.
    /// </summary>
    [SerializeField]
    private string _collectItemAudioItem;
    public string CollectItemAudioItem
    {
        get { return _collectItemAudioItem; }
        set { _collectItemAudioItem = value; }
    }
    [SerializeField]
    private string _placeItemAudioItem;
    public string PlaceItemAudioItem
    {
        get { return _placeItemAudioItem; }
        set { _placeItemAudioItem = value; }
    }
    #endregion

    #region prehob item descriptors
    /// <summary>
    /// Designer-configured items. Only those that pass HasNeccessaryDescriptorFields take part in a
    /// new game, and saved data refers back to them by itemID.
    /// </summary>
    [SerializeField]
    private List<PreHOBItemDescriptor> _preHOBItemDescriptors;
    public List<PreHOBItemDescriptor> PreHOBItemDescriptors
    {
        // Created lazily so the list is never null when read.
        get {
            if (_preHOBItemDescriptors == null)
                _preHOBItemDescriptors = new List<PreHOBItemDescriptor>();
            return _preHOBItemDescriptors; 
        }
        private set { _preHOBItemDescriptors = value; }
    }
    #endregion

    #region logic paremters
    /// <summary>
    /// Fade applied over CollectedItemAnimDuration seconds to a collected part and to its panel
    /// slot. The default curve goes from alpha 1 at time 0 to alpha 0 at time 1.
    /// </summary>
    [SerializeField]
    private AnimationCurve _collectedItemAlphaAnim = new AnimationCurve(new Keyframe[] {
        new Keyframe(0f,1f), new Keyframe(1f,0f)
    });
    public AnimationCurve CollectedItemAlphaAnim
    {
        get { return _collectedItemAlphaAnim; }
        set { _collectedItemAlphaAnim = value; }
    }
    [SerializeField]
    private float _collectedItemAnimDuration  = 0.5f;
    public float CollectedItemAnimDuration
    {
        get { return _collectedItemAnimDuration; }
        // Negative durations are stored as 0, so assigning -1 stores 0.
        set
        {
            _collectedItemAnimDuration = Mathf.Max(0f, value);
        }
    }

    /// <summary>
    /// Fade-in applied by PlaceItem to the placed item over PlaceItemAnimDuration seconds. The
    /// default curve goes from 0 to 1.
    /// </summary>
    [SerializeField]
    private AnimationCurve  _placeItemAlphaAnim = new AnimationCurve(new Keyframe[] {
        new Keyframe(0f,0f), new Keyframe(1f,1f)
    });
    public AnimationCurve PlaceItemAlphaAnim
    {
        get { return _placeItemAlphaAnim; }
        set { _placeItemAlphaAnim = value; }
    }
    [SerializeField]
    private float _placeItemAnimDuration = 0.4f;
    public float PlaceItemAnimDuration
    {
        get { return _placeItemAnimDuration; }
        set { _placeItemAnimDuration = Mathf.Max(0f, value); }
    }
    #endregion

    #region panel details
    /// <summary>
    /// Alpha for a panel part whose collectable starts out obscured. The setter clamps to the range
    /// 0..1, so assigning 1.5 stores 1 and assigning -0.2 stores 0.
    /// </summary>
    [SerializeField]
    private float _panelItemAlphaWhenObscured = 0.3f;
    public float PanelItemAlphaWhenObscured
    {
        get { return _panelItemAlphaWhenObscured; }
        set { _panelItemAlphaWhenObscured = Mathf.Clamp01(value); }
    }

    /// <summary>
    /// One text slot per item, indexed by the item's position in CurrentItemsDescriptors rather
    /// than in PreHOBItemDescriptors. It shows the find, place-it or placed text.
    /// </summary>
    [SerializeField]
    private PlaneTextObject[] _panelTextSlots = new PlaneTextObject[MaxNumberOfItems];
    public PlaneTextObject[] PanelTextSlots
    {
        get
        {
            if (_panelTextSlots == null)
                _panelTextSlots = new PlaneTextObject[MaxNumberOfItems];
            return _panelTextSlots;
        }
        private set { _panelTextSlots = value; }
    }

    /// <summary>
    /// Like the other panel arrays, this is created with MaxNumberOfItems entries and recreated
    /// lazily if it is null.
    /// </summary>
    [SerializeField]
    public PlaneTextureObject[] _textBcks = new PlaneTextureObject[MaxNumberOfItems];
    public PlaneTextureObject[] TextBcks
    {
        get
        {
            if (_textBcks == null)
                _textBcks = new PlaneTextureObject[MaxNumberOfItems];
            return _textBcks;
        }
        private set { _textBcks = value; }
    }

    /// <summary>
    /// Done-check objects, using the same index as PanelTextSlots. RefreshOnlyDescriptor and
    /// PlaceItem switch the check for an item at that index.
    /// </summary>
    [SerializeField]
    public PlaneTextureObject[] _donChecks = new PlaneTextureObject[MaxNumberOfItems];
    public PlaneTextureObject[] DoneChecks
    {
        get
        {
            if (_donChecks == null)
                _donChecks = new PlaneTextureObject[MaxNumberOfItems];
            return _donChecks;
        }
        private set { _donChecks = value; }
    }

    /// <summary>
    /// Keys passed to GeneralCommands.SetText. PlacedTextKey is used once the item is placed,
    /// PlaceItTextKey once all three parts are found but the item is not yet placed, and
    /// FindItTextKey while any part is missing.
    /// </summary>
    [SerializeField]
    private string _placedTextKey;
    public string PlacedTextKey { get { return _placedTextKey; } set { _placedTextKey = value; } }
    [SerializeField]
    private string _placeItTextKey;
    public string PlaceItTextKey { get { return _placeItTextKey; } set { _placeItTextKey = value; } }
    [SerializeField]
    private string _findItTextKey;
    public string FindItTextKey { get { return _findItTextKey; } set { _findItTextKey = value; } }
    #endregion

    #region hints
    /// <summary>
    /// Hint state graph and its two nodes. RechargeHint moves the graph to the ready-for-charged
    /// node unless it already sits in the charged node. A null value for any of the three turns
    /// recharging off.
    /// </summary>
    [SerializeField]
    private StateGraph _minigameHintStateGraph;
    public StateGraph HintStateGraph
    {
        get { return _minigameHintStateGraph; }
        set { _minigameHintStateGraph = value; }
    }
    [SerializeField]
    private StateGraphNode _readyForChargedStateNode;
    public StateGraphNode HintReadyForChargedStateNode
    {
        get { return _readyForChargedStateNode; }
        set { _readyForChargedStateNode = value; }
    }
    [SerializeField]
    private StateGraphNode _hintChargedStateNode;
    public StateGraphNode HintChargedStateNode
    {
        get { return _hintChargedStateNode; }
        set { _hintChargedStateNode = value; }
    }
    [SerializeField]
    private string _hintParticleID;
    /// <summary>
    /// The setter ignores null, so assigning null keeps the previous ID. An empty ID makes
    /// HintClick stop right after starting the recharge wait and reporting the achievement.
    /// </summary>
    public string HintParticleID { get { return _hintParticleID; } set { if(value == null) return; _hintParticleID = value; } }
    #endregion

    /// <summary>
    /// Silhouette fades. SilhouetteExit runs this curve over 0.1 seconds, and SilhouetteEnter runs
    /// the enter curve over 0.25 seconds.
    /// </summary>
    [SerializeField]
    private AnimationCurve _silhouetterExitAlpha = new AnimationCurve(new Keyframe[] {
        new Keyframe(0f,1f), new Keyframe(1f,0f)
    });
    public AnimationCurve SilhouetteExitAlpha
    {
        get { return _silhouetterExitAlpha; }
        set { _silhouetterExitAlpha = value; }
    }
    [SerializeField]
    private AnimationCurve _silhouetteEnterAlpha = new AnimationCurve(new Keyframe[] {
        new Keyframe(0f,0f), new Keyframe(1f,1f)
    });
    public AnimationCurve SilhouetteEnterAlpha
    {
        get { return _silhouetteEnterAlpha; }
        set { _silhouetteEnterAlpha = value; }
    }

    #region particles
    /// <summary>
    /// The placing and collected particle setters ignore null. Leaving either one empty skips that
    /// particle, because the callers test it with IsNullOrEmpty.
    /// </summary>
    [SerializeField]
    private string _placingItemGlobalParticle;
    public string PlacingItemGlobalParticle { get { return _placingItemGlobalParticle; } set { if (value == null) return; _placingItemGlobalParticle = value; } }

    /// <summary>
    /// Shown at the panel slot of a part when it is collected, and at the whole item's panel
    /// position when that item is placed.
    /// </summary>
    [SerializeField]
    private string _removingFromPanelGLobalParticle = "MK_inventory_disapperar";
    public string RemovingFromPanelGLobalParticle { get { return _removingFromPanelGLobalParticle; } set { _removingFromPanelGLobalParticle = value; } }

    /// <summary>
    /// Shown at the whole item's panel position when the third part of an item is collected.
    /// </summary>
    [SerializeField]
    private string _allPartFoundGlobalParticle = "MK_object_disapperar";
    public string AllPartFoundGlobalParticle { get { return _allPartFoundGlobalParticle; } set { _allPartFoundGlobalParticle = value; } }

    [SerializeField]
    private string _collectedItemGlobalParticle;
    public string CollectedItemGlobalParticle { get { return _collectedItemGlobalParticle; } set { if (value == null) return; _collectedItemGlobalParticle = value; } }
    /// <summary>
    /// Trail particle that CollectItem runs from the mouse position to the panel slot of the
    /// collected part.
    /// </summary>
    [SerializeField]
    private string _collectedItemTrailParticle;
    public string CollectedItemTrailparticle { get { return _collectedItemTrailParticle; } set { _collectedItemTrailParticle = value; } }
    #endregion

    #region states and predecessors
    /// <summary>
    /// Runtime state, one entry per valid item, kept in configured order or in saved order. An
    /// entry's index selects its PanelTextSlots and DoneChecks element, so invalid items that are
    /// skipped shift the slots of the items after them.
    /// </summary>
    private List<PreHOBCurrentItemDescriptor> _currentItemsDescriptors;
    public List<PreHOBCurrentItemDescriptor> CurrentItemsDescriptors
    {
        get {
            if (_currentItemsDescriptors == null)
                _currentItemsDescriptors = new List<PreHOBCurrentItemDescriptor>();
            return _currentItemsDescriptors; 
        }
        private set { _currentItemsDescriptors = value; }
    }

    /// <summary>
    /// Set by TakeItemIntoHand so that the next mouse press seen in LateUpdate resets this flag
    /// instead of clearing the hand.
    /// </summary>
    private bool _doNotClearHandInLateUpdate;
    public bool DoNotClearHandInLateUpdate
    {
        get { return _doNotClearHandInLateUpdate; }
        set { _doNotClearHandInLateUpdate = value; }
    }

    /// <summary>
    /// Chooses the random start index for hint searches.
    /// </summary>
    private System.Random _randomHintGenerator = new System.Random();
    private System.Random RandomHintGenerator
    {
        get
        {
            if (_randomHintGenerator == null)
                _randomHintGenerator = new System.Random();
            return _randomHintGenerator;
        }
    }

    /// <summary>
    /// itemID of the whole item currently on the cursor, or null. PlaceItem acts only when this
    /// equals the target's itemID.
    /// </summary>
    private string _itemInHand;
    public string ItemInHand
    {
        get { return _itemInHand; }
        private set { _itemInHand = value; }
    }
    #endregion

    /// <summary>
    /// On a mouse press the hand is cleared, so a press that does not place the item drops it. The
    /// first press after TakeItemIntoHand only consumes the flag, which keeps the item picked up by
    /// that press.
    /// </summary>
    private void LateUpdate()
    {
        if(MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown())
        {
            if(_doNotClearHandInLateUpdate)
            {
                _doNotClearHandInLateUpdate = false;
            }
            else
            {
                ClearHand();
            }
        }
    }

    /// <summary>
    /// Start activates the rapid click manager. EndMinigame deactivates it, so it is deactivated
    /// here only when the game did not end.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if(!MinigameEnded)
            MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    #region game specific methods
    /// <summary>
    /// Returns false and logs the first problem for a null descriptor, an empty itemID or any of
    /// the nine scene-object references. Later code such as RefreshOnlyDescriptor dereferences
    /// these references without testing them.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(PreHOBItemDescriptor descriptor)
    {
        if(descriptor == null)
        {
            Debug.LogWarning("Checking neccessary field of PreHOBItemDescriptor, but entire descriptor is null.");
            return false;
        }
        if(string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("PreHOBItemDescriptor Descriptors is object with null or empty ID");
            return false;
        }
        if (descriptor.collectingItem1 == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined collectingItem1.");
            return false;
        }
        if (descriptor.collectingItem2 == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined collectingItem2.");
            return false;
        }
        if (descriptor.collectingItem3 == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined collectingItem3.");
            return false;
        }
        if (descriptor.item1InPanel == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined item1InPanel.");
            return false;
        }
        if (descriptor.item2InPanel == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined item2InPanel.");
            return false;
        }
        if (descriptor.item3InPanel == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined item3InPanel.");
            return false;
        }
        if (descriptor.itemPlaced == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined itemPlaced.");
            return false;
        }
        if (descriptor.wholeItemInPanel == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined wholeItemInPanel.");
            return false;
        }
        if (descriptor.itemSilhouette == null)
        {
            Debug.LogWarning("PreHOBItemDescriptor with id:" + descriptor.itemID + " does not have defined itemSilhouette.");
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only when every non-null entry has all three parts collected. An empty list also gives
    /// true.
    /// </summary>
    private bool AllItemsCollected()
    {
        foreach(PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d == null)
                continue;
            if (!d.item1collected)
                return false;
            if (!d.item2collected)
                return false;
            if (!d.item3collected)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Entries with no configured descriptor are ignored. An empty list gives true.
    /// </summary>
    private bool AllItemsPlaced()
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d == null)
                continue;
            if (d.preHOBItemDescriptor == null)
                continue;
            if (!d.placed)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Both checks must pass. With an empty CurrentItemsDescriptors both return true, so the
    /// condition holds at once.
    /// </summary>
    public override bool EndingCondition()
    {
        if(AllItemsCollected() && AllItemsPlaced())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns early when the hand is already empty, so the cursor manager is asked to hide the
    /// custom cursor only when an item is actually being held.
    /// </summary>
    public void ClearHand()
    {
        if(_itemInHand == null)
            return;
        _itemInHand = null;
        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
    }
    /// <summary>
    /// Pairs with the activation in Start.
    /// </summary>
    public override void EndMinigame()
    {
        base.EndMinigame();
        MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }
    #endregion

    #region minigame state management
    public override void Start()
    {
        base.Start();
        MonoSingleton<RapidClickManager>.Instance.ActivateClickManagerFromOutside();
    }

    /// <summary>
    /// Resets all state. Count mismatches are only logged, and the game goes on with whichever
    /// descriptors pass validation.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        CurrentItemsDescriptors.Clear();

        if (PreHOBItemDescriptors.Count != MaxNumberOfItems)
            Debug.LogError("Number of items in prehob is not "+MaxNumberOfItems+"!");

        if (PanelTextSlots.Length != MaxNumberOfItems)
            Debug.LogError("Number of PanelTextSlots in prehob is not "+MaxNumberOfItems+"!");

        if (DoneChecks.Length != MaxNumberOfItems)
            Debug.LogError("Number of DoneChecks in prehob is not "+MaxNumberOfItems+"!");

        // Invalid descriptors are skipped. For example, if the second of five fails validation,
        // the list has four entries and the third configured item uses panel slot 1.
        foreach (PreHOBItemDescriptor i in PreHOBItemDescriptors)
        {
            if (!HasNeccessaryDescriptorFields(i))
                continue;

            PreHOBCurrentItemDescriptor newDesc = new PreHOBCurrentItemDescriptor();
            newDesc.preHOBItemDescriptor = i;
            newDesc.item1collected = false;
            newDesc.item2collected = false;
            newDesc.item3collected = false;
            // Obscured flags are copied from the configuration. Only loading sets them otherwise,
            // and RefreshOnlyDescriptor reads them to dim panel parts.
            newDesc.item1Obscured = i.item1StartingAsObscured;
            newDesc.item2Obscured = i.item2StartingAsObscured;
            newDesc.item3Obscured = i.item3StartingAsObscured;
            newDesc.placed = false;

            CurrentItemsDescriptors.Add(newDesc);
        }

        // The visuals are refreshed before the hint is recharged, so the board matches the new
        // state first.
        FullRefreshAccordingToCurrentDescriptors();
        RechargeHint();
    }
    #endregion
    #region hint methods
    /// <summary>
    /// Expert profiles never get the hint recharged here. The state is left alone when the graph is
    /// already in the charged node or any node is missing.
    /// </summary>
    private void RechargeHint()
    {
        if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == ProfileDifficultyEnum.Expert)
            return;
        if (HintStateGraph == null)
            return;
        if (HintReadyForChargedStateNode == null)
            return;
        if (HintChargedStateNode == null)
            return;
        if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID))
            return;
        HintStateGraph.MoveToAnotherState(HintReadyForChargedStateNode.StateID);
    }
    #endregion

    #region find descriptors
    /// <summary>
    /// Returns the first entry with any collecting part whose ID matches, or null when none
    /// matches. Entries without a configured descriptor are skipped.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindCurrentDescriptorByCollectingItemID(string id)
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d.preHOBItemDescriptor == null)
                continue;
            if (d.preHOBItemDescriptor.collectingItem1 != null && d.preHOBItemDescriptor.collectingItem1.ArchitectureComponentID.Equals(id))
                return d;
            if (d.preHOBItemDescriptor.collectingItem2 != null && d.preHOBItemDescriptor.collectingItem2.ArchitectureComponentID.Equals(id))
                return d;
            if (d.preHOBItemDescriptor.collectingItem3 != null && d.preHOBItemDescriptor.collectingItem3.ArchitectureComponentID.Equals(id))
                return d;
        }
        return null;
    }
    /// <summary>
    /// Matches on the whole-item panel object, which is what TakeItemIntoHand receives.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindCurrentDescriptorByWholeItemID(string id)
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d == null)
                continue;
            if (d.preHOBItemDescriptor == null)
                continue;
            if (d.preHOBItemDescriptor.wholeItemInPanel != null && d.preHOBItemDescriptor.wholeItemInPanel.ArchitectureComponentID.Equals(id))
                return d;
        }
        return null;
    }
    /// <summary>
    /// Maps a part to the component ID of its panel slot. NONE and missing descriptors give null.
    /// </summary>
    private string GetItemIDForPanelItemByPart(PreHOBCurrentItemDescriptor currentDesc, ItemPart part)
    {
        if (currentDesc == null)
            return null;
        if (currentDesc.preHOBItemDescriptor == null)
            return null;
        if (part == ItemPart.part1)
            return currentDesc.preHOBItemDescriptor.item1InPanel.ArchitectureComponentID;
        else if (part == ItemPart.part2)
            return currentDesc.preHOBItemDescriptor.item2InPanel.ArchitectureComponentID;
        else if (part == ItemPart.part3)
            return currentDesc.preHOBItemDescriptor.item3InPanel.ArchitectureComponentID;
        return null;
    }
    /// <summary>
    /// Compares the parts in order 1, 2, 3, so an ID shared by two parts resolves to the lower one.
    /// </summary>
    private ItemPart GetWhichItemPartByCollectingItems(PreHOBCurrentItemDescriptor currentDesc,string id)
    {
        if (currentDesc == null)
            return ItemPart.NONE;
        if (currentDesc.preHOBItemDescriptor == null)
            return ItemPart.NONE;
        if (currentDesc.preHOBItemDescriptor.collectingItem1.ArchitectureComponentID.Equals(id))
            return ItemPart.part1;
        if (currentDesc.preHOBItemDescriptor.collectingItem2.ArchitectureComponentID.Equals(id))
            return ItemPart.part2;
        if (currentDesc.preHOBItemDescriptor.collectingItem3.ArchitectureComponentID.Equals(id))
            return ItemPart.part3;
        return ItemPart.NONE;
    }

    /// <summary>
    /// Gives null when the ID is not registered in the ComponentManager or the object is not a
    /// PlaneObjectVisual.
    /// </summary>
    private PlaneObjectVisual GetPlaneObjectVisualFromCManagerByID(string id)
    {
        PlaneObject temp = null;
        if (!ComponentManager.RetrievePlaneObject(id, out temp))
            return null;
        return temp as PlaneObjectVisual;
    }

    /// <summary>
    /// Uses reference equality and returns -1 when the entry is not in the list. The result indexes
    /// the panel arrays.
    /// </summary>
    private int IndexOfDescriptor(PreHOBCurrentItemDescriptor descriptor)
    {       
        for (int i = 0; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (CurrentItemsDescriptors[i] == descriptor)
                return i;
        }
        return -1;
    }
    #endregion

    #region collect item
    /// <summary>
    /// Resolves the entry and the part, disables the collectable, marks the part collected, plays
    /// the trail and panel particles, fades both the collectable and the panel slot, then plays the
    /// sound. If this was the last of the three parts, the item switches to its whole state.
    /// </summary>
    public void CollectItem(string componentID)
    {
        PreHOBCurrentItemDescriptor currentDesc = FindCurrentDescriptorByCollectingItemID(componentID);

        if (currentDesc == null)
            return;
        if (currentDesc.preHOBItemDescriptor == null)
            return;

        ItemPart which = GetWhichItemPartByCollectingItems(currentDesc, componentID);
        if (which == ItemPart.NONE)
        {
            return;
        }

        // The collectable is disabled before its fade-out starts.
        PlaneObjectVisual wholeCollectingItem = GetPlaneObjectVisualFromCManagerByID(componentID);
        wholeCollectingItem.PlaneObjectEnabled = false;

        // The three branches differ only in which collected flag and which panel slot they use.
        if (which == ItemPart.part1)
        {
            currentDesc.item1collected = true;
            GeneralCommands.SetVisibleAndEnabled(true, currentDesc.preHOBItemDescriptor.item1InPanel, false, false);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemTrailparticle,
                GlobalParticleManager.MousePositionForGlobalParticle(),GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item1InPanel));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(RemovingFromPanelGLobalParticle,
                GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item1InPanel));
        }
        else if (which == ItemPart.part2)
        {
            currentDesc.item2collected = true;
            GeneralCommands.SetVisibleAndEnabled(true, currentDesc.preHOBItemDescriptor.item2InPanel, false, false);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemTrailparticle,
                GlobalParticleManager.MousePositionForGlobalParticle(), GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item2InPanel));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(RemovingFromPanelGLobalParticle,
            GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item2InPanel));
        }
        else if (which == ItemPart.part3)
        {
            currentDesc.item3collected = true;
            GeneralCommands.SetVisibleAndEnabled(true, currentDesc.preHOBItemDescriptor.item3InPanel, false, false);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemTrailparticle,
                GlobalParticleManager.MousePositionForGlobalParticle(), GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item3InPanel));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(RemovingFromPanelGLobalParticle,
            GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.item3InPanel));
        }

        // The collectable and its panel slot use the same curve and duration, so they fade out
        // together.
        GeneralCommands.ApplyLogicOrder(false, wholeCollectingItem,
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(wholeCollectingItem, CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));

        // The panel slot is fetched by ID again here so it can receive the fade order as a
        // PlaneObjectVisual.
        string itemID = GetItemIDForPanelItemByPart(currentDesc, which);
        PlaneObjectVisual  panelPart = GetPlaneObjectVisualFromCManagerByID(itemID);
        GeneralCommands.ApplyLogicOrder(false, panelPart,
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(panelPart, CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));

        if (!string.IsNullOrEmpty(CollectedItemGlobalParticle))
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle, wholeCollectingItem);

        AudioManager.PlaySound(CollectItemAudioItem);

        // RefreshOnlyDescriptor checks all three flags itself. Calling it here moves the item to
        // the whole-item state, with PlaceItTextKey text and the parts hidden.
        if (currentDesc.item1collected && currentDesc.item2collected && currentDesc.item3collected)
        {
            RefreshOnlyDescriptor(currentDesc);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(AllPartFoundGlobalParticle,
                GeneralCommands.Get_SceneObjectTransormPosition(currentDesc.preHOBItemDescriptor.wholeItemInPanel));
        }

    }
    #endregion

    /// <summary>
    /// Replaces any item already held, shows the item's texture with its offset as the cursor, and
    /// sets the flag that keeps this press from clearing the hand in LateUpdate.
    /// </summary>
    public void TakeItemIntoHand(string componentID)
    {
        PreHOBCurrentItemDescriptor currentDesc = FindCurrentDescriptorByWholeItemID(componentID);

        if (currentDesc == null)
            return;
        if (currentDesc.preHOBItemDescriptor == null)
            return;

        if (_itemInHand != null)
        {
            ClearHand();
        }

        _itemInHand = currentDesc.preHOBItemDescriptor.itemID;
        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(currentDesc.preHOBItemDescriptor.itemInHandTexture, currentDesc.preHOBItemDescriptor.itemInHandOffset);
        _doNotClearHandInLateUpdate = true;

    }
    /// <summary>
    /// Also returns the list index of the match through the out parameter, or -1 when nothing
    /// matches. PlaceItem uses this index for the panel text slot and the done check.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindCurrentDescriptorByItemPlacedID(string id, out int inex)
    {
        inex = -1;
        for (int i = 0; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor == null)
                continue;
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor.itemPlaced == null)
                continue;
            if(CurrentItemsDescriptors[i].preHOBItemDescriptor.itemPlaced.ArchitectureComponentID.Equals(id))
            {
                inex = i;
                return CurrentItemsDescriptors[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Does nothing unless an item is held and its ID equals the target item's ID, so a wrong item
    /// leaves all state unchanged. The hand is not cleared here: the take-press flag is already
    /// used up, so LateUpdate clears the hand on this press.
    /// </summary>
    public void PlaceItem(string componentID)
    {
        if (_itemInHand == null)
            return;

        int index;
        PreHOBCurrentItemDescriptor currentDesc = FindCurrentDescriptorByItemPlacedID(componentID, out index);
        if (currentDesc == null)
            return;
        if (currentDesc.preHOBItemDescriptor == null)
            return;

        if (!_itemInHand.Equals(currentDesc.preHOBItemDescriptor.itemID))
            return;

        // Marked placed before the visuals change and before CheckForEndgame, so the ending check
        // sees it.
        currentDesc.placed = true;

        PlaneObjectVisual placedItem = GetPlaneObjectVisualFromCManagerByID(currentDesc.preHOBItemDescriptor.itemPlaced.ArchitectureComponentID);
        PlaneObjectVisual panelPart = GetPlaneObjectVisualFromCManagerByID(currentDesc.preHOBItemDescriptor.wholeItemInPanel.ArchitectureComponentID);
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(RemovingFromPanelGLobalParticle
            , GeneralCommands.Get_SceneObjectTransormPosition(panelPart));
        PlaneObjectVisual silhouette = GetPlaneObjectVisualFromCManagerByID(currentDesc.preHOBItemDescriptor.itemSilhouette.ArchitectureComponentID);

        // The whole item in the panel, the target and the silhouette are disabled. The null checks
        // only guard these assignments, not the later calls.
        if (panelPart != null)
            panelPart.PlaneObjectEnabled = false;
        if (placedItem != null)
            placedItem.PlaneObjectEnabled = false;
        if (silhouette != null)
            silhouette.PlaneObjectEnabled = false;

        // The placed item fades in with PlaceItemAlphaAnim over PlaceItemAnimDuration seconds.
        GeneralCommands.ApplyLogicOrder(false, placedItem,
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(placedItem, PlaceItemAnimDuration, PlaceItemAlphaAnim, false, 0));

        // The index from the lookup selects which text slot and check change.
        GeneralCommands.SetText(true, PanelTextSlots[index], PlacedTextKey, true);
        GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], false, true);

        if(!string.IsNullOrEmpty(PlacingItemGlobalParticle))
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PlacingItemGlobalParticle , placedItem);

        AudioManager.PlaySound(PlaceItemAudioItem);

        CheckForEndgame();
    }

    /// <summary>
    /// Returns the first entry whose silhouette has the given ID, or null.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindCurrentDescriptorByShilouetteID(string id)
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d.preHOBItemDescriptor == null)
                continue;
            if (d.preHOBItemDescriptor.itemSilhouette == null)
                continue;

            if(d.preHOBItemDescriptor.itemSilhouette.ArchitectureComponentID.Equals(id))
            {
                return d;
            }
        }
        return null;
    }
    /// <summary>
    /// Removes any running logic order with ID 6558 from the silhouette, then starts a 0.25-second
    /// fade-in under that same ID. SilhouetteEnter and SilhouetteExit both use this ID, so a new
    /// fade replaces the old one instead of running beside it.
    /// </summary>
    public void SilhouetteEnter(string componentID)
    {
        PreHOBCurrentItemDescriptor desc = FindCurrentDescriptorByShilouetteID(componentID);

        if (desc == null)
            return;
        if (desc.preHOBItemDescriptor == null)
            return;

        PlaneObjectVisual thisOne = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.itemSilhouette.ArchitectureComponentID);
        thisOne.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(new int[]{6558});
        GeneralCommands.ApplyLogicOrder(false, thisOne,
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(thisOne, 0.25f, SilhouetteEnterAlpha, false, 6558));
    }

    /// <summary>
    /// Mirrors SilhouetteEnter with the exit curve over 0.1 seconds, cancelling any enter fade
    /// first through the shared ID 6558.
    /// </summary>
    public void SilhouetteExit(string componentID)
    {
        PreHOBCurrentItemDescriptor desc = FindCurrentDescriptorByShilouetteID(componentID);

        if (desc == null)
            return;
        if (desc.preHOBItemDescriptor == null)
            return;

        PlaneObjectVisual thisOne = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.itemSilhouette.ArchitectureComponentID);
        thisOne.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(new int[] { 6558 });
        GeneralCommands.ApplyLogicOrder(false, thisOne,
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(thisOne, 0.1f, SilhouetteExitAlpha, true, 6558));
    }

    #region hint methods
    /// <summary>
    /// Starts the recharge wait and reports the achievement before checking the particle ID, so
    /// both happen on every click. While any part is missing it highlights the first missing part
    /// of a found entry. After that it highlights an unplaced target together with that item's
    /// first panel part.
    /// </summary>
    public void HintClick()
    {
        StartCoroutine(WaitForRecharge());
        MonoSingleton<AchievementsManager>.Instance.AchievementEvent(AchievementEventType.usedHintInMinigame);

        if (string.IsNullOrEmpty(_hintParticleID))
            return;

        if (!AllItemsCollected())
        {
            // Next(0, Count) gives 0..Count-1. With 5 entries and a roll of 3, the search visits
            // 3, 4, 0, 1, 2.
            PreHOBCurrentItemDescriptor currentDesc = FindClosestNotCollectedItem(RandomHintGenerator.Next(0,CurrentItemsDescriptors.Count));
            if (currentDesc == null)
                return;
            if (currentDesc.preHOBItemDescriptor == null)
                return;
            if(!currentDesc.item1collected)
            {
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDesc.preHOBItemDescriptor.collectingItem1);
            }
            else if (!currentDesc.item2collected)
            {
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDesc.preHOBItemDescriptor.collectingItem2);
            }
            else if (!currentDesc.item3collected)
            {
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDesc.preHOBItemDescriptor.collectingItem3);
            }
        }
        else
        {
            PreHOBCurrentItemDescriptor currentDesc = FindClosestNotPlacedPlacableItem(RandomHintGenerator.Next(0, CurrentItemsDescriptors.Count));
            if (currentDesc == null)
                return;
            if (currentDesc.preHOBItemDescriptor == null)
                return;
            if (currentDesc.preHOBItemDescriptor.itemPlaced == null)
                return;
            if (currentDesc.preHOBItemDescriptor.item1InPanel == null)
                return;
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDesc.preHOBItemDescriptor.itemPlaced);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, currentDesc.preHOBItemDescriptor.item1InPanel);
        }

        AudioManager.PlaySound(HintAudioItem);
    }

    /// <summary>
    /// Wrap-around search from the clamped start. It scans start..end, then 0..start-1, skipping
    /// entries without a target, and returns the first unplaced one or null.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindClosestNotPlacedPlacableItem(int startIndex)
    {
        int start = Mathf.Clamp(startIndex, 0, CurrentItemsDescriptors.Count-1);
        for(int i = start; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor == null)
                continue;
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor.itemPlaced == null)
                continue;
            if (!CurrentItemsDescriptors[i].placed)
                return CurrentItemsDescriptors[i];
        }
        for (int i = 0; i < start; ++i)
        {
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor == null)
                continue;
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor.itemPlaced == null)
                continue;
            if (!CurrentItemsDescriptors[i].placed)
                return CurrentItemsDescriptors[i];
        }
        return null;
    }

    /// <summary>
    /// Same wrap-around as FindClosestNotPlacedPlacableItem, but it tests the collected flags
    /// without a descriptor null check. HintClick checks for a null descriptor afterwards.
    /// </summary>
    private PreHOBCurrentItemDescriptor FindClosestNotCollectedItem(int startIndex)
    {
        int start = Mathf.Clamp(startIndex, 0, CurrentItemsDescriptors.Count-1);
        for (int i = start; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (!CurrentItemsDescriptors[i].item1collected)
                return CurrentItemsDescriptors[i];
            if (!CurrentItemsDescriptors[i].item2collected)
                return CurrentItemsDescriptors[i];
            if (!CurrentItemsDescriptors[i].item3collected)
                return CurrentItemsDescriptors[i];
        }
        for (int i = 0; i < start; ++i)
        {
            if (!CurrentItemsDescriptors[i].item1collected)
                return CurrentItemsDescriptors[i];
            if (!CurrentItemsDescriptors[i].item2collected)
                return CurrentItemsDescriptors[i];
            if (!CurrentItemsDescriptors[i].item3collected)
                return CurrentItemsDescriptors[i];
        }
        return null;
    }


    /// <summary>
    /// Exits at once when the hint graph is missing or already charged. Otherwise it waits the
    /// profile's recharge time, then calls RechargeHint, which checks the graph state and Expert
    /// difficulty again.
    /// </summary>
    private IEnumerator WaitForRecharge()
    {
        if (HintStateGraph == null)
            yield break;
        if (HintReadyForChargedStateNode == null)
            yield break;
        if (HintChargedStateNode == null)
            yield break;
        if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID))
            yield break;

        yield return new WaitForSeconds(MonoSingleton<ProfileManager>.Instance.ActiveProfile.QueryHintRechargeTimeInMinigameFromThisProfile());
        RechargeHint();
    }
    #endregion

    /// <summary>
    /// Returns the flag of the first matching part. An unknown ID returns false, the same as a part
    /// that has not been collected.
    /// </summary>
    public bool IsItemCollected(string collectingItemID)
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d == null)
                continue;
            if (d.preHOBItemDescriptor == null)
                continue;
            if (d.preHOBItemDescriptor.collectingItem1 != null && d.preHOBItemDescriptor.collectingItem1.ArchitectureComponentID.Equals(collectingItemID))
                return d.item1collected;
            if (d.preHOBItemDescriptor.collectingItem2 != null && d.preHOBItemDescriptor.collectingItem2.ArchitectureComponentID.Equals(collectingItemID))
                return d.item2collected;
            if (d.preHOBItemDescriptor.collectingItem3 != null && d.preHOBItemDescriptor.collectingItem3.ArchitectureComponentID.Equals(collectingItemID))
                return d.item3collected;
        }
        return false;
    }
    /// <summary>
    /// Returns placed for the entry whose target matches. An unknown ID also returns false.
    /// </summary>
    public bool IsItemPlaced(string placingItemID)
    {
        foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
        {
            if (d == null)
                continue;
            if (d.preHOBItemDescriptor == null)
                continue;
            if (d.preHOBItemDescriptor.itemPlaced != null && d.preHOBItemDescriptor.itemPlaced.ArchitectureComponentID.Equals(placingItemID))
                return d.placed;
        }
        return false;
    }

    /// <summary>
    /// Runs on ObjectLoadedLogicEvent. Loading only rebuilds state, and this applies it to the
    /// scene, restarts the recharge wait and reports the achievement.
    /// </summary>
    private void AfterLoadedFromDisk()
    {
        StartCoroutine(WaitForRecharge());
        FullRefreshAccordingToCurrentDescriptors();
        MonoSingleton<AchievementsManager>.Instance.AchievementEvent(AchievementEventType.startHOBMinigame);
    }

    #region refresh visual appearance
    /// <summary>
    /// Expects desc to have a configured descriptor whose nine references are set. Entries not in
    /// the list are ignored. It applies one of three looks: parts still missing, whole but not
    /// placed, or placed.
    /// </summary>
    private void RefreshOnlyDescriptor(PreHOBCurrentItemDescriptor desc)
    {
        if (desc == null)
            return;
        int index = IndexOfDescriptor(desc);

        if (index < 0)
            return;

        bool whole = desc.item1collected && desc.item2collected && desc.item3collected;
        PlaneObjectVisual collectOne = null;
        PlaneObjectVisual collectTwo = null;
        PlaneObjectVisual collectThree = null;
        PlaneObjectVisual panelOne = null;
        PlaneObjectVisual panelTwo = null;
        PlaneObjectVisual panelThree = null;
        PlaneObjectVisual panelWhole = null;
        PlaneObjectVisual itemPlaced = null;
        PlaneObjectVisual itemSilhouette = null;

        collectOne = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.collectingItem1.ArchitectureComponentID);
        collectTwo = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.collectingItem2.ArchitectureComponentID);
        collectThree = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.collectingItem3.ArchitectureComponentID);

        panelOne = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.item1InPanel.ArchitectureComponentID);
        panelTwo = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.item2InPanel.ArchitectureComponentID);
        panelThree = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.item3InPanel.ArchitectureComponentID);
        panelWhole = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.wholeItemInPanel.ArchitectureComponentID);

        itemPlaced = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.itemPlaced.ArchitectureComponentID);
        itemSilhouette = GetPlaneObjectVisualFromCManagerByID(desc.preHOBItemDescriptor.itemSilhouette.ArchitectureComponentID);

        // All three parts are found, so the collectables and panel parts are hidden in both
        // sub-cases.
        if (whole)
        {
            GeneralCommands.SetVisibleAndEnabled(false, collectOne, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, collectTwo, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, collectThree, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, panelOne, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, panelTwo, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, panelThree, true, false);

            if (desc.placed)
            {
                GeneralCommands.SetVisibleAndEnabled(false, itemSilhouette, true, false);
                GeneralCommands.SetVisibleAndEnabled(false, itemPlaced, false, false);
                GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], false, true);
            }
            else
            {
                // Placed item and silhouette get alpha 0 here so they start invisible. PlaceItem
                // fades the placed item in, and the silhouette methods fade the silhouette.
                GeneralCommands.SetVisibleAndEnabled(false, itemSilhouette, false, true);
                GeneralCommands.SetAlpha(false, itemSilhouette, 0f);
                GeneralCommands.SetVisibleAndEnabled(false, itemPlaced, false, true);
                GeneralCommands.SetAlpha(false, itemPlaced, 0f);
                GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], true, false);
            }

            // The done check and text are set from the placed flag: PlacedTextKey once placed,
            // otherwise PlaceItTextKey.
            if (desc.placed)
                GeneralCommands.SetVisibleAndEnabled(false, panelWhole, false, false);
            else
                GeneralCommands.SetVisibleAndEnabled(false, panelWhole, false, true);

            if (desc.placed)
                GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], false, true);
            else
                GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], true, false);
            GeneralCommands.SetVisibleAndEnabled(true, PanelTextSlots[index], false, true);
            if(desc.placed)
                GeneralCommands.SetText(true, PanelTextSlots[index], PlacedTextKey, true);
            else 
                GeneralCommands.SetText(true, PanelTextSlots[index], PlaceItTextKey, true);
        }
        else
        {
            // Not whole yet, so the whole item, the target, the silhouette and the done check are
            // hidden, and the slot shows FindItTextKey.
            GeneralCommands.SetVisibleAndEnabled(false, itemSilhouette, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, itemPlaced, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, panelWhole, true, false);
            GeneralCommands.SetVisibleAndEnabled(true, DoneChecks[index], true, false);
            GeneralCommands.SetVisibleAndEnabled(true, PanelTextSlots[index], false, true);
            GeneralCommands.SetText(true, PanelTextSlots[index], FindItTextKey, true);

            if (desc.item1collected)
            {
                GeneralCommands.SetVisibleAndEnabled(false, collectOne, true, false);
                GeneralCommands.SetVisibleAndEnabled(false, panelOne, true, false);
            }
            else
            {
                // For a missing part, an obscured collectable gets the same call as a collected
                // one, and its panel part is dimmed to PanelItemAlphaWhenObscured, 0.3 by default.
                // An unobscured part gets full alpha 1.
                GeneralCommands.SetVisibleAndEnabled(false, panelOne, false, true);
                if (desc.item1Obscured)
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectOne, true, false);
                    GeneralCommands.SetAlpha(false, panelOne, PanelItemAlphaWhenObscured);
                }
                else
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectOne, false, true);
                    GeneralCommands.SetAlpha(false, panelOne, 1f);
                }

            }

            if (desc.item2collected)
            {
                GeneralCommands.SetVisibleAndEnabled(false, collectTwo, true, false);
                GeneralCommands.SetVisibleAndEnabled(false, panelTwo, true, false);
            }
            else
            {
                GeneralCommands.SetVisibleAndEnabled(false, panelTwo, false, true);
                if (desc.item2Obscured)
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectTwo, true, false);
                    GeneralCommands.SetAlpha(false, panelTwo, PanelItemAlphaWhenObscured);
                }
                else
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectTwo, false, true);
                    GeneralCommands.SetAlpha(false, panelTwo, 1f);
                }
            }

            if (desc.item3collected)
            {
                GeneralCommands.SetVisibleAndEnabled(false, collectThree, true, false);
                GeneralCommands.SetVisibleAndEnabled(false, panelThree, true, false);
            }
            else
            {
                GeneralCommands.SetVisibleAndEnabled(false, panelThree, false, true);
                if (desc.item3Obscured)
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectThree, true, false);
                    GeneralCommands.SetAlpha(false, panelThree, PanelItemAlphaWhenObscured);
                }
                else
                {
                    GeneralCommands.SetVisibleAndEnabled(false, collectThree, false, true);
                    GeneralCommands.SetAlpha(false, panelThree, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes entries in order but stops at MaxNumberOfItems, so with six entries only indices
    /// 0..4 are refreshed. Null entries and entries without a descriptor are skipped.
    /// </summary>
    private void FullRefreshAccordingToCurrentDescriptors()
    {
        for(int i = 0; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (i >= PreHOBComponentLogic.MaxNumberOfItems)
                break;
            if (CurrentItemsDescriptors[i] == null)
                continue;
            if (CurrentItemsDescriptors[i].preHOBItemDescriptor == null)
                continue;
            RefreshOnlyDescriptor(CurrentItemsDescriptors[i]);
        }
    }
    #endregion

    /// <summary>
    /// Returns the first configured descriptor whose itemID equals id, or null, which
    /// LoadObjectFromSavedData treats as corrupted data.
    /// </summary>
    private PreHOBItemDescriptor FindPreHOBItemDescriptorByID(string id)
    {
        foreach (PreHOBItemDescriptor d in PreHOBItemDescriptors)
        {
            if (d == null)
                continue;
            if(d.itemID.Equals(id))
            {
                return d;
            }
        }
        return null;
    }

    #region general events

    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        base.NewEvent(logicEvent);

        if (logicEvent is ObjectLoadedLogicEvent)
        {
            AfterLoadedFromDisk();
        }

    }

    #endregion
    #region saving and loading
    /// <summary>
    /// Expects exactly one string: a count line, then for each item its itemID and seven bool lines
    /// in the order written by GetObjectDataForSaving. Null or a length other than 1 starts a fresh
    /// game.
    /// </summary>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        if (dataHolders == null)
        {
            StartNewMinigameGame();
            return;
        }
        if (dataHolders.Length != 1)
        {
            StartNewMinigameGame();
            return;
        }
        System.IO.StringReader reader = null;
        try
        {
            reader = new System.IO.StringReader(dataHolders[0]);
            // Cleared before parsing. On failure, StartNewMinigameGame clears any partly read
            // entries again.
            CurrentItemsDescriptors.Clear();
            // Short data fails here or below: ReadLine returns null at the end, int.Parse and
            // bool.Parse reject null, and a null itemID finds no descriptor. Each case lands in
            // the catch and starts a new game.
            int count = int.Parse(reader.ReadLine());
            for (int i = 0; i < count; ++i )
            {
                PreHOBItemDescriptor desc = FindPreHOBItemDescriptorByID(reader.ReadLine());
                if (desc == null)
                    throw new System.Exception("Corrupted data");
                PreHOBCurrentItemDescriptor currentDesc = new PreHOBCurrentItemDescriptor();
                currentDesc.item1collected = bool.Parse(reader.ReadLine());
                currentDesc.item2collected = bool.Parse(reader.ReadLine());
                currentDesc.item3collected = bool.Parse(reader.ReadLine());
                currentDesc.item1Obscured = bool.Parse(reader.ReadLine());
                currentDesc.item2Obscured = bool.Parse(reader.ReadLine());
                currentDesc.item3Obscured = bool.Parse(reader.ReadLine());
                currentDesc.placed = bool.Parse(reader.ReadLine());
                currentDesc.preHOBItemDescriptor = desc;
                CurrentItemsDescriptors.Add(currentDesc);
            }
        }
        catch
        {
            StartNewMinigameGame();
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }

        // Runs on both the loaded path and the fresh-game path, so a save with every item placed
        // can end the game right away.
        CheckForEndgame();
    }

    /// <summary>
    /// Returns null when there are no entries. Otherwise it returns one string of lines, for
    /// example "1", the itemID, then True, True, False for parts 1 to 3, the three obscured flags,
    /// and False for placed. bool.ToString writes True/False, which bool.Parse reads back.
    /// </summary>
    public override string[] GetObjectDataForSaving()
    {
        if (CurrentItemsDescriptors.Count <= 0)
        {
            return null;
        }
        else
        {
            string[] str = new string[1];
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine(CurrentItemsDescriptors.Count.ToString());
            foreach (PreHOBCurrentItemDescriptor d in CurrentItemsDescriptors)
            {
                sb.AppendLine(d.preHOBItemDescriptor.itemID);
                sb.AppendLine(d.item1collected.ToString());
                sb.AppendLine(d.item2collected.ToString());
                sb.AppendLine(d.item3collected.ToString());
                sb.AppendLine(d.item1Obscured.ToString());
                sb.AppendLine(d.item2Obscured.ToString());
                sb.AppendLine(d.item3Obscured.ToString());
                sb.AppendLine(d.placed.ToString());
            }
            str[0] = sb.ToString();
            return str;
        }
    }
    #endregion
}
