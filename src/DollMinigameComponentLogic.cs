/*
 * Runs a limb-posing puzzle: each descriptor is a chain of rotatable layer components, and each
 * limb's angle is measured relative to the limb before it. ActivateDollPartAction selects a limb
 * and stores the grab state that Update reads every frame. Update turns changes in mouse distance
 * from the screen centre into small rotations, and RotateDollParts turns the selected limb within
 * its MinRotation..MaxRotation range while swinging every later limb of the chain around it. A
 * limb is released on mouse up or once its relative angle reaches its final window. Play happens
 * on CurrentState, a copy built from StartingState at each game start, and the game ends when
 * every limb of every chain is inside its final window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Doll minigame descriptor.
/// </summary>
[Serializable]
public class DollMinigameDescriptor
{
    /// <summary>
    /// Must be non-empty for ValidDollDescriptor to accept the chain; it is copied but not used for
    /// lookups.
    /// </summary>
    [SerializeField]
    private string _id = null;
    /// <summary>
    /// Order matters: each part's relative angle is its rotation minus that of the part before it,
    /// and rotating a part also moves every part after it.
    /// </summary>
    [SerializeField]
    private List<DollMinigameDollPartDescriptor> _parts = new List<DollMinigameDollPartDescriptor>();

    /// <summary>
    /// List of all parts that belong in one picture as descriptors.
    /// </summary>
    /// <value>The parts.</value>
    public List<DollMinigameDollPartDescriptor> Parts
    {
        get
        {
            if(_parts == null)
            {
                _parts = new List<DollMinigameDollPartDescriptor>();
            }
            return _parts;
        }
        set
        {
            _parts = value;
        }
    }
    /// <summary>
    /// ID of this descriptor group.
    /// </summary>
    /// <value>The I.</value>
    public string ID
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
}
/// <summary>
/// Doll part.
/// </summary>
[Serializable]
public class DollMinigameDollPartDescriptor
{
    /// <summary>
    /// Must be non-empty. RotateDollParts finds the grabbed part by comparing this ID, while click
    /// lookups compare the rotating part's ArchitectureComponentID instead.
    /// </summary>
    [SerializeField]
    private string _id = null;
    [SerializeField]
    private BaseLayerComponent _rotatingPart = null;
    /// <summary>
    /// _minRotation and _maxRotation bound the relative angle that dragging can produce.
    /// _minFinalRotation and _maxFinalRotation, both inclusive, are the window counted as solved.
    /// All four default to 0.
    /// </summary>
    [SerializeField]
    private float _minRotation =    0f;
    [SerializeField]
    private float _maxRotation    = 0f;
    [SerializeField]
    private float _minFinalRotation =   0f;
    [SerializeField]
    private float _maxFinalRotation =   0f;

    /// <summary>
    /// Maximum final rotation.
    /// </summary>
    /// <value>The max final rotation.</value>
    public float MaxFinalRotation
    {
        get
        {
            return _maxFinalRotation;
        }
        set
        {
            _maxFinalRotation = value;
        }
    }
    /// <summary>
    /// Minmimum final rotation.
    /// </summary>
    /// <value>The minimum final rotation.</value>
    public float MinFinalRotation
    {
        get
        {
            return _minFinalRotation;
        }
        set
        {
            _minFinalRotation = value;
        }
    }
    /// <summary>
    /// Maximum rotation to which this puzzle part can be rotated.
    /// </summary>
    /// <value>The max rotation.</value>
    public float MaxRotation
    {
        get
        {
            return _maxRotation;
        }
        set
        {
            _maxRotation = value;
        }
    }
    /// <summary>
    /// Minimum rotation to which this puzzle part can be rotated.
    /// </summary>
    /// <value>The minimum rotation.</value>
    public float MinRotation
    {
        get
        {
            return _minRotation;
        }
        set
        {
            _minRotation = value;
        }
    }
    /// <summary>
    /// Actual part that is to be rotated.
    /// </summary>
    /// <value>The rotating part.</value>
    public BaseLayerComponent RotatingPart
    {
        get
        {
            return _rotatingPart;
        }
        set
        {
            _rotatingPart = value;
        }
    }
    /// <summary>
    /// ID of this puzzle part, same as the architecture component ID of rotating part.
    /// </summary>
    /// <value>The I.</value>
    public string ID
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
}
/// <summary>
/// Doll minigame component logic.
/// </summary>
public class DollMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private string _selectLimbSoundItem;
    /// <summary>
    /// List of puzzle parts in their starting state.
    /// </summary>
    [SerializeField]
    private List<DollMinigameDescriptor> _startingState = new List<DollMinigameDescriptor>();
    /// <summary>
    /// The sound item, that will played , when the player solves the whole thing.
    /// </summary>
    [SerializeField]
    private string _correctSoundItem;
    [SerializeField]
    private float _anglePerPixel    = 1f;

    /// <summary>
    /// Built by CopyStartingStateToCurrentState and holds only the chains and parts that resolved
    /// to scene layer components.
    /// </summary>
    private List<DollMinigameDescriptor> _currentState;
    /// <summary>
    /// _currentlyManipulated and _currentlyManipulatedPart are set together by
    /// ActivateDollPartAction and cleared together by ReleaseDollPart; Update rotates only while
    /// both are non-null.
    /// </summary>
    private DollMinigameDescriptor _currentlyManipulated;
    private DollMinigameDollPartDescriptor _currentlyManipulatedPart;
    /// <summary>
    /// Mouse position at the last drag frame; each step compares distances from
    /// DollActivationposition against it.
    /// </summary>
    private Vector3 _lastMousePosition;
    /// <summary>
    /// Reference point for drag distance: set to the screen centre on activation and zeroed on
    /// release.
    /// </summary>
    private Vector3 _dollActivationPosition;

    /// <summary>
    /// List of puzzle parts in their starting state.
    /// </summary>
    /// <value>The starting state.</value>
    public List<DollMinigameDescriptor> StartingState
    {
        get
        {
            if(_startingState == null)
            {
                _startingState = new List<DollMinigameDescriptor>();
            }
            return _startingState;
        }
        private set
        {
            _startingState = value;
        }
    }
    public float AnglePerPixel
    {
        get { return _anglePerPixel; }
        // Clamped to at least 0.1, so for example 0 becomes 0.1.
        set { _anglePerPixel = Mathf.Max(0.1f,value); }
    }
    /// <summary>
    /// The sound item, that will played , when the player solves the whole thing.
    /// </summary>
    /// <value>The correct sound item.</value>
    public string CorrectSoundItem
    {
        get
        {
            return _correctSoundItem;
        }
        set
        {
            _correctSoundItem = value;
        }
    }
    public string SelectLimbSoundItem
    {
        get { return _selectLimbSoundItem; }
        set { _selectLimbSoundItem = value; }
    }
    /// <summary>
    /// List of puzzle parts, that the the player has manipulated so far.
    /// </summary>
    /// <value>The state of the current.</value>
    public List<DollMinigameDescriptor> CurrentState
    {
        get
        {
            if(_currentState == null)
            {
                _currentState = new List<DollMinigameDescriptor>();
            }
            return _currentState;
        }
        private set
        {
            _currentState = value;
        }
    }
    /// <summary>
    /// Picture descriptor of picture that the player is currently manipulating.
    /// </summary>
    /// <value>The currently manipulated.</value>
    public DollMinigameDescriptor CurrentlyManipulated
    {
        get
        {
            return _currentlyManipulated;
        }
        private set
        {
            _currentlyManipulated = value;
        }
    }
    /// <summary>
    /// Puzzle part that the player is currently manipulating.
    /// </summary>
    /// <value>The currently manipulated part.</value>
    public DollMinigameDollPartDescriptor CurrentlyManipulatedPart
    {
        get
        {
            return _currentlyManipulatedPart;
        }
        private set
        {
            _currentlyManipulatedPart = value;
        }
    }
    /// <summary>
    /// Last position of the mouse.
    /// </summary>
    /// <value>The last mouse position.</value>
    public Vector3 LastMousePosition
    {
        get
        {
            return _lastMousePosition;
        }
        private set
        {
            _lastMousePosition = value;
        }
    }
    /// <summary>
    /// Doll activation position.
    /// </summary>
    /// <value>The dollactivationposition.</value>
    public Vector3 DollActivationposition
    {
        get
        {
            return _dollActivationPosition;
        }
        set
        {
            _dollActivationPosition = value;
        }
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }
    /// <summary>
    /// Handle mouse input.
    /// </summary>
    public override void Update()
    {
        base.Update();
        // Mouse up ends any grab before the drag branch runs, so nothing rotates on the release
        // frame; the end condition is then checked.
        if(MonoSingleton<GameVisualisationManager>.Instance.GetMouseUp() == true)
        {
            ReleaseDollPart();
            CheckForEndgame();
        }
        // Rotates only while a limb is held and the mouse has moved since the last drag frame.
        if(CurrentlyManipulated != null && CurrentlyManipulatedPart != null &&
            MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition() != LastMousePosition)
        {
            float angle = TrueAngle(CurrentlyManipulated,CurrentlyManipulatedPart);
            // Inside the inclusive final window the limb is not snapped: it is tinted, released
            // and the ending is checked, so it keeps the angle it reached.
            if(angle>= CurrentlyManipulatedPart.MinFinalRotation && angle <= CurrentlyManipulatedPart.MaxFinalRotation)
            {
                AudioManager.PlaySound(SelectLimbSoundItem);
                PlaneObjectVisual pov = CurrentlyManipulatedPart.RotatingPart as PlaneObjectVisual;
                // The tint is applied only when the rotating part is a PlaneObjectVisual.
                if(pov != null)
                {
                    pov.TintColor = ColorUtil.FromRGBText("RGB(202,255,209)");
                }
                ReleaseDollPart();
                CheckForEndgame();
            }else
            {
                // The drag amount is the change in distance from the activation point, not the
                // direction of motion: moving away from the centre gives a positive step and
                // moving toward it gives a negative one.
                float distFromActivationNow     = Vector3.Distance(DollActivationposition,MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition());
                float distFromActivationBefore  = Vector3.Distance(DollActivationposition,LastMousePosition);
                float distOperation             = distFromActivationNow - distFromActivationBefore;
                bool rotLeftOrRight             = Mathf.Sign(distOperation)>0;
                float movementUnits             = Math.Abs(distOperation);
                // Step shaping: a change below 0.5 becomes 0, above 1 becomes 0.5, and values from
                // 0.5 to 1 pass through. For example, distances 100 then 102.3 give +2.3, used as
                // +0.5; a change of -0.7 stays -0.7; a change of 0.3 gives 0, which
                // RotateDollParts ignores.
                if(movementUnits <0.5)
                {
                    movementUnits = 0f;
                }
                if(movementUnits > 1f)
                {
                    movementUnits = 0.5f;
                }
                float rotationAngle = (rotLeftOrRight==true?1f:-1f ) * movementUnits;
                RotateDollParts(rotationAngle,CurrentlyManipulated,CurrentlyManipulatedPart);
                // Updated on every drag frame, even when the step was zeroed, so changes below 0.5
                // are discarded rather than accumulated.
                LastMousePosition = MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition();
            }            
        }
    }
    /// <summary>
    /// Recalculates rotation angle from "personal frame of references" into true frame of reference.
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="whole">Whole.</param>
    /// <param name="part">Part.</param>
    private float TrueAngle(DollMinigameDescriptor whole,DollMinigameDollPartDescriptor part)
    {
        // Walks the chain up to part, computing each entry's rotation minus the previous entry's
        // rotation; the first part uses its own rotation. For example, rotations 30 and 75 give
        // the second part 45. Null arguments give 0, and a part not in the chain gets the last
        // part's relative angle.
        if(whole == null)
        {
            return 0f;
        }
        if(part == null)
        {
            return 0f;
        }
        float previouseItemStartingAngle    =   0f;
        float currentStartingAngle          =   0f;
        for(int i = 0; i < whole.Parts.Count; i++)
        {
            if(i > 0)
            {
                previouseItemStartingAngle = whole.Parts[i-1].RotatingPart.LayeComponentRotation;
            }
            currentStartingAngle = whole.Parts[i].RotatingPart.LayeComponentRotation - previouseItemStartingAngle;
            if(whole.Parts[i] == part)
            {
                break;
            }
        }
        return currentStartingAngle;
    }
    /// <summary>
    /// Check if everything is lined up.
    /// </summary>
    /// <returns><c>true</c>, if everything is lined up, <c>false</c> otherwise.</returns>
    private bool EverythingPlacedRight()
    {
        // Applies the same relative-angle rule as TrueAngle to every part of every chain. Any part
        // outside its inclusive final window fails the whole check, and an empty CurrentState
        // passes.
        for(int i = 0;i < CurrentState.Count;i++)
        {
            float previouseItemStartingAngle    =   0f;
            float currentStartingAngle          =   0f;
            for(int j = 0;j<CurrentState[i].Parts.Count;j++)
            {
                if(j > 0)
                {
                    previouseItemStartingAngle = CurrentState[i].Parts[j-1].RotatingPart.LayeComponentRotation;
                }
                currentStartingAngle = CurrentState[i].Parts[j].RotatingPart.LayeComponentRotation - previouseItemStartingAngle;
                if(currentStartingAngle < CurrentState[i].Parts[j].MinFinalRotation)
                {
                    return false;
                }
                if(currentStartingAngle > CurrentState[i].Parts[j].MaxFinalRotation)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Checks the valid doll descriptor.
    /// </summary>
    /// <returns><c>true</c>, if valid doll descriptor was checked, <c>false</c> otherwise.</returns>
    /// <param name="desc">Desc.</param>
    private bool ValidDollDescriptor(DollMinigameDescriptor desc)
    {
        // Rejects a null descriptor, and with a warning one with a missing ID or no parts, or with
        // any part that is null, lacks an ID or lacks a rotating part; one bad part rejects the
        // whole chain.
        if(desc == null)
        {
            return false;
        }
        if(string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("DollDescriptor missing ID");
            return false;
        }
        if(desc.Parts == null)
        {
            Debug.LogWarning("DollDescriptor dollparts is null!");
            return false;
        }
        if(desc.Parts.Count==0)
        {
            Debug.LogWarning("DollDescriptor needs at least one dollPart");
            return false;
        }
        foreach(DollMinigameDollPartDescriptor part in desc.Parts)
        {
            if(part == null)
            {
                Debug.LogWarning("DollDescriptorParts contains nulls");
                return false;
            }
            if(string.IsNullOrEmpty(part.ID))
            {
                Debug.LogWarning("DollDescriptorPart missing ID");
                return false;
            }
            if(part.RotatingPart == null)
            {
                Debug.LogWarning("DollDescriptorPart missing RotatingPart");
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Starts the new minigame game.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        //First check, if there are any valid descriptors at all
        bool any = false;
        // Only reports when no descriptor is valid; the game still continues, CurrentState then
        // stays empty, and EndingCondition returns true.
        foreach(DollMinigameDescriptor des in StartingState)
        {
            if(ValidDollDescriptor(des))
            {
                any = true;
                break;
            }
        }
        if(any == false)
        {
            Debug.LogError("DollMinigame needs at least one valid descriptor");
        }
        //Copy the starting state to the current state, do not modify the starting state itself.
        CopyStartingStateToCurrentState();
    }
    /// <summary>
    /// Copies the starting state to current state via Deep copy, Do not modify the starting state itself.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        // Creates new descriptor and part objects, so StartingState's descriptor objects are never
        // changed by play. Each rotating part is looked up in ComponentManager by its
        // ArchitectureComponentID and must be a BaseLayerComponent.
        CurrentState.Clear();
        foreach(DollMinigameDescriptor desc in StartingState)
        {
            if(!ValidDollDescriptor(desc))
            {
                Debug.LogWarning("Skipping dollDescriptor because its not valid");
                continue;
            }
            DollMinigameDescriptor dest = new DollMinigameDescriptor();
            dest.ID = desc.ID;
            foreach(DollMinigameDollPartDescriptor partDesc in desc.Parts)
            {
                DollMinigameDollPartDescriptor destPart = new DollMinigameDollPartDescriptor();
                destPart.ID = partDesc.ID;
                destPart.MaxFinalRotation = partDesc.MaxFinalRotation;
                destPart.MaxRotation = partDesc.MaxRotation;
                destPart.MinFinalRotation = partDesc.MinFinalRotation;
                destPart.MinRotation = partDesc.MinRotation;
                BaseArchitectureComponent archcom = null;
                // A part that can't be found or isn't a layer component is skipped rather than
                // rejecting the chain. The remaining parts close up, so relative angles are then
                // measured against whichever part precedes in the copy.
                if(!ComponentManager.RetrieveAnyObject(partDesc.RotatingPart.ArchitectureComponentID,out archcom))
                {
                    Debug.Log("DollPart decribed in descriptor is not part of the scene!"+partDesc.RotatingPart.ArchitectureComponentID);
                    continue;
                }
                BaseLayerComponent compon = archcom as BaseLayerComponent;
                if(compon==null)
                {
                    Debug.Log("DollPart described in descriptor cannot be rotated!");
                    continue;
                }
                destPart.RotatingPart = compon;
                dest.Parts.Add(destPart);
            }
            // A chain left with no resolved parts is dropped.
            if(dest.Parts.Count > 0 )
            {
                CurrentState.Add(dest);
            }
        }
    }
    /// <summary>
    /// Ending condition for dollminigame.
    /// </summary>
    /// <returns><c>true</c> everything is lined up, <c>false</c> otherwise.</returns>
    public override bool EndingCondition()
    {
        return EverythingPlacedRight();
    }
    /// <summary>
    /// Finds the descriptor and doll part.
    /// </summary>
    /// <param name="componentID">Component I.</param>
    /// <param name="descriptor">Descriptor.</param>
    /// <param name="part">Part.</param>
    private void FindDescriptorAndDollPart(string componentID,out DollMinigameDescriptor descriptor,out DollMinigameDollPartDescriptor part)
    {
        // Matches by the rotating part's ArchitectureComponentID; the first match wins. Both
        // outputs stay null when nothing matches, for example on a click outside every chain.
        descriptor  =   null;
        part        =   null;
        foreach(DollMinigameDescriptor des in CurrentState)
        {
            foreach(DollMinigameDollPartDescriptor dollpart in des.Parts)
            {
                if(dollpart.RotatingPart.ArchitectureComponentID.Equals(componentID))
                {
                    descriptor = des;
                    part = dollpart;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Clicks on unknown components are ignored. The select sound plays only if the limb is outside
    /// its final window. A limb already inside is still grabbed, and Update releases it on the next
    /// frame the mouse moves.
    /// </summary>
    public void ActivateDollPartAction(string componentID)
    {
        DollMinigameDescriptor descriptor;
        DollMinigameDollPartDescriptor  dollpart;
        FindDescriptorAndDollPart(componentID,out descriptor, out dollpart);
        if(descriptor == null)
        {
            return;
        }
        if(dollpart == null)
        {
            return;
        }
        CurrentlyManipulated = descriptor;
        CurrentlyManipulatedPart = dollpart;
        LastMousePosition = MonoSingleton<GameVisualisationManager>.Instance.GetMousePosition();
        float angle = TrueAngle(CurrentlyManipulated,CurrentlyManipulatedPart);
        if(!(angle>= CurrentlyManipulatedPart.MinFinalRotation) || !(angle <= CurrentlyManipulatedPart.MaxFinalRotation))
        {
            AudioManager.PlaySound(SelectLimbSoundItem);
        }
        // The activation point is the screen centre, not the click point. Screen.width/2 is
        // integer division, so 1920x1080 gives (960, 540, 0).
        DollActivationposition = new Vector3(Screen.width/2,Screen.height/2);
    }
    /// <summary>
    /// LastMousePosition is kept; the next activation overwrites it.
    /// </summary>
    private void ReleaseDollPart()
    {
        CurrentlyManipulated        =   null;
        CurrentlyManipulatedPart    =   null;
        DollActivationposition      =   Vector3.zero;
    }
    /// <summary>
    /// Leaves parts before the target untouched and clamps the target's relative angle into
    /// MinRotation..MaxRotation. The same clamped angle is then applied to the target and to every
    /// later part, each orbiting the target's pivot, so relative angles among later parts don't
    /// change.
    /// </summary>
    private void RotateDollParts(float angle, DollMinigameDescriptor wholePart, DollMinigameDollPartDescriptor target)
    {
        if(wholePart == null)
        {
            return;
        }
        if(target == null)
        {
            return;
        }
        if(angle == 0)
        {
            return;
        }
        // Each value is read from the previous part, which is either before the target and
        // untouched, or the target whose own relative angle is the only one that changes.
        float previouseStartingAngle    =   0f;
        float wantedAngle               =   angle;
        BaseLayerComponent rootComponent=   null;
        for(int i = 0; i < wholePart.Parts.Count;i++)
        {
            if(i > 0)
            {
                previouseStartingAngle = wholePart.Parts[i-1].RotatingPart.LayeComponentRotation;
            }
            if(rootComponent == null)
            {
                // The target is matched by ID, not by reference.
                if(wholePart.Parts[i].ID.Equals(target.ID ))
                {
                    rootComponent = target.RotatingPart;
                    float currentStartingAngle = target.RotatingPart.LayeComponentRotation - previouseStartingAngle;
                    // For example, a relative angle of 40 with limits -10..45 and a request of
                    // +10: 50 clamps to 45, leaving a step of +5. A step clamped to 0 returns with
                    // nothing moved.
                    wantedAngle = Mathf.Clamp(currentStartingAngle + wantedAngle,target.MinRotation,target.MaxRotation) - currentStartingAngle;
                    if(wantedAngle == 0f)
                    {
                        return;
                    }
                    Rotate(wantedAngle,rootComponent,target.RotatingPart);
                }
            }else
            {
                Rotate(wantedAngle,rootComponent,wholePart.Parts[i].RotatingPart);
            }

        }
    }
    /// <summary>
    /// When root equals target, only the rotation changes. Otherwise the target's pivot (coordinate
    /// plus offset, with the offset's y negated) is swung around the root's pivot, and only the
    /// difference is added to LayerComponentCoord, so the offset is kept. For example, root pivot
    /// (0,0), target pivot (10,0) and angle 90: the relative vector becomes (0,-10), so the target
    /// coordinate moves by (-10,-10) and its rotation grows by 90.
    /// </summary>
    private void Rotate(float angle, BaseLayerComponent root, BaseLayerComponent target)
    {
        if(root == target)
        {
            target.LayeComponentRotation += angle;
            return;
        }
        Vector3 rootPos =   (Vector3)(root.LayerComponentCoord + new Vector2(root.LayerComponentCoordOffset.x, root.LayerComponentCoordOffset.y*-1f));
        Vector3 targetPos = (Vector3)(target.LayerComponentCoord + new Vector2(target.LayerComponentCoordOffset.x, target.LayerComponentCoordOffset.y*-1f));
        Vector3 rotVector = targetPos - rootPos;
        Vector3 newRelativeTargetPos  =  (Quaternion.AngleAxis(-angle,Vector3.forward)) * rotVector;
        Vector3 newPos =  rootPos + newRelativeTargetPos;
        Vector3 diffPos = newPos - targetPos;
        target.LayerComponentCoord  += (Vector2)diffPos;
        target.LayeComponentRotation +=angle;
    }
}
