/*
 * Runs a slot-swapping puzzle. The inspector lists slots, each naming a partner slot, its current
 * stone and its target stone, and it lists the stones, each with a resting and a moving visual.
 * StartNewMinigameGame validates that data and copies the slots into CurrentState, which is the
 * only state that play changes. Action turns a click on a resting visual into a swap with the
 * stone in the partner slot: the IDs are swapped at once, and an animation entry is queued for
 * Update to advance each frame. When every queued entry is done, MovementFinished empties the
 * queue and calls CheckForEndgame, and EndingCondition reports whether every slot holds its
 * target.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapSequenceMinigameComponentLogic : BaseMinigameComponentLogic 
{
    // Serialized variables
    [SerializeField] private List<SwapSequenceSlotDescriptor> _startingStateSlots = new List<SwapSequenceSlotDescriptor>();
    /// <summary>
    /// Stones are looked up here both by objectID and by their resting visual's
    /// ArchitectureComponentID.
    /// </summary>
    [SerializeField] private List<SwapSequenceObjDescriptor> _startingStateObjects = new List<SwapSequenceObjDescriptor>();
    [SerializeField] private float _stoneAnimationTime = 1f;
    /// <summary>
    /// Maps the animation phase (0 to 1) to the interpolation factor for both moving visuals; the
    /// default linear curve gives constant speed.
    /// </summary>
    [SerializeField] private AnimationCurve _AnimationCurve = AnimationCurve.Linear(0,0,1,1);
    /// <summary>
    /// Played once per animated swap; if it is empty, or the swap is instant (time 0 or less), no
    /// sound plays.
    /// </summary>
    [SerializeField] private string _moveStoneSound;
    // Non-serialized inspector variables
    private List<SwapSequenceSlotDescriptor> _currentState;
    /// <summary>
    /// Pending swap animations, all timed from the same ElapsedTime.
    /// </summary>
    private List<SwapStonesAnimation> _swapStonesAnimations = new List<SwapStonesAnimation>();
    /// <summary>
    /// Seconds since the current batch of animations started; StartMovement resets it to 0.
    /// </summary>
    private float _elapsedTime;
    /// <summary>
    /// While true, Update animates the stones and Action ignores clicks.
    /// </summary>
    private bool _stonesAreMoving; 

    // Logic Methods
    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }
   
    public override void Update()
    {
        base.Update();
        // Every entry shares ElapsedTime, so entries with different Time values finish on
        // different frames; the batch ends only when all of them are done.
        if (StonesAreMoving)
        {  
            ElapsedTime += Time.deltaTime;
            for (int i = 0; i < SwapStonesAnimations.Count; i++)
            {
                if (SwapStonesAnimations[i] == null)
                {
                    continue;
                }
                if (SwapStonesAnimations[i].DoneFlag)
                {
                    continue;
                }
                float AlgPhase = 0;
                // A zero duration would divide by zero, so the entry jumps straight to its final
                // phase.
                if (SwapStonesAnimations[i].Time == 0)
                {
                    AlgPhase = 1;
                }
                else
                {                   
                    // Example: Time 2 and ElapsedTime 0.5 give phase 0.25. Once ElapsedTime
                    // reaches 2, Clamp01 returns exactly 1, and the equality test below depends on
                    // that.
                    AlgPhase = Mathf.Clamp01(ElapsedTime / SwapStonesAnimations[i].Time);
                }
                // The final frame also goes through MovingAlg at phase 1, so the stones are placed
                // at their swapped positions before the entry is flagged done.
                MovingAlg(SwapStonesAnimations[i].PlaneObjectVisual1, 
                          SwapStonesAnimations[i].PlaneObjectVisual1_M,
                          SwapStonesAnimations[i].PlaneObjectVisual2,
                          SwapStonesAnimations[i].PlaneObjectVisual2_M,
                          SwapStonesAnimations[i].Object1StartCoord, 
                          SwapStonesAnimations[i].Object2StartCoord,
                          AlgPhase);
                if (AlgPhase == 1)
                {
                    SwapStonesAnimations[i].DoneFlag = true;
                }
            }
            if (AllSwapStonesAnimationsDone())
            {
                MovementFinished();
            }
        }
    }
    
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        // If validation fails, the method logs an error and returns before copying, so
        // CurrentState keeps whatever it already held.
        if (!CorrectStartingState())
        {            
            Debug.LogError("Starting new SwapSequence minigame:Starting state not correct.");
            return;
        }
        CopyStartingStateToCurrentState();
    }
    /// <summary>
    /// Checks each slot and stone on its own: there must be at least two slots, no null entries,
    /// and every ID and visual filled in. An empty stone list passes. Whether the IDs refer to one
    /// another is not checked here; an ID with no match later makes Action do nothing.
    /// </summary>
    private bool CorrectStartingState()
    {
        if (StartingStateSlots.Count < 2)
        {
            return false;
        }
        foreach (SwapSequenceSlotDescriptor slot in StartingStateSlots)
        {
            if (slot == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(slot.currentObjectID))
            {
                return false;
            }
            if (string.IsNullOrEmpty(slot.slotID))
            {
                return false;
            }
            if (string.IsNullOrEmpty(slot.swapWithSlotID))
            {
                return false;
            }
            if (string.IsNullOrEmpty(slot.finalObejctID))
            {
                return false;
            }
        }

        foreach (SwapSequenceObjDescriptor obj in StartingStateObjects)
        {
            if (obj == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(obj.objectID))
            {
                return false;
            }
            if (obj.objectPrefab == null)
            {
                return false;
            }
            if (obj.movingObjectPrefab == null)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Fills CurrentState with copies, so swaps never alter the serialized slots and a restart
    /// always begins from the authored layout. The list is cleared first so a restart does not
    /// append to the old state.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        CurrentState.Clear();
        foreach (SwapSequenceSlotDescriptor slot in StartingStateSlots)
        {
            if (slot == null)
            {
                continue;
            }
            CurrentState.Add(slot.MakeCopy());
        }
    }
    
    /// <summary>
    /// Places one pair of stones for a given phase. Below 1, the resting visuals are hidden and the
    /// moving visuals are shown, each lerped along AnimationCurve from its own start toward the
    /// other's start. At phase 1 the visibility flips back, and all four visuals are moved to the
    /// end coordinates, so each resting visual now sits where the other one began. If any visual is
    /// null, nothing happens. Example: starts (0,0) and (4,0) with a linear curve at phase 0.25 put
    /// visual1_M at (1,0) and visual2_M at (3,0).
    /// </summary>
    private void MovingAlg(PlaneObjectVisual visual1,PlaneObjectVisual visual1_M, PlaneObjectVisual visual2, PlaneObjectVisual visual2_M, Vector2 visual1StartCoord, Vector2 visual2StartCoord, float animationPhase)
    {
        if (visual1 == null)
        {
            return;
        }
        if (visual1_M == null)
        {
            return;
        }
        if (visual2 == null)
        {
            return;
        }
        if (visual2_M == null)
        {
            return;
        }
        if (animationPhase < 1)
        {
            visual1.PlaneObjectAlpha = 0f;
            visual2.PlaneObjectAlpha = 0f;
            visual1_M.PlaneObjectAlpha = 1f;
            visual2_M.PlaneObjectAlpha = 1f;
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }
        else
        {
            visual1.PlaneObjectAlpha = 1f;
            visual2.PlaneObjectAlpha = 1f;
            visual1_M.PlaneObjectAlpha = 0f;
            visual2_M.PlaneObjectAlpha = 0f;
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual1.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }        
    }

    /// <summary>
    /// Null entries are skipped, so an empty or all-null list counts as done.
    /// </summary>
    private bool AllSwapStonesAnimationsDone()
    {
        foreach (SwapStonesAnimation animation in SwapStonesAnimations)
        {
            if (animation == null)
            {
                continue;
            }
            if (!animation.DoneFlag)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The flag and the queue are cleared before CheckForEndgame, so the next Action call is
    /// accepted.
    /// </summary>
    private void MovementFinished()
    {
        StonesAreMoving = false;
        SwapStonesAnimations.Clear();
        CheckForEndgame();
    }

    /// <summary>
    /// Returns true when every slot in CurrentState holds its target ID, using an exact,
    /// case-sensitive string Equals; an empty CurrentState counts as solved.
    /// </summary>
    public override bool EndingCondition()
    {
        foreach (SwapSequenceSlotDescriptor slot in CurrentState)
        {
            if (!slot.currentObjectID.Equals(slot.finalObejctID))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns without doing anything when the queue is empty, as after an instant swap or an
    /// AddToMovement that gave up, so the flag turns on only when Update has work to do.
    /// </summary>
    private void StartMovement()
    {
        if (SwapStonesAnimations.Count <= 0)
        {
            return;
        }
        ElapsedTime = 0;
        StonesAreMoving = true;               
    }

    /// <summary>
    /// Returns the first slot whose current stone has this ID, or null when the ID is empty or
    /// nothing matches; with duplicate IDs, the earliest slot wins.
    /// </summary>
    private SwapSequenceSlotDescriptor FindSlotDescByCurrentObjectID(string currentObjectID)
    {
        if (string.IsNullOrEmpty(currentObjectID))
        {
            return null;
        }
        foreach (SwapSequenceSlotDescriptor slot in CurrentState)
        {
            if (slot.currentObjectID.Equals(currentObjectID))
            {
                return slot;
            }
        }
        return null; 
    }
    private SwapSequenceSlotDescriptor FindSlotDescBySlotID(string slotID)
    {
        if (string.IsNullOrEmpty(slotID))
        {
            return null;
        }
        foreach (SwapSequenceSlotDescriptor slot in CurrentState)
        {
            if (slot.slotID.Equals(slotID))
            {
                return slot;
            }
        }
        return null;
    }
    /// <summary>
    /// Searches the authored stone list, which has one entry per stone no matter which slot
    /// currently holds it.
    /// </summary>
    private SwapSequenceObjDescriptor FindObjDescByObjID(string objID)
    {
        if (string.IsNullOrEmpty(objID))
        {
            return null;
        }
        foreach (SwapSequenceObjDescriptor obj in StartingStateObjects)
        {
            if (obj.objectID.Equals(objID))
            {
                return obj;
            }
        }
        return null;
    }
    /// <summary>
    /// Compares the clicked ID only with each stone's resting visual, so an ID that belongs to a
    /// moving visual finds nothing.
    /// </summary>
    private SwapSequenceObjDescriptor FindObjDescByVisualObjID(string visualObj)
    {
        if (string.IsNullOrEmpty(visualObj))
        {
            return null;
        }
        foreach (SwapSequenceObjDescriptor obj in StartingStateObjects)
        {
            if (obj.objectPrefab.ArchitectureComponentID.Equals(visualObj))
            {
                return obj;
            }
        }
        return null;
    }

    /// <summary>
    /// Handles a click on a resting visual by following a chain: visual ID, then its stone, then
    /// the slot holding it, then that slot's partner, then the stone in the partner. A missing
    /// link, or stones that are still moving, makes the click do nothing. The logical swap happens
    /// right away, so CurrentState already shows the result while the stones are moving. Example:
    /// slot A holds x and its partner B holds y; clicking x's visual queues an x and y swap and
    /// leaves A with y and B with x.
    /// </summary>
    public void Action(string ID, float time)
    {
        if (StonesAreMoving)
        {
            return;
        }
        SwapSequenceObjDescriptor obj = FindObjDescByVisualObjID(ID);
        if (obj == null)
        {
            return;
        }
        SwapSequenceSlotDescriptor slot1 = FindSlotDescByCurrentObjectID(obj.objectID);
        if (slot1 == null)
        {
            return;
        }
        SwapSequenceSlotDescriptor slot2 = FindSlotDescBySlotID(slot1.swapWithSlotID);
        if (slot2 == null)
        {
            return;
        }
        SwapSequenceObjDescriptor otherObj = FindObjDescByObjID(slot2.currentObjectID);
        if (otherObj == null)
        {
            return;
        }
        AddToMovement(obj.objectPrefab, obj.movingObjectPrefab, otherObj.objectPrefab, otherObj.movingObjectPrefab, time);
        SwapStonePositions(slot1, slot2);
        // This call comes after AddToMovement because it starts only when the queue is not empty.
        StartMovement();
        if (!StonesAreMoving)
        {
            CheckForEndgame();
        }
    }

    /// <summary>
    /// Resolves each visual's ArchitectureComponentID through ComponentManager.RetrievePlaneObject
    /// and works on the PlaneObjectVisual that comes back. It gives up if any result is null or is
    /// not a PlaneObjectVisual. The start coordinates are the current positions of the two resting
    /// visuals.
    /// </summary>
    private void AddToMovement(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject1_M, PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M, float time)
    {
        if (visualObject1 == null)
        {
            return;
        }
        if (visualObject1_M == null)
        {
            return;
        }
        if (visualObject2 == null)
        {
            return;
        }
        if (visualObject2_M == null)
        {
            return;
        }
        PlaneObject foundPlaneObject;
        ComponentManager.RetrievePlaneObject(visualObject1.ArchitectureComponentID, out foundPlaneObject);
        PlaneObjectVisual p1 = foundPlaneObject as PlaneObjectVisual;
        if (p1 == null)
        {
            return;
        }
        ComponentManager.RetrievePlaneObject(visualObject1_M.ArchitectureComponentID, out foundPlaneObject);
        PlaneObjectVisual p1_m = foundPlaneObject as PlaneObjectVisual;
        if (p1_m == null)
        {
            return;
        }
        ComponentManager.RetrievePlaneObject(visualObject2.ArchitectureComponentID, out foundPlaneObject);
        PlaneObjectVisual p2 = foundPlaneObject as PlaneObjectVisual;
        if (p2 == null)
        {
            return;
        }
        ComponentManager.RetrievePlaneObject(visualObject2_M.ArchitectureComponentID, out foundPlaneObject);
        PlaneObjectVisual p2_m = foundPlaneObject as PlaneObjectVisual;
        if (p2_m == null)
        {
            return;
        }
        // With a positive time, the swap is queued for Update and the sound plays. Otherwise
        // MovingAlg at phase 1 snaps both stones into their swapped places at once and nothing is
        // queued.
        if (time > 0)
        {
            SwapStonesAnimations.Add(new SwapStonesAnimation(p1, p1_m, p2, p2_m, p1.LayerComponentCoord, p2.LayerComponentCoord, time));
            if (!string.IsNullOrEmpty(MoveStoneSound)) 
            {
                AudioManager.PlaySound(MoveStoneSound);
            }
        }
        else
        {
            MovingAlg(p1, p1_m, p2, p2_m, p1.LayerComponentCoord, p2.LayerComponentCoord, 1);
        }
    }
    /// <summary>
    /// Swaps only currentObjectID; slot IDs, partners and targets stay the same. Example: A holding
    /// x and B holding y become A holding y and B holding x.
    /// </summary>
    private void SwapStonePositions(SwapSequenceSlotDescriptor firstIndex, SwapSequenceSlotDescriptor secondIndex)
    {
        if (firstIndex == null)
        {
            return;
        }
        if (secondIndex == null)
        {
            return;
        }
        string tempPlaneObj = firstIndex.currentObjectID;
        firstIndex.currentObjectID = secondIndex.currentObjectID;
        secondIndex.currentObjectID = tempPlaneObj;
    }


    // Inspector Getters and Setters
    public List<SwapSequenceSlotDescriptor> StartingStateSlots
    {
        get
        {
            // A null list is replaced with a new one, so callers never receive null; the other
            // list properties do the same.
            if (_startingStateSlots == null)
            {
                _startingStateSlots = new List<SwapSequenceSlotDescriptor>();
            }
            return _startingStateSlots;
        }
        private set
        {
            _startingStateSlots = value;
        }
    }
    public List<SwapSequenceObjDescriptor> StartingStateObjects
    {
        get
        { 
            if (_startingStateObjects == null)
            { 
                _startingStateObjects = new List<SwapSequenceObjDescriptor>(); 
            }
            return _startingStateObjects; 
        }
        private set
        {
            _startingStateObjects = value;
        }
    }
    public float StoneAnimationTime
    { 
        get 
        {
            return _stoneAnimationTime;
        }
        set 
        { 
            // Negative durations are stored as 0.
            _stoneAnimationTime = Mathf.Max(0, value); 
        } 
    }
    public AnimationCurve AnimationCurve
    { 
        get 
        { 
            return _AnimationCurve; 
        } 
        set 
        { 
            _AnimationCurve = value; 
        } 
    }
    public string MoveStoneSound
    { 
        get 
        { 
            return _moveStoneSound; 
        } 
        set 
        { 
            _moveStoneSound = value; 
        } 
    }
    public List<SwapSequenceSlotDescriptor> CurrentState
    {
        get
        {
            if (_currentState == null)
            {
                _currentState = new List<SwapSequenceSlotDescriptor>();
            }
            return _currentState;
        }
        private set
        {
            _currentState = value;
        }
    }
    public List<SwapStonesAnimation> SwapStonesAnimations
    {
        get
        {
            if (_swapStonesAnimations == null)
            {
                _swapStonesAnimations = new List<SwapStonesAnimation>();
            }
            return _swapStonesAnimations;
        }
        private set
        {
            _swapStonesAnimations = value;
        }
    }
    public float ElapsedTime
    {
        get
        {
            return _elapsedTime;
        }
        private set
        {
            _elapsedTime = value;
        }
    }
    public bool StonesAreMoving
    {
        get
        {
            return _stonesAreMoving;
        }
        private set
        {
            _stonesAreMoving = value;
        }
    }
}
