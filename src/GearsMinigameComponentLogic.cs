/*
 * Runs a pick-and-place gear puzzle. At start, the serialized starting descriptors are checked and
 * copied into runtime lists, and each referenced object is looked up again through
 * ComponentManager by its ArchitectureComponentID. Scene objects report clicks and hovers by
 * component ID through the public action methods, which find the matching runtime descriptor.
 * While the player holds a gear, GearInHandDesc points to it and the cursor shows its texture.
 * Hovering a free slot previews the gear there, leaving the slot restores it, and clicking the
 * slot records the placement and checks the end condition. LateUpdate drops the held gear on any
 * later mouse press, and DoNotClearHandInLateUpdate spares the press that picked it up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player should use one of the starting blank gears and put it to one of the places.
/// </summary>
public class GearsMinigameComponentLogic : BaseMinigameComponentLogic {

   #region fields

    #region Datamembers

    /// <summary>
    /// Designer setup for the gears. This class only reads it and copies it into CurrentGearState,
    /// so each new game starts again from this data.
    /// </summary>
    [SerializeField]
    private List<GearsMinigameGearDescriptor> _startingGearsState = new List<GearsMinigameGearDescriptor>();
    [SerializeField]
    private List<GearsMinigameGearPlaceDescriptor> _startingGearsPlaceState = new List<GearsMinigameGearPlaceDescriptor>();

    /// <summary>
    /// Alpha applied over TakeItemAnimDuration when a gear is picked up. The default fades it from
    /// 1 to 0.
    /// </summary>
    [SerializeField]
    private AnimationCurve _alphaCurveTakeItem = AnimationCurve.Linear(0,1,1,0);

    /// <summary>
    /// Alpha applied when a gear is dropped into a slot. The default runs from 0.7 to 1, picking up
    /// from where the default snap curve ends.
    /// </summary>
    [SerializeField]
    private AnimationCurve _alphaCurvePlaceItem = AnimationCurve.Linear(0,0.7f,1,1);
    [SerializeField]
    private float _takeItemAnimDuration = 0.1f;
    [SerializeField]
    private float _placeItemAnimDuration = 0.1f;

    /// <summary>
    /// Alpha of the preview while the held gear hovers a free slot. The default goes from 0 to 0.7,
    /// so the preview is partly transparent.
    /// </summary>
    [SerializeField]
    private AnimationCurve _alphaCurveSnapPlace = AnimationCurve.Linear(0,0,1,0.7f);
    [SerializeField]
    private float _snapPlaceDuration = 0.1f;

    /// <summary>
    /// Alpha used when the pointer leaves a slot. The default goes from 0.7 back to 0, which undoes
    /// the snap preview.
    /// </summary>
    [SerializeField]
    private AnimationCurve _alphaCurveUnsnapPlace = AnimationCurve.Linear(0,0.7f,1,0);
    [SerializeField]
    private float _unsnapAnimDuration = 0.1f;
    /// <summary>
    /// Sound item name passed to AudioManager.PlaySound when a gear is taken into the hand.
    /// </summary>
    [SerializeField]
    private string _gearPickAudioItem = "gear_pick";

    [SerializeField]
    private string _gearPutAudioItem = "gear_put";

    /// <summary>
    /// Signal name raised by TestGears as a SignalEvent.
    /// </summary>
    [SerializeField]
    private string _gearsTestSignal = "gearsTest";

    #endregion
    #region StateVariables

    /// <summary>
    /// Runtime copies rebuilt by CopyStartingStateToCurrentState. Placing a gear changes
    /// GearCurrentPlacedAt here only, never in the starting lists.
    /// </summary>
    private List<GearsMinigameGearDescriptor> _currentGearState = new List<GearsMinigameGearDescriptor>();
    private List<GearsMinigameGearPlaceDescriptor> _currentGearPlaceState = new List<GearsMinigameGearPlaceDescriptor>();

    /// <summary>
    /// Null means the hand is empty. Almost every action returns early in that case.
    /// </summary>
    private GearsMinigameGearDescriptor _gearInHandDesc;
    /// <summary>
    /// Slot the held gear is previewed over or was last dropped into. PlaceItemFromHand does not
    /// reset it.
    /// </summary>
    private GearsMinigameGearPlaceDescriptor _gearPlaceUnderMouseDesc;

    /// <summary>
    /// Set by TakeGearIntoHand and consumed by the next mouse press that LateUpdate sees.
    /// </summary>
    private bool _doNotClearHandInLateUpdate;

    #endregion


    #endregion

    #region Properties

    public string GearsTestSignal {
        get { return _gearsTestSignal; }
        set { _gearsTestSignal = value; }
    }

    /// <summary>
    /// Replaces a null list with an empty one, so the loops that use it never meet null.
    /// </summary>
    public List<GearsMinigameGearDescriptor> StartingGearState {
        get {
            if (_startingGearsState==null) { _startingGearsState = new List<GearsMinigameGearDescriptor>();}
            return _startingGearsState;
        }
        private set { _startingGearsState = value; }
    }

    public List<GearsMinigameGearPlaceDescriptor> StartingGearPlaceState {
        get {
            if (_startingGearsPlaceState==null) { _startingGearsPlaceState = new List<GearsMinigameGearPlaceDescriptor>();}
            return _startingGearsPlaceState;
        }
        private set { _startingGearsPlaceState = value; }
    }

    public float PlaceItemAnimDuration {
        get { return _placeItemAnimDuration; }
        // Durations are clamped to at least 0, so exactly 0 selects the instant branch in
        // SnapIntoPosition and UnSnapFromPosition.
        set { _placeItemAnimDuration = Mathf.Max(0,value); }
    }

    public float TakeItemAnimDuration {
        get { return _takeItemAnimDuration; }
        set { _takeItemAnimDuration = Mathf.Max(0,value); }
    }

    public AnimationCurve AlphaCurvePlaceItem {
        get { return _alphaCurvePlaceItem; }
        set { _alphaCurvePlaceItem = value; }
    }

    public AnimationCurve AlphaCurveTakeItem {
        get { return _alphaCurveTakeItem; }
        set { _alphaCurveTakeItem = value; }
    }

    public float SnapPlaceDuration {
        get { return _snapPlaceDuration; }
        set { _snapPlaceDuration = Mathf.Max(0,value); }
    }

    public AnimationCurve AlphaCurveSnapPlace {
        get { return _alphaCurveSnapPlace; }
        set { _alphaCurveSnapPlace = value; }
    }

    public float UnSnapAnimDuration {
        get { return _unsnapAnimDuration; }
        set { _unsnapAnimDuration = Mathf.Max(0,value); }
    }

    public AnimationCurve AlphaCurveUnsnapPlace {
        get { return _alphaCurveUnsnapPlace; }
        set { _alphaCurveUnsnapPlace = value; }
    }

    public string GearPutAudioItem {
        get { return _gearPutAudioItem; }
        // A null assignment is ignored, so PlaySound always gets the previous name. An empty
        // string is still accepted.
        set {
            if (value==null) { return; }
            _gearPutAudioItem = value;
        }
    }

    public string GearPickAudioItem {
        get { return _gearPickAudioItem; }
        set {
            if (value==null) { return; }
            _gearPickAudioItem = value;
        }
    }

    public List<GearsMinigameGearDescriptor> CurrentGearState {
        get {
            if (_currentGearState==null) { _currentGearState = new List<GearsMinigameGearDescriptor>();}
            return _currentGearState;
        }
        private set { _currentGearState = value; }
    }

    public List<GearsMinigameGearPlaceDescriptor> CurrentGearPlaceState {
        get {
            if (_currentGearPlaceState==null) { _currentGearPlaceState = new List<GearsMinigameGearPlaceDescriptor>();}
            return _currentGearPlaceState;
        }
        private set { _currentGearPlaceState = value; }
    }

    /// <summary>
    /// Only this class assigns the hand: TakeGearIntoHand fills it, ClearHand and PlaceItemFromHand
    /// empty it.
    /// </summary>
    public GearsMinigameGearDescriptor GearInHandDesc {
        get { return _gearInHandDesc; }
        private set { _gearInHandDesc = value; }
    }

    public GearsMinigameGearPlaceDescriptor GearPlaceUnderMouseDesc {
        get { return _gearPlaceUnderMouseDesc; }
        private set { _gearPlaceUnderMouseDesc = value; }
    }

    public bool DoNotClearHandInLateUpdate {
        get { return _doNotClearHandInLateUpdate;}
        private set { _doNotClearHandInLateUpdate = value; }
    }

    #endregion

    #region methods

    public override void Start ()
    {
        base.Start ();
        StartNewMinigameGame ();
    }

    /// <summary>
    /// Any mouse press while a gear is held drops it back to its current slot. The press that
    /// picked the gear up is also seen here, and the flag swallows exactly that one so the gear is
    /// not dropped at once. A successful placement has already emptied the hand, so ClearHand then
    /// does nothing.
    /// </summary>
    private void LateUpdate()
    {
        if (MonoSingleton<GameVisualisationManager>.Instance.GetMousePressedDown()) {
            if (DoNotClearHandInLateUpdate) {
                DoNotClearHandInLateUpdate=false;
            } else {
                ClearHand();
            }
        }
    }

    /// <summary>
    /// A gear needs an ID, a gear object, a current placement, a final placement and a hand
    /// texture. The texture offset is not checked, and a null descriptor fails without a warning.
    /// </summary>
    private bool ValidGearDescriptor(GearsMinigameGearDescriptor desc) {
        if (desc==null) { return false; }
        if (string.IsNullOrEmpty(desc.ID)) { Debug.LogWarning("GearsMinigameGearDescriptor missing ID"); return false;}
        if (desc.GearObject==null) { Debug.LogWarning("GearsMinigameGearDescriptor GearObject is null!"); return false;}
        if (desc.GearCurrentPlacedAt==null) { Debug.LogWarning("GearsMinigameGearDescriptor GearCurrentPlacedAt is null!"); return false;}
        if (desc.FinalGearPlacement==null) { Debug.LogWarning("GearsMinigameGearDescriptor FinalGearPlacement is null!"); return false;}
        if (desc.InHandGearTexture==null) { Debug.LogWarning("GearsMinigameGearDescriptor InHandGearTexture is null!"); return false;}

        return true;
    }

    /// <summary>
    /// A slot needs only an ID and an object. PlacePositionOffset may keep its default.
    /// </summary>
    private bool ValidGearPlaceDescriptor(GearsMinigameGearPlaceDescriptor desc) {
        if (desc==null) { return false; }
        if (string.IsNullOrEmpty(desc.ID)) { Debug.LogWarning("GearsMinigameGearPlaceDescriptor missing ID"); return false;}
        if (desc.GearPlaceObject==null) { Debug.LogWarning("GearsMinigameGearPlaceDescriptor GearPlaceObject is null!"); return false;}

        return true;
    }

    public bool HandIsEmpty() {
        if (GearInHandDesc==null) { return true; }
        return false;
    }

    /// <summary>
    /// Compares object references. The held gear keeps its old GearCurrentPlacedAt until it is
    /// dropped, so its own starting slot also counts as taken and gets no preview.
    /// </summary>
    private bool GearPlaceTaked(GearsMinigameGearPlaceDescriptor gearPlace) {
        foreach (var desc in CurrentGearState) {
            if (desc.GearCurrentPlacedAt==gearPlace.GearPlaceObject) { return true; }
        }
        return false;
    }

    private bool GearPlaceUnderHandIsEmpty() {
        if (GearPlaceUnderMouseDesc==null) { return true; }
        return false;
    }

    /// <summary>
    /// True only when every gear's current placement is the same object as its final one. With no
    /// gears the loop never runs and the result is true.
    /// </summary>
    public override bool EndingCondition ()
    {
        foreach (var desc in CurrentGearState) {
            if (desc.GearCurrentPlacedAt!=desc.FinalGearPlacement) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The checks below only log errors. The copy runs even if no valid gear or slot was found.
    /// </summary>
    public override void StartNewMinigameGame ()
    {
        base.StartNewMinigameGame ();

        bool foundValidGear=false;

        foreach (var desc in StartingGearState) {
            if (ValidGearDescriptor(desc)) {
                foundValidGear =true;
                break;
            }
        }

        bool foundGearPlace=false;
        foreach (var place in StartingGearPlaceState) {
            if (ValidGearPlaceDescriptor(place)) {
                foundGearPlace=true;
                break;
            }
        }

        if (!foundValidGear) { Debug.LogError("GearsMinigame needs at least one valid  gear descriptor!"); }
        if (!foundGearPlace) { Debug.LogError("GearsMinigame needs at least one valid gear place descriptor!");}

        CopyStartingStateToCurrentState();
    }

    /// <summary>
    /// Builds new descriptor objects, so play never changes the serialized setup. Invalid entries
    /// are skipped with a warning, and each referenced object must resolve to a PlaneObjectVisual.
    /// </summary>
    private void CopyStartingStateToCurrentState() {
        CurrentGearState.Clear();
        CurrentGearPlaceState.Clear();

        for (int i = 0; i < StartingGearState.Count; i++) {
            if (!ValidGearDescriptor(StartingGearState[i])) { Debug.LogWarning("Skipping GearDescriptor because its not valid!"); continue;}
            var desc = new GearsMinigameGearDescriptor();

            desc.ID = StartingGearState[i].ID;
            desc.InHandGearTexture = StartingGearState[i].InHandGearTexture;
            desc.InHandGearTextureOffset = StartingGearState[i].InHandGearTextureOffset;

            // The inspector reference is looked up again by its ArchitectureComponentID, so the
            // runtime descriptor points to the object the scene registered under that ID.
            PlaneObject obj;
            if (!ComponentManager.RetrievePlaneObject(StartingGearState[i].GearObject.ArchitectureComponentID,out obj)) {
                Debug.Log("GearObject decribed in descriptor is not part of the scene! "+StartingGearState[i].GearObject.ArchitectureComponentID); continue;
            }

            var objV = obj as PlaneObjectVisual;
            if (objV==null) { Debug.Log("GearObject described in descriptor must be PlaneObjectVisual!"); return;}
            desc.GearObject = objV;

            if (!ComponentManager.RetrievePlaneObject(StartingGearState[i].GearCurrentPlacedAt.ArchitectureComponentID,out obj)) {
                Debug.Log("GearCurrentPlacedAt decribed in descriptor is not part of the scene! "+StartingGearState[i].GearCurrentPlacedAt.ArchitectureComponentID); continue;
            }
            
            objV = obj as PlaneObjectVisual;
            if (objV==null) { Debug.Log("GearCurrentPlacedAt described in descriptor must be PlaneObjectVisual!"); return;}
            desc.GearCurrentPlacedAt = objV;

            if (!ComponentManager.RetrievePlaneObject(StartingGearState[i].FinalGearPlacement.ArchitectureComponentID,out obj)) {
                Debug.Log("FinalGearPlacement decribed in descriptor is not part of the scene! "+StartingGearState[i].FinalGearPlacement.ArchitectureComponentID); continue;
            }
            
            objV = obj as PlaneObjectVisual;
            if (objV==null) { Debug.Log("FinalGearPlacement described in descriptor must be PlaneObjectVisual!"); return;}
            desc.FinalGearPlacement= objV;

            CurrentGearState.Add(desc);
        }

        for (int i = 0; i < StartingGearPlaceState.Count; i++) {
            if (!ValidGearPlaceDescriptor(StartingGearPlaceState[i])) { Debug.LogWarning("Skipping GearPlaceDescriptor because its not valid!"); continue;}
            var desc = new GearsMinigameGearPlaceDescriptor();

            desc.ID = StartingGearPlaceState[i].ID;
            // The offset is copied as a value, so later edits to the setup entry do not reach the
            // runtime slot.
            desc.PlacePositionOffset = StartingGearPlaceState[i].PlacePositionOffset;

            PlaneObject obj;
            if (!ComponentManager.RetrievePlaneObject(StartingGearPlaceState[i].GearPlaceObject.ArchitectureComponentID,out obj)) {
                Debug.Log("GearPlaceObject decribed in descriptor is not part of the scene! "+StartingGearPlaceState[i].GearPlaceObject.ArchitectureComponentID); continue;
            }
            
            var objV = obj as PlaneObjectVisual;
            if (objV==null) { Debug.Log("GearPlaceObject described in descriptor must be PlaneObjectVisual!"); return;}
            desc.GearPlaceObject = objV;
            
            CurrentGearPlaceState.Add(desc);
        }
    }

    /// <summary>
    /// Returns the held gear to its current slot. Alpha is set to 1 at once, and the gear is moved
    /// to its slot plus CenterPosun. That call must come before GearInHandDesc is cleared, because
    /// CenterPosun returns zero once the hand is empty.
    /// </summary>
    private void ClearHand() {
        if (HandIsEmpty()) { return;}

        GeneralCommands.ApplyLogicOrder(false, GearInHandDesc.GearObject, GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(GearInHandDesc.GearObject,1,0));
        GeneralCommands.SetVisibleAndEnabled(false,GearInHandDesc.GearObject,false,true);
        GeneralCommands.SetCoords(false,GearInHandDesc.GearObject,GearInHandDesc.GearCurrentPlacedAt.LayerComponentCoord+CenterPosun());

        GearInHandDesc = null;
        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
    }

    /// <summary>
    /// Forgets the slot without touching any gear visuals. Callers that need the gear restored call
    /// UnSnapFromPosition first.
    /// </summary>
    private void ClearGearPlaceUnderHand() {
        if (GearPlaceUnderHandIsEmpty()) { return;}

        GearPlaceUnderMouseDesc = null;
    }

    /// <summary>
    /// ClearHand runs first so a gear already in hand goes back to its slot before the new one
    /// replaces it. The flag keeps this same press from clearing the new gear in LateUpdate.
    /// </summary>
    private void TakeGearIntoHand(GearsMinigameGearDescriptor desc) {
        if (desc==null) { return; }

        ClearHand();

        GeneralCommands.ApplyLogicOrder(false, desc.GearObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(desc.GearObject,TakeItemAnimDuration,AlphaCurveTakeItem,false,0));

        GearInHandDesc = desc;
        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(desc.InHandGearTexture,desc.InHandGearTextureOffset);
        DoNotClearHandInLateUpdate=true;
        GeneralCommands.SetVisibleAndEnabled(false,desc.GearObject,false,false);

        AudioManager.PlaySound(GearPickAudioItem);
    }

    /// <summary>
    /// Replaces any earlier slot, even one that is still being previewed.
    /// </summary>
    private void TakeGearPlaceUnderMouse(GearsMinigameGearPlaceDescriptor desc) {
        if (desc==null) { return; }

        ClearGearPlaceUnderHand();

        GearPlaceUnderMouseDesc = desc;
    }

    /// <summary>
    /// Needs both a held gear and a target slot. The new placement is recorded before the fade-in,
    /// then the hand and cursor are cleared and the put sound plays.
    /// </summary>
    private void PlaceItemFromHand() {
        if (HandIsEmpty()) { return; }
        if (GearPlaceUnderHandIsEmpty()) { return; }

        GearInHandDesc.GearCurrentPlacedAt = GearPlaceUnderMouseDesc.GearPlaceObject;
        GeneralCommands.ApplyLogicOrder(false, GearInHandDesc.GearObject, GeneralCommands.CreateChangeAlphaLogicOrderOverTime(GearInHandDesc.GearObject,PlaceItemAnimDuration,AlphaCurvePlaceItem,false,0));
        
        GeneralCommands.SetVisibleAndEnabled(false,GearInHandDesc.GearObject,false,true);

        GearInHandDesc = null;
        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
        AudioManager.PlaySound(GearPutAudioItem);
    }

    /// <summary>
    /// Does not change GearCurrentPlacedAt; it only shows the gear at the slot coordinate plus
    /// CenterPosun plus the slot's PlacePositionOffset. The cursor texture is hidden so only this
    /// preview is visible.
    /// </summary>
    private void SnapIntoPosition() {
        if (HandIsEmpty()) { return; }
        if (GearPlaceUnderHandIsEmpty()) { return; }

        if (SnapPlaceDuration==0) {
            GeneralCommands.ApplyLogicOrder(false,GearInHandDesc.GearObject,GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(GearInHandDesc.GearObject,AlphaCurveSnapPlace.Evaluate(1),0));
        } else {
            GeneralCommands.ApplyLogicOrder(false,GearInHandDesc.GearObject,GeneralCommands.CreateChangeAlphaLogicOrderOverTime(GearInHandDesc.GearObject,SnapPlaceDuration,AlphaCurveSnapPlace,false,0));
        }

        GeneralCommands.SetCoords(false,GearInHandDesc.GearObject,GearPlaceUnderMouseDesc.GearPlaceObject.LayerComponentCoord + CenterPosun() + GearPlaceUnderMouseDesc.PlacePositionOffset);
        MonoSingleton<CursorManager>.Instance.HideCustomItemAsCursor();
    }

    /// <summary>
    /// Moves the gear back to its recorded slot, without any PlacePositionOffset, and brings back
    /// the cursor texture. It runs with any slot value, including none.
    /// </summary>
    private void UnSnapFromPosition() {
        if (HandIsEmpty()) { return; }

        if (UnSnapAnimDuration==0) {
            GeneralCommands.ApplyLogicOrder(false,GearInHandDesc.GearObject,GeneralCommands.CreateChangeAlphaLogicOrderNOTOverTime(GearInHandDesc.GearObject,AlphaCurveUnsnapPlace.Evaluate(1),0));
        } else {
            GeneralCommands.ApplyLogicOrder(false,GearInHandDesc.GearObject,GeneralCommands.CreateChangeAlphaLogicOrderOverTime(GearInHandDesc.GearObject,UnSnapAnimDuration,AlphaCurveUnsnapPlace,false,0));
        }

        GeneralCommands.SetCoords(false,GearInHandDesc.GearObject,GearInHandDesc.GearCurrentPlacedAt.LayerComponentCoord + CenterPosun());
        MonoSingleton<CursorManager>.Instance.ShowCustomItemAsCursor(GearInHandDesc.InHandGearTexture,GearInHandDesc.InHandGearTextureOffset);
    }

    /// <summary>
    /// Half the gear's size minus the hand texture offset. For example, size (64,48) with offset
    /// (10,6) gives (22,18), which is added to a slot coordinate to place the gear.
    /// </summary>
    private Vector2 CenterPosun() {
        if (GearInHandDesc==null) { return Vector2.zero;}
        return new Vector2(GearInHandDesc.GearObject.LayerComponentSize.x/2 - GearInHandDesc.InHandGearTextureOffset.x, GearInHandDesc.GearObject.LayerComponentSize.y/2 - GearInHandDesc.InHandGearTextureOffset.y);
    }

    /// <summary>
    /// Matches on the gear object's ArchitectureComponentID, not on the descriptor ID. The first
    /// match wins, and a null or empty ID gives null.
    /// </summary>
    private GearsMinigameGearDescriptor FindGearDescByGearID(string ID) {
        if (string.IsNullOrEmpty(ID)) { return null;}
        foreach (var desc in CurrentGearState) {
            if (desc.GearObject.ArchitectureComponentID.Equals(ID)) {
                return desc;
            }
        }
        
        return null;        
    }
    
    /// <summary>
    /// Same lookup as for gears, done on slot objects. An unknown ID gives null and the calling
    /// action does nothing.
    /// </summary>
    private GearsMinigameGearPlaceDescriptor FindGearPlaceDescByGearPlaceID(string ID) {
        if (string.IsNullOrEmpty(ID)) { return null;}
        foreach (var desc in CurrentGearPlaceState) {
            if (desc.GearPlaceObject.ArchitectureComponentID.Equals(ID)) {
                return desc;
            }
        }
        
        return null;        
    }

    //actions
    public void GearClickAction(string componentID) {
        // Any known gear can be clicked, including one already in a slot, and it is taken back
        // into the hand.
        var desc = FindGearDescByGearID(componentID);
        if (desc==null) { return;}

        TakeGearIntoHand(desc);
    }

    /// <summary>
    /// Works only while holding a gear, and slots already taken get no preview.
    /// </summary>
    public void GearPlaceMouseEnterAction(string componentID) {
        if (HandIsEmpty()) { return; }
        var desc = FindGearPlaceDescByGearPlaceID(componentID);
        if (desc==null) { return;}

        if (GearPlaceTaked(desc)) { return; }

        TakeGearPlaceUnderMouse(desc);
        SnapIntoPosition();
    }

    /// <summary>
    /// Unsnaps whenever the pointer leaves any known slot, not only the one that is previewed.
    /// UnSnapFromPosition runs before the slot is cleared.
    /// </summary>
    public void GearPlaceMouseExitAction(string componentID) {
        if (HandIsEmpty()) { return; }
        var desc = FindGearPlaceDescByGearPlaceID(componentID);
        if (desc==null) { return;}

        UnSnapFromPosition();
        ClearGearPlaceUnderHand();
    }


    /// <summary>
    /// The clicked slot becomes the target even without an earlier hover. The gear is then placed
    /// and the end condition is checked. A slot that holds another gear is refused.
    /// </summary>
    public void GearPlaceClickAction(string componentID) {
        if (HandIsEmpty()) { return; }
        var desc = FindGearPlaceDescByGearPlaceID(componentID);
        if (desc==null) { return;}
        if (GearPlaceTaked(desc) && desc.GearPlaceObject != GearInHandDesc.GearCurrentPlacedAt) { return; }

        TakeGearPlaceUnderMouse(desc);
        PlaceItemFromHand();
        CheckForEndgame ();
    }
    /// <summary>
    /// Once the minigame has ended, no test signal is raised.
    /// </summary>
    public void TestGears() {
        if(MinigameEnded) { return; }
        NewEvent(new SignalEvent(this, GearsTestSignal));
    }

    /// <summary>
    /// Compares the IDs of the current and final placements, not the object references. Every gear
    /// whose object ID is p is checked, and the result is true if any of them is correct. It is
    /// false when none matches.
    /// </summary>
    public bool IsItemPlacedCorrectly(string p) {
        foreach (var desc in CurrentGearState) {
            if (!desc.GearObject.ArchitectureComponentID.Equals(p)) {
                continue;
            }
            if (desc.GearCurrentPlacedAt.ArchitectureComponentID.Equals(desc.FinalGearPlacement.ArchitectureComponentID)) {
                return true;
            }
        }
        return false;
    }

    #endregion
}


/// <summary>
/// Setup data for one gear. The runtime copy's GearCurrentPlacedAt changes as the gear is placed.
/// </summary>
[System.Serializable]
public class GearsMinigameGearDescriptor {
    [SerializeField]
    private string _id;
    [SerializeField]
    private PlaneObjectVisual _gearObject;    
    [SerializeField]
    private PlaneObjectVisual  _gearCurrentPlacedAt;
    [SerializeField]
    private PlaneObjectVisual _finalGearPlacement;
    [SerializeField]
    private Texture2D _inHandGearTexture;
    /// <summary>
    /// Passed to the cursor together with the texture, and subtracted from the half size in
    /// CenterPosun.
    /// </summary>
    [SerializeField]
    private Vector2 _inHandGearTextureOffset;

    public string ID {
        get { return _id; }
        set { _id = value; }
    }

    public PlaneObjectVisual GearObject {
        get { return _gearObject; }
        set { _gearObject = value; }
    }

    public PlaneObjectVisual GearCurrentPlacedAt {
        get { return _gearCurrentPlacedAt; }
        set { _gearCurrentPlacedAt = value; }
    }

    public PlaneObjectVisual FinalGearPlacement {
        get { return _finalGearPlacement; }
        set { _finalGearPlacement = value; }
    }

    public Vector2 InHandGearTextureOffset {
        get { return _inHandGearTextureOffset; }
        set { _inHandGearTextureOffset = value; }
    }

    public Texture2D InHandGearTexture {
        get { return _inHandGearTexture; }
        set { _inHandGearTexture = value; }
    }
}


/// <summary>
/// Setup data for one slot that gears can be dropped into.
/// </summary>
[System.Serializable]
public class GearsMinigameGearPlaceDescriptor {
    [SerializeField]
    private string _id;
    [SerializeField]
    private PlaneObjectVisual _gearPlaceObject;    
    /// <summary>
    /// Added to the slot coordinate only when the gear is previewed there by SnapIntoPosition.
    /// </summary>
    [SerializeField]
    private Vector2 _placePositionOffset;

    public string ID {
        get { return _id; }
        set { _id = value; }
    }

    public PlaneObjectVisual GearPlaceObject {
        get { return _gearPlaceObject; }
        set { _gearPlaceObject = value; }
    }

    public Vector2 PlacePositionOffset {
        get { return _placePositionOffset; }
        set { _placePositionOffset = value; }
    }
}
