/*
 * Runs a memory minigame: at start it checks the configured objects and sequences, copies them
 * into runtime state (drawing random orders where asked), then replays the current sequence as a
 * hint by moving each object to its in position. Each click is compared with the expected object
 * at the current position of the current sequence. A right click advances. A wrong click, or
 * ResetTimerAfter seconds without a right click, sends all objects back out and replays the hint.
 * The coroutines set three flags, WaitingFlag, RestartingToDefault and CurrentlyAnimating, and
 * while any of them is true both clicks and the idle timer are blocked. The game ends once the
 * sequence index runs past the last sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RepeatingSequencesMinigameComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private string _wrongSequenceAudioItem;

    /// <summary>
    /// True while HintCurrentSequence plays the hint; clicks and the idle timer are ignored
    /// meanwhile.
    /// </summary>
    private bool _currentlyAnimating;
    /// <summary>
    /// True while ToDefaultPositions is moving every object back to its out position.
    /// </summary>
    private bool _restartingToDefault;
    /// <summary>
    /// True from a click or restart until the following wait ends, so no input is taken while an
    /// object is still moving.
    /// </summary>
    private bool _waitingFlag;
    private float _inactivityElapsed;
    /// <summary>
    /// Which sequence the player is on; it equals the sequence count once every sequence has been
    /// finished.
    /// </summary>
    private int _indexOfCurrentSequence;
    /// <summary>
    /// Position of the next expected object within the current sequence; reset to 0 on every
    /// restart and after each completed sequence.
    /// </summary>
    private int _indexIfCurrentSequenceInternal;

    [SerializeField]
    private List<RepeatingSequencesObjectDescriptor> _startingState = new List<RepeatingSequencesObjectDescriptor>();
    [SerializeField]
    private List<RepeatingSequencesSequenceDescriptor> _startingStateSequences = new List<RepeatingSequencesSequenceDescriptor>();

    /// <summary>
    /// Passed as both curve arguments of every move order this class creates.
    /// </summary>
    [SerializeField]
    private AnimationCurve _animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
    [SerializeField]
    private float _animationTime = 0.25f;

    /// <summary>
    /// Seconds without a right click before the hint replays; the setter keeps it at 1 or more.
    /// </summary>
    [SerializeField]
    private float _resetTimerAfter = 5.0f;

    [SerializeField]
    private string _moveAudioItem = "tooth";

    /// <summary>
    /// Runtime copies built by CopyStartingStateToCurrentState, with scene objects resolved and
    /// random orders already drawn.
    /// </summary>
    private List<RepeatingSequencesObjectDescriptor> _currentState = new List<RepeatingSequencesObjectDescriptor>();
    private List<RepeatingSequencesSequenceDescriptor> _currentStateSequences = new List<RepeatingSequencesSequenceDescriptor>();

    public string MoveAudioOtem
    {
        get
        {
            return _moveAudioItem;
        }

        set
        {
            _moveAudioItem = value;
        }
    }

    public List<RepeatingSequencesObjectDescriptor> StartingState
    {
        get
        {
            if (_startingState == null)
            {
                _startingState = new List<RepeatingSequencesObjectDescriptor>();
            }
            return _startingState;
        }

        private set
        {
            _startingState = value;
        }
    }

    public List<RepeatingSequencesSequenceDescriptor> StartingStateSequences
    {
        get
        {
            if (_startingStateSequences == null)
            {
                _startingStateSequences = new List<RepeatingSequencesSequenceDescriptor>();
            }
            return _startingStateSequences;
        }

        private set
        {
            _startingStateSequences = value;
        }
    }

    public float AnimationTime
    {
        get
        {
            return _animationTime;
        }

        set
        {
            _animationTime = Mathf.Max(0, value);
        }
    }

    public AnimationCurve AnimationCurve
    {
        get
        {
            return _animationCurve;
        }

        set
        {
            _animationCurve = value;
        }
    }

    public float ResetTimerAfter
    {
        get
        {
            return _resetTimerAfter;
        }

        set
        {
            _resetTimerAfter = Mathf.Max(1.0f, value);
        }
    }

    public string WrongSequenceAudioItem
    {
        get
        {
            return _wrongSequenceAudioItem;
        }

        set
        {
            _wrongSequenceAudioItem = value;
        }
    }

    public List<RepeatingSequencesObjectDescriptor> CurrentState
    {
        get
        {
            if(_currentState == null)
            {
                _currentState = new List<RepeatingSequencesObjectDescriptor>();
            }
            return _currentState;
        }

        private set
        {
            _currentState = value;
        }
    }

    public List<RepeatingSequencesSequenceDescriptor> CurrentStateSequences
    {
        get
        {
            if (_currentStateSequences == null)
            {
                _currentStateSequences = new List<RepeatingSequencesSequenceDescriptor>();
            }
            return _currentStateSequences;
        }

        private set
        {
            _currentStateSequences = value;
        }
    }

    public bool CurrentlyAnimating
    {
        get
        {
            return _currentlyAnimating;
        }

        private set
        {
            _currentlyAnimating = value;
        }
    }

    public bool RestartingToDefault
    {
        get
        {
            return _restartingToDefault;
        }

        private set
        {
            _restartingToDefault = value;
        }
    }

    public bool WaitingFlag
    {
        get
        {
            return _waitingFlag;
        }

        private set
        {
            _waitingFlag = value;
        }
    }

    public int IndexOfCurrentSequenceInternal
    {
        get
        {
            return _indexIfCurrentSequenceInternal;
        }

        private set
        {
            _indexIfCurrentSequenceInternal = value;
        }
    }

    public int IndexOfCurrentSequence
    {
        get
        {
            return _indexOfCurrentSequence;
        }

        private set
        {
            _indexOfCurrentSequence = value;
        }
    }

    public float InactivityElapsed
    {
        get
        {
            return _inactivityElapsed;
        }

        private set
        {
            _inactivityElapsed = value;
        }
    }

    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    public override void Update()
    {
        base.Update();
        // The idle timer only runs while no move, wait or hint is in progress, so it effectively
        // starts counting after the hint ends.
        if(CurrentlyAnimating || WaitingFlag || RestartingToDefault)
        {
            return;
        }

        if(!MinigameEnded)
        {
            InactivityElapsed += Time.deltaTime;
            // With the default 5 seconds, five idle seconds send the objects back and replay the
            // current sequence from its first object.
            if (InactivityElapsed >= ResetTimerAfter)
            {
                InactivityElapsed = 0.0f;
                WaitAndRestart(0.0f);
            }
        }
    }

    /// <summary>
    /// An object is usable only with a non-empty ID and an assigned PlaneObject; a null entry fails
    /// without a warning.
    /// </summary>
    private bool ValidSlotDescriptor(RepeatingSequencesObjectDescriptor desc)
    {
        if (desc == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("RepeatingSequencesObjectDescriptor missing ID");
            return false;
        }

        if(desc.PlaneObject == null)
        {
            Debug.LogWarning("RepeatingSequencesObjectDescriptor missing PlaneObject");
            return false;
        }

        return true;
    }

    private bool ValidSequenceDescriptor(RepeatingSequencesSequenceDescriptor desc, int validStartingObjectsCount)
    {
        if(desc == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogWarning("RepeatingSequencesSequenceDescriptor missing ID");
            return false;
        }

        // A random sequence draws from the objects, so its count must lie between 1 and the object
        // count; with 4 objects, counts 1 to 4 pass.
        if(desc.RandomizeSequence)
        {
            if(desc.RandomObjectsCount < 1)
            {
                Debug.LogWarning("RepeatingSequencesSequenceDescriptor randomized sequence cannot havee 0 objects");
                return false;
            }

            if(desc.RandomObjectsCount > validStartingObjectsCount)
            {
                Debug.LogWarning("RepeatingSequencesSequenceDescriptor cannot randomized because number of object is bigger than valid available objets");
                return false;
            }
        }
        else
        {
            // A fixed sequence needs at least one object ID.
            if (desc.SequenceObjectsIds.Count < 1)
            {
                Debug.LogWarning("RepeatingSequencesSequenceDescriptor is not valid because sequence count is less than 1!");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// All-or-nothing check run before a game starts: one bad object or sequence rejects the whole
    /// setup. The first loop returns on any invalid object, so the count handed to the sequence
    /// check is the total number of objects.
    /// </summary>
    private bool CorrectStartingState()
    {
        int validOjectsCount = 0;
        foreach (RepeatingSequencesObjectDescriptor desc in StartingState)
        {
            if (!ValidSlotDescriptor(desc))
            {
                return false;
            }
            validOjectsCount += 1;
        }

        foreach (RepeatingSequencesSequenceDescriptor desc in StartingStateSequences)
        {
            if(!ValidSequenceDescriptor(desc, validOjectsCount))
            {
                return false;
            }
        }

        return true;
    }

    public override bool EndingCondition()
    {
        // Example with 2 sequences: finishing the second sets the index to 2 and the inner index
        // to 0, which matches Count 2 and ends the game.
        if(IndexOfCurrentSequence == CurrentStateSequences.Count && IndexOfCurrentSequenceInternal == 0)//when at index of next sequence but index of next elemnt is 0 means that previus sequenece was evaluated correctly untill the end
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds runtime state from the serialized lists. It runs once per new game, so random
    /// sequences are drawn again only when a game starts and stay the same across resets and hint
    /// replays within that game.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        CurrentState.Clear();
        foreach (RepeatingSequencesObjectDescriptor desc in StartingState)
        {
            if (!ValidSlotDescriptor(desc))
            {
                Debug.LogWarning("Skipping RepeatingSequencesObjectDescriptor because its not valid!");
                return;
            }

            RepeatingSequencesObjectDescriptor newSpot = new RepeatingSequencesObjectDescriptor();
            newSpot.ID = desc.ID;
            newSpot.ClickSoundItem = desc.ClickSoundItem;
            newSpot.ObjectInPosition = desc.ObjectInPosition;
            if (desc.PlaneObject != null)
            {
                // The serialized reference is swapped for the scene instance with the same
                // component ID, and the out position is read from that instance's current
                // coordinates, so resets return objects to where they stood when the game began.
                newSpot.PlaneObject = GeneralCommands.Get_PlaneObjectVisual_FromScene(desc.PlaneObject.ArchitectureComponentID);
                newSpot.ObjectOutPosition = newSpot.PlaneObject.LayerComponentCoord;
            }
            CurrentState.Add(newSpot);
        }

        CurrentStateSequences.Clear();
        foreach (RepeatingSequencesSequenceDescriptor desc in StartingStateSequences)
        {
            if(!ValidSequenceDescriptor(desc, CurrentState.Count))
            {
                Debug.LogWarning("Skipping RepeatingSequencesSequenceDescriptor because its not valid!");
                return;
            }

            RepeatingSequencesSequenceDescriptor newSequence = new RepeatingSequencesSequenceDescriptor();
            newSequence.ID = desc.ID;
            newSequence.RandomizeSequence = desc.RandomizeSequence;
            newSequence.RandomObjectsCount = desc.RandomObjectsCount;
            if (newSequence.RandomizeSequence)
            {
                // The returned indexes into CurrentState are turned into object IDs, so a drawn
                // order is stored the same way as a fixed one.
                List<int> indexList = RandomGenerators.GetRandomListOfNonrepeatingIndexes(CurrentState.Count, newSequence.RandomObjectsCount);
                foreach(int index in indexList)
                {
                    newSequence.SequenceObjectsIds.Add(CurrentState[index].ID);
                }
            }
            else
            {
                newSequence.SequenceObjectsIds = desc.SequenceObjectsIds;
            }
            
            CurrentStateSequences.Add(newSequence);
        }

    }

    /// <summary>
    /// The base start runs first. On a bad setup nothing is copied and no hint plays. Otherwise the
    /// zero-delay restart resets the inner index and plays the first sequence's hint.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        if (!CorrectStartingState())
        {
            Debug.LogError("Repqating sequence Minigame Starting state is not correct.");
            return;
        }

        CopyStartingStateToCurrentState();
        IndexOfCurrentSequence = 0;
        WaitAndRestart(0.0f);
    }

    /// <summary>
    /// Matches the scene component ID that click handlers pass in, not the descriptor ID used
    /// inside sequences.
    /// </summary>
    private RepeatingSequencesObjectDescriptor FindDescriptorByPlaneObjectID (string id)
    {
        foreach(RepeatingSequencesObjectDescriptor desc in CurrentState)
        {
            if(desc.PlaneObject.ArchitectureComponentID.Equals(id))
            {
                return desc;
            }
        }
        return null;
    }

    /// <summary>
    /// An out-of-range index gives null, which is what clicks and hints get once the last sequence
    /// is done.
    /// </summary>
    private RepeatingSequencesSequenceDescriptor FindCurrentSequenceByIndex (int index)
    {
        if(index < 0)
        {
            return null;
        }
        if(index >= CurrentStateSequences.Count)
        {
            return null;
        }
        return CurrentStateSequences[index];
    }

    private RepeatingSequencesObjectDescriptor FindCurrentSequenceObjectDescriptorByDescID(string descID)
    {
        foreach(RepeatingSequencesObjectDescriptor desc in CurrentState)
        {
            if(desc.ID.Equals(descID))
            {
                return desc;
            }
        }
        return null;
    }

    /// <summary>
    /// Clicks are dropped while any flag is set, or when the ID or the current sequence is unknown.
    /// Otherwise the clicked object always moves to its in position with the move sound, right or
    /// wrong. Then its descriptor ID is compared with the one expected at
    /// IndexOfCurrentSequenceInternal.
    /// </summary>
    public void ObjectClickAction(string ID)
    {
        if(CurrentlyAnimating)
        {
            return;
        }
        if (RestartingToDefault)
        {
            return;
        }
        if (WaitingFlag)
        {
            return;
        }

        RepeatingSequencesObjectDescriptor clickedObject = FindDescriptorByPlaneObjectID(ID);
        if(clickedObject == null)
        {
            return;
        }

        RepeatingSequencesSequenceDescriptor currentSequence = FindCurrentSequenceByIndex(IndexOfCurrentSequence);
        if(currentSequence == null)
        {
            return;
        }

        RepeatingSequencesObjectDescriptor correctObjectInSequence = FindCurrentSequenceObjectDescriptorByDescID(currentSequence.SequenceObjectsIds[IndexOfCurrentSequenceInternal]);

        List<int> loIDArray = new List<int>() { 0 };
        // Order ID 0 is removed from the object's logic order list before the new coordinate
        // change runs; every move in this class does the same.
        clickedObject.PlaneObject.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(loIDArray.ToArray());
        clickedObject.PlaneObject.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime(((PlaneObjectVisual)clickedObject.PlaneObject), AnimationTime, AnimationCurve, AnimationCurve, clickedObject.ObjectInPosition));

        AudioManager.PlaySound(MoveAudioOtem);
        if (correctObjectInSequence != null && clickedObject.ID.Equals(correctObjectInSequence.ID))
        {
            // Only right clicks reset the idle timer.
            RestartInactiviryTimer();
            // Example: in a 3-object sequence, right clicks at inner indexes 0 and 1 only advance,
            // while a right click at index 2 completes the sequence.
            if (currentSequence.SequenceObjectsIds.Count - 1 == IndexOfCurrentSequenceInternal)
            {
                WaitAndCheckEndGame(AnimationTime);
            }
            else
            {
                OnlyWayit(AnimationTime);
            }
        }
        else
        {
            // Both the move sound and the wrong sound play. The reset waits AnimationTime so the
            // wrong object's move can finish first.
            AudioManager.PlaySound(WrongSequenceAudioItem);
            WaitAndRestart(AnimationTime);
        }
    }

    /// <summary>
    /// The indexes move to the next sequence before the wait, so EndingCondition already sees the
    /// new values when the wait ends.
    /// </summary>
    private void WaitAndCheckEndGame(float waitTime)
    {
        WaitingFlag = true;
        IndexOfCurrentSequence += 1;
        IndexOfCurrentSequenceInternal = 0;
        StartCoroutine(WaitAndCheckEndgame(waitTime));
    }

    /// <summary>
    /// Steps to the next expected object and holds input for AnimationTime while the clicked object
    /// moves.
    /// </summary>
    private void OnlyWayit(float waitTime)
    {
        WaitingFlag = true;
        IndexOfCurrentSequenceInternal += 1;
        StartCoroutine(OnlyWaitCoroutine(waitTime));
    }

    /// <summary>
    /// Every restart goes back to the first object of the current sequence, never to an earlier
    /// sequence.
    /// </summary>
    private void WaitAndRestart(float waitTime)
    {
        WaitingFlag = true;
        IndexOfCurrentSequenceInternal = 0;
        StartCoroutine(RestartSequence(waitTime));
    }

    /// <summary>
    /// If the game has not ended, the next sequence is hinted at once, after all objects have first
    /// been sent back out.
    /// </summary>
    private IEnumerator WaitAndCheckEndgame(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        WaitingFlag = false;
        CheckForEndgame();
        if (!EndingCondition())
        {
            WaitAndRestart(0.0f);
        }
    }

    private IEnumerator OnlyWaitCoroutine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        WaitingFlag = false;
    }

    /// <summary>
    /// Timeline with AnimationTime 0.25: after the wait, objects return over 0.5 seconds and the
    /// hint starts 0.75 seconds later. WaitingFlag is cleared just before the hint starts.
    /// StartCoroutine runs HintCurrentSequence up to its first yield at once, so CurrentlyAnimating
    /// is already true in the same frame and no click slips in.
    /// </summary>
    private IEnumerator RestartSequence(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        StartCoroutine(ToDefaultPositions(AnimationTime * 2.0f));
        yield return new WaitForSeconds(AnimationTime * 3.0f);

        WaitingFlag = false;
        StartCoroutine(HintCurrentSequence());
    }

    private void RestartInactiviryTimer ()
    {
        InactivityElapsed = 0.0f;
    }

    /// <summary>
    /// Sends every object to its out position over the given time. The flag is set before the first
    /// yield, so it is true as soon as the coroutine has been started.
    /// </summary>
    private IEnumerator ToDefaultPositions(float time)
    {
        RestartingToDefault = true;

        List<int> loIDArray = new List<int>() { 0 };
        foreach (RepeatingSequencesObjectDescriptor desc in CurrentState)
        {
            if (desc == null)
            {
                continue;
            }
            if (desc.PlaneObject == null)
            {
                continue;
            }
            desc.PlaneObject.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(loIDArray.ToArray());
            desc.PlaneObject.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime((PlaneObjectVisual)(desc.PlaneObject), time, AnimationCurve, AnimationCurve, desc.ObjectOutPosition));
        }

        yield return new WaitForSeconds(time);
        RestartingToDefault = false;
    }

    /// <summary>
    /// Moves the current sequence's objects in, one every AnimationTime, then holds for 2
    /// AnimationTime and returns all objects over 3 AnimationTime. With three objects and 0.25
    /// seconds, input stays blocked for 0.75 + 0.5 + 0.75 = 2 seconds. After the last sequence no
    /// descriptor is found and the flag clears at once.
    /// </summary>
    private IEnumerator HintCurrentSequence()
    {
        CurrentlyAnimating = true;
        RepeatingSequencesSequenceDescriptor seqDesc = FindCurrentSequenceByIndex(IndexOfCurrentSequence);
        List<int> loIDArray = new List<int>() { 0 };
        if (seqDesc != null)
        {
            for (int i = 0; i < seqDesc.SequenceObjectsIds.Count; i++)
            {
                yield return new WaitForSeconds(AnimationTime);
                RepeatingSequencesObjectDescriptor objectDesc = FindCurrentSequenceObjectDescriptorByDescID(seqDesc.SequenceObjectsIds[i]);
                // An ID with no matching object is skipped, but its wait has already passed, so
                // the hint keeps its rhythm.
                if (objectDesc == null)
                {
                    continue;
                }
                if (objectDesc.PlaneObject == null)
                {
                    continue;
                }
                objectDesc.PlaneObject.ArchitectureComponentLogic.RemoveFromLogicOrderListByLOID(loIDArray.ToArray());
                objectDesc.PlaneObject.ArchitectureComponentLogic.ExecuteLogicOrder(GeneralCommands.CreateChangeCoordsLogicOrderOverTime((PlaneObjectVisual)(objectDesc.PlaneObject), AnimationTime, AnimationCurve, AnimationCurve, objectDesc.ObjectInPosition));
                AudioManager.PlaySound(MoveAudioOtem);
            }
            yield return new WaitForSeconds(AnimationTime * 2.0f);
            StartCoroutine(ToDefaultPositions(AnimationTime * 3.0f));
            yield return new WaitForSeconds(AnimationTime * 3.0f);
        }
        CurrentlyAnimating = false;
    }
}
