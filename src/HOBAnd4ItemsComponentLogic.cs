/*
 * Runs a four-stage hidden-object minigame over a list of configured item descriptors, each
 * wrapped in a runtime record that holds five progress flags. Click handlers called from the scene
 * move items between a hand (an item texture shown as the cursor) and their targets, and set those
 * flags. LateUpdate drops whatever is held when a mouse press is not claimed by a pick-up. The
 * current stage has no field of its own: IntroPhaseDone, HoBPhaseDone, OutroPhaseDone and
 * FinalObjectTaken are checked in that order, and FullRefreshAccordingToCurrentDescriptors redraws
 * every object from the first stage still unfinished. Progress is saved as one text block of
 * per-record flags and rebuilt against the configured descriptors on load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
///     This Minigame is similar to HOBComponentLogic.
///     First you find for every group Descriptor
///     one firstPhaseSceneItem and place it on fist phasePanelItem. Then You go to
///     place objects phase, where we stay in inventory,
///     but We need to put some items back to scene. After placing all 4 objects,
///     we are in last phase, where we find last item and click to
///     it and this ends minigame
/// </summary>
public class HOBAnd4ItemsComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Expected number of configured descriptors. StartNewMinigameGame only logs an error when the
    /// list has another size, and it still builds runtime records for whatever is there.
    /// </summary>
    private const int ExactNumberOfDesc = 4;


    /// <summary>
    /// Configured groups that the runtime records point at. The loader finds them again by itemID
    /// and takes the first match, so each id must be unique for loading to restore the right group.
    /// </summary>
    [SerializeField] private List<HOBAnd4ItemsSpecialItemDescriptor> _hobAnd4ItemsDescriptors = new List<HOBAnd4ItemsSpecialItemDescriptor>();

    /// <summary>
    /// Object clicked in the last stage. FullRefresh gives it the (false, true) argument pair only
    /// after all outro placements are done and before it is taken; in every earlier stage it gets
    /// (true, false).
    /// </summary>
    [SerializeField] private PlaneTextureObject _finalItemObject;

    /// <summary>
    /// Text object that RefreshWhenInAfterOutroPhase fills with FinalItemTextKey once the outro
    /// stage is finished.
    /// </summary>
    [SerializeField] private PlaneTextObject _finalItemTextObject;

    [SerializeField] private string _finalItemTextKey;

    /// <summary>
    /// Sound played each time a HOB-stage object is collected.
    /// </summary>
    [SerializeField] private string _pickItemAudioItem;

    /// <summary>
    /// Alpha curve handed to the fade order for a collected HOB object. The default goes from 1 at
    /// key time 0 to 0 at key time 1.
    /// </summary>
    [SerializeField] private AnimationCurve _collectedItemAlphaAnim = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

    /// <summary>
    /// Fade length in seconds, passed with the curve. The property setter clamps negative values to
    /// 0, but a value set in the inspector bypasses that setter.
    /// </summary>
    [SerializeField] private float _collectedItemAnimDuration = 0.5f;

    /// <summary>
    /// Hint button graph. RechargeHint moves it to the ready-for-charged node unless it already
    /// sits at the charged node. If any of these three fields is unset, recharge is skipped without
    /// a message.
    /// </summary>
    [SerializeField] private StateGraph _minigameHintStateGraph;

    [SerializeField] private StateGraphNode _readyForChargedStateNode;

    [SerializeField] private StateGraphNode _hintChargedStateNode;

    /// <summary>
    ///     When signal received does something defined by SignalEvents
    /// </summary>
    [SerializeField] private string _signalWhenEnteringLastPhase = "lastPhaseEnter";

    /// <summary>
    /// Raised after the HOB stage finishes, just before the refresh that draws the placing-back
    /// stage.
    /// </summary>
    [SerializeField] private string _signalWhenEnteringPlacingBackPhase = "placingBackPhase";

    /// <summary>
    /// Hint particle id. When it is empty, HintClick still schedules a recharge but highlights
    /// nothing and plays no sound.
    /// </summary>
    [SerializeField] private string _hintParticleID;

    /// <summary>
    /// The next three ids are used on every HOB collection: a burst at the mouse, a trail from the
    /// mouse to the word in the list, and an erase effect across that word.
    /// </summary>
    [SerializeField] private string _collectedItemGlobalParticle;

    [SerializeField] private string _collectItemTrailparticle;

    [SerializeField] private string _textEraseParticle;


    /// <summary>
    /// Seconds between the last intro placement and the refresh that switches the scene to the HOB
    /// stage; the default is 3.
    /// </summary>
    [SerializeField] private float _waitForFullRefreshAfterFirstPhase = 3f;


    /// <summary>
    /// Particle and sound (next field) used where an outro item is put back into the scene.
    /// </summary>
    [SerializeField] private string _placeOutroPhaseItemParticle = "MK_scene_place";

    [SerializeField] private string _placeOutroPhaseAudioItem = "place_object";


    /// <summary>
    /// Runtime progress records, one per non-null configured descriptor, kept in configured order.
    /// They are rebuilt by StartNewMinigameGame or by loading, and the hint searches walk them by
    /// index.
    /// </summary>
    private List<HOBAnd4ItemsCurrentSpecialItemDescriptor> _hobAnd4ItemsCurrentDescriptors =
        new List<HOBAnd4ItemsCurrentSpecialItemDescriptor>();

    /// <summary>
    /// Particle played by MoveFromHobToPlacingBackPhase at a fixed screen point between its two
    /// waits.
    /// </summary>
    [SerializeField] private string _InvTransitGlobParticle = "MK2_InventoryTransition";

    /// <summary>
    /// Set by a pick-up handler so that LateUpdate does not drop the item on the same press.
    /// LateUpdate resets it to false on the first press it sees while it is set.
    /// </summary>
    private bool _doNotClearHandInLateUpdate;

    /// <summary>
    /// Set when the final object is clicked and required by EndingCondition. GetObjectDataForSaving
    /// does not write it.
    /// </summary>
    private bool _finalObectTaken;
    /// <summary>
    /// Record whose first-phase item is on the cursor, or null. Only one intro item is held at a
    /// time.
    /// </summary>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor _introPhaseItemInHand;

    /// <summary>
    /// Record whose second-phase panel item is on the cursor, or null. It is kept apart from the
    /// intro hand, and ClearHand empties both.
    /// </summary>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor _outroPhaseItemInHand;

    public string InvTransitGlobParticle
    {
        get { return _InvTransitGlobParticle; }
        set { _InvTransitGlobParticle = value; }
    }

    public string PlaceOutroPhaseAudioItem
    {
        get { return _placeOutroPhaseAudioItem; }
        set { _placeOutroPhaseAudioItem = value; }
    }

    public string PlaceOutroPhaseItemParticle
    {
        get { return _placeOutroPhaseItemParticle; }
        set { _placeOutroPhaseItemParticle = value; }
    }

    public float WaitForFullRefreshAfterFirstPhase
    {
        get { return _waitForFullRefreshAfterFirstPhase; }
        set { _waitForFullRefreshAfterFirstPhase = value; }
    }

    public string SignalWhenEnteringPlacingBackPhase
    {
        get { return _signalWhenEnteringPlacingBackPhase; }
        set { _signalWhenEnteringPlacingBackPhase = value; }
    }

    public List<HOBAnd4ItemsSpecialItemDescriptor> HobAnd4ItemsDescriptors
    {
        get
        {
            // Replaces a null list with an empty one, so loops over the descriptors never meet
            // null.
            if (_hobAnd4ItemsDescriptors == null) _hobAnd4ItemsDescriptors = new List<HOBAnd4ItemsSpecialItemDescriptor>();
            return _hobAnd4ItemsDescriptors;
        }
        set { _hobAnd4ItemsDescriptors = value; }
    }

    public PlaneTextureObject FinalItemObject
    {
        get { return _finalItemObject; }
        set { _finalItemObject = value; }
    }

    public string FinalItemTextKey
    {
        get { return _finalItemTextKey; }
        set { _finalItemTextKey = value; }
    }

    public PlaneTextObject FinalItemTextObject
    {
        get { return _finalItemTextObject; }
        set { _finalItemTextObject = value; }
    }

    public string PickItemAudioItem
    {
        get { return _pickItemAudioItem; }
        set { _pickItemAudioItem = value; }
    }

    public AnimationCurve CollectedItemAlphaAnim
    {
        get { return _collectedItemAlphaAnim; }
        set { _collectedItemAlphaAnim = value; }
    }

    public float CollectedItemAnimDuration
    {
        get { return _collectedItemAnimDuration; }
        // Negative durations are clamped to 0. For example, assigning -1 stores 0.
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

    public string HintParticleID
    {
        get { return _hintParticleID; }
        set
        {
            // A null assignment is ignored and the old id is kept. An empty string is stored, and
            // HintClick then highlights nothing. The three setters below follow the same rule.
            if (value == null) return;

            _hintParticleID = value;
        }
    }

    public string CollectedItemGlobalParticle
    {
        get { return _collectedItemGlobalParticle; }
        set
        {
            if (value == null) return;

            _collectedItemGlobalParticle = value;
        }
    }

    public string TextEraseParticle
    {
        get { return _textEraseParticle; }
        set
        {
            if (value == null) return;

            _textEraseParticle = value;
        }
    }

    public string CollectItemTrailParticle
    {
        get { return _collectItemTrailparticle; }
        set
        {
            if (value == null) return;

            _collectItemTrailparticle = value;
        }
    }


    public string SignalWhenEnteringLastPhase
    {
        get { return _signalWhenEnteringLastPhase; }
        set { _signalWhenEnteringLastPhase = value; }
    }

    public List<HOBAnd4ItemsCurrentSpecialItemDescriptor> HobAnd4ItemsCurrentDescriptors
    {
        get
        {
            // Same lazy replacement as HobAnd4ItemsDescriptors. Every stage check and hint search
            // goes through this getter.
            if (_hobAnd4ItemsCurrentDescriptors == null)
                _hobAnd4ItemsCurrentDescriptors = new List<HOBAnd4ItemsCurrentSpecialItemDescriptor>();
            return _hobAnd4ItemsCurrentDescriptors;
        }
        set { _hobAnd4ItemsCurrentDescriptors = value; }
    }

    public bool FinalObjectTaken
    {
        get { return _finalObectTaken; }
        set { _finalObectTaken = value; }
    }

    public bool DoNotClearHandInLateUpdate
    {
        get { return _doNotClearHandInLateUpdate; }
        set { _doNotClearHandInLateUpdate = value; }
    }

    public HOBAnd4ItemsCurrentSpecialItemDescriptor IntroPhaseItemInHand
    {
        get { return _introPhaseItemInHand; }
        set { _introPhaseItemInHand = value; }
    }

    public HOBAnd4ItemsCurrentSpecialItemDescriptor OutroPhaseItemInHand
    {
        get { return _outroPhaseItemInHand; }
        set { _outroPhaseItemInHand = value; }
    }

    /// <summary>
    /// Runs when GetMousePressedDown reports a press. A press on a wrong target makes its handler
    /// return without change, and LateUpdate then returns the held item. A correct placement has
    /// already called ClearHand itself, so the second call finds nothing held.
    /// </summary>
    private void LateUpdate()
    {
        if (!MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown()) return;
        if (DoNotClearHandInLateUpdate)
        {
            // The press that picked an item up is consumed here, so the item stays on the cursor
            // until the next press.
            DoNotClearHandInLateUpdate = false;
            return;
        }

        ClearHand();
    }

    public override void Start()
    {
        base.Start();
        // Paired with the deactivation in EndMinigame, or in OnDestroy when the minigame is
        // destroyed before it ends.
        MonoSingleton<RapidClickManager>.Instance.ActivateClickManagerFromOutside();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // When MinigameEnded is true, the click manager is not deactivated here, because
        // EndMinigame deactivates it on its own path.
        if (!MinigameEnded)
            MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    public override void EndMinigame()
    {
        base.EndMinigame();
        MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    /// <summary>
    /// Returns false at the first missing field and logs a warning that names it. Checks run top to
    /// bottom, so a descriptor missing several fields reports only the first. StartNewMinigameGame
    /// only logs the result: a failing non-null descriptor still gets a runtime record.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(HOBAnd4ItemsSpecialItemDescriptor descriptor)
    {
        if (descriptor == null)
        {
            Debug.LogWarning("Checking neccessary field of HOBAnd4Items descriptor, but entire descriptor is null.");
            return false;
        }

        // The id is required because saving writes it and loading finds the descriptor by it.
        if (string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("In HOBAnd4Items Descriptors is object with null or empty ID");
            return false;
        }

        if (descriptor.firstPhasePanelItem == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined firstPhasePanelItem.");
            return false;
        }

        if (descriptor.firstPhaseSceneItem == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined firstPhaseSceneItem.");
            return false;
        }

        if (descriptor.firstPhaseItemTexture == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined firstPhaseItemTexture.");
            return false;
        }

        if (descriptor.secondPhasePanelItem == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined secondPhasePanelItem.");
            return false;
        }

        if (descriptor.secondPhaseSceneItem == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined secondPhaseSceneItem.");
            return false;
        }

        if (descriptor.secondPhaseItemTexture == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined secondPhaseItemTexture.");
            return false;
        }

        // The three HOB objects, their texts and their cross lines are used together by
        // HOBPhaseObjectClick and the refresh helpers, so each one of the nine must be set.
        if (descriptor.hobItem1Object == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem1Object.");
            return false;
        }

        if (descriptor.hobItem2Object == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem2Object.");
            return false;
        }

        if (descriptor.hobItem3Object == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem3Object.");
            return false;
        }

        if (descriptor.hobItem1Text == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem1Text.");
            return false;
        }

        if (descriptor.hobItem2Text == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem2Text.");
            return false;
        }

        if (descriptor.hobItem3Text == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem3Text.");
            return false;
        }

        if (descriptor.hobItem1CrossLine == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem1CrossLine.");
            return false;
        }

        if (descriptor.hobItem2CrossLine == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem2CrossLine.");
            return false;
        }

        if (descriptor.hobItem3CrossLine == null)
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem3CrossLine.");
            return false;
        }

        // These keys are written into the three text objects on every full refresh by InitRefresh.
        if (string.IsNullOrEmpty(descriptor.hobItem1TextKey))
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem1TextKey.");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.hobItem2TextKey))
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem2TextKey.");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.hobItem3TextKey))
        {
            Debug.LogWarning("HOBAnd4Items descriptor with id:" + descriptor.itemID + " does not have defined hobItem3TextKey.");
            return false;
        }

        return true;
    }

    /// <summary>
    ///     Checks if all descriptors has IntroPhaseDone true.
    /// </summary>
    /// <returns></returns>
    private bool IntroPhaseDone()
    {
        // With an empty list this returns true, as do HoBPhaseDone and OutroPhaseDone, so an empty
        // configuration counts as finished up to the final object.
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            if (!item.IntroPhaseDone)
                return false;
        }

        return true;
    }

    /// <summary>
    ///     Checks if all desctriptors has hobItems set done
    /// </summary>
    /// <returns></returns>
    private bool HoBPhaseDone()
    {
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            // A record counts as finished only when all three of its objects are collected.
            if (!item.HobItem1Collected || !item.HobItem2Collected || !item.HobItem3Collected)
                return false;
        }

        return true;
    }

    /// <summary>
    ///     Checks if outro phase done for every descriptor
    /// </summary>
    /// <returns></returns>
    private bool OutroPhaseDone()
    {
        // True once every record has its second-phase item placed back. It is the last check
        // before the final object in HintClick, FullRefresh and EndingCondition.
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            if (!item.OutroPhaseDone)
                return false;
        }

        return true;
    }

    private HOBAnd4ItemsCurrentSpecialItemDescriptor CreateNewCurrentDescriptor(HOBAnd4ItemsSpecialItemDescriptor item)
    {
        // Null input gives null, which StartNewMinigameGame logs and does not add.
        if (item == null) return null;
        // All five flags start false, the same fresh state the loader builds from text that holds
        // only False values.
        var currDescriptor = new HOBAnd4ItemsCurrentSpecialItemDescriptor();
        currDescriptor.descriptor = item;
        currDescriptor.IntroPhaseDone = false;
        currDescriptor.OutroPhaseDone = false;
        currDescriptor.HobItem1Collected = false;
        currDescriptor.HobItem2Collected = false;
        currDescriptor.HobItem3Collected = false;
        return currDescriptor;
    }

    /// <summary>
    /// Rebuilds progress from scratch: one record per non-null configured descriptor, in configured
    /// order. Configuration problems (count other than 4, missing fields, missing final object,
    /// final text or key) are only logged, so play continues with whatever is set. The method ends
    /// by recharging the hint.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        // Clearing first matters because LoadObjectFromSavedData falls back here after a partial
        // read that may already have added records.
        HobAnd4ItemsCurrentDescriptors.Clear();
        if (HobAnd4ItemsDescriptors.Count != ExactNumberOfDesc)
            Debug.LogError("HOBAnd4Items Has not exact number of descriptors!" + ExactNumberOfDesc);
        foreach (var item in HobAnd4ItemsDescriptors)
        {
            if (!HasNeccessaryDescriptorFields(item))
                Debug.LogError("HOBAnd4Items Descriptor Not correct!");

            var currDescriptor = CreateNewCurrentDescriptor(item);
            if (currDescriptor == null)
                Debug.LogError("CurrentFirstSpecialItem Not Created!");
            else
                HobAnd4ItemsCurrentDescriptors.Add(currDescriptor);
        }

        if (FinalItemObject == null)
            Debug.LogError("Final item null!");

        if (FinalItemTextObject == null)
            Debug.LogError("Final item text null!");

        if (string.IsNullOrEmpty(FinalItemTextKey))
            Debug.LogError("Final item text key IsNullOrEmpty!");

        // A new game starts with the hint charged unless Expert difficulty or missing graph setup
        // stops RechargeHint.
        RechargeHint();
    }

    /// <summary>
    ///     If no hint is charged in minigame will be now.
    /// </summary>
    private void RechargeHint()
    {
        // Expert profiles never get an automatic recharge, neither here nor after the wait in
        // WaitForRecharge, which ends in this method.
        if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == ProfileDifficultyEnum.Expert)
            return;
        if (HintStateGraph == null) return;

        if (HintReadyForChargedStateNode == null) return;

        if (HintChargedStateNode == null) return;

        // Nodes are compared by StateID. A graph already at the charged node is left there, and
        // any other state is moved to ready-for-charged.
        if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID)) return;

        HintStateGraph.MoveToAnotherState(HintReadyForChargedStateNode.StateID);
    }

    /// <summary>
    ///     On hinc click, play hint particle and sound bofore some item to progres to next phase
    /// </summary>
    public void HintClick()
    {
        // The recharge timer starts before any check, so a click schedules a recharge even when
        // nothing is highlighted.
        StartCoroutine(WaitForRecharge());

        if (string.IsNullOrEmpty(HintParticleID))
            return;

        // The first unfinished stage decides what is highlighted, in the same order as
        // FullRefresh. Each search starts at a random record index and wraps around, so repeated
        // hints do not always point at the first unfinished group.
        if (!IntroPhaseDone())
        {
            var currItem =
                FindClosestNotUsedIntroPhaseItem(RandomGenerators.MultipurposeRandomGenerator.Next(0, HobAnd4ItemsCurrentDescriptors.Count));
            if (currItem == null) return;

            if (currItem.descriptor == null) return;

            // Both the panel slot and the scene item of one unplaced group are highlighted: where
            // the item is and where it goes.
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                currItem.descriptor.firstPhasePanelItem);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                currItem.descriptor.firstPhaseSceneItem);
            AudioManager.PlaySound(HintAudioItem);
            return;
        }

        if (!HoBPhaseDone())
        {
            var currItem = FindClosestNotCollectedHobItem(RandomGenerators.MultipurposeRandomGenerator.Next(0, HobAnd4ItemsCurrentDescriptors.Count));
            if (currItem == null) return;

            if (currItem.descriptor == null) return;

            // Only the first uncollected of the group's three objects is highlighted, checked in
            // the order 1, 2, 3.
            if (!currItem.HobItem1Collected)
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                    currItem.descriptor.hobItem1Object);
            else if (!currItem.HobItem2Collected)
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                    currItem.descriptor.hobItem2Object);
            else if (!currItem.HobItem3Collected)
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                    currItem.descriptor.hobItem3Object);


            AudioManager.PlaySound(HintAudioItem);
            return;
        }

        if (!OutroPhaseDone())
        {
            var currItem =
                FindClosestNotUsedOutroPhaseItem(RandomGenerators.MultipurposeRandomGenerator.Next(0, HobAnd4ItemsCurrentDescriptors.Count));
            if (currItem == null) return;

            if (currItem.descriptor == null) return;

            // Both the second-phase panel item and its scene slot are highlighted.
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                currItem.descriptor.secondPhasePanelItem);
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID,
                currItem.descriptor.secondPhaseSceneItem);

            AudioManager.PlaySound(HintAudioItem);
            return;
        }

        // After all three stages, the final object is highlighted until it is taken. After that a
        // click shows nothing and plays no sound.
        if (!FinalObjectTaken)
        {
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, FinalItemObject);

            AudioManager.PlaySound(HintAudioItem);
        }
    }

    /// <summary>
    ///     Coroutine that after some hintrecharge time removes old hint state and replace with charged one.
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitForRecharge()
    {
        // Same guards as RechargeHint, so no wait starts when the graph or a node is missing or
        // the hint is already charged. Every HintClick and every load that passes these guards
        // starts its own wait, so several can run at once.
        if (HintStateGraph == null) yield break;

        if (HintReadyForChargedStateNode == null) yield break;

        if (HintChargedStateNode == null) yield break;

        if (HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID)) yield break;

        // Waits the recharge time from the active profile. RechargeHint then checks the graph
        // again, because the state may have changed during the wait.
        yield return new WaitForSeconds(
            MonoSingleton<ProfileManager>.Instance.ActiveProfile.QueryHintRechargeTimeInMinigameFromThisProfile());

        RechargeHint();
    }

    /// <summary>
    ///     Finds closes not used OutroPhaseDone item
    /// </summary>
    /// <param name="startIndex"></param>
    /// <returns></returns>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor FindClosestNotUsedOutroPhaseItem(int startIndex)
    {
        // Clamps the start into the valid index range, scans from there to the end, then from 0 up
        // to the start, and returns the first record without OutroPhaseDone; it returns null when
        // all are done. Example with four records and start 2, where records 2 and 3 are done and
        // 0 is not: the first loop finds nothing, and the second returns record 0.
        int realStart = Mathf.Clamp(startIndex, 0, HobAnd4ItemsCurrentDescriptors.Count - 1);
        for (var i = realStart; i < HobAnd4ItemsCurrentDescriptors.Count; i++)
        {
            if (HobAnd4ItemsCurrentDescriptors[i].OutroPhaseDone) continue;
            return HobAnd4ItemsCurrentDescriptors[i];
        }

        for (var i = 0; i < realStart; i++)
        {
            if (HobAnd4ItemsCurrentDescriptors[i].OutroPhaseDone) continue;
            return HobAnd4ItemsCurrentDescriptors[i];
        }

        return null;
    }

    /// <summary>
    ///     Finds closes Item not mangaed in HobPhase
    /// </summary>
    /// <param name="startIndex"></param>
    /// <returns></returns>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor FindClosestNotCollectedHobItem(int startIndex)
    {
        // Same wrap-around search as the outro version. Here a record counts as unfinished when
        // any of its three collected flags is still false.
        int realStart = Mathf.Clamp(startIndex, 0, HobAnd4ItemsCurrentDescriptors.Count - 1);
        for (var i = realStart; i < HobAnd4ItemsCurrentDescriptors.Count; i++)
        {
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem1Collected) return HobAnd4ItemsCurrentDescriptors[i];
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem2Collected) return HobAnd4ItemsCurrentDescriptors[i];
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem3Collected) return HobAnd4ItemsCurrentDescriptors[i];
        }

        for (var i = 0; i < realStart; i++)
        {
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem1Collected) return HobAnd4ItemsCurrentDescriptors[i];
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem2Collected) return HobAnd4ItemsCurrentDescriptors[i];
            if (!HobAnd4ItemsCurrentDescriptors[i].HobItem3Collected) return HobAnd4ItemsCurrentDescriptors[i];
        }

        return null;
    }

    /// <summary>
    ///     Finds closes not used IntoPhaseDone item
    /// </summary>
    /// <param name="startIndex"></param>
    /// <returns></returns>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor FindClosestNotUsedIntroPhaseItem(int startIndex)
    {
        // Same wrap-around search, returning the first record whose intro item is not yet placed.
        int realStart = Mathf.Clamp(startIndex, 0, HobAnd4ItemsCurrentDescriptors.Count - 1);
        for (var i = realStart; i < HobAnd4ItemsCurrentDescriptors.Count; i++)
        {
            if (HobAnd4ItemsCurrentDescriptors[i].IntroPhaseDone) continue;
            return HobAnd4ItemsCurrentDescriptors[i];
        }

        for (var i = 0; i < realStart; i++)
        {
            if (HobAnd4ItemsCurrentDescriptors[i].IntroPhaseDone) continue;
            return HobAnd4ItemsCurrentDescriptors[i];
        }

        return null;
    }

    /// <summary>
    ///     On click at object on scene in first phase show it in mouse
    /// </summary>
    /// <param name="componentID"></param>
    public void IntroPhaseSceneObjectClick(string componentID)
    {
        // Ignores ids that match no record and items already placed.
        var foundDescriptor = FindHOBAnd4CurrentDescriptorByIntroPhaseSceneObjectID(componentID);
        if (foundDescriptor == null) return;

        if (foundDescriptor.IntroPhaseDone) return;

        // The record goes into the hand and its texture, shifted by its offset, becomes the
        // cursor. The scene item then gets the (true, false) pair that refresh gives placed items;
        // ClearHand gives it back (false, true) if it is not placed.
        IntroPhaseItemInHand = foundDescriptor;
        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(
            IntroPhaseItemInHand.descriptor.firstPhaseItemTexture,
            IntroPhaseItemInHand.descriptor.firstPhaseItemTextureOffset);
        // Keeps LateUpdate from dropping the item on this same press.
        DoNotClearHandInLateUpdate = true;
        GeneralCommands.SetVisibleAndEnabled(true, IntroPhaseItemInHand.descriptor.firstPhaseSceneItem, true, false);
    }

    /// <summary>
    ///     If in hadnd is item which can be placed on panel, place it down and raise some signal if every descriptor is in
    ///     IntroPhaseDone
    /// </summary>
    /// <param name="componentID"></param>
    public void IntroPhasePanelObjectClick(string componentID)
    {
        // Only the panel slot of the held record's own descriptor accepts the item. Any other id
        // leaves the hand unchanged here.
        if (IntroPhaseItemInHand == null) return;

        if (!componentID.Equals(IntroPhaseItemInHand.descriptor.firstPhasePanelItem.ArchitectureComponentID)) return;

        IntroPhaseItemInHand.IntroPhaseDone = true;
        // Unless the descriptor sets noGraphicChangeOnFirstPhaseDone, the panel item gets the
        // (true, false) pair at once, without waiting for a refresh.
        if (!IntroPhaseItemInHand.descriptor.noGraphicChangeOnFirstPhaseDone)
            GeneralCommands.SetVisibleAndEnabled(true, IntroPhaseItemInHand.descriptor.firstPhasePanelItem, true,
                false);
        // When this was the last intro placement, the switch to the HOB stage waits
        // WaitForFullRefreshAfterFirstPhase seconds (3 by default) instead of refreshing at once.
        if (IntroPhaseDone())
            StartCoroutine(WaitThenFullRefresh(WaitForFullRefreshAfterFirstPhase));

        // The group's own signal is raised on every placement. It has to come before ClearHand,
        // which sets IntroPhaseItemInHand to null; ClearHand then leaves the scene item alone
        // because IntroPhaseDone is already true.
        NewEvent(new SignalEvent(this, IntroPhaseItemInHand.descriptor.signalWhenFirstPhaseDone));
        ClearHand();
    }

    private IEnumerator WaitThenFullRefresh(float waitSec)
    {
        // The refresh after the wait reads the flags as they are then, not as they were when the
        // coroutine started.
        yield return new WaitForSeconds(waitSec);

        FullRefreshAccordingToCurrentDescriptors();
    }

    /// <summary>
    ///     Called on clicks on HobPhaseObject
    /// </summary>
    /// <param name="componentID"></param>
    public void HOBPhaseObjectClick(string componentID)
    {
        int whichHob;
        // whichHob tells which of the group's three objects matched: 0, 1 or 2.
        var item = FindHOBAnd4CurrentDescriptorByHOBPhaseObjectID(componentID, out whichHob);
        if (item == null) return;

        // A group with all three objects collected ignores further clicks on its objects.
        if (item.HobItem1Collected && item.HobItem2Collected && item.HobItem3Collected)
            return;
        if (whichHob == -1)
            return;

        // The three branches differ only in the object, cross line and text they use. The object
        // gets (false, false) plus a fade, and the cross line gets (false, true). The trail runs
        // from the mouse to 75 units left of the word, and the erase effect sweeps from 75 left to
        // 75 right. For a word at (200, 100, 0), the trail ends at (125, 100, 0) and the erase
        // runs to (275, 100, 0).
        if (whichHob == 0) //collect hob1
        {
            item.HobItem1Collected = true;

            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem1Object, false, false);
            GeneralCommands.ApplyLogicOrder(true, item.descriptor.hobItem1Object,
                GeneralCommands.CreateChangeAlphaLogicOrderOverTime(item.descriptor.hobItem1Object,
                    CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));
            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem1CrossLine, false, true);

            Vector3 sceneObjectPos =
                GeneralCommands.Get_SceneObjectTransormPosition(item.descriptor.hobItem1Text);

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle,
                GlobalParticleManager.MousePositionForGlobalParticle());
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectItemTrailParticle,
                GlobalParticleManager.MousePositionForGlobalParticle(), sceneObjectPos + new Vector3(-75, 0, 0));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(
                TextEraseParticle, sceneObjectPos + new Vector3(-75, 0, 0),
                sceneObjectPos + new Vector3(75, 0, 0));

            AudioManager.PlaySound(PickItemAudioItem);
        }
        else if (whichHob == 1) //collect hob2
        {
            item.HobItem2Collected = true;

            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem2Object, false, false);
            GeneralCommands.ApplyLogicOrder(true, item.descriptor.hobItem2Object,
                GeneralCommands.CreateChangeAlphaLogicOrderOverTime(item.descriptor.hobItem2Object,
                    CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));
            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem2CrossLine, false, true);

            Vector3 sceneObjectPos =
                GeneralCommands.Get_SceneObjectTransormPosition(item.descriptor.hobItem2Text);

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle,
                GlobalParticleManager.MousePositionForGlobalParticle());
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectItemTrailParticle,
                GlobalParticleManager.MousePositionForGlobalParticle(), sceneObjectPos + new Vector3(-75, 0, 0));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(
                TextEraseParticle, sceneObjectPos + new Vector3(-75, 0, 0),
                sceneObjectPos + new Vector3(75, 0, 0));

            AudioManager.PlaySound(PickItemAudioItem);
        }
        else if (whichHob == 2) //collect hob3
        {
            item.HobItem3Collected = true;

            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem3Object, false, false);
            GeneralCommands.ApplyLogicOrder(true, item.descriptor.hobItem3Object,
                GeneralCommands.CreateChangeAlphaLogicOrderOverTime(item.descriptor.hobItem3Object,
                    CollectedItemAnimDuration, CollectedItemAlphaAnim, false, 0));
            GeneralCommands.SetVisibleAndEnabled(true, item.descriptor.hobItem3CrossLine, false, true);

            Vector3 sceneObjectPos =
                GeneralCommands.Get_SceneObjectTransormPosition(item.descriptor.hobItem3Text);

            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle,
                GlobalParticleManager.MousePositionForGlobalParticle());
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectItemTrailParticle,
                GlobalParticleManager.MousePositionForGlobalParticle(), sceneObjectPos + new Vector3(-75, 0, 0));
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(
                TextEraseParticle, sceneObjectPos + new Vector3(-75, 0, 0),
                sceneObjectPos + new Vector3(75, 0, 0));

            AudioManager.PlaySound(PickItemAudioItem);
        }


        // Checked after every collection. Only the click that completes the last group starts the
        // transition, because after it every group returns early at the all-collected check.
        if (HoBPhaseDone())
            StartCoroutine(MoveFromHobToPlacingBackPhase());
    }

    private IEnumerator MoveFromHobToPlacingBackPhase()
    {
        // Fixed timing: 4 s after the last collection the transition particle plays at (0, -384),
        // and 1 s later the placing-back signal is raised. The refresh that follows takes the
        // outro branch, since every HOB flag is set.
        yield return new WaitForSeconds(4);

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(InvTransitGlobParticle,
            new Vector2(0, -384));

        yield return new WaitForSeconds(1);

        NewEvent(new SignalEvent(this, SignalWhenEnteringPlacingBackPhase));
        FullRefreshAccordingToCurrentDescriptors();
    }

    /// <summary>
    ///     On click on panelObjectInSecondPhase, put in hand it's sceneObjct counterpart
    /// </summary>
    /// <param name="componentID"></param>
    public void OutroPhasePanelObjectClick(string componentID)
    {
        // Picks up a second-phase item from the panel, ignoring unknown ids and groups already
        // placed. The cursor shows its texture at its offset. The panel item gets (true, false)
        // while held, and ClearHand restores it with (false, true) if it is not placed.
        var item = FindHOBAnd4CurrentDescriptorByOutroPhasePanelObjectID(componentID);
        if (item == null) return;

        if (item.OutroPhaseDone) return;

        OutroPhaseItemInHand = item;
        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(OutroPhaseItemInHand.descriptor.secondPhaseItemTexture,
            OutroPhaseItemInHand.descriptor.secondPhaseItemTextureOffset);
        // Keeps LateUpdate from dropping the item on this same press.
        DoNotClearHandInLateUpdate = true;
        GeneralCommands.SetVisibleAndEnabled(true, OutroPhaseItemInHand.descriptor.secondPhasePanelItem, true, false);
    }

    /// <summary>
    ///     On click on object in scene where previously holded item should be placed, if item was in hand at all,
    ///     place it down, and if every descriptor is in OutroPhaseDone, procede to last phase
    /// </summary>
    /// <param name="componentID"></param>
    public void OutroPhaseSceneObjectClick(string componentID)
    {
        if (OutroPhaseItemInHand == null) return;

        // Only the scene slot of the held record's own descriptor accepts the item.
        if (!componentID.Equals(OutroPhaseItemInHand.descriptor.secondPhaseSceneItem.ArchitectureComponentID)) return;

        OutroPhaseItemInHand.OutroPhaseDone = true;

        // The slot gets (false, false), the same pair RefreshWhenInOutroPhase gives a finished
        // slot. The place particle and sound are played at its position.
        GeneralCommands.SetVisibleAndEnabled(true, OutroPhaseItemInHand.descriptor.secondPhaseSceneItem, false, false);
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(PlaceOutroPhaseItemParticle,
            GeneralCommands.Get_SceneObjectTransormPosition(OutroPhaseItemInHand.descriptor.secondPhaseSceneItem));
        AudioManager.PlaySound(PlaceOutroPhaseAudioItem);
        // ClearHand runs before the stage check. Because OutroPhaseDone is already set, it hides
        // the cursor without restoring the panel item.
        ClearHand();
        // Unlike the other stage changes, the last-phase signal and its refresh follow at once,
        // with no delay.
        if (OutroPhaseDone())
        {
            NewEvent(new SignalEvent(this, SignalWhenEnteringLastPhase));

            FullRefreshAccordingToCurrentDescriptors();
        }
    }

    /// <summary>
    ///     If on FinalItem is clicked than in FullRefresh it will become invisible and minigame will end.
    /// </summary>
    /// <param name="componentID"></param>
    public void FInalObjectClick(string componentID)
    {
        // Any id other than the final object's is ignored.
        if (!FinalItemObject.ArchitectureComponentID.Equals(componentID)) return;

        // The object gets (true, false) and the flag is set. CheckForEndgame then runs;
        // EndingCondition needs all three stages plus this flag. No refresh is run here.
        GeneralCommands.SetVisibleAndEnabled(true, FinalItemObject, true, false);
        FinalObjectTaken = true;

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle,
            GlobalParticleManager.MousePositionForGlobalParticle());
        CheckForEndgame();
    }

    /// <summary>
    ///     On clear hand clear the cursor and if some item was in hand become visible and enanled in scene
    /// </summary>
    public void ClearHand()
    {
        // The two hands are handled independently. For each one, an item not yet placed gets back
        // the (false, true) pair that its pick-up handler replaced, the custom cursor is hidden,
        // and the reference is cleared.
        if (IntroPhaseItemInHand != null)
        {
            if (!IntroPhaseItemInHand.IntroPhaseDone)
                GeneralCommands.SetVisibleAndEnabled(true, IntroPhaseItemInHand.descriptor.firstPhaseSceneItem, false,
                    true);
            MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
            IntroPhaseItemInHand = null;
        }

        // Placement handlers set the done flag before calling ClearHand, so a placed item keeps
        // the state the handler gave it.
        if (OutroPhaseItemInHand != null)
        {
            if (!OutroPhaseItemInHand.OutroPhaseDone)
                GeneralCommands.SetVisibleAndEnabled(true, OutroPhaseItemInHand.descriptor.secondPhasePanelItem, false,
                    true);
            MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
            OutroPhaseItemInHand = null;
        }
    }

    /// <summary>
    ///     Tries to find any descriptor containin scene object in first phase with some ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private HOBAnd4ItemsCurrentSpecialItemDescriptor
        FindHOBAnd4CurrentDescriptorByIntroPhaseSceneObjectID(string id)
    {
        // Linear search that skips null records and records without a descriptor. The first record
        // whose first-phase scene item has the id is returned.
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            if (item == null) continue;

            if (item.descriptor == null) continue;

            if (item.descriptor.firstPhaseSceneItem.ArchitectureComponentID.Equals(id)
            )
                return item;
        }

        return null;
    }

    private HOBAnd4ItemsCurrentSpecialItemDescriptor FindHOBAnd4CurrentDescriptorByHOBPhaseObjectID(string id,
        out int whichHob)
    {
        // whichHob stays -1 when nothing matches. Each record is tested on objects 1, 2 and 3
        // before the search moves to the next record.
        whichHob = -1;
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            if (item == null) continue;

            if (item.descriptor == null) continue;

            if (item.descriptor.hobItem1Object.ArchitectureComponentID.Equals(id))
            {
                whichHob = 0;
                return item;
            }

            if (item.descriptor.hobItem2Object.ArchitectureComponentID.Equals(id))
            {
                whichHob = 1;
                return item;
            }

            if (item.descriptor.hobItem3Object.ArchitectureComponentID.Equals(id))
            {
                whichHob = 2;
                return item;
            }
        }

        return null;
    }

    private HOBAnd4ItemsCurrentSpecialItemDescriptor FindHOBAnd4CurrentDescriptorByOutroPhasePanelObjectID(string id)
    {
        // First record whose second-phase panel item has the id, or null.
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            if (item == null) continue;

            if (item.descriptor == null) continue;

            if (item.descriptor.secondPhasePanelItem.ArchitectureComponentID.Equals(id))
                return item;
        }

        return null;
    }

    #region Refreshing

    /// <summary>
    ///     Refreshes objects for descriptor in intro phase
    /// </summary>
    /// <param name="desc"></param>
    private void RefreshWhenInIntroPhase(HOBAnd4ItemsCurrentSpecialItemDescriptor desc)
    {
        // Draws one group for the intro stage. A placed group's two first-phase items get (true,
        // false), and an unplaced group's get (false, true). In both cases its texts get (true,
        // true), its second-phase items and cross lines (true, false), and its HOB objects (false,
        // false).
        if (desc == null) return;

        if (desc.descriptor == null) return;

        if (desc.IntroPhaseDone)
        {
            //item put back to panel
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhasePanelItem, true, false);
            // hide it from scene
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhaseSceneItem, true, false);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Text, true, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Text, true, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Text, true, true);
        }
        else
        {
            //item is put back to panel
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhasePanelItem, false, true);
            //item is in scene
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhaseSceneItem, false, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Text, true, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Text, true, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Text, true, true);
        }

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhasePanelItem, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhaseSceneItem, true, false);


        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Object, false, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Object, false, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Object, false, false);


    }

    private void RefreshWhenInHOBPhase(HOBAnd4ItemsCurrentSpecialItemDescriptor desc)
    {
        // Draws one group for the HOB stage. Its first- and second-phase items get (true, false),
        // and its three texts (false, true).
        if (desc == null) return;

        if (desc.descriptor == null) return;

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhasePanelItem, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhaseSceneItem, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhasePanelItem, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhaseSceneItem, true, false);


        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Text, false, true);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Text, false, true);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Text, false, true);

        // A collected object gets a (false, true) cross line and a (true, false) object. An
        // uncollected one gets the reverse, so the list and the scene reflect the saved flags
        // after a load.
        if (desc.HobItem1Collected)
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1CrossLine, false, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Object, true, false);
        }
        else
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1CrossLine, true, false);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Object, false, true);
        }

        if (desc.HobItem2Collected)
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2CrossLine, false, true);
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Object, true, false);
        }
        else
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2CrossLine, true, false);
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Object, false, true);
        }

        if (desc.HobItem3Collected)
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3CrossLine, false, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Object, true, false);
        }
        else
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3CrossLine, true, false);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Object, false, true);
        }
    }

    private void RefreshWhenInOutroPhase(HOBAnd4ItemsCurrentSpecialItemDescriptor desc)
    {
        // Draws one group for the outro stage. Texts, cross lines, HOB objects and first-phase
        // items all get (true, false).
        if (desc == null) return;

        if (desc.descriptor == null) return;

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Object, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Object, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Object, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhasePanelItem, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhaseSceneItem, true, false);

        // A placed group has its panel item at (true, false) and its scene slot at (false, false).
        // An unplaced group has its panel item at (false, true) for picking and its slot at (true,
        // true).
        if (desc.OutroPhaseDone)
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhasePanelItem, true, false);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhaseSceneItem, false, false);
        }
        else
        {
            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhasePanelItem, false, true);

            GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhaseSceneItem, true, true);
        }
    }

    private void RefreshWhenInAfterOutroPhase(HOBAnd4ItemsCurrentSpecialItemDescriptor desc)
    {
        // Every part of the group gets (true, false).
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Text, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3CrossLine, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem1Object, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem2Object, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.hobItem3Object, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhasePanelItem, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.firstPhaseSceneItem, true, false);
        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhasePanelItem, true, false);

        GeneralCommands.SetVisibleAndEnabled(true, desc.descriptor.secondPhaseSceneItem, true, false);

        // The final text object gets (false, false) and FinalItemTextKey. FullRefresh calls this
        // once per record, so the same text and key are applied once per record.
        GeneralCommands.SetVisibleAndEnabled(true, FinalItemTextObject, false, false);
        GeneralCommands.SetText(true, FinalItemTextObject, FinalItemTextKey, true);
    }

    private void InitRefresh(HOBAnd4ItemsCurrentSpecialItemDescriptor desc)
    {
        // Runs for every record on each full refresh, before the stage branch. It sets collision
        // detection on the two first-phase items, the two second-phase items and the three HOB
        // objects, and writes the three text keys, whatever stage is drawn afterwards.
        if (desc == null) return;

        if (desc.descriptor == null) return;

        GeneralCommands.SetCollisionDetection(true, desc.descriptor.firstPhasePanelItem, true, false);

        GeneralCommands.SetCollisionDetection(true, desc.descriptor.firstPhaseSceneItem, true, false);

        GeneralCommands.SetCollisionDetection(true, desc.descriptor.secondPhasePanelItem, true, false);

        GeneralCommands.SetCollisionDetection(true, desc.descriptor.secondPhaseSceneItem, true, false);
        GeneralCommands.SetCollisionDetection(true, desc.descriptor.hobItem1Object, true, false);
        GeneralCommands.SetCollisionDetection(true, desc.descriptor.hobItem2Object, true, false);
        GeneralCommands.SetCollisionDetection(true, desc.descriptor.hobItem3Object, true, false);

        GeneralCommands.SetText(true, desc.descriptor.hobItem1Text, desc.descriptor.hobItem1TextKey, true);

        GeneralCommands.SetText(true, desc.descriptor.hobItem2Text, desc.descriptor.hobItem2TextKey, true);

        GeneralCommands.SetText(true, desc.descriptor.hobItem3Text, desc.descriptor.hobItem3TextKey, true);
    }

    /// <summary>
    ///     This function is called to decide what should be refreshed(props made visible, invisible,
    ///     enabled, text put, collisions enabled) based on current objectDescriptors
    /// </summary>
    private void FullRefreshAccordingToCurrentDescriptors()
    {
        foreach (var item in HobAnd4ItemsCurrentDescriptors)
            InitRefresh(item);


        // The final object's collision is set on every refresh, whatever the stage.
        GeneralCommands.SetCollisionDetection(true, FinalItemObject, true, false);

        // The branch is chosen by the first unfinished stage, in the same order HintClick uses.
        if (!IntroPhaseDone())
        {
            foreach (var item in HobAnd4ItemsCurrentDescriptors)
                RefreshWhenInIntroPhase(item);

            GeneralCommands.SetVisibleAndEnabled(true, FinalItemObject, true, false);
        }
        else if (!HoBPhaseDone())
        {
            foreach (var item in HobAnd4ItemsCurrentDescriptors)
                RefreshWhenInHOBPhase(item);

            GeneralCommands.SetVisibleAndEnabled(true, FinalItemObject, true, false);
        }
        else if (!OutroPhaseDone())
        {
            foreach (var item in HobAnd4ItemsCurrentDescriptors)
                RefreshWhenInOutroPhase(item);

            GeneralCommands.SetVisibleAndEnabled(true, FinalItemObject, true, false);
        }
        else if (!FinalObjectTaken)
        {
            foreach (var item in HobAnd4ItemsCurrentDescriptors)
                RefreshWhenInAfterOutroPhase(item);

            GeneralCommands.SetVisibleAndEnabled(true, FinalItemObject, false, true);
        }
    }

    #endregion

    public override bool EndingCondition()
    {
        // With an empty record list, the three stage checks return true, so only FinalObjectTaken
        // decides.
        return IntroPhaseDone() && HoBPhaseDone() && OutroPhaseDone() && FinalObjectTaken;
    }


    #region Serialization

    /// <summary>
    ///     Finds HOB item descriptor by his id, used for loading.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private HOBAnd4ItemsSpecialItemDescriptor FindHOBAnd4ItemsItemDescriptorByID(string id)
    {
        // Skips null entries and returns the first descriptor with a matching itemID. A null
        // result makes the loader treat the data as corrupted.
        foreach (var item in HobAnd4ItemsDescriptors)
        {
            if (item == null) continue;

            if (item.itemID.Equals(id)) return item;
        }

        return null;
    }

    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        // Every event goes to the base first, including the SignalEvents this class raises. Only
        // ObjectLoadedLogicEvent also triggers the post-load refresh.
        base.NewEvent(logicEvent);
        if (logicEvent is ObjectLoadedLogicEvent)
            AfterLoadedFromDisk();
    }

    /// <summary>
    ///     Called after object is loaded from DataHolders
    /// </summary>
    private void AfterLoadedFromDisk()
    {
        // The saved text holds no coroutine state, so the recharge wait is started again before
        // the scene is redrawn from the loaded flags.
        StartCoroutine(WaitForRecharge());
        FullRefreshAccordingToCurrentDescriptors();
    }

    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        // Expects exactly one string. Null or any other count starts a new game instead and
        // returns without calling CheckForEndgame.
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

        StringReader reader = null;
        try
        {
            reader = new StringReader(dataHolders[0]);
            HobAnd4ItemsCurrentDescriptors.Clear();
            // Reads the layout that GetObjectDataForSaving writes: a count line, then six lines
            // per record. For two records, that is 1 + 2 × 6 = 13 lines.
            var numOfDescriptors = int.Parse(reader.ReadLine());

            for (var i = 0; i < numOfDescriptors; i++)
            {
                // A missing line reads as null and matches no itemID, so running out of text or
                // meeting an unknown id both throw here.
                var foundDescriptor = FindHOBAnd4ItemsItemDescriptorByID(reader.ReadLine());
                if (foundDescriptor == null) throw new Exception("Corrupted data");
                var newDescriptor = new HOBAnd4ItemsCurrentSpecialItemDescriptor();
                newDescriptor.descriptor = foundDescriptor;
                // bool.Parse accepts the True or False text written by the saver. Any other text,
                // or a null from a missing line, throws and reaches the catch.
                newDescriptor.IntroPhaseDone = bool.Parse(reader.ReadLine());
                newDescriptor.HobItem1Collected = bool.Parse(reader.ReadLine());
                newDescriptor.HobItem2Collected = bool.Parse(reader.ReadLine());
                newDescriptor.HobItem3Collected = bool.Parse(reader.ReadLine());
                newDescriptor.OutroPhaseDone = bool.Parse(reader.ReadLine());
                HobAnd4ItemsCurrentDescriptors.Add(newDescriptor);
            }
        }
        catch
        {
            // Any failure inside the try starts a new game, whose Clear drops the records already
            // read.
            StartNewMinigameGame();
        }
        finally
        {
            if (reader != null) reader.Close();
        }

        // Runs after both a successful read and a fallback to a new game.
        CheckForEndgame();
    }

    public override string[] GetObjectDataForSaving()
    {
        var dataHolders = new string[1];
        var builder = new StringBuilder();
        // The count comes first so the loader knows how many six-line records follow.
        builder.AppendLine(HobAnd4ItemsCurrentDescriptors.Count.ToString());

        foreach (var item in HobAnd4ItemsCurrentDescriptors)
        {
            // Written in the order the loader reads them: itemID, then the five flags. A record
            // with only its intro item placed writes its id followed by True, False, False, False,
            // False. FinalObjectTaken and the held items are not part of this text.
            builder.AppendLine(item.descriptor.itemID);
            builder.AppendLine(item.IntroPhaseDone.ToString());
            builder.AppendLine(item.HobItem1Collected.ToString());
            builder.AppendLine(item.HobItem2Collected.ToString());
            builder.AppendLine(item.HobItem3Collected.ToString());
            builder.AppendLine(item.OutroPhaseDone.ToString());
        }

        // The whole state fits in one string, which is why the loader rejects any other array
        // length.
        dataHolders[0] = builder.ToString();

        return dataHolders;
    }

    #endregion
}
