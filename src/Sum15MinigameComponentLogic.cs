/*
 * Runs a 3x3 sum-to-15 puzzle stored as nine stone descriptors in row-major order, so a list index
 * is a grid cell and each Value travels with its stone. Start validates the serialized starting
 * state, copies it into CurrentState with visuals resolved from the scene, and colors the line
 * indicators. One click selects a movable stone and fades in the selector; a click on another
 * stone queues a swap animation, swaps the two list entries at once and blocks input. Update
 * advances all queued animations on one shared clock, and when all of them finish,
 * MovementFinished clears them, recolors the indicators and checks for the game's end.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sum15MinigameComponentLogic: BaseMinigameComponentLogic
{
    //===================================================Serialized===================================================
    [SerializeField]
    private string _moveStoneSound;

    /// <summary>
    /// Authored indicator references used only for their ArchitectureComponentID; the scene
    /// instances with those IDs are copied into CurrentIndicators. If this descriptor is invalid,
    /// start only logs a warning.
    /// </summary>
    [SerializeField]
    private Sum15MinigameIndicatorsDescriptor _indicatorsDescriptor;

    /// <summary>
    /// Highlight shown over the first selected stone. It is optional: the selection code and
    /// CancelAllSelectors check it for null before use.
    /// </summary>
    [SerializeField]
    private PlaneObjectVisual _selector1Object;

    /// <summary>
    /// Must hold exactly nine valid descriptors in row-major order, with cells 0-2 as the top row;
    /// anything else stops the game from starting and logs an error.
    /// </summary>
    [SerializeField]
    private List<Sum15MinigameDescriptor> _startingState = new List<Sum15MinigameDescriptor>();

    [SerializeField]
    private float _animationTime = 1.0f;

    /// <summary>
    /// Maps the normalized swap phase (0 to 1) to the lerp factor between the two stones' start
    /// coordinates. The final frame uses the curve's value at 1, so that value decides where the
    /// stones come to rest.
    /// </summary>
    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);


    /// <summary>
    /// Alpha curve used to fade the selector in when a first stone is chosen.
    /// </summary>
    [SerializeField]
    private AnimationCurve _selectorTurningOnAnim = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    /// <summary>
    /// Alpha curve used to fade the selector out once the second stone is chosen; by default it
    /// runs from 1 down to 0.
    /// </summary>
    [SerializeField]
    private AnimationCurve _selectorTurningOffAnim = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 0.0f);
    /// <summary>
    /// Length in seconds of both selector fades; the property setter clamps it to 0 or more.
    /// </summary>
    [SerializeField]
    private float _selectorTurningDuration = 0.25f;
    //===================================================Dynamic======================================================
    //==================================================Not Saved=====================================================
    private float _elapsedTime;
    /// <summary>
    /// True from StartMovement until MovementFinished; while it is set, Update animates and
    /// ObjectClickAction ignores every click.
    /// </summary>
    private bool _stonesAreMoving;
    /// <summary>
    /// Copy of IndicatorsDescriptor with scene instances, built by CopyStartingStateToCurrentState;
    /// it stays null until that copy reaches its end.
    /// </summary>
    private Sum15MinigameIndicatorsDescriptor _currentIndicators;
    //===================================================Saved========================================================
    private List<Sum15MinigameDescriptor> _currentState = new List<Sum15MinigameDescriptor>();
    /// <summary>
    /// Swaps queued for the current move; they all share ElapsedTime and are cleared together once
    /// every one is done.
    /// </summary>
    private List<SumItemsMinigameAnimation> _sum15MinigameAnimations = new List<SumItemsMinigameAnimation>();
    /// <summary>
    /// Index into CurrentState of the first chosen stone; -1 means nothing is selected, and it is
    /// reset to -1 after every swap.
    /// </summary>
    private int _firstIndexSelected = -1;

    //===================================================Properties===================================================
    public AnimationCurve SelectorTurningOnAnim
    {
        get { return _selectorTurningOnAnim; }
        set { _selectorTurningOnAnim = value; }
    }

    public AnimationCurve SelectorTurningOffAnim
    {
        get { return _selectorTurningOffAnim; }
        set { _selectorTurningOffAnim = value; }
    }

    public float SelectorTurningDuration
    {
        get { return _selectorTurningDuration; }
        set { _selectorTurningDuration = Mathf.Max(0.0f, value); }
    }

    public PlaneObjectVisual Selector1Object
    {
        get { return _selector1Object; }
        set { _selector1Object = value; }
    }

    public List<Sum15MinigameDescriptor> StartingState
    {
        get
        {
            // Recreated when null, so callers can use Count and the indexer without checking.
            if(_startingState == null)
            {
                _startingState = new List<Sum15MinigameDescriptor>();
            }
            return _startingState;
        }
        private set { _startingState = value; }
    }

    public float AnimationTime
    {
        get { return _animationTime; }
        set { _animationTime = Mathf.Max(0.0f, value); }
    }

    public AnimationCurve AnimationCurve
    {
        get { return _animationCurve; }
        set { _animationCurve = value; }
    }

    public string MoveStoneSound
    {
        get { return _moveStoneSound; }
        set { _moveStoneSound = value; }
    }

    public Sum15MinigameIndicatorsDescriptor IndicatorsDescriptor
    {
        get { return _indicatorsDescriptor; }
        set { _indicatorsDescriptor = value; }
    }

    public List<Sum15MinigameDescriptor> CurrentState
    {
        get
        {
            if(_currentState == null)
            {
                _currentState = new List<Sum15MinigameDescriptor>();
            }
            return _currentState;
        }
        private set { _currentState = value; }
    }


    public List<SumItemsMinigameAnimation> Sum15MinigameAnimations
    {
        get
        {
            if(_sum15MinigameAnimations == null)
            {
                _sum15MinigameAnimations = new List<SumItemsMinigameAnimation>();
            }
            return _sum15MinigameAnimations;
        }
        private set { _sum15MinigameAnimations = value; }
    }


    public float ElapsedTime
    {
        get { return _elapsedTime; }
        private set { _elapsedTime = value; }
    }

    public bool StonesAreMoving
    {
        get { return _stonesAreMoving; }
        private set { _stonesAreMoving = value; }
    }

    public int FirstIndexSelected
    {
        get { return _firstIndexSelected; }
        private set { _firstIndexSelected = value; }
    }

    public Sum15MinigameIndicatorsDescriptor CurrentIndicators
    {
        get { return _currentIndicators; }
        private set { _currentIndicators = value; }
    }

    //=====================================================Unity Functions============================================

    public override void Start()
    {
        // Starts a game as soon as the component starts, so the board exists before the first
        // click.
        base.Start();
        StartNewMinigameGame();
    }

    public override void Update()
    {
        base.Update();
        // There is nothing to animate while idle, so the shared clock only runs during a move.
        if(!StonesAreMoving)
        {
            return;
        }

        // One clock serves all queued swaps; StartMovement resets it to 0.
        ElapsedTime += Time.deltaTime;
        for(int i = 0; i < Sum15MinigameAnimations.Count; i++)
        {
            if(Sum15MinigameAnimations[i] == null)
            {
                continue;
            }
            if(Sum15MinigameAnimations[i].DoneFlag)
            {
                continue;
            }
            float normalizedTime = 0.0f;
            // A zero duration would divide by zero, so the swap jumps straight to its final phase.
            if(Sum15MinigameAnimations[i].Time == 0.0f)
            {
                normalizedTime = 1.0f;
            }
            else
            {
                // Example: with Time 0.5 s and ElapsedTime 0.2, the phase is 0.4; once ElapsedTime
                // passes 0.5, the phase clamps to exactly 1.
                normalizedTime = Mathf.Clamp01(ElapsedTime / Sum15MinigameAnimations[i].Time);
            }


            MovingAlg(Sum15MinigameAnimations[i].PlaneObjectVisual1, Sum15MinigameAnimations[i].PlaneObjectVisual1_M, 
                Sum15MinigameAnimations[i].PlaneObjectVisual2, Sum15MinigameAnimations[i].PlaneObjectVisual2_M, 
                Sum15MinigameAnimations[i].Object1StartCoord, Sum15MinigameAnimations[i].Object2StartCoord, normalizedTime);

            // The exact comparison holds because Clamp01 and the zero-duration branch both produce
            // exactly 1, and MovingAlg has already applied the final frame above.
            if(normalizedTime == 1.0f)
            {
                Sum15MinigameAnimations[i].DoneFlag = true;
            }
        }
        // Checked after the loop, so the frame in which the last swap reaches phase 1 also
        // finishes the move.
        if(AllSwapStonesAnimationsDone())
        {
            MovementFinished();
        }
    }

    //==================================================Functions====================================================

    private bool CorrectStartingState()
    {
        // Exactly nine cells are required, because EndingCondition and SetIndicators index cells 0
        // to 8.
        if(StartingState.Count != 9)
        {
            return false;
        }
        foreach(Sum15MinigameDescriptor s in StartingState)
        {
            if(!ValidDescriptor(s))
            {
                return false;
            }
        }

        // Indicator problems only log a warning here; the game still starts.
        if(!ValidIndicatorDescriptor(IndicatorsDescriptor))
        {
            Debug.LogWarning("Sum15Minigame incorect  indicators descriptor!");
        }

        return true;
    }

    /// <summary>
    /// Requires all eight line indicators; the two colors are not checked.
    /// </summary>
    private bool ValidIndicatorDescriptor(Sum15MinigameIndicatorsDescriptor desc)
    {
        if(desc == null)
        {
            return false;
        }

        if(desc.DiagonalLeftBotToRightTopIndicator == null)
        {
            return false;
        }


        if(desc.DiagonalLeftTopToRightBotIndicator == null)
        {
            return false;
        }


        if(desc.FirstColumnIndicator == null)
        {
            return false;
        }

        if(desc.FirstRowIndicator == null)
        {
            return false;
        }


        if(desc.SecondColumnIndicator == null)
        {
            return false;
        }


        if(desc.SecondRowIndicator == null)
        {
            return false;
        }

        if(desc.ThirdColumnIndicator == null)
        {
            return false;
        }

        if(desc.ThirdRowIndicator == null)
        {
            return false;
        }
        return true;
    }

    private bool ValidDescriptor(Sum15MinigameDescriptor desc)
    {
        if(desc == null)
        {
            return false;
        }

        if(string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("Sum15MinigameDescriptor missing ID");
            return false;
        }

        if(desc.PlaneObject == null)
        {
            Debug.LogWarning("Sum15MinigameDescriptor missing PlaneObject");
            return false;
        }

        if(desc.MovingPartObject == null)
        {
            Debug.LogWarning("Sum15MinigameDescriptor missing MovingPartObject");
            return false;
        }


        // Zero is rejected along with negatives, so every stone adds at least 1 to a line sum.
        if(desc.Value <= 0)
        {
            Debug.LogWarning("Sum15MinigameDescriptor value cannot be less than zero");
            return false;
        }

        return true;
    }
    private bool AllSwapStonesAnimationsDone()
    {
        foreach(SumItemsMinigameAnimation a in Sum15MinigameAnimations)
        {
            if(a == null)
            {
                continue;
            }
            if(a.DoneFlag == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Range is checked against CurrentState, not StartingState, so every index is rejected until
    /// the copy has filled it.
    /// </summary>
    private bool GoodIndex(int index)
    {
        if(index < 0)
        {
            return false;
        }
        if(index >= CurrentState.Count)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Custom user implementation of function,that starts a new minigame.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        // If the starting state is invalid, an error is logged and CurrentState and the indicators
        // are left as they were.
        if(!CorrectStartingState())
        {
            Debug.LogError("Sum15 Minigame Starting state is not correct.");
            return;
        }
        // Order matters: the copy resolves the scene visuals and CurrentIndicators, which
        // SetIndicators then reads.
        CopyStartingStateToCurrentState();
        SetIndicators();
    }

    public override bool EndingCondition()
    {
        // A wrong count only logs a warning; the checks below still index cells 0 to 8.
        if(CurrentState.Count != 9)
        {
            Debug.LogWarning("Sum15 Minigame does not have 3x3 number of items!");
        }
        // Worked example: the grid 2 7 6 / 9 5 1 / 4 3 8 passes all eight checks, since every row,
        // column and both diagonals sum to 15. The method returns false at the first line that
        // misses.
        if(CurrentState[0].Value + CurrentState[1].Value + CurrentState[2].Value != 15)
        {
            return false;
        }
        if(CurrentState[3].Value + CurrentState[4].Value + CurrentState[5].Value != 15)
        {
            return false;
        }
        if(CurrentState[6].Value + CurrentState[7].Value + CurrentState[8].Value != 15)
        {
            return false;
        }
        if(CurrentState[0].Value + CurrentState[3].Value + CurrentState[6].Value != 15)
        {
            return false;
        }
        if(CurrentState[1].Value + CurrentState[4].Value + CurrentState[7].Value != 15)
        {
            return false;
        }
        if(CurrentState[2].Value + CurrentState[5].Value + CurrentState[8].Value != 15)
        {
            return false;
        }


        // The diagonals are cells 0, 4, 8 and cells 2, 4, 6; the centre cell 4 is in both.
        if(CurrentState[0].Value + CurrentState[4].Value + CurrentState[8].Value != 15)
        {
            return false;
        }
        if(CurrentState[2].Value + CurrentState[4].Value + CurrentState[6].Value != 15)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Recomputes the same eight sums as EndingCondition and tints each indicator ColorON when its
    /// line equals 15 and ColorOFF otherwise. It reads CurrentIndicators, so a completed copy must
    /// have run first.
    /// </summary>
    private void SetIndicators()
    {
        if(CurrentIndicators == null || CurrentState.Count < 9)
        {
            return;
        }
        GeneralCommands.SetColor(false, CurrentIndicators.FirstRowIndicator,
            (CurrentState[0].Value + CurrentState[1].Value + CurrentState[2].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.SecondRowIndicator,
            (CurrentState[3].Value + CurrentState[4].Value + CurrentState[5].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.ThirdRowIndicator,
            (CurrentState[6].Value + CurrentState[7].Value + CurrentState[8].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.FirstColumnIndicator,
            (CurrentState[0].Value + CurrentState[3].Value + CurrentState[6].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.SecondColumnIndicator,
            (CurrentState[1].Value + CurrentState[4].Value + CurrentState[7].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.ThirdColumnIndicator,
            (CurrentState[2].Value + CurrentState[5].Value + CurrentState[8].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.DiagonalLeftTopToRightBotIndicator,
            (CurrentState[0].Value + CurrentState[4].Value + CurrentState[8].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
        GeneralCommands.SetColor(false, CurrentIndicators.DiagonalLeftBotToRightTopIndicator,
            (CurrentState[2].Value + CurrentState[4].Value + CurrentState[6].Value != 15) ?
            CurrentIndicators.ColorOFF : CurrentIndicators.ColorON);
    }
    /// <summary>
    /// custom user implementation in a seperate function because we may want to pick up the recorded state of a game.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        // Clearing first means a restart rebuilds the board from the starting state instead of
        // appending to it.
        CurrentState.Clear();
        foreach(Sum15MinigameDescriptor d in StartingState)
        {
            // Returns at the first invalid or unresolvable entry, keeping the entries added so far
            // and leaving CurrentIndicators unchanged.
            if(!ValidDescriptor(d))
            {
                Debug.LogWarning("Skipping Sum15Descriptor because its not valid!");
                return;
            }
            // New descriptor objects let swaps reorder CurrentState without touching the
            // serialized StartingState list.
            Sum15MinigameDescriptor newDescriptor = new Sum15MinigameDescriptor();
            newDescriptor.ID = d.ID;
            newDescriptor.Value = d.Value;
            newDescriptor.CannotBeMoved = d.CannotBeMoved;
            PlaneObject tempPlaneObject = null;
            // The authored reference supplies only an ArchitectureComponentID; the live scene
            // object with that ID is what gets animated.
            if(!ComponentManager.RetrievePlaneObject(d.PlaneObject.ArchitectureComponentID,out tempPlaneObject))
            {
                Debug.Log("PlaneObject decribed in descriptor is not part of the scene! " + d.PlaneObject.ArchitectureComponentID);
                return;
            }
            // Only a PlaneObjectVisual has the alpha and coordinates that MovingAlg changes.
            PlaneObjectVisual tempPlaneObjectVisual = tempPlaneObject as PlaneObjectVisual;

            if(tempPlaneObjectVisual == null)
            {
                Debug.Log("PlaneObject described in descriptor must be PlaneObjectVisual!");
                return;
            }
            newDescriptor.PlaneObject = tempPlaneObjectVisual;
            if(!ComponentManager.RetrievePlaneObject(d.MovingPartObject.ArchitectureComponentID,out tempPlaneObject))
            {
                Debug.Log("MovingPartObject decribed in descriptor is not part of the scene! " + d.MovingPartObject.ArchitectureComponentID);
                return;
            }
            tempPlaneObjectVisual = tempPlaneObject as PlaneObjectVisual;

            if(tempPlaneObjectVisual == null)
            {
                Debug.Log("MovingPartObject described in descriptor must be PlaneObjectVisual!");
                return;
            }
            newDescriptor.MovingPartObject = tempPlaneObjectVisual;
            CurrentState.Add(newDescriptor);
        }

        // Checked again so the ID lookups below never read a null indicator reference.
        if(!ValidIndicatorDescriptor(IndicatorsDescriptor))
        {
            Debug.LogWarning("Skipping Sum15IndicatorsDescriptor because its not valid!");
            return;
        }

        Sum15MinigameIndicatorsDescriptor newIndicator = new Sum15MinigameIndicatorsDescriptor();
        newIndicator.ColorON = IndicatorsDescriptor.ColorON;
        newIndicator.ColorOFF = IndicatorsDescriptor.ColorOFF;
        // Each indicator is likewise replaced by its scene instance, found by ID.
        newIndicator.DiagonalLeftBotToRightTopIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.DiagonalLeftBotToRightTopIndicator.ArchitectureComponentID);
        newIndicator.DiagonalLeftTopToRightBotIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.DiagonalLeftTopToRightBotIndicator.ArchitectureComponentID);
        newIndicator.FirstColumnIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.FirstColumnIndicator.ArchitectureComponentID);
        newIndicator.FirstRowIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.FirstRowIndicator.ArchitectureComponentID);
        newIndicator.SecondColumnIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.SecondColumnIndicator.ArchitectureComponentID);
        newIndicator.SecondRowIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.SecondRowIndicator.ArchitectureComponentID);
        newIndicator.ThirdColumnIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.ThirdColumnIndicator.ArchitectureComponentID);
        newIndicator.ThirdRowIndicator = GeneralCommands.Get_PlaneObjectVisual_FromScene(IndicatorsDescriptor.ThirdRowIndicator.ArchitectureComponentID);
        CurrentIndicators = newIndicator;
    }

    /// <summary>
    /// Swaps only the two list entries, so each stone's Value and visuals move to the other cell;
    /// an out-of-range index does nothing.
    /// </summary>
    private void SwapStonePositions(int firstIndex, int secondIndex)
    {
        if(!GoodIndex(firstIndex))
        {
            return;
        }
        if(!GoodIndex(secondIndex))
        {
            return;
        }
        Sum15MinigameDescriptor temp = CurrentState[firstIndex];
        CurrentState[firstIndex] = CurrentState[secondIndex];
        CurrentState[secondIndex] = temp;
    }

    private void MovementFinished()
    {
        StonesAreMoving = false;
        Sum15MinigameAnimations.Clear();
        // Indicators are recolored only now, after the animation, even though CurrentState was
        // already swapped when the move began.
        SetIndicators();
        // Runs last so the board and indicators already show the final state.
        CheckForEndgame();
    }

    private void StartMovement()
    {
        // With nothing queued (an instant swap, or a swap with missing visuals), the move finishes
        // at once and Update stays idle.
        if(Sum15MinigameAnimations.Count <= 0)
        {
            MovementFinished();
            return;
        }
        ElapsedTime = 0.0f;
        StonesAreMoving = true;
    }

    private void AddToMovement(PlaneObjectVisual visualObject1, PlaneObjectVisual visualObject1_M, PlaneObjectVisual visualObject2, PlaneObjectVisual visualObject2_M, float time)
    {
        // Any missing visual skips the visual part of the swap entirely.
        if(visualObject1 == null)
        {
            return;
        }
        if(visualObject1_M == null)
        {
            return;
        }
        if(visualObject2 == null)
        {
            return;
        }
        if(visualObject2_M == null)
        {
            return;
        }

        if(time > 0.0f)
        {
            // Start coordinates are read now, before anything moves, and stay fixed as the lerp
            // endpoints.
            Sum15MinigameAnimations.Add(new SumItemsMinigameAnimation(visualObject1, visualObject1_M, visualObject2, visualObject2_M, visualObject1.LayerComponentCoord, visualObject2.LayerComponentCoord, time));
            if(!string.IsNullOrEmpty(MoveStoneSound))
            {
                AudioManager.PlaySound(MoveStoneSound);
            }
        }
        else
        {
            // A duration of 0 or less applies the final frame at once: no animation is queued and
            // no sound plays.
            MovingAlg(visualObject1, visualObject1_M, visualObject2, visualObject2_M, visualObject1.LayerComponentCoord, visualObject2.LayerComponentCoord, 1.0f);
        }

    }

    /// <summary>
    /// During a swap the resting visuals are hidden and the moving copies slide in opposite
    /// directions between the two start coordinates; at phase 1 the resting visuals reappear at
    /// each other's start coordinates and the copies are hidden. Example with a linear curve, stone
    /// A at (0,0) and B at (2,0): phase 0.5 puts both copies at (1,0), and phase 1 leaves A at
    /// (2,0) and B at (0,0).
    /// </summary>
    private void MovingAlg(PlaneObjectVisual visual1, PlaneObjectVisual visual1_M, PlaneObjectVisual visual2, PlaneObjectVisual visual2_M, Vector2 visual1StartCoord, Vector2 visual2StartCoord, float animationPhase)
    {
        if(visual1 == null)
        {
            return;
        }
        if(visual1_M == null)
        {
            return;
        }
        if(visual2 == null)
        {
            return;
        }
        if(visual2_M == null)
        {
            return;
        }
        if(animationPhase < 1.0f)
        {
            visual1.PlaneObjectAlpha = 0.0f;
            visual2.PlaneObjectAlpha = 0.0f;

            visual1_M.PlaneObjectAlpha = 1.0f;
            visual2_M.PlaneObjectAlpha = 1.0f;
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }
        else
        {
            visual1.PlaneObjectAlpha = 1.0f;
            visual2.PlaneObjectAlpha = 1.0f;
            visual1_M.PlaneObjectAlpha = 0.0f;
            visual2_M.PlaneObjectAlpha = 0.0f;

            // The hidden copies are also moved to the end positions, so they sit on the target
            // cells.
            visual1_M.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2_M.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));

            visual1.LayerComponentCoord = Vector2.Lerp(visual1StartCoord, visual2StartCoord, AnimationCurve.Evaluate(animationPhase));
            visual2.LayerComponentCoord = Vector2.Lerp(visual2StartCoord, visual1StartCoord, AnimationCurve.Evaluate(animationPhase));
        }
    }

    /// <summary>
    /// Matches on the stone's PlaneObject scene ID, not on the descriptor's own ID; returns null
    /// when no stone matches.
    /// </summary>
    private Sum15MinigameDescriptor FindDescriptorByPlaneObjectID(string id)
    {
        foreach(Sum15MinigameDescriptor d in CurrentState)
        {
            if(d.PlaneObject.ArchitectureComponentID.Equals(id))
            {
                return d;
            }
        }
        return null;
    }

    /// <summary>
    /// Implement this function => you must select the first item and then select the item to swap it with.
    /// </summary>
    public void ObjectClickAction(string ID, float time)
    {
        // Clicks during a move are ignored entirely, including new selections.
        if(StonesAreMoving)
        {
            return;
        }
        // ID is a scene object ID, matched against each stone's PlaneObject.
        Sum15MinigameDescriptor desc = FindDescriptorByPlaneObjectID(ID);
        if(desc == null)
        {
            return;
        }
        // A fixed stone can be neither selected nor chosen as a swap target.
        if(desc.CannotBeMoved)
        {
            return;
        }
        int tempIndex = -1;
        // With no valid selection yet, this click only selects.
        if(!GoodIndex(FirstIndexSelected))
        {
            tempIndex = FindIndexByStoneID(ID);
            if(GoodIndex(tempIndex))
            {
                FirstIndexSelected = tempIndex;
                if(Selector1Object != null)
                {
                    // The selector's scene instance runs the alpha order, fading it in over
                    // SelectorTurningDuration with SelectorTurningOnAnim.
                    PlaneObjectVisual s1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
                    if(s1 != null)
                    {
                        s1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOnAnim), 0);
                    }
                    PlaneObjectVisual ps = GeneralCommands.Get_PlaneObjectVisual_FromScene(CurrentState[FirstIndexSelected].PlaneObject.ArchitectureComponentID);
                    if(ps != null && s1 != null)
                    {
                        // Moves the selector onto the chosen stone's current position.
                        s1.LayerComponentCoord = ps.LayerComponentCoord;
                    }
                }
            }
            return;
        }

        tempIndex = FindIndexByStoneID(ID);
        if(!GoodIndex(tempIndex))
        {
            return;
        }
        // Clicking the selected stone again does nothing and keeps it selected.
        if(tempIndex == FirstIndexSelected)
        {
            return;
        }
        //good index found
        CancelAllSelectors(false);
        // The animation is set up before the list swap, so it reads both stones' entries at their
        // old cells.
        AddToMovement(CurrentState[FirstIndexSelected].PlaneObject, CurrentState[FirstIndexSelected].MovingPartObject, CurrentState[tempIndex].PlaneObject, CurrentState[tempIndex].MovingPartObject, time);
        SwapStonePositions(FirstIndexSelected, tempIndex);
        StartMovement();
        // Cleared so that the next click starts a new selection.
        FirstIndexSelected = -1;
    }

    private int FindIndexByStoneID(string stoneID)
    {
        // Empty IDs and unmatched IDs both give -1, which GoodIndex rejects.
        if(string.IsNullOrEmpty(stoneID))
        {
            return -1;
        }
        for(int i = 0; i < CurrentState.Count; i++)
        {
            if(CurrentState[i].PlaneObject.ArchitectureComponentID.Equals(stoneID))
            {
                return i;
            }
        }
        return -1;
    }

    private void CancelAllSelectors(bool excludeAnim)
    {
        // When excludeAnim is true, nothing happens; otherwise the selector fades out over
        // SelectorTurningDuration with SelectorTurningOffAnim.
        if(Selector1Object != null && !excludeAnim)
        {
            PlaneObjectVisual s1 = GeneralCommands.Get_PlaneObjectVisual_FromScene(Selector1Object.ArchitectureComponentID);
            if(s1 != null)
            {
                s1.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(Selector1Object, SelectorTurningDuration, SelectorTurningOffAnim), 0);
            }
        }
    }
}
