/*
 * Runs a minigame where the player clicks listed items in the scene until every chosen item is
 * collected. StartNewMinigameGame fills CurrentItemsDescriptors with up to 12 entries, taking
 * required valid descriptors first and then randomly picked unmarked ones. Entry i of that list is
 * shown in text slot i and cross-out slot i. CollectItem marks an entry as collected, fades its
 * scene object, crosses out its slot, plays particles and sound, and then checks for the end of
 * the game. The same list is written by GetObjectDataForSaving and rebuilt by
 * LoadObjectFromSavedData, and an ObjectLoadedLogicEvent redraws everything from it. Hint clicks
 * send a state graph back to its ready-for-charged node after a delay set by the player profile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class HOBComponentLogic : BaseMinigameComponentLogic
{
    /// <summary>
    /// Caps the number of entries in a round, and sets the default length of both slot arrays.
    /// </summary>
    private const int MaxNumberOfItems = 12;
    [SerializeField]
    private string _pickItemAudioItem;

    #region setup_variables
    [SerializeField]
    private List<HOBItemDescriptor> _hobItemDescriptors = new List<HOBItemDescriptor>();

    /// <summary>
    /// Alpha over normalized time for a collected item's fade, going from 1 at the start to 0 at
    /// the end, stretched over _collectedItemAnimDuration seconds.
    /// </summary>
    [SerializeField]
    private AnimationCurve _collectedItemAlphaAnim = new AnimationCurve(
        new Keyframe(0, 1),
        new Keyframe(1, 0));

    [SerializeField]
    private float _collectedItemAnimDuration = 0.5f;

    [SerializeField]
    private StateGraph _minigameHintStateGraph;

    [SerializeField]
    private StateGraphNode _readyForChargedStateNode;

    [SerializeField]
    private StateGraphNode _hintChargedStateNode;

    [SerializeField]
    private string _hintParticleID;

    [SerializeField]
    private string _collectedItemGlobalParticle;

    [SerializeField]
    private string _collectItemTrailparticle;

    [SerializeField]
    private string _textEraseParticle;

    /// <summary>
    /// Indexed in parallel with CurrentItemsDescriptors: the text key of entry i goes into slot i.
    /// Entries past the array length get no text.
    /// </summary>
    [SerializeField]
    private PlaneTextObject[] _listTextSlots = new PlaneTextObject[MaxNumberOfItems];

    /// <summary>
    /// Parallel to the text slots; a slot's alpha is set to 1 when the matching entry is collected
    /// and reset to 0 on a full refresh.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual[] _listCrossOutSlots = new PlaneObjectVisual[MaxNumberOfItems];

    /// <summary>
    /// Text colour applied to the list slot of any entry whose descriptor is marked obscured.
    /// </summary>
    [SerializeField]
    private Color _obscuredItemTextColor = ColorUtil.FromRGBText("RGB(160,65,13)");
    #endregion

    /// <summary>
    /// Items chosen for the current round, in slot order; this is the state that is saved, loaded
    /// and redrawn.
    /// </summary>
    private List<HOBCurrentItemDescriptor> _currentItemsDescriptors;

    public string PickItemAudioItem
    {
        get { return _pickItemAudioItem; }
        set { _pickItemAudioItem = value; }
    }
    public List<HOBItemDescriptor> HobItemDescriptors
    {
        // Lazily replaces a null list, so callers never see null; the setter can still store null,
        // which the next get replaces.
        get { if (_hobItemDescriptors == null) _hobItemDescriptors = new List<HOBItemDescriptor>(); return _hobItemDescriptors; }
        set { _hobItemDescriptors = value; }
    }
    public AnimationCurve CollectedItemAlphaAnim
    {
        get { return _collectedItemAlphaAnim; }
        set { _collectedItemAlphaAnim = value; }
    }
    public float CollectedItemAnimDuration
    {
        get { return _collectedItemAnimDuration; }
        // Negative durations are clamped, so setting -1 stores 0.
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
    public PlaneTextObject[] ListTextSlots
    {
        get { if (_listTextSlots == null) _listTextSlots = new PlaneTextObject[MaxNumberOfItems]; return _listTextSlots; }
        private set { _listTextSlots = value; }
    }
    public PlaneObjectVisual[] CrossOutSlots
    {
        get { if (_listCrossOutSlots == null) _listCrossOutSlots = new PlaneObjectVisual[MaxNumberOfItems]; return _listCrossOutSlots; }
        private set { _listCrossOutSlots = value; }
    }
    public string HintParticleID
    {
        get { return _hintParticleID; }
        // Null assignments are ignored and keep the previous ID, while an empty string is
        // accepted; HintClick treats an empty ID as no hint particle.
        set { if (value == null) return; _hintParticleID = value; }
    }
    public string CollectedItemGlobalParticle
    {
        get { return _collectedItemGlobalParticle; }
        set { if (value == null) return; _collectedItemGlobalParticle = value; }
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
    public Color ObscuredItemTextColor
    {
        get { return _obscuredItemTextColor; }
        set { _obscuredItemTextColor = value; }
    }

    public List<HOBCurrentItemDescriptor> CurrentItemsDescriptors
    {
        get { if (_currentItemsDescriptors == null) _currentItemsDescriptors = new List<HOBCurrentItemDescriptor>(); return _currentItemsDescriptors; }
        private set { _currentItemsDescriptors = value; }
    }

    #region computer_section
    /// <summary>
    /// Start turns the rapid click manager on and EndMinigame turns it off, so this turns it off
    /// only when the object is destroyed before the minigame ended.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (!MinigameEnded)
            MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    /// <summary>
    /// A descriptor is usable only with a non-null object, a non-empty itemID, a non-empty
    /// itemTextKey and a collecting item; each failure logs a warning and returns false.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(HOBItemDescriptor descriptor)
    {
        if (descriptor == null)
        {
            Debug.LogWarning("Checking neccessary field of HOB descriptor, but entire descriptor is null.");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("In HOBItem Descriptors is object with null or empty ID");
            return false;
        }

        if (string.IsNullOrEmpty(descriptor.itemTextKey))
        {
            Debug.LogWarning("In HOBItem Descriptors is object with null or empty text key");
            return false;
        }

        if (descriptor.collectingItem == null)
        {
            Debug.LogWarning("Fap HOBItem descriptor with id:" + descriptor.itemID + " does not have defined collecting item.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Null entries are skipped, so an empty list counts as all collected.
    /// </summary>
    private bool AllItemsCollected()
    {
        foreach (HOBCurrentItemDescriptor descriptor in CurrentItemsDescriptors)
        {
            if (descriptor == null)
                continue;
            if (descriptor.collected == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Matches on the collecting item's ArchitectureComponentID and returns the collected flag of
    /// the first match, or false when nothing matches.
    /// </summary>
    public bool IsItemCollected(string collectingItemID)
    {
        foreach (HOBCurrentItemDescriptor descriptor in CurrentItemsDescriptors)
        {
            if (descriptor == null)
                continue;
            if (descriptor.hobItemDesscriptor == null)
                continue;
            if (descriptor.hobItemDesscriptor.collectingItem == null)
                continue;

            if (descriptor.hobItemDesscriptor.collectingItem.ArchitectureComponentID.Equals(collectingItemID))
                return descriptor.collected;
        }

        return false;
    }

    private HOBCurrentItemDescriptor CreateNewCurrentDescriptor(HOBItemDescriptor item)
    {
        if (item == null)
            return null;

        HOBCurrentItemDescriptor result = new HOBCurrentItemDescriptor();
        result.hobItemDesscriptor = item;
        result.collected = false;

        return result;
    }

    /// <summary>
    /// Returns true for an empty array.
    /// </summary>
    private bool CheckAllTrue(bool[] array)
    {
        foreach (bool flag in array)
        {
            if (flag == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Clamps the start index, scans forward to the end, then wraps from 0. For example, with
    /// [T,F,T,T] and index 2, indices 2 and 3 are both true, so the wrap finds 1. It returns -1
    /// only when every flag is true.
    /// </summary>
    private int FindClosestFalse(bool[] array, int index)
    {
        int checkIndex = Mathf.Clamp(index, 0, array.Length - 1);

        for (int i = checkIndex; i < array.Length; ++i)
        {
            if (array[i] == false)
                return i;
        }

        for (int i = 0; i < checkIndex; ++i)
        {
            if (array[i] == false)
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Builds a fresh round in two passes over HobItemDescriptors, then recharges the hint.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();

        CurrentItemsDescriptors.Clear();

        // Parallel to HobItemDescriptors: true means already picked or unusable, so the random
        // pass skips it.
        bool[] checkingArray = new bool[HobItemDescriptors.Count];
        int currentItemsCount = 0;

        for (int i = 0; i < HobItemDescriptors.Count; ++i)
        {
            // Once 12 entries are picked, the loop stops and the remaining descriptors stay
            // unmarked.
            if (currentItemsCount >= MaxNumberOfItems)
                break;

            if (!HasNeccessaryDescriptorFields(HobItemDescriptors[i]))
            {
                checkingArray[i] = true;
                continue;
            }

            // Valid but optional descriptors stay false in checkingArray, which leaves them
            // available to the random pass.
            if (!HobItemDescriptors[i].itemRequired)
                continue;

            HOBCurrentItemDescriptor newDescriptor = CreateNewCurrentDescriptor(HobItemDescriptors[i]);
            checkingArray[i] = true;
            if (newDescriptor != null)
            {
                CurrentItemsDescriptors.Add(newDescriptor);
                ++currentItemsCount;
            }
        }

        // For example, 3 required items leave room for at most 9 random picks; 12 or more required
        // items leave room for none.
        int numberOfRandomItems = Mathf.Max(0, MaxNumberOfItems - currentItemsCount);

        for (int i = 0; i < numberOfRandomItems; ++i)
        {
            // Ends early when every descriptor is marked, so a round can hold fewer than 12
            // entries.
            if (CheckAllTrue(checkingArray))
                break;
            if (currentItemsCount >= MaxNumberOfItems)
                break;

            // A random start index followed by a nearest-unmarked search, with the result marked
            // straight after, so no descriptor is picked twice.
            int randomIndex = FindClosestFalse(checkingArray, RandomGenerators.MultipurposeRandomGenerator.Next(0, HobItemDescriptors.Count));
            if (randomIndex < 0)
                break;

            HOBCurrentItemDescriptor newDescriptor = CreateNewCurrentDescriptor(HobItemDescriptors[randomIndex]);
            checkingArray[randomIndex] = true;
            if (newDescriptor != null)
            {
                CurrentItemsDescriptors.Add(newDescriptor);
                ++currentItemsCount;
            }
        }

        RechargeHint();
    }

    /// <summary>
    /// Same wrap-around search as FindClosestFalse, applied to the collected flags of the current
    /// list; returns null when everything is collected.
    /// </summary>
    private HOBCurrentItemDescriptor FindClosestNotCollectedItem(int startIndex)
    {
        int checkIndex = Mathf.Clamp(startIndex, 0, CurrentItemsDescriptors.Count - 1);
        for(int i = checkIndex; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (CurrentItemsDescriptors[i].collected == false)
                return CurrentItemsDescriptors[i];
        }
        for(int i = 0; i < checkIndex; ++i)
        {
            if (CurrentItemsDescriptors[i].collected == false)
                return CurrentItemsDescriptors[i];
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry whose collecting item has the given ArchitectureComponentID, or null
    /// when none matches.
    /// </summary>
    private HOBCurrentItemDescriptor FindCurrentDescriptorByCollectingItemID(string id)
    {
        foreach (HOBCurrentItemDescriptor descriptor in CurrentItemsDescriptors)
        {
            if (descriptor.hobItemDesscriptor == null)
                continue;
            if (descriptor.hobItemDesscriptor.collectingItem == null)
                continue;

            if (descriptor.hobItemDesscriptor.collectingItem.ArchitectureComponentID.Equals(id))
                return descriptor;
        }

        return null;
    }

    /// <summary>
    /// Looks up configured descriptors by itemID; loading uses it to turn saved IDs back into
    /// descriptors.
    /// </summary>
    private HOBItemDescriptor FindHobItemDescriptorByID(string id)
    {
        foreach (HOBItemDescriptor descriptor in HobItemDescriptors)
        {
            if (descriptor == null)
                continue;
            if (descriptor.itemID.Equals(id))
                return descriptor;
        }

        return null;
    }

    /// <summary>
    /// Does nothing on Expert difficulty, when the graph or either node is unset, or when the graph
    /// is already in the charged state; otherwise it moves the graph to the ready-for-charged node.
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
    /// The recharge wait and the achievement event happen on every click, even when no hint
    /// particle is configured or no item is left.
    /// </summary>
    public void HintClick()
    {
        StartCoroutine(WaitForRecharge());

        MonoSingleton<AchievementsManager>.Instance.AchievementEvent(AchievementEventType.usedHintInMinigame);

        if (string.IsNullOrEmpty(HintParticleID))
            return;

        // Picks a random start index and then the nearest uncollected entry, so the hint lands on
        // an item that still needs finding.
        HOBCurrentItemDescriptor randomNotCollectedItem = FindClosestNotCollectedItem(RandomGenerators.MultipurposeRandomGenerator.Next(0, CurrentItemsDescriptors.Count));

        if (randomNotCollectedItem == null)
            return;
        if (randomNotCollectedItem.hobItemDesscriptor == null)
            return;

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(HintParticleID, randomNotCollectedItem.hobItemDesscriptor.collectingItem);

        AudioManager.PlaySound(HintAudioItem);
    }

    /// <summary>
    /// Uses the same guards as RechargeHint, waits the profile's recharge time in seconds, then
    /// calls RechargeHint, which checks difficulty and state again.
    /// </summary>
    private IEnumerator WaitForRecharge()
    {
        if(HintStateGraph == null)
            yield break;
        if(HintReadyForChargedStateNode == null)
            yield break;
        if(HintChargedStateNode == null)
            yield break;
        if(HintStateGraph.CurrentStateNode.StateID.Equals(HintChargedStateNode.StateID))
            yield break;

        yield return new WaitForSeconds(MonoSingleton<ProfileManager>.Instance.ActiveProfile.QueryHintRechargeTimeInMinigameFromThisProfile());

        RechargeHint();
    }

    /// <summary>
    /// Returns null when the ID is not registered or the plane object is not a PlaneObjectVisual.
    /// </summary>
    private PlaneObjectVisual GetPlaneObjectVisualFromCManagerByID(string id)
    {
        PlaneObject planeObject = null;
        if (!ComponentManager.RetrievePlaneObject(id, out planeObject))
            return null;

        return planeObject as PlaneObjectVisual;
    }

    /// <summary>
    /// Collision detection is always turned on. Collected and obscured items get the same
    /// visibility flags, and only uncollected, unobscured items get the opposite pair of flags.
    /// </summary>
    private void SetMinigameObjects(bool obscured, bool collected, PlaneObjectVisual collectingItem)
    {
        GeneralCommands.SetCollisionDetection(true, collectingItem);

        if (collected)
        {
            GeneralCommands.SetVisibleAndEnabled(true, collectingItem, true, false);
            return;
        }

        if (!obscured)
        {
            GeneralCommands.SetVisibleAndEnabled(true, collectingItem, false, true);
            return;
        }

        GeneralCommands.SetVisibleAndEnabled(true, collectingItem, true, false);
    }

    private void ClearTextFromAllSlots()
    {
        foreach(PlaneTextObject slot in ListTextSlots)
        {
            if(slot == null)
                continue;
            GeneralCommands.ChangeText(true, slot, string.Empty);
        }
    }

    private void ClearCrossOutsFromAllSlots()
    {
        foreach (PlaneObjectVisual slot in CrossOutSlots)
        {
            if (slot == null)
                continue;
            GeneralCommands.SetAlpha(true, slot, 0);
        }
    }

    /// <summary>
    /// Sets scene objects first, then clears every slot before rewriting, so slots beyond the
    /// current list end up empty and transparent.
    /// </summary>
    private void FullRefreshAccordingToCurrentDescriptors()
    {
        foreach(HOBCurrentItemDescriptor descriptor in CurrentItemsDescriptors)
        {
            if (descriptor == null)
                continue;
            if (descriptor.hobItemDesscriptor == null)
                continue;
            if (descriptor.hobItemDesscriptor.collectingItem == null)
                continue;

            SetMinigameObjects(descriptor.hobItemDesscriptor.itemObscured, descriptor.collected, descriptor.hobItemDesscriptor.collectingItem);
        }

        ClearTextFromAllSlots();
        ClearCrossOutsFromAllSlots();

        // For example, 10 text slots and 12 entries give 10 filled slots, and the last two entries
        // get no text.
        int numberOfSlots = Mathf.Min(MaxNumberOfItems, ListTextSlots.Length);
        for(int i = 0; i < Mathf.Min(numberOfSlots, CurrentItemsDescriptors.Count) ; ++i)
        {
            if (ListTextSlots[i] == null)
                continue;
            if (CurrentItemsDescriptors[i] == null)
                continue;
            if (CurrentItemsDescriptors[i].hobItemDesscriptor == null)
                continue;

            GeneralCommands.ChangeText(true, ListTextSlots[i], CurrentItemsDescriptors[i].hobItemDesscriptor.itemTextKey);
            if (CurrentItemsDescriptors[i].hobItemDesscriptor.itemObscured)
                GeneralCommands.SetColor(true, ListTextSlots[i], ObscuredItemTextColor);
        }

        int numberOfCrossOutSlots = Mathf.Min(MaxNumberOfItems, CrossOutSlots.Length);
        for(int i = 0; i < Mathf.Min(numberOfCrossOutSlots, CurrentItemsDescriptors.Count); ++i)
        {
            if(CrossOutSlots[i] == null)
                continue;
            if (CurrentItemsDescriptors[i] == null)
                continue;
            if (CurrentItemsDescriptors[i].hobItemDesscriptor == null)
                continue;

            if (CurrentItemsDescriptors[i].collected)
                GeneralCommands.SetAlpha(true, CrossOutSlots[i], 1);
        }
    }

    /// <summary>
    /// After a load event, re-syncs the visuals and restarts the hint recharge wait from the loaded
    /// list.
    /// </summary>
    public override void NewEvent(BaseLogicEvent logicEvent)
    {
        base.NewEvent(logicEvent);

        if (logicEvent is ObjectLoadedLogicEvent)
            AfterLoadedFromDisk();
    }

    /// <summary>
    /// Scans the whole list and crosses out every entry with this itemID, so the position returned
    /// is that of the last match. It returns Vector3.zero when no entry matches, or when the match
    /// index is beyond the cross-out slots.
    /// </summary>
    private void CrossOutByID(string id, out Vector3 scenePosition)
    {
        scenePosition = Vector3.zero;
        for (int i = 0; i < CurrentItemsDescriptors.Count; ++i)
        {
            if (CurrentItemsDescriptors[i] == null)
                continue;
            if (CurrentItemsDescriptors[i].hobItemDesscriptor == null)
                continue;

            if (CurrentItemsDescriptors[i].hobItemDesscriptor.itemID.Equals(id))
            {
                if (i >= CrossOutSlots.Length)
                    return;
                GeneralCommands.SetAlpha(true, CrossOutSlots[i], 1);
                scenePosition = GeneralCommands.Get_SceneObjectTransormPosition(CrossOutSlots[i]);
            }
        }
    }

    /// <summary>
    /// Unknown component IDs are ignored; otherwise the entry is marked collected before any effect
    /// runs, so the end check at the bottom sees it.
    /// </summary>
    public void CollectItem(string componentID)
    {
        HOBCurrentItemDescriptor itemDescriptor = FindCurrentDescriptorByCollectingItemID(componentID);
        if (itemDescriptor == null)
            return;
        if (itemDescriptor.hobItemDesscriptor == null)
            return;

        var item = GetPlaneObjectVisualFromCManagerByID(itemDescriptor.hobItemDesscriptor.collectingItem.ArchitectureComponentID);

        // The item is disabled and flagged collected at once, and the alpha fade then runs over
        // CollectedItemAnimDuration.
        item.PlaneObjectEnabled = false;
        itemDescriptor.collected = true;

        var applyOrder = GeneralCommands.CreateChangeAlphaLogicOrderOverTime(item, CollectedItemAnimDuration, CollectedItemAlphaAnim, false);
        GeneralCommands.ApplyLogicOrder(false, item, applyOrder);
        Vector3 textScenePosition;
        CrossOutByID(itemDescriptor.hobItemDesscriptor.itemID, out textScenePosition);
        // The trail goes from the mouse to 75 units left of the crossed-out slot, and the erase
        // particle then sweeps from -75 to +75 across it. Both start at the origin area when
        // CrossOutByID found no slot.
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectItemTrailParticle, GlobalParticleManager.MousePositionForGlobalParticle(), textScenePosition + new Vector3(-75, 0));

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(TextEraseParticle, textScenePosition + new Vector3(-75, 0), textScenePosition + new Vector3(75, 0));

        if (!string.IsNullOrEmpty(CollectedItemGlobalParticle))
            MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(CollectedItemGlobalParticle, item);

        AudioManager.PlaySound(PickItemAudioItem);

        // EndingCondition below reports true once every entry is collected.
        CheckForEndgame();
    }

    /// <summary>
    /// Sends the end-of-minigame achievement event and turns off the rapid click manager that Start
    /// turned on.
    /// </summary>
    public override void EndMinigame()
    {
        base.EndMinigame();

        MonoSingleton<AchievementsManager>.Instance.AchievementEvent(AchievementEventType.endHOBMinigame);

        MonoSingleton<RapidClickManager>.Instance.DeActivateClickManagerFromOutside();
    }

    public override void Start()
    {
        base.Start();

        MonoSingleton<RapidClickManager>.Instance.ActivateClickManagerFromOutside();
    }
    #endregion

    /// <summary>
    /// The game ends when AllItemsCollected is true, which includes the case of an empty list.
    /// </summary>
    public override bool EndingCondition()
    {
        return AllItemsCollected();
    }

    private void AfterLoadedFromDisk()
    {
        StartCoroutine(WaitForRecharge());
        FullRefreshAccordingToCurrentDescriptors();
    }

    /// <summary>
    /// Expects exactly one string holding a count line followed by an itemID line and a collected
    /// line per entry. Null input or any other number of strings starts a new game instead.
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

        StringReader stringReader = null;

        try
        {
            stringReader = new StringReader(dataHolders[0]);

            CurrentItemsDescriptors.Clear();

            // A missing or non-numeric count makes int.Parse throw, which falls through to the
            // catch and starts a new game.
            int dataCount = int.Parse(stringReader.ReadLine());

            for (int i = 0; i < dataCount; ++i)
            {
                // An ID that no configured descriptor has is treated as corruption, so a partly
                // built list is discarded.
                HOBItemDescriptor descriptor = FindHobItemDescriptorByID(stringReader.ReadLine());
                if (descriptor == null)
                    throw new Exception("Corrupted data");

                HOBCurrentItemDescriptor newData = new HOBCurrentItemDescriptor();
                newData.collected = bool.Parse(stringReader.ReadLine());
                newData.hobItemDesscriptor = descriptor;

                CurrentItemsDescriptors.Add(newData);
            }
        }
        catch
        {
            // StartNewMinigameGame clears the partly filled list, so no mix of loaded and new
            // entries remains.
            StartNewMinigameGame();
        }
        finally
        {
            if (stringReader != null)
                stringReader.Close();
        }

        // Runs after both a successful load and the fallback, so a save where everything was
        // collected ends the game right away.
        CheckForEndgame();
    }

    /// <summary>
    /// Writes the format read by LoadObjectFromSavedData. For example, two entries give "2", "cup",
    /// "False", "key", "True" on separate lines; bool.ToString output parses back with bool.Parse.
    /// An empty list returns null, and loading null starts a new game.
    /// </summary>
    public override string[] GetObjectDataForSaving()
    {
        if (CurrentItemsDescriptors.Count <= 0)
            return null;

        string[] result = new string[1];

        StringBuilder builder = new StringBuilder();

        builder.AppendLine(CurrentItemsDescriptors.Count.ToString());

        foreach(HOBCurrentItemDescriptor descriptor in CurrentItemsDescriptors)
        {
            builder.AppendLine(descriptor.hobItemDesscriptor.itemID);
            builder.AppendLine(descriptor.collected.ToString());
        }

        result[0] = builder.ToString();

        return result;
    }
}
