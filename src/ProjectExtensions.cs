/*
 * Keeps one diary map at a time as the current map, chosen by ID from a list of map descriptors
 * set in the inspector. It tracks which of that map's locations are unlocked and switches the
 * map's background, location, lock, text and exclamation-mark objects on and off through
 * GeneralCommands. The public action methods (add, clear, unlock, lock, show, hide, transport) all
 * share CurrentMap and the unlocked-location list, and most of them redraw through
 * RefreshCurrentMapDisplay after a change. A map must be added before its locations can be
 * unlocked, and the current map must be cleared before a different one can be added. The state is
 * saved and loaded as one string holding the map ID, a count and the unlocked location IDs. The
 * serializable classes that follow describe maps, map locations, diary notes and note pictures.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The real map state is CurrentMap plus CurrentMapUnlockedLocations; CurrentlyVisible is read only
/// by the show and hide actions, where it decides whether their signals fire.
/// </summary>
public class DiaryMapComponentLogic : GraphicArchitectureComponentLogic
{
    [SerializeField]
    private List<DiaryMapDescriptor> _mapDescriptors = new List<DiaryMapDescriptor>();

    [SerializeField]
    private string _signalWhenDiaryMapShow = "diaryMapShow";

    [SerializeField]
    private string _signalWhenDiaryMapHide = "diaryMapHide";

    [SerializeField]
    private string _lockedLocationTextKey = "DiaryMap_Locked";

    [SerializeField]
    private float _fadeInDuration = 1f;

    [SerializeField]
    private float _fadeOutDuration = 0.5f;

    /// <summary>
    /// Changed only by ShowDiaryMapAction and HideDiaryMapAction, so repeated show or hide calls do
    /// nothing and each signal fires once per change.
    /// </summary>
    private bool _currentlyVisible = false;
    /// <summary>
    /// Null means no map is active; most actions then return at once.
    /// </summary>
    private DiaryMapDescriptor _currentMap;
    [SerializeField]
    private string _diaryMapShowAudioItem = "diary_page";

    /// <summary>
    /// References taken from CurrentMap.MapLocations; UnlockDiaryMapLocationAction keeps duplicates
    /// out, and the list is emptied whenever a map is added or cleared.
    /// </summary>
    private List<DiaryMapLocationDescriptor> _unlockedLocations = new List<DiaryMapLocationDescriptor>();

    [SerializeField]
    private string _nextDiarypageParticle = "nextDiaryPage";

    public string NextDiaryPageParticle
    {
        get { return _nextDiarypageParticle; }
        set { _nextDiarypageParticle = value; }
    }

    public List<DiaryMapDescriptor> MapDescriptors
    {
        get
        {
            // Recreates the list if a null was assigned, so callers never iterate over null.
            if (_mapDescriptors == null)
            {
                _mapDescriptors = new List<DiaryMapDescriptor>();
            }
            return _mapDescriptors;
        }
        set 
        {
            _mapDescriptors = value;
        }
    }

    public string SignalWhenDiaryMapHide
    {
        get { return _signalWhenDiaryMapHide; }
        set
        {
            // A null value is ignored and the previous signal is kept; an empty string is accepted
            // and only warned about at Start.
            if (value == null)
            {
                return;
            }
            _signalWhenDiaryMapHide = value;
        }
    }

    public string SignalWhenDiaryMapShow
    {
        get { return _signalWhenDiaryMapShow; }
        set
        {
            if (value == null)
            {
                return;
            }
            _signalWhenDiaryMapShow = value;
        }
    }

    public string LockedLocationTextKey
    {
        get { return _lockedLocationTextKey; }
        set
        {
            if (value == null)
            {
                return;
            }
            _lockedLocationTextKey = value;
        }
    }

    public bool CurrentlyVisible
    {
        get { return _currentlyVisible; }
        private set{ _currentlyVisible = value;}
    }

    public DiaryMapDescriptor CurrentMap
    {
        get { return _currentMap; }
        private set { _currentMap = value; }
    }

    public string DiaryMapShowAudioItem
    {
        get { return _diaryMapShowAudioItem; }
        set { _diaryMapShowAudioItem = value; }
    }

    public float FadeOutDuration
    {
        get { return _fadeOutDuration; }
        // Clamped, so for example -0.3 is stored as 0.
        set {_fadeOutDuration = Mathf.Max(0f, value);}
    }

    public float FadeInDuration
    {
        get { return _fadeInDuration; }
        set { _fadeInDuration = Mathf.Max(0f, value); }
    }

    public List<DiaryMapLocationDescriptor> CurrentMapUnlockedLocations
    {
        get {
            // Same lazy recreation as MapDescriptors, so Clear and Add on this property never meet
            // a null list.
            if (_unlockedLocations == null)
            {
                _unlockedLocations = new List<DiaryMapLocationDescriptor>();
            }

            return _unlockedLocations; 
        }
        private set{ _unlockedLocations = value; }
    }

    /// <summary>
    /// Called by the engine after Awake(), initialize the object here instead Awake() if needed
    /// </summary>
    public override void Start()
    {
        // Validation only logs errors and warnings; the component keeps running with bad
        // descriptors.
        base.Start();
        CheckDiaryMap();
    }

    /// <summary>
    /// Checks the descriptor if it contains all of it's members setuped properly, if not error will be printed out and false will be returned
    /// </summary>
    private bool IsCorrectMapDescriptor(DiaryMapDescriptor desc)
    {
        // A null descriptor or one without an ID is rejected without a message of its own;
        // CheckDiaryMap's generic error is the only log for it.
        if (desc == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(desc.MapID))
        {
            return false;
        }

        if (desc.SceneDefinitionGraph == null)
        {
            Debug.LogError("DiaryMapDescriptor: " + desc.MapID + " is missing sceneDefinitionGraph");
            return false;
        }

        // Stops at the first bad location, so later bad locations in the same map are reported
        // only after the earlier one is fixed.
        foreach (DiaryMapLocationDescriptor descItr in desc.MapLocations)
        {
            if (!IsCorrectMapLocationDescriptor(descItr))
            {
                Debug.LogError("Map location in map:" + desc.MapID + "is not correct!");
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Checks the descriptor if it contains all of it's members setuped properly, if not error will be printed out and false will be returned
    /// </summary>
    private bool IsCorrectMapLocationDescriptor(DiaryMapLocationDescriptor desc)
    {
        if (desc == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(desc.MapLocationID))
        {
            return false;
        }

        // The scene node, location object, lock object and text object checked here are all used
        // by the display or transport code, so each missing one is reported with the location ID.
        if (desc.SceneDefinitionGraphNode == null)
        {
            Debug.LogError("DiaryMapLocationDescriptor: " + desc.MapLocationID + " is missing scene definition graph node!");
            return false;
        }

        if (desc.LocationObject == null)
        {
            Debug.LogError("DiaryMapLocationDescriptor: " + desc.MapLocationID + " is missing LocationObject!");
            return false;
        }

        if (desc.LocationLockObject == null)
        {
            Debug.LogError("DiaryMapLocationDescriptor: " + desc.MapLocationID + " is missing LocationLockObject!");
            return false;
        }

        if (desc.LocationTextObject == null)
        {
            Debug.LogError("DiaryMapLocationDescriptor: " + desc.MapLocationID + " is missing LocationTextObject!");
            return false;
        }

        return true;
    }
    /// <summary>
    /// Check if all of the map descriptors are set up properly, if not error will be printed. Then if any of the signals is empty warning is printed out
    /// </summary>
    private void CheckDiaryMap()
    {
        // Descriptors that fail validation stay in the list; nothing is removed or disabled.
        foreach (DiaryMapDescriptor mdItr in MapDescriptors)
        {
            if (!IsCorrectMapDescriptor(mdItr))
            {
                Debug.LogError("Map descriptor in DiaryMap is not correct");
            }
        }

        if (string.IsNullOrEmpty(SignalWhenDiaryMapShow))
        {
            Debug.LogWarning("DiaryMapComponent SignalWhenDiaryMapShow should not be empty!");
        }

        if (string.IsNullOrEmpty(SignalWhenDiaryMapHide))
        {
            Debug.LogWarning("DiaryMapComponent SignalWhenDiaryMapHide should not be empty!");
        }
    }

    private bool NoCurrentMap()
    {
        if (CurrentMap == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks if the locationdescriptor with passed id is within the list of unlocked locations in current map, if not false is returned
    /// </summary>
    private bool IsInCurrentUnlockedLocations(string locationID)
    {
        if (NoCurrentMap())
        {
            return false;
        }

        // string.Equals is ordinal, so location IDs must match case for case; a null locationID
        // never matches.
        foreach (DiaryMapLocationDescriptor locationItr in CurrentMapUnlockedLocations)
        {
            if (locationItr.MapLocationID.Equals(locationID))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Find the map descriptor by id, if not found returns null
    /// </summary>
    private DiaryMapDescriptor FindDiaryMapById(string mapID)
    {
        // Returns the first descriptor whose ID matches exactly.
        foreach (DiaryMapDescriptor mapDescItr in MapDescriptors)
        {
            if (mapDescItr.MapID.Equals(mapID))
            {
                return mapDescItr;
            }
        }

        return null;
    }

    /// <summary>
    /// Find location in the current map by location id, if not found returns null
    /// </summary>
    private DiaryMapLocationDescriptor FindLocationInCurrentMapByLocationID(string locationID)
    {
        if(NoCurrentMap())
        {
            return null;
        }

        // Searches every location of the current map, locked or not, which lets
        // UnlockDiaryMapLocationAction find locations that are still locked.
        foreach (DiaryMapLocationDescriptor locationItr in CurrentMap.MapLocations)
        {
            if (locationItr.MapLocationID.Equals(locationID))
            {
                return locationItr;
            }
        }

        return null;
    }
    /// <summary>
    /// Find location in the current map by object id, if not found returns null
    /// </summary>
    private DiaryMapLocationDescriptor FindLocationInCurrentMapByObjectID(string objectID)
    {
        if (NoCurrentMap())
        {
            return null;
        }

        // Matches on the location object's ArchitectureComponentID rather than MapLocationID, so a
        // caller that only knows that object's component ID can still reach the descriptor.
        foreach (DiaryMapLocationDescriptor locationItr in CurrentMap.MapLocations)
        {
            if (locationItr.LocationObject.ArchitectureComponentID.Equals(objectID))
            {
                return locationItr;
            }
        }

        return null;
    }
    /// <summary>
    /// Plays the sound, recomputes exclamation marks, raises the show signal, shows the particle,
    /// and only then marks the map visible.
    /// </summary>
    public void ShowDiaryMapAction()
    {
        if (CurrentlyVisible)
        {
            return;
        }
        AudioManager.PlaySound(DiaryMapShowAudioItem);
        // Exclamation marks are recomputed only here, on each hidden-to-shown change, and not when
        // locations are unlocked or locked.
        RefreshExclamationMarks();
        NewEvent(new SignalEvent(this, SignalWhenDiaryMapShow));
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(NextDiaryPageParticle, new Vector2(458, 50));
        // Set last, so if any earlier step throws, the flag stays false and the next call runs
        // every step again.
        CurrentlyVisible = true;
    }

    public void HideDiaryMapAction()
    {
        if (!CurrentlyVisible)
        {
            return;
        }

        // Only raises the hide signal; the map's objects are hidden by HideCurrentMap, which runs
        // from ClearDiaryMapAction.
        NewEvent(new SignalEvent(this, SignalWhenDiaryMapHide));
        CurrentlyVisible = false;
    }

    /// <summary>
    /// Gathers the condition nodes of all progress graphs, sorts them, takes the first unfulfilled
    /// one with a non-negative ConditionOrderIndex, and shows a mark on each location tied to that
    /// node's scene. For example, sorted nodes with indices -1 (unfulfilled), 0 (fulfilled) and 1
    /// (unfulfilled) give node 1, because -1 is skipped and 0 is already done.
    /// </summary>
    private void RefreshExclamationMarks()
    {
        if (CurrentMap == null)
        {
            return;
        }

        List<ConditionGraphNode> conditionNodes = new List<ConditionGraphNode>();
        foreach (ConditionGraph ichGraph in CurrentMap.ProgressGraphs)
        {
            if (ichGraph == null)
            {
                continue;
            }

            foreach (BaseGraphNode node in ichGraph.NodesList)
            {
                ConditionGraphNode isNodeCondition = node as ConditionGraphNode;
                if (isNodeCondition == null)
                {
                    continue;
                }

                conditionNodes.Add(isNodeCondition);
            }

        }

        // Relies on ConditionGraphNode's own comparison, which therefore decides which pending
        // condition counts as the next one.
        conditionNodes.Sort();

        ConditionGraphNode foundNode = null;

        for (int i = 0; i < conditionNodes.Count; i++)
        {
            if (conditionNodes[i].ConditionOrderIndex < 0)
            {
                continue;
            }

            if (conditionNodes[i].ConditionFulfilled == false)
            {
                foundNode = conditionNodes[i];
                break;
            }
        }

        // When there are no condition nodes, or all indexed ones are fulfilled, the method returns
        // without touching any mark, so marks keep their last state.
        if (foundNode == null)
        {
            return;
        }

        foreach (DiaryMapLocationDescriptor locationItr in CurrentMap.MapLocations)
        {
            // A chosen condition with no scene node hides every location's mark, using the same
            // (true, false) argument pair that HideCurrentMap uses to hide objects.
            if (foundNode.SceneGraphNode == null)
            {
                GeneralCommands.SetVisibleAndEnabled(true, locationItr.LocationExlmMark, true, false);
                continue;
            }

            bool foundMatch = false;
            // A location's mark is shown if any of its listed scene nodes compares equal to the
            // condition's scene node; null entries are skipped, and several locations can show a
            // mark at once.
            foreach (SceneDefinitionGraphNode iNode in locationItr.ExclmMSceneNodes)
            {
                if (iNode == null)
                {
                    continue;   
                }
                if (iNode.CompareTo(foundNode.SceneGraphNode) == 0)
                {
                    GeneralCommands.SetVisibleAndEnabled(true, locationItr.LocationExlmMark, false, true);
                    foundMatch = true;

                    break;
                }
            }
            // Locations with no matching scene node have their mark hidden, so a mark left from an
            // earlier condition disappears.
            if (!foundMatch)
            {
                GeneralCommands.SetVisibleAndEnabled(true, locationItr.LocationExlmMark, true, false);
            }
        }
    }

    private void RefreshCurrentMapDisplay()
    {
        if (NoCurrentMap())
        {
            return;
        }

        // Backgrounds are shown with the (false, true) argument pair used throughout this class
        // for showing an object.
        foreach(PlaneTextureObject bckObject in CurrentMap.MapBckObjects)
        {
            GeneralCommands.SetVisibleAndEnabled(true, bckObject, false, true);
        }

        foreach (DiaryMapLocationDescriptor locationDesc in CurrentMap.MapLocations)
        {
            // Each location's locked or unlocked state is looked up in the unlocked list, and the
            // whole map is redrawn on every call.
            if (IsInCurrentUnlockedLocations(locationDesc.MapLocationID))
            {
                // Unlocked location: the lock is hidden, the location object is shown, and the
                // text object shows the location's own text key.
                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationLockObject, true, false);

                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationObject, false, true);

                GeneralCommands.SetText(true, locationDesc.LocationTextObject, locationDesc.LocationTextKey, true);
                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationTextObject, false, true);
            }
            else
            {
                // Locked location: the lock is shown, the location object gets the (false, false)
                // pair, and the text object shows LockedLocationTextKey.
                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationLockObject, false, true);
                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationObject, false, false);

                GeneralCommands.SetText(true, locationDesc.LocationTextObject, LockedLocationTextKey, true);
                GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationTextObject, false, true);
            }
        }
    }

    private void HideCurrentMap()
    {
        if (NoCurrentMap())
        {
            return;
        }

        // Hides the backgrounds and each location's lock, object and text; exclamation marks are
        // left as they are.
        foreach (PlaneTextureObject bckObject in CurrentMap.MapBckObjects)
        {
            GeneralCommands.SetVisibleAndEnabled(true, bckObject, true, false);
        }

        foreach (DiaryMapLocationDescriptor locationDesc in CurrentMap.MapLocations)
        {
            GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationLockObject, true, false);
            GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationObject, true, false);
            GeneralCommands.SetVisibleAndEnabled(true, locationDesc.LocationTextObject, true, false);
        }
    }

    /// <summary>
    /// Adds a map by specified id, if the specified map id is not correct warning will be printed out (current map needs to be cleared manually)
    /// </summary>
    public void AddDiaryMapAction(string mapID)
    {
        // A null or empty ID is ignored without a warning.
        if (string.IsNullOrEmpty(mapID))
        {
            return;
        }

        // Requires ClearDiaryMapAction first; for example, adding "a" and then "b" leaves "a"
        // current and logs this warning.
        if (!NoCurrentMap())
        {
            Debug.LogWarning("If you want to add diary map first make sure non is already in use!");
            return;
        }

        DiaryMapDescriptor foundMap = FindDiaryMapById(mapID);

        if (foundMap == null)
        {
            Debug.LogWarning("Diary map by ID: " + mapID +" is not specified!");
            return;
        }

        // The new map starts with no unlocked locations, so the refresh draws every location as
        // locked.
        CurrentMap = foundMap;
        CurrentMapUnlockedLocations.Clear();
        RefreshCurrentMapDisplay();
    }

    public void ClearDiaryMapAction()
    {
        if (NoCurrentMap())
        {
            return;
        }

        // Hiding has to run before CurrentMap is set to null, because HideCurrentMap reads the
        // objects from CurrentMap.
        HideCurrentMap();
        CurrentMap = null;
        CurrentMapUnlockedLocations.Clear();
    }

    /// <summary>
    /// Specifies an action, when I want to unlock specified location in the current map
    /// </summary>
    public void UnlockDiaryMapLocationAction(string locationID)
    {
        if (NoCurrentMap())
        {
            Debug.LogWarning("Cannot unlock location when no current map is set!");
            return;
        }

        // An already unlocked location returns before any redraw, which keeps the unlocked list
        // free of duplicates.
        if (IsInCurrentUnlockedLocations(locationID))
        {
            return;
        }
        DiaryMapLocationDescriptor locationToUnlock = FindLocationInCurrentMapByLocationID(locationID);
        if (locationToUnlock == null)
        {
            Debug.LogWarning("Location with id: " + locationID + " was not found in current map: " + CurrentMap.MapID);
            return;
        }

        // Stores the descriptor taken from CurrentMap.MapLocations, so saving writes its
        // MapLocationID back out.
        CurrentMapUnlockedLocations.Add(locationToUnlock);
        RefreshCurrentMapDisplay();
    }

    private bool RemoveUnlockedLocation(string lockedLocationID)
    {
        if (NoCurrentMap())
        {
            return false;
        }

        // Removes only the first matching entry and returns true only when something was removed,
        // so LockDiaryMapLocationAction redraws only on a real change.
        for (int locationItr = 0; locationItr < CurrentMapUnlockedLocations.Count; locationItr++)
        {
            if (CurrentMapUnlockedLocations[locationItr].MapLocationID.Equals(lockedLocationID))
            {
                CurrentMapUnlockedLocations.RemoveAt(locationItr);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Specifies and action, when I want to lock specified location in the current map
    /// </summary>
    public void LockDiaryMapLocationAction(string locationID)
    {
        if (NoCurrentMap())
        {
            Debug.LogWarning("Cannot lock location when no current map is set!");
            return;
        }
        // Locking a location that is unknown or already locked does nothing and, unlike unlocking,
        // logs no warning.
        if (RemoveUnlockedLocation(locationID))
        {
            RefreshCurrentMapDisplay();
        }
    }

    /// <summary>
    /// Transportss to a scene according to the location that the object is part of (there locationID is also defined later i.e. locationID != locationObject.ID)
    /// </summary>
    public void TransportToLocationAction(string locationObjectID)
    {
        if (NoCurrentMap())
        {
            return;
        }

        // Each guard below returns silently: unknown object ID, locked location, missing scene
        // node, a true result from CheckCurrentState for the target scene, or a scene ID the map's
        // graph does not contain.
        DiaryMapLocationDescriptor locationDesc = FindLocationInCurrentMapByObjectID(locationObjectID);
        
        if (locationDesc == null)
        {
            return;
        }

        if (!IsInCurrentUnlockedLocations(locationDesc.MapLocationID))
        {
            return;
        }

        if (locationDesc.SceneDefinitionGraphNode == null)
        {
            return;
        }

        if (CurrentMap.SceneDefinitionGraph.CheckCurrentState(locationDesc.SceneDefinitionGraphNode.SceneID))
        {
            return;
        }

        if (!CurrentMap.SceneDefinitionGraph.ContainsSceneID(locationDesc.SceneDefinitionGraphNode.SceneID))
        {
            return;
        }

        // JumpToAnotherScene runs before the logic order is created, and the order is then given
        // this same graph object together with both fade durations.
        CurrentMap.SceneDefinitionGraph.JumpToAnotherScene(locationDesc.SceneDefinitionGraphNode.SceneID);

        // ScriptableObject types are instantiated through CreateInstance rather than new in Unity.
        ApplySceneLogicOrder changeSceneLogicOrder = ScriptableObject.CreateInstance<ApplySceneLogicOrder>();
        changeSceneLogicOrder.SelectedSceneDefinitionGraph = CurrentMap.SceneDefinitionGraph;
        changeSceneLogicOrder.FadeINDuration = FadeInDuration;
        changeSceneLogicOrder.FadeOutDuration = FadeOutDuration;
        ExecuteLogicOrder(changeSceneLogicOrder);
    }
    /// <summary>
    /// removes the map descriptor specified at the index
    /// </summary>
    public void RemoveMapDescriptorAtIndex(int index)
    {
        // Out-of-range indices are ignored; CurrentMap is not touched, even if it refers to the
        // removed descriptor.
        if (index < 0)
        {
            return;
        }
        if (index >= MapDescriptors.Count)
        {
            return;
        }
        MapDescriptors.RemoveAt(index);
    }



    /// <summary>
    /// Loads the data from the passed strings
    /// </summary>
    /// <param name="dataHolders">contains all the data being saved (excepts the architecture Component class), called when the loading object graph from memory</param>
    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        // Null data leaves the component with no map and no unlocked locations.
        if (dataHolders == null)
        {
            ClearDiaryMapAction();
            return;
        }

        //dataHolders structure:
        //1) data holder contains the map descriptor and unlocked locations descriptors

        if (dataHolders.Length != 1)
        {
            ClearDiaryMapAction();
            return;
        }

        // Reads the layout written by GetObjectDataForSaving: map ID line, count line, then one
        // location ID per line.
        System.IO.StringReader sReader = null;
        try
        {
            sReader = new System.IO.StringReader(dataHolders[0]);

            // A saved "null" line is looked up like any other ID; when no descriptor has that ID,
            // CurrentMap becomes null.
            DiaryMapDescriptor foundDescriptor = FindDiaryMapById(sReader.ReadLine());
            if (foundDescriptor != null)
            {
                CurrentMap = foundDescriptor;
            }
            else
            {
                CurrentMap = null;
            }

            CurrentMapUnlockedLocations.Clear();

            // int.Parse throws on a missing line or on text such as "abc"; the catch block then
            // clears the map.
            int count = int.Parse(sReader.ReadLine());
            for (int idx = 0; idx < count; idx++)
            {
                // With no current map every lookup returns null, so all IDs are skipped; unknown
                // IDs, and the null that ReadLine returns when lines run out before count, are
                // skipped as well.
                DiaryMapLocationDescriptor foundLocation = FindLocationInCurrentMapByLocationID(sReader.ReadLine());
                if (foundLocation == null)
                {
                    continue;
                }
                CurrentMapUnlockedLocations.Add(foundLocation);
            }
            RefreshCurrentMapDisplay();
        }
        catch
        {
            // Any exception during loading ends with no current map; ClearDiaryMapAction does
            // nothing if CurrentMap is already null.
            ClearDiaryMapAction();
            return;
        }
        finally
        {
            if (sReader != null)
            {
                // Runs on every path, including the early return from the catch block.
                sReader.Close();
            }
        }
    }

    /// <summary>
    /// Gets the string of the data being saved from the particular architecture component, called when the saving object graph into memory
    /// </summary>
    public override string[] GetObjectDataForSaving()
    {
        //every string in the holder represents a single unit of data
        string[] holders = new string[1];

        // For map "forest" with "a" and "b" unlocked, the text is "forest", "2", "a", "b", each on
        // its own line; with no map it starts with "null".
        System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
        if (CurrentMap == null)
        {
            sBuilder.AppendLine("null");
        }
        else
        {
            sBuilder.AppendLine(CurrentMap.MapID.ToString());
        }
        sBuilder.AppendLine(CurrentMapUnlockedLocations.Count.ToString());
        foreach (DiaryMapLocationDescriptor descItr in CurrentMapUnlockedLocations)
        {
            sBuilder.AppendLine(descItr.MapLocationID);
        }

        holders[0] = sBuilder.ToString();
        return holders;
    }
}




/// <summary>
/// Map descriptor holding info about the whole map, when the map is shown all it's objects (background, pictures etc.) must be hidden
/// </summary>
[System.Serializable]
public class DiaryMapDescriptor
{
    /// <summary>
    /// The graph that TransportToLocationAction moves within; validation requires it to be set.
    /// </summary>
    [SerializeField]
    private SceneDefinitionGraph _sceneDefinitionGraph;

    /// <summary>
    /// Matched by FindDiaryMapById and written to save data; the setter ignores null, so the ID is
    /// never null.
    /// </summary>
    [SerializeField]
    private string _mapID = string.Empty;

    /// <summary>
    /// The locations drawn by RefreshCurrentMapDisplay and searched by unlock, lock, transport and
    /// load.
    /// </summary>
    [SerializeField]
    private List<DiaryMapLocationDescriptor> _mapLocations = new List<DiaryMapLocationDescriptor>();

    /// <summary>
    /// Shown by RefreshCurrentMapDisplay and hidden by HideCurrentMap.
    /// </summary>
    [SerializeField]
    private List<PlaneTextureObject> _mapBckObjects = new List<PlaneTextureObject>();


    /// <summary>
    /// Condition graphs scanned by RefreshExclamationMarks; null entries are skipped there.
    /// </summary>
    [SerializeField]
    private List<ConditionGraph> _progressGraphs = new List<ConditionGraph>();

    /// <summary>
    /// Like the other list getters here, recreates the list if null was assigned, so a null set is
    /// replaced on the next read.
    /// </summary>
    public List<PlaneTextureObject> MapBckObjects
    {
        get
        {
            if (_mapBckObjects == null)
            {
                _mapBckObjects = new List<PlaneTextureObject>();
            }
            return _mapBckObjects;
        }
        set { _mapBckObjects = value; }
    }

    public DiaryMapDescriptor()
    {

    }

    public SceneDefinitionGraph SceneDefinitionGraph
    {
        get {return _sceneDefinitionGraph;}
        set { _sceneDefinitionGraph = value; }
    }

    public List<DiaryMapLocationDescriptor> MapLocations
    {
        get 
        {
            if (_mapLocations == null)
            {
                _mapLocations = new List<DiaryMapLocationDescriptor>();
            }
            return _mapLocations; 
        }
        set { _mapLocations = value; }
    }

    public List<ConditionGraph> ProgressGraphs
    {
        get
        {
            if (_progressGraphs == null)
            {
                _progressGraphs = new List<ConditionGraph>();
            }
            return _progressGraphs;
        }
        set { _progressGraphs = value; }
    }

    public string MapID
    {
        get { return _mapID; }
        set
        {
            if (value == null)
            {
                return;
            }
            _mapID = value;
        }
    }
}

/// <summary>
/// Holds information about single location in the map
/// </summary>
[System.Serializable]
public class DiaryMapLocationDescriptor
{
    /// <summary>
    /// shown when the location is accessible
    /// </summary>
    [SerializeField]
    private PlaneTextureObject _locationObject;

    /// <summary>
    /// shown when the location is not accessible
    /// </summary>
    [SerializeField]
    private PlaneTextureObject _locationLockObject;

    /// <summary>
    /// the text object with location name
    /// </summary>
    [SerializeField]
    private PlaneTextObject _locationTextObject;

    /// <summary>
    /// the mark which symbolizes that the next progress step takes place at this location
    /// </summary>
    [SerializeField]
    private PlaneTextureObject _locationExlmMark;

    /// <summary>
    /// Its SceneID is the target scene used by TransportToLocationAction.
    /// </summary>
    [SerializeField]
    private SceneDefinitionGraphNode _sceneDefinitionGraphNode;

    /// <summary>
    /// Key used by unlock, lock and saving; it is separate from the location object's
    /// ArchitectureComponentID.
    /// </summary>
    [SerializeField]
    private string _mapLocationID = string.Empty;

    /// <summary>
    /// Text shown in the location's text object while the location is unlocked.
    /// </summary>
    [SerializeField]
    private string _locationTextKey = string.Empty;

    /// <summary>
    /// Scene nodes compared with the pending condition's scene node to decide whether the mark is
    /// shown; there is no initializer, so the getter creates the list on first read.
    /// </summary>
    [SerializeField]
    private List<SceneDefinitionGraphNode> _exclmMSceneNodes;

    public DiaryMapLocationDescriptor()
    {

    }

    public SceneDefinitionGraphNode SceneDefinitionGraphNode
    {
        get { return _sceneDefinitionGraphNode; }
        set { _sceneDefinitionGraphNode = value; }
    }

    public PlaneTextureObject LocationLockObject
    {
        get { return _locationLockObject; }
        set { _locationLockObject = value; }
    }

    public PlaneTextureObject LocationObject
    {
        get { return _locationObject; }
        set { _locationObject = value; }
    }

    public PlaneTextObject LocationTextObject
    {
        get { return _locationTextObject; }
        set { _locationTextObject = value; }
    }

    public string MapLocationID
    {
        get { return _mapLocationID; }
        set
        {
            if (value == null)
            {
                return;
            }
            _mapLocationID = value;
        }
    }
    public string LocationTextKey
    {
        get { return _locationTextKey; }
        set
        {
            if (value == null)
            {
                return;
            }
            _locationTextKey = value;
        }
    }

    public PlaneTextureObject LocationExlmMark
    {
        get { return _locationExlmMark; }
        set { _locationExlmMark = value; }
    }

    public List<SceneDefinitionGraphNode> ExclmMSceneNodes
    {
        get 
        {
            if (_exclmMSceneNodes == null)
            {
                _exclmMSceneNodes = new List<SceneDefinitionGraphNode>();
            }
            return _exclmMSceneNodes; 
        }
        set { _exclmMSceneNodes = value; }
    }
}
/// <summary>
/// Describes a specified diary note, it has an ID, picture id, title text key and body text key
/// </summary>
[System.Serializable]
public class DiaryNoteDescriptor
{
    /// <summary>
    /// Every string setter in this class ignores null, so the fields, which start empty, never hold
    /// null.
    /// </summary>
    [SerializeField]
    private string _diaryNoteID = string.Empty;

    [SerializeField]
    private string _notePictureID = string.Empty;

    [SerializeField]
    private string _noteTitleTextKey = string.Empty;

    [SerializeField]
    private string _noteBodyTextKey = string.Empty;

    public DiaryNoteDescriptor()
    {

    }

    public string NoteBodyTextKey
    {
        get { return _noteBodyTextKey; }
        set 
        {
            if (value == null)
            {
                return;
            }
            _noteBodyTextKey = value; 
        }
    }

    public string NoteTitleTextKey
    {
        get { return _noteTitleTextKey; }
        set 
        {
            if (value == null)
            {
                return;
            }
            _noteTitleTextKey = value; 
        }
    }

    public string NotePictureID
    {
        get { return _notePictureID; }
        set 
        {
            if (value == null)
            {
                return;
            }
            _notePictureID = value;
        }
    }

    public string DiaryNoteID
    {
        get { return _diaryNoteID; }
        set 
        {
            if (value == null)
            {
                return;
            }
            _diaryNoteID = value;
        }
    }

}

/// <summary>
/// Holds a picture object under a string ID; like the other descriptors, the ID setter ignores
/// null.
/// </summary>
[System.Serializable]
public class DiaryNotePictureDescriptor
{
    [SerializeField]
    private PlaneTextureObject _diaryNotePictureObject;

    [SerializeField]
    private string _diaryNotePictureID = string.Empty;

    public DiaryNotePictureDescriptor()
    {

    }

    public string DiaryNotePictureID
    {
        get { return _diaryNotePictureID; }
        set
        {
            if (value == null)
            {
                return;
            }
            _diaryNotePictureID = value; 
        }
    }

    public PlaneTextureObject DiaryNotePictureObject
    {
        get{return _diaryNotePictureObject;}
        set {_diaryNotePictureObject = value;}
    }
}

/// <summary>
/// Component for showing diary notes durring the game
/// </summary>
[RequireComponent(typeof(DiaryNotesComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/Diary/DiaryNotesComponent")]
public class DiaryNotesComponent : WithGUIElementsComponent
{

}
