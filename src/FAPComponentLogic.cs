/*
 * Runs a two-phase minigame in which the player first clicks scene items named in a text panel to
 * collect them, then picks each collected item from an item panel and clicks it onto its target
 * spot. Authored FAPItemDescriptor entries are filtered into a runtime list of
 * FAPCurrentItemDescriptor records that hold collected and placed flags. Lookups, visual
 * refreshes, hints and saving all work from that list, and its order maps items to text and
 * cross-out slots by index. Incoming logic events pass through NewEvent to the collect, take,
 * place and silhouette handlers. The last collection starts a coroutine that switches to the
 * placing phase, and placing the last placeable item ends the minigame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;


/// <summary>
/// Overrides the base minigame hooks for start, destroy, end, new game, events and save/load; the
/// ending condition is unused because completion is checked directly after placing and after
/// loading.
/// </summary>
public class FAPComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Default size of the two panel slot arrays and the cap on how many runtime items get a text
    /// or cross-out slot during a full refresh.
    /// </summary>
    private const int MaxNumberOfItems = 12;

    /// <summary>
    /// Tag given to every silhouette fade so SilhouetteEnter and SilhouetteExit can remove a fade
    /// that is still running before they start the opposite one.
    /// </summary>
    private const int SilhouetteManipulationLOID = 6558;

    //eg AudioUtil.PuzzleGenericPickup
    [SerializeField]
    private string _collectItemAudioItem;

    //eg AudioUtil.PuzzleGenericDrop
    [SerializeField]
    private string _placeItemAudioItem;

    /// <summary>
    /// Global particle shown at the fixed position (0,-384) while the minigame moves from
    /// collecting to placing.
    /// </summary>
    [SerializeField]
    private string _invTransitGlobParticle = "MK2_InventoryTransition";

    /// <summary>
    /// Authored items; entries failing HasNeccessaryDescriptorFields are skipped when a new game
    /// starts, and saved item IDs are resolved against this list when loading.
    /// </summary>
    [SerializeField]
    private List<FAPItemDescriptor> _fapItemDescriptors = null;

    [SerializeField]
    private StateGraph _minigameHintStateGraph = null;

    /// <summary>
    /// RechargeHint moves the hint graph to this node, unless the graph already sits in the charged
    /// node.
    /// </summary>
    [SerializeField]
    private StateGraphNode _readyForChargedStateNode = null;

    /// <summary>
    /// When the hint graph's current state has this node's ID, both WaitForRecharge and
    /// RechargeHint do nothing.
    /// </summary>
    [SerializeField]
    private StateGraphNode _hintChargedStateNode = null;

    [SerializeField]
    private string _hintParticleID;

    [SerializeField]
    private string _collectedItemGlobalParticle;

    [SerializeField]
    private string _placingItemGlobalParticle;

    [SerializeField]
    private string _collectItemTrailparticle;

    [SerializeField]
    private string _textEraseParticle;

    /// <summary>
    /// Runtime state per valid item; index i pairs with ListTextSlots[i] and CrossOutSlots[i], so
    /// reordering it moves items between panel slots.
    /// </summary>
    private List<FAPCurrentItemDescriptor> _currentItemsDescriptors = null;



    //eg "placingPhaseStart"
    [SerializeField]
    private string _signalWhenChangingToPlaceState = "placingPhaseStart";

    //alpha animation when Fap item gets collected
    [SerializeField]
    private AnimationCurve _collectedItemAlphaAnim = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

    /// <summary>
    /// Length of the collect fade; the property setter clamps negative values to 0.
    /// </summary>
    [SerializeField]
    private float _collectedItemAnimDuration = 0.5f;

    //alpha animation when silhouette of item is entered
    [SerializeField]
    private AnimationCurve _silhouetteEnterAlpha = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    //alpha animation when silhouette of item is exitted
    [SerializeField]
    private AnimationCurve _silhouetterExitAlpha = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

    /// <summary>
    /// Set by TakeItemIntoHand so that the next mouse press seen in LateUpdate is consumed instead
    /// of dropping the item just taken.
    /// </summary>
    private bool _doNotClearHandInLateUpdate = false;

    /// <summary>
    /// itemID of the item shown as the cursor, or null when the hand is empty; PlaceItem only acts
    /// when this equals the target's itemID.
    /// </summary>
    private string _itemInHand = null;

    //alpha animation when FAP item gets placed
    [SerializeField]
    private float _placeItemAnimDuration = 0.4f;

    /// <summary>
    /// Fade curve for a placed item; the default runs alpha from 0 to 1 over PlaceItemAnimDuration.
    /// </summary>
    [SerializeField]
    private AnimationCurve _placeItemAlphaAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    //values for showing item panel animations -- when panel elements appears after all items are collected
    [SerializeField]
    private PlaneTextObject[] _listTextSlots = new PlaneTextObject[MaxNumberOfItems];

    /// <summary>
    /// Cross-out graphics drawn over the text slot with the same index; they are shown by setting
    /// alpha to 1 and hidden by setting it to 0.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual[] _listCrossOutSlots = new PlaneObjectVisual[MaxNumberOfItems];

    /// <summary>
    /// Fade-in curve given to each panel item when the placing phase begins, with a randomized
    /// duration per item.
    /// </summary>
    [SerializeField]
    private AnimationCurve _showPanelItemsAlphaAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    //color of text of item that is obscured
    [SerializeField]
    private Color _obscuredItemTextColor = ColorUtil.FromRGBText("RGB(160,65,13)");


    /// <summary>
    /// Picks the start index for hint searches so that repeated hints do not always point at the
    /// first unfinished item.
    /// </summary>
    private System.Random _randomHintGenerator = new System.Random();




    public string InvTransitGlobparticle
    {
        get { return _invTransitGlobParticle; }
        set { _invTransitGlobParticle = value; }
    }

    public string SignalWhenChangingToPlaceState
    {
        get { return _signalWhenChangingToPlaceState; }
        set { _signalWhenChangingToPlaceState = value; }
    }

    public string PlaceItemAudioItem
    {
        get { return _placeItemAudioItem; }
        set { _placeItemAudioItem = value; }
    }

    public string CollectItemAudioItem
    {
        get { return _collectItemAudioItem; }
        set { _collectItemAudioItem = value; }
    }

    public Color ObscuredItemTextColor
    {
        get { return _obscuredItemTextColor; }
        set { _obscuredItemTextColor = value; }
    }

    /// <summary>
    /// Lazily replaces a null list with an empty one, so callers can iterate it without a null
    /// check.
    /// </summary>
    public List<FAPItemDescriptor> FapItemDescriptors
    {
        get
        {
            if (_fapItemDescriptors == null)
                _fapItemDescriptors = new List<FAPItemDescriptor>();
            return _fapItemDescriptors;
        }
        private set
        {
            _fapItemDescriptors = value;
        }
    }

    /// <summary>
    /// Created on first access; StartNewMinigameGame and LoadObjectFromSavedData clear and refill
    /// the same list.
    /// </summary>
    public List<FAPCurrentItemDescriptor> CurrentItemsDescriptors
    {
        get
        {
            if (_currentItemsDescriptors == null)
            {
                _currentItemsDescriptors = new List<FAPCurrentItemDescriptor>();
            }
            return _currentItemsDescriptors;
        }
        private set { _currentItemsDescriptors = value; }
    }

    public AnimationCurve CollectedItemAlphaAnim
    {
        get { return _collectedItemAlphaAnim; }
        set { _collectedItemAlphaAnim = value; }
    }

    /// <summary>
    /// Negative durations are clamped to 0.
    /// </summary>
    public float CollectedItemAnimDuration
    {
        get { return _collectedItemAnimDuration; }
        set { _collectedItemAnimDuration = Mathf.Max(0, value); }
    }

    public StateGraph HintStateGraph
    {
        get { return _minigameHintStateGraph; }
        set { _minigameHintStateGraph = value; }
    }

    public StateGraphNode HintReadyForChargedStateNode
    {
        get { return _readyForChargedStateNode; }
        set { _readyForChargedStateNode = value; }
    }

    public StateGraphNode HintChargedStateNode
    {
        get { return _hintChargedStateNode; }
        set { _hintChargedStateNode = value; }
    }

    public AnimationCurve SilhouetteExitAlpha
    {
        get { return _silhouetterExitAlpha; }
        set { _silhouetterExitAlpha = value; }
    }

    public AnimationCurve SilhouetteEnterAlpha
    {
        get { return _silhouetteEnterAlpha; }
        set { _silhouetteEnterAlpha = value; }
    }

    /// <summary>
    /// Publicly settable, so outside code can also protect the next mouse press from clearing the
    /// hand.
    /// </summary>
    public bool DoNotClearHandInLateUpdate
    {
        get { return _doNotClearHandInLateUpdate; }
        set { _doNotClearHandInLateUpdate = value; }
    }

    /// <summary>
    /// Written only by TakeItemIntoHand and ClearHand inside this class.
    /// </summary>
    public string ItemInHand
    {
        get { return _itemInHand; }
        private set { _itemInHand = value; }
    }

    public AnimationCurve PlaceItemAlphaAnim
    {
        get { return _placeItemAlphaAnim; }
        set { _placeItemAlphaAnim = value; }
    }

    /// <summary>
    /// Negative durations are clamped to 0.
    /// </summary>
    public float PlaceItemAnimDuration
    {
        get { return _placeItemAnimDuration; }
        set { _placeItemAnimDuration = Mathf.Max(0, value); }
    }

    /// <summary>
    /// Recreated at MaxNumberOfItems length if null; the refresh still bounds loops by the real
    /// array length, since the serialized array can have any size.
    /// </summary>
    public PlaneTextObject[] ListTextSlots
    {
        get
        {
            if (_listTextSlots == null)
                _listTextSlots = new PlaneTextObject[MaxNumberOfItems];
            return _listTextSlots;
        }
        private set { _listTextSlots = value; }
    }

    public PlaneObjectVisual[] CrossOutSlots
    {
        get
        {
            if (_listCrossOutSlots == null)
                _listCrossOutSlots = new PlaneObjectVisual[MaxNumberOfItems];
            return _listCrossOutSlots;
        }
        private set { _listCrossOutSlots = value; }
    }

    public AnimationCurve ShowPanelItemAlphaAnim
    {
        get { return _showPanelItemsAlphaAnim; }
        set { _showPanelItemsAlphaAnim = value; }
    }

    /// <summary>
    /// A null assignment is ignored and keeps the previous ID; an empty string is stored and makes
    /// HintClick return before it shows any particle or plays any sound.
    /// </summary>
    public string HintParticleID
    {
        get { return _hintParticleID; }
        set
        {
            if (value == null)
                return;
            _hintParticleID = value;
        }
    }

    /// <summary>
    /// Null assignments are ignored; PlaceItem skips the particle when this is null or empty.
    /// </summary>
    public string PlacingItemGlobalParticle
    {
        get { return _placingItemGlobalParticle; }
        set
        {
            if (value == null)
                return;
            _placingItemGlobalParticle = value;
        }
    }

    /// <summary>
    /// Null assignments are ignored; CollectItem skips the particle when this is null or empty.
    /// </summary>
    public string CollectedItemGlobalParticle
    {
        get { return _collectedItemGlobalParticle; }
        set
        {
            if (value == null)
                return;
            _collectedItemGlobalParticle = value;
        }
    }

    public string TextEraseParticle
    {
        get { return _textEraseParticle; }
        set { _textEraseParticle = value; }
    }

    public string CollectItemTrailParticle
    {
        get { return _collectItemTrailparticle; }
        set { _collectItemTrailparticle = value; }
    }

    /// <summary>
    /// Recreates the generator if the field has been set to null.
    /// </summary>
    private System.Random RandomHintGenerator
    {
        get
        {
            if (_randomHintGenerator == null)
                _randomHintGenerator = new System.Random();
            return _randomHintGenerator;
        }
    }



    #region Unity methods

    /// <summary>
    /// On a mouse press the held item is dropped, except for the one press protected by
    /// _doNotClearHandInLateUpdate, which only consumes the flag.
    /// </summary>
    private void LateUpdate()
    {
        if (MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown())
        {
            if (_doNotClearHandInLateUpdate)
                _doNotClearHandInLateUpdate = false;
            else
                ClearHand();
        }
    }
    #endregion

    /// <summary>
    /// Activates the rapid click manager for the life of the minigame; OnDestroy and EndMinigame
    /// are the matching deactivation points.
    /// </summary>
    public override void Start()
    {
        base.Start();

        MonoSingleton<RapidClickManager>.Instance.ActivateClickManagerFromOutside();
    }

    /// <summary>
    /// Skips deactivation once the minigame has ended, because EndMinigame has already deactivated
    /// the click manager and it should not happen twice.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        if (!MinigameEnded)
            MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    public override void EndMinigame()
    {
        base.EndMinigame();

        MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }
    /// <summary>
    /// Accepts a descriptor only if it is non-null and has a non-empty itemID, a non-empty
    /// itemTextKey and a collectingItem; silhouette, placed and panel objects are optional here.
    /// Each failure logs a warning and returns false.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(FAPItemDescriptor descriptor)
    {
        if (descriptor == null)
        {
            Debug.LogWarning("Checking neccessary field of FAP descriptor, but entire descriptor is null.");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("In FapItem Descriptors is object with null or empty ID");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.itemTextKey))
        {
            Debug.LogWarning("In FapItem Descriptors is object with null or empty text key");
            return false;
        }

        if (descriptor.collectingItem == null)
        {
            Debug.LogWarning("Fap Item descriptor with id:" + descriptor.itemID + " does not have defined collecting item.");

            return false;
        }

        return true;
    }

    /// <summary>
    /// Null entries are ignored, and an empty list counts as fully collected.
    /// </summary>
    private bool AllItemsCollected()
    {
        foreach (var itemDesriptor in CurrentItemsDescriptors)
        {
            if (itemDesriptor == null)
                continue;

            if (itemDesriptor.collected == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Only items that have an itemPlaced object count, so items without a target never block
    /// completion; an empty list counts as fully placed.
    /// </summary>
    private bool AllItemsPlaced()
    {
        foreach (var itemDesriptor in CurrentItemsDescriptors)
        {
            if (itemDesriptor == null)
                continue;

            if (itemDesriptor.fapItemDesscriptor == null)
                continue;

            if (itemDesriptor.fapItemDesscriptor.itemPlaced == null)
                continue;

            if (itemDesriptor.placed == false)
                return false;
        }

        return true;
    }


    /// <summary>
    /// Returns the first runtime entry whose collecting object has this component ID, or null if
    /// none matches.
    /// </summary>
    private FAPCurrentItemDescriptor FindCurrentDescriptorByCollectingItemID(string id)
    {
        foreach (var entry in CurrentItemsDescriptors)
        {
            if (entry.fapItemDesscriptor == null)
                continue;

            if (entry.fapItemDesscriptor.collectingItem == null)
                continue;

            if (entry.fapItemDesscriptor.collectingItem.ArchitectureComponentID.Equals(id))
                return entry;
        }

        return null;
    }

    /// <summary>
    /// Same search as the collecting-item lookup, matching on the silhouette object's component ID.
    /// </summary>
    private FAPCurrentItemDescriptor FindCurrentDescriptorByShilouetteID(string id)
    {
        foreach (var entry in CurrentItemsDescriptors)
        {
            if (entry.fapItemDesscriptor == null)
                continue;

            if (entry.fapItemDesscriptor.itemSilhouette == null)
                continue;

            if (entry.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID.Equals(id))
                return entry;
        }

        return null;
    }

    /// <summary>
    /// Same search, matching on the panel object's component ID; used to pick up items during the
    /// placing phase.
    /// </summary>
    private FAPCurrentItemDescriptor FindCurrentDescriptorByItemPanelID(string id)
    {
        foreach (var entry in CurrentItemsDescriptors)
        {
            if (entry.fapItemDesscriptor == null)
                continue;

            if (entry.fapItemDesscriptor.itemInPanel == null)
                continue;

            if (entry.fapItemDesscriptor.itemInPanel.ArchitectureComponentID.Equals(id))
                return entry;
        }

        return null;
    }

    /// <summary>
    /// Same search, matching on the placed object's component ID; used to resolve placement
    /// targets.
    /// </summary>
    private FAPCurrentItemDescriptor FindCurrentDescriptorByItemPlacedID(string id)
    {
        foreach (var entry in CurrentItemsDescriptors)
        {
            if (entry.fapItemDesscriptor == null)
                continue;

            if (entry.fapItemDesscriptor.itemPlaced == null)
                continue;

            if (entry.fapItemDesscriptor.itemPlaced.ArchitectureComponentID.Equals(id))
                return entry;
        }

        return null;
    }

    /// <summary>
    /// Returns false both when the item is not collected yet and when no entry has this collecting
    /// ID.
    /// </summary>
    public bool IsItemCollected(string collectingItemID)
    {
        foreach (var entry in CurrentItemsDescriptors)
        {
            if (entry == null)
                continue;

            if (entry.fapItemDesscriptor == null)
                continue;

            if (entry.fapItemDesscriptor.collectingItem == null)
                continue;

            if (entry.fapItemDesscriptor.collectingItem.ArchitectureComponentID.Equals(collectingItemID))
                return entry.collected;
        }

        return false;
    }

    /// <summary>
    /// Searches the authored list rather than the runtime list, so load can rebuild runtime entries
    /// from saved item IDs.
    /// </summary>
    private FAPItemDescriptor FindFapItemDescriptorByID(string id)
    {
        foreach (var entry in FapItemDescriptors)
        {
            if (entry == null)
                continue;

            if (entry.itemID.Equals(id))
                return entry;
        }

        return null;
    }


    /// <summary>
    /// Rebuilds the runtime list in authored order with both flags false. Invalid descriptors are
    /// dropped, so panel slot i belongs to the i-th valid descriptor; for example, if the second of
    /// three descriptors is invalid, the third uses slot 1.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        // Clearing first stops repeated calls, such as the load fallbacks, from duplicating
        // entries.
        CurrentItemsDescriptors.Clear();
        foreach (var item in FapItemDescriptors)
        {
            if (!HasNeccessaryDescriptorFields(item))
                continue;

            FAPCurrentItemDescriptor currDescriptor = new FAPCurrentItemDescriptor();
            currDescriptor.fapItemDesscriptor = item;
            currDescriptor.collected = false;
            currDescriptor.placed = false;

            CurrentItemsDescriptors.Add(currDescriptor);
        }

        RechargeHint(); //in case this is first time, we do not want to wait till hint can be charged
    }

    /// <summary>
    /// Called when an ObjectLoadedLogicEvent arrives; it starts the hint recharge timer and redraws
    /// every object from the restored flags.
    /// </summary>
    private void AfterLoadedFromDisk()
    {
        StartCoroutine(WaitForRecharge());
        FullRefreshAccordingToCurrentDescriptors();
    }

    /// <summary>
    /// Rebuilds all visuals from the runtime flags alone. The phase is derived, not stored: while
    /// any item is uncollected the scene is in the collecting phase. Each entry's four objects are
    /// resolved (missing optional ones stay null) and set through SetMinigameObjects. The text
    /// panel is then wiped and, only in the collecting phase, refilled with item names and
    /// cross-outs for items already collected.
    /// </summary>
    private void FullRefreshAccordingToCurrentDescriptors()
    {
        var allCollected = AllItemsCollected();


        foreach (var descriptor in CurrentItemsDescriptors)
        {
            if (descriptor == null)
                continue;

            if (descriptor.fapItemDesscriptor == null)
                continue;

            if (descriptor.fapItemDesscriptor.collectingItem == null)
                continue;

            PlaneObjectVisual collectingItemVisual = null;
            PlaneObjectVisual itemPlacedVisual = null;
            PlaneObjectVisual itemSilhouetteVisual = null;
            PlaneObjectVisual itemPanelVisual = null;

            collectingItemVisual = GetPlaneObjectVisualFromCManagerByID(descriptor.fapItemDesscriptor.collectingItem.ArchitectureComponentID);

            if (descriptor.fapItemDesscriptor.itemPlaced != null)
                itemPlacedVisual = GetPlaneObjectVisualFromCManagerByID(descriptor.fapItemDesscriptor.itemPlaced.ArchitectureComponentID);

            if (descriptor.fapItemDesscriptor.itemSilhouette != null)
                itemSilhouetteVisual = GetPlaneObjectVisualFromCManagerByID(descriptor.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID);

            if (descriptor.fapItemDesscriptor.itemInPanel != null)
                itemPanelVisual = GetPlaneObjectVisualFromCManagerByID(descriptor.fapItemDesscriptor.itemInPanel.ArchitectureComponentID);

            // !allCollected is passed as the phase flag, so one uncollected item keeps every entry
            // in its collecting-phase look.
            SetMinigameObjects(!allCollected, descriptor.fapItemDesscriptor.itemObscured, descriptor.collected, descriptor.placed, collectingItemVisual,
                itemPlacedVisual, itemSilhouetteVisual, itemPanelVisual);
        }

        //empty list
        ClearTextFromAllSlots();
        ClearCrossOutsFromAllSlots();

        if (allCollected == false)
        {
            // The loop bound is the smallest of the 12-item cap, the slot array length and the
            // item count; with 15 items and 10 slots, only items 0 to 9 get text.
            var textSlotCount = Mathf.Min(MaxNumberOfItems, ListTextSlots.Length);
            for (int i = 0; i < Mathf.Min(textSlotCount, CurrentItemsDescriptors.Count); i++)
            {
                if (ListTextSlots[i] == null)
                    continue;

                if (CurrentItemsDescriptors[i] == null)
                    continue;

                if (CurrentItemsDescriptors[i].fapItemDesscriptor == null)
                    continue;

                GeneralCommands.ChangeText(true, ListTextSlots[i], CurrentItemsDescriptors[i].fapItemDesscriptor.itemTextKey, true);

                if (CurrentItemsDescriptors[i].fapItemDesscriptor.itemObscured) //change color to emphasise "look into Journal"
                    GeneralCommands.SetColor(true, ListTextSlots[i], ObscuredItemTextColor);
            }

            // Cross-outs use their own bound because the cross-out array may differ in length from
            // the text array.
            var crossOutSlotCount = Mathf.Min(MaxNumberOfItems, CrossOutSlots.Length);

            for (int i = 0; i < Mathf.Min(crossOutSlotCount, CurrentItemsDescriptors.Count); i++)
            {
                if (CrossOutSlots[i] == null)
                    continue;

                if (CurrentItemsDescriptors[i] == null)
                    continue;

                if (CurrentItemsDescriptors[i].fapItemDesscriptor == null)
                    continue;

                if (CurrentItemsDescriptors[i].collected)
                    GeneralCommands.SetAlpha(true, CrossOutSlots[i], 1);
            }
        }
    }

    /// <summary>
    /// Blanks every non-null text slot, whatever the number of items.
    /// </summary>
    private void ClearTextFromAllSlots()
    {
        foreach (var entry in ListTextSlots)
        {
            if (entry == null)
                continue;

            GeneralCommands.ChangeText(true, entry, string.Empty, true);
        }
    }

    /// <summary>
    /// Hides every non-null cross-out by setting its alpha to 0.
    /// </summary>
    private void ClearCrossOutsFromAllSlots()
    {
        foreach (var entry in CrossOutSlots)
        {
            if (entry == null)
                continue;

            GeneralCommands.SetAlpha(true, entry, 0);
        }
    }

    /// <summary>
    /// Applies one item's look for a phase. In collecting, only an uncollected, non-obscured
    /// collecting item gets the (false,true) visibility flags; collected or obscured ones and all
    /// placing objects get (true,false). In placing, an unplaced item gets its placed object and
    /// silhouette at alpha 0 and its panel object at alpha 1, while a placed one shows its placed
    /// object at alpha 1. The last argument leaves the panel alpha to a caller-run fade.
    /// </summary>
    private void SetMinigameObjects(bool collectingPhase, bool obscured, bool collected, bool placed, PlaneObjectVisual collectingItem,
        PlaneObjectVisual placedItem, PlaneObjectVisual sihlouetteItem, PlaneObjectVisual panelItem, bool doNotSetAlphaOnPanelItem = false)
    {
        if (collectingPhase)
        {
            if (collected)
                GeneralCommands.SetVisibleAndEnabled(false, collectingItem, true, false);
            else
            {
                if (!obscured)
                    GeneralCommands.SetVisibleAndEnabled(false, collectingItem, false, true);
                else
                    GeneralCommands.SetVisibleAndEnabled(false, collectingItem, true, false);
            }

            GeneralCommands.SetVisibleAndEnabled(false, placedItem, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, sihlouetteItem, true, false);
            GeneralCommands.SetVisibleAndEnabled(false, panelItem, true, false);

        }
        else
        {
            if (placed)
            {
                GeneralCommands.SetVisibleAndEnabled(false, placedItem, false, false);
                GeneralCommands.SetAlpha(false, placedItem, 1);

                GeneralCommands.SetVisibleAndEnabled(false, sihlouetteItem, true, false);
                GeneralCommands.SetVisibleAndEnabled(false, panelItem, true, false);
            }
            else
            {
                GeneralCommands.SetVisibleAndEnabled(false, placedItem, false, true);
                GeneralCommands.SetAlpha(false, placedItem, 0);

                GeneralCommands.SetVisibleAndEnabled(false, sihlouetteItem, false, true);
                GeneralCommands.SetAlpha(false, sihlouetteItem, 0);

                GeneralCommands.SetVisibleAndEnabled(false, panelItem, false, true);

                if (!doNotSetAlphaOnPanelItem)
                {
                    GeneralCommands.SetAlpha(false, panelItem, 1);
                }
            }

            GeneralCommands.SetVisibleAndEnabled(false, collectingItem, true, false);
        }
    }

    /// <summary>
    /// Returns null when the component manager has no object with this ID or the object is not a
    /// PlaneObjectVisual.
    /// </summary>
    private PlaneObjectVisual GetPlaneObjectVisualFromCManagerByID(string id)
    {
        PlaneObject obj = null;
        if (ComponentManager.RetrievePlaneObject(id, out obj) == false)
            return null;

        return obj as PlaneObjectVisual;
    }

    /// <summary>
    /// Switches to placing: clears the panel after 4 seconds, shows the transition particle, and
    /// after 1 more second sends the phase signal, so the switch lands five seconds after the last
    /// collection. Each item is then reset to unplaced and its placing objects are set up.
    /// </summary>
    private IEnumerator MoveMinigameToPlacingPhase()
    {
        // Exits at once if anything is still uncollected, so a stray start cannot switch phases
        // early.
        if (AllItemsCollected() == false)
            yield break;


        yield return new WaitForSeconds(4);

        ClearTextFromAllSlots();
        ClearCrossOutsFromAllSlots();
        
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(InvTransitGlobparticle, new Vector2(0, -384));

        //send signal that minigame state has changed
        yield return new WaitForSeconds(1);
        NewEvent(new SignalEvent(this, SignalWhenChangingToPlaceState));

        //clear panel and show items

        foreach (var currentItem in CurrentItemsDescriptors)
        {
            if (currentItem == null)
                continue;

            if (currentItem.fapItemDesscriptor == null)
                continue;

            // Every item starts the placing phase unplaced, whatever its flag held before.
            currentItem.placed = false;

            //we should get objects
            PlaneObjectVisual placedItem = null;
            PlaneObjectVisual sihlouetteItem = null;
            PlaneObjectVisual panelItem = null;

            if (currentItem.fapItemDesscriptor.itemPlaced != null)
                placedItem = GetPlaneObjectVisualFromCManagerByID(currentItem.fapItemDesscriptor.itemPlaced.ArchitectureComponentID);

            if (currentItem.fapItemDesscriptor.itemSilhouette != null)
                sihlouetteItem = GetPlaneObjectVisualFromCManagerByID(currentItem.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID);

            if (currentItem.fapItemDesscriptor.itemInPanel != null)
                panelItem = GetPlaneObjectVisualFromCManagerByID(currentItem.fapItemDesscriptor.itemInPanel.ArchitectureComponentID);


            // The collecting object is passed as null so it is left as it is, and the last
            // argument leaves the panel alpha to the fade below.
            SetMinigameObjects(false, currentItem.fapItemDesscriptor.itemObscured, currentItem.collected, currentItem.placed,
                null, placedItem, sihlouetteItem, panelItem, true);

            // Fade length is 0.5 plus a random value from 0 to 2, so a roll of 1.2 gives 1.7
            // seconds and panel items appear staggered.
            if (panelItem != null)
            {
                panelItem.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(panelItem,
                    0.5f + RandomGenerators.GetRandomFloat(0f, 2f), ShowPanelItemAlphaAnim, false, 0), NodeSlotsFlags.None);
            }
        }
    }

    /// <summary>
    /// Always false; completion is checked in PlaceItem and at the end of loading instead.
    /// </summary>
    public override bool EndingCondition()
    {
        //we end minigame in PlaceItem command
        Debug.Log("Ending condition in fap minigame is not used - we do not use CheckForEndgamme");
        return false;
    }

    /// <summary>
    /// Marks the item collected, disables its object and fades it out, crosses out its panel entry,
    /// sends trail and erase particles to that entry, and plays the collect sound. Unknown
    /// component IDs are ignored. Collecting the last item starts the placing-phase coroutine.
    /// </summary>
    public void CollectItem(string componentID)
    {
        FAPCurrentItemDescriptor currItemDescriptor = FindCurrentDescriptorByCollectingItemID(componentID);

        if (currItemDescriptor == null)
            return;

        if (currItemDescriptor.fapItemDesscriptor == null)
            return;

        var collectingItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.collectingItem.ArchitectureComponentID);
        collectingItemVisual.PlaneObjectEnabled = false;

        currItemDescriptor.collected = true;

        GeneralCommands.ApplyLogicOrder(false, collectingItemVisual, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(collectingItemVisual,
            CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));

        // If no cross-out slot matches, the position stays Vector3.zero and the particles below
        // use that origin.
        Vector3 scenePos;
        CrossOutByID(currItemDescriptor.fapItemDesscriptor.itemID, out scenePos);

        // The trail runs from the mouse to 75 units left of the slot, and the erase particle
        // sweeps from -75 to +75; a slot at (200,100,0) gives a trail ending at (125,100,0) and an
        // erase ending at (275,100,0).
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectItemTrailParticle, GlobalParticleManager.MousePositionForGlobalParticle(),
            scenePos + new Vector3(-75f, 0, 0));

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(TextEraseParticle,
            scenePos + new Vector3(-75, 0, 0), scenePos + new Vector3(75f, 0, 0));

        if (string.IsNullOrEmpty(CollectedItemGlobalParticle) == false)
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle, collectingItemVisual);

        AudioManager.PlaySound(CollectItemAudioItem);

        // Checked after the flag is set, so the final collection is the one that triggers the
        // phase change.
        if (AllItemsCollected())
            StartCoroutine(MoveMinigameToPlacingPhase());
    }

    /// <summary>
    /// Crosses out slot i for the entry with this itemID and returns that slot's scene position.
    /// The loop does not stop at a match, so with duplicate IDs each matching slot within the array
    /// is crossed out and the last one's position is returned; a match at an index past the array
    /// returns early.
    /// </summary>
    private void CrossOutByID(string id, out Vector3 scenePosition)
    {
        scenePosition = Vector3.zero;

        for (int i = 0; i < CurrentItemsDescriptors.Count; i++)
        {
            if (CurrentItemsDescriptors[i] == null)
                continue;

            if (CurrentItemsDescriptors[i].fapItemDesscriptor == null)
                continue;

            if (CurrentItemsDescriptors[i].fapItemDesscriptor.itemID.Equals(id))
            {
                if (i >= CrossOutSlots.Length)
                    return;

                GeneralCommands.SetAlpha(true, CrossOutSlots[i], 1);
                scenePosition = GeneralCommands.Get_SceneObjectTransormPosition(CrossOutSlots[i]);
            }
        }
    }

    /// <summary>
    /// Places the held item on a target only when the target's itemID equals the held ID; otherwise
    /// nothing changes and the hand stays full. On success it marks the item placed, disables its
    /// three objects, fades the placed object in and the panel object out, and ends the minigame
    /// once every placeable item is placed. The hand is not cleared here; LateUpdate drops it on a
    /// mouse press.
    /// </summary>
    public void PlaceItem(string componentID)
    {
        if (_itemInHand == null)
            return;

        FAPCurrentItemDescriptor currItemDescriptor = FindCurrentDescriptorByItemPlacedID(componentID);

        if (currItemDescriptor == null)
            return;

        if (currItemDescriptor.fapItemDesscriptor == null)
            return;

        if (_itemInHand.Equals(currItemDescriptor.fapItemDesscriptor.itemID) == false)
            return;

        currItemDescriptor.placed = true;

        var placedItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.itemPlaced.ArchitectureComponentID);
        var panelItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.itemInPanel.ArchitectureComponentID);
        var silhouetteItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID);

        panelItemVisual.PlaneObjectEnabled = false;
        placedItemVisual.PlaneObjectEnabled = false;
        silhouetteItemVisual.PlaneObjectEnabled = false;

        GeneralCommands.ApplyLogicOrder(false, placedItemVisual, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(placedItemVisual,
            PlaceItemAnimDuration, PlaceItemAlphaAnim, false, 0));

        // The panel object always fades out over a fixed 0.2 seconds with a fresh 1-to-0 curve,
        // whatever the inspector curves are set to.
        GeneralCommands.ApplyLogicOrder(false, panelItemVisual, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(panelItemVisual,
            0.2f, new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)), false, 0));

        if(string.IsNullOrEmpty(PlacingItemGlobalParticle) == false)
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PlacingItemGlobalParticle, placedItemVisual);

        AudioManager.PlaySound(PlaceItemAudioItem);
        if (AllItemsPlaced())
            EndMinigame();
    }

    /// <summary>
    /// Puts the panel item whose object has this component ID into the hand, replacing any held
    /// item, and shows its texture as the cursor at the descriptor's offset.
    /// </summary>
    public void TakeItemIntoHand(string componentID)
    {
        FAPCurrentItemDescriptor currItemDescriptor = FindCurrentDescriptorByItemPanelID(componentID);

        if (currItemDescriptor == null)
            return;

        if (currItemDescriptor.fapItemDesscriptor == null)
            return;

        if (_itemInHand != null)
            ClearHand();

        _itemInHand = currItemDescriptor.fapItemDesscriptor.itemID;

        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(currItemDescriptor.fapItemDesscriptor.itemInHandTexture,
            currItemDescriptor.fapItemDesscriptor.itemInHandOffset);


        // Without this flag, the press that picked the item would make LateUpdate clear the hand
        // again straight away.
        _doNotClearHandInLateUpdate = true;
    }

    /// <summary>
    /// Fades the silhouette in over 0.25 seconds. Any fade still running under the silhouette tag
    /// is removed first, so quick enter and exit events do not leave competing fades.
    /// </summary>
    public void SilhouetteEnter(string componentID)
    {
        FAPCurrentItemDescriptor currItemDescriptor = FindCurrentDescriptorByShilouetteID(componentID);

        if (currItemDescriptor == null)
            return;

        var silhouetteItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID);
        silhouetteItemVisual.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(new int[] { SilhouetteManipulationLOID });

        GeneralCommands.ApplyLogicOrder(false, silhouetteItemVisual, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(silhouetteItemVisual,
            0.25f, SilhouetteEnterAlpha, false, SilhouetteManipulationLOID));
    }

    /// <summary>
    /// Mirror of SilhouetteEnter with a 0.1-second fade-out using SilhouetteExitAlpha, after
    /// removing the tagged fade still running.
    /// </summary>
    public void SilhouetteExit(string componentID)
    {
        FAPCurrentItemDescriptor currItemDescriptor = FindCurrentDescriptorByShilouetteID(componentID);

        if (currItemDescriptor == null)
            return;

        var silhouetteItemVisual = GetPlaneObjectVisualFromCManagerByID(currItemDescriptor.fapItemDesscriptor.itemSilhouette.ArchitectureComponentID);
        silhouetteItemVisual.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(new int[] { SilhouetteManipulationLOID });

        GeneralCommands.ApplyLogicOrder(false, silhouetteItemVisual, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(silhouetteItemVisual,
            0.1f, SilhouetteExitAlpha, true, SilhouetteManipulationLOID));
    }

    /// <summary>
    /// Wrap-around scan: it checks from the start index to the end, then from 0 up to the start.
    /// With five items and a start of 3, the order is 3, 4, 0, 1, 2, returning the first
    /// uncollected item, or null if all are collected.
    /// </summary>
    private FAPCurrentItemDescriptor FindClosestNotCollectedItem(int startIndex)
    {
        var index = Mathf.Clamp(startIndex, 0, CurrentItemsDescriptors.Count - 1); //safety clamp

        for (int i = index; i < CurrentItemsDescriptors.Count; i++)
        {
            if (CurrentItemsDescriptors[i].collected == false)
                return CurrentItemsDescriptors[i];
        }

        for (int i = 0; i < index; i++)
        {
            if (CurrentItemsDescriptors[i].collected == false)
                return CurrentItemsDescriptors[i];
        }

        return null;
    }

    /// <summary>
    /// Same wrap-around scan as the collected search, but it skips items with no placed object and
    /// returns the first unplaced one.
    /// </summary>
    private FAPCurrentItemDescriptor FindClosestNotPlacedPlacableItem(int startIndex)
    {
        var index = Mathf.Clamp(startIndex, 0, CurrentItemsDescriptors.Count - 1); //safety clamp

        for (int i = index; i < CurrentItemsDescriptors.Count; i++)
        {
            if (CurrentItemsDescriptors[i].fapItemDesscriptor == null)
                continue;

            if (CurrentItemsDescriptors[i].fapItemDesscriptor.itemPlaced == null)
                continue;

            if (CurrentItemsDescriptors[i].placed == false)
                return CurrentItemsDescriptors[i];
        }

        for (int i = 0; i < index; i++)
        {
            if (CurrentItemsDescriptors[i].fapItemDesscriptor == null)
                continue;

            if (CurrentItemsDescriptors[i].fapItemDesscriptor.itemPlaced == null)
                continue;

            if (CurrentItemsDescriptors[i].placed == false)
                return CurrentItemsDescriptors[i];
        }

        return null;
    }

    /// <summary>
    /// Shows the hint particle on an unfinished item chosen from a random start index. While
    /// collecting, it marks the collecting object; while placing, it marks both the target and the
    /// matching panel object. The hint sound plays only if a particle was shown.
    /// </summary>
    public void HintClick()
    {
        //we will start the coroutine independently of any other condition
        StartCoroutine(WaitForRecharge());

        if (string.IsNullOrEmpty(HintParticleID))
            return;

        if (AllItemsCollected() == false)
        {
            //selecting item to progress in this method
            //first we find some item that has not been collected yet, starting at random index
            FAPCurrentItemDescriptor foundUnCollectedDescriptor = FindClosestNotCollectedItem(RandomHintGenerator.Next(0, CurrentItemsDescriptors.Count));

            if (foundUnCollectedDescriptor == null)
                return;

            if (foundUnCollectedDescriptor.fapItemDesscriptor == null)
                return;

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                foundUnCollectedDescriptor.fapItemDesscriptor.collectingItem);

        }
        else
        {
            FAPCurrentItemDescriptor foundUnPlacedDescriptor = FindClosestNotPlacedPlacableItem(RandomHintGenerator.Next(0, CurrentItemsDescriptors.Count));

            if (foundUnPlacedDescriptor == null)
                return;

            if (foundUnPlacedDescriptor.fapItemDesscriptor == null)
                return;

            if (foundUnPlacedDescriptor.fapItemDesscriptor.itemPlaced == null)
                return;

            if (foundUnPlacedDescriptor.fapItemDesscriptor.itemInPanel == null)
                return;

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, foundUnPlacedDescriptor.fapItemDesscriptor.itemPlaced);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, foundUnPlacedDescriptor.fapItemDesscriptor.itemInPanel);

        }

        AudioManager.PlaySound(HintAudioItem);
    }

    /// <summary>
    /// Waits the active profile's hint recharge time, then recharges. Each hint click and each load
    /// starts one of these timers; RechargeHint checks the charged state again because it can
    /// change during the wait.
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

        //should be queried or dependent on player
        yield return new WaitForSeconds(MonoSingleton<ProfileManager>.Instance.ActiveProfile.QueryHintRechargeTimeInMinigameFromThisProfile());

        RechargeHint();
    }

    /// <summary>
    /// On Expert difficulty hints never recharge, including the initial recharge at a new game.
    /// Otherwise the graph moves to the ready-for-charged state unless it is already charged or a
    /// graph reference is missing.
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

    /// <summary>
    /// The base class handles every event first; then a load event triggers the full refresh and
    /// events from the minigame are passed to NewFAPEvent.
    /// </summary>
    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        base.NewEvent(logicEvent);

        if (logicEvent is ObjectLoadedLogicEvent)
            AfterLoadedFromDisk();

        BaseFapEvent fapEvent = logicEvent as BaseFapEvent;

        if (fapEvent == null)
            return;

        NewFAPEvent(fapEvent);
    }

    /// <summary>
    /// Object action values not listed in the switch are ignored.
    /// </summary>
    private void NewFAPEvent(BaseFapEvent fapEvent)
    {
        if (fapEvent == null)
            return;

        if (fapEvent is FapHintClickEvent)
        {
            HintClick();
            return;
        }

        if (fapEvent is FapObjectActionEvent)
        {
            FapObjectActionEvent objEvent = fapEvent as FapObjectActionEvent;

            switch (objEvent.ObjectAction)
            {
                case FapObjectActionEnum.CollectItem:
                    CollectItem(objEvent.ComponentID);
                    break;
                case FapObjectActionEnum.PlaceItem:
                    PlaceItem(objEvent.ComponentID);
                    break;
                case FapObjectActionEnum.SilhouetteEnter:
                    SilhouetteEnter(objEvent.ComponentID);
                    break;
                case FapObjectActionEnum.SilhouetteExit:
                    SilhouetteExit(objEvent.ComponentID);
                    break;
                case FapObjectActionEnum.TakeItemIntoHand:
                    TakeItemIntoHand(objEvent.ComponentID);
                    break;
            }
            return;
        }
    }

    /// <summary>
    /// Does nothing when the hand is already empty, so the cursor is restored only when an item was
    /// actually held.
    /// </summary>
    public void ClearHand()
    {
        if (_itemInHand == null)
            return;

        _itemInHand = null;

        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
    }

    /// <summary>
    /// Restores runtime entries from one string: a count line, then three lines per item with its
    /// itemID, collected flag and placed flag. A null or wrongly sized array starts a new game.
    /// This method only sets state; visuals are rebuilt by FullRefreshAccordingToCurrentDescriptors
    /// when an ObjectLoadedLogicEvent arrives.
    /// </summary>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        if (dataHolders == null)
        {
            //nothing saved, this is actually ok outcome, just start over minigame
            StartNewMinigameGame();
            return;
        }

        if (dataHolders.Length != 1)
        {
            //but if we have something saved, it should be fine
            StartNewMinigameGame();
            return;
        }

        StringReader reader = null;

        try
        {
            reader = new StringReader(dataHolders[0]);

            CurrentItemsDescriptors.Clear();
            // If the string is empty, ReadLine returns null and int.Parse throws, so the catch
            // below starts a new game.
            int numberOfEntries = int.Parse(reader.ReadLine());

            for (int i = 0; i < numberOfEntries; i++)
            {
                FAPItemDescriptor fapItemDescriptor = FindFapItemDescriptorByID(reader.ReadLine()); //find fap item descriptor first, then look for opening new instance - because we need to TELLL a descriptor

                // An ID missing from the authored list aborts the load; StartNewMinigameGame in
                // the catch then clears any partly rebuilt entries.
                if (fapItemDescriptor == null)
                    throw new Exception("Corrupted data");

                FAPCurrentItemDescriptor currentDescriptor = new FAPCurrentItemDescriptor();

                currentDescriptor.collected = bool.Parse(reader.ReadLine());
                currentDescriptor.placed = bool.Parse(reader.ReadLine());
                currentDescriptor.fapItemDesscriptor = fapItemDescriptor;

                CurrentItemsDescriptors.Add(currentDescriptor);
            }
        }
        catch
        {
            //unexpected stuff, restart game
            StartNewMinigameGame();
        }
        finally
        {
            // The reader is closed on success and after the fallback alike.
            if (reader != null)
                reader.Close();
        }

        //finally, before we "display" minigame , check if we are not at the end situation
        if (AllItemsCollected() && AllItemsPlaced())
            EndMinigame();

    }

    /// <summary>
    /// Writes the format LoadObjectFromSavedData reads. One item with ID "cup", collected but not
    /// placed, saves as the lines "1", "cup", "True", "False". An empty list saves as null, which
    /// loading treats as a fresh start.
    /// </summary>
    public override string[] GetObjectDataForSaving()
    {
        if (CurrentItemsDescriptors.Count <= 0)
            return null;

        string[] saveDataHolder = new string[1];
        StringBuilder builder = new StringBuilder();

        builder.AppendLine(CurrentItemsDescriptors.Count.ToString());
        foreach (var entry in CurrentItemsDescriptors)
        {
            builder.AppendLine(entry.fapItemDesscriptor.itemID);
            // bool.ToString writes "True" or "False", which bool.Parse reads back on load.
            builder.AppendLine(entry.collected.ToString());
            builder.AppendLine(entry.placed.ToString());
        }

        saveDataHolder[0] = builder.ToString();
        return saveDataHolder;
    }
}
