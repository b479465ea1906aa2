/*
 * Runs a swap puzzle in which each file slot holds an integer value. Start begins a round:
 * configuration errors are logged, StartingState is copied into CurrentState, and every slot is
 * redrawn. FileClickAction maps a clicked component ID to a slot index. The first valid click
 * selects that slot, and a second click on a different slot swaps the two values, then plays a
 * sound and shows a particle. The selection is then cleared and the win check runs.
 * EndingCondition reports a win when CurrentState matches EndingState entry by entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class FilesMinigameComponentLogic : BaseMinigameComponentLogic
{

    #region Fields

    /// <summary>
    /// Sound played when a first slot gets selected; _swapSoundItem plays after two slots swap.
    /// </summary>
    [SerializeField]
    string _fileSelectSoundItem;

    [SerializeField]
    string _swapSoundItem;

    /// <summary>
    /// Value each slot holds at the start of a round, where index i belongs to
    /// FileSlotDescriptors[i]; these values are matched against each color variant's ColorValue.
    /// </summary>
    [SerializeField]
    List<int> _startingState = new List<int>();

    [SerializeField]
    List<int> _endingState = new List<int>();

    [SerializeField]
    List<FilesMinigameFileSlotDescriptor> _fileSlotDescriptors = new List<FilesMinigameFileSlotDescriptor>();

    /// <summary>
    /// Particle name passed to GlobalParticleManager after each swap and shown at the mouse
    /// position.
    /// </summary>
    [SerializeField]
    string _swapGlobalParticle = "MK2_MgFileBookDust";

    /// <summary>
    /// Working copy of the slot values, refilled from StartingState on each new game; within this
    /// class only swaps change it.
    /// </summary>
    List<int> _currentState = new List<int>();

    /// <summary>
    /// -1 means no slot is selected; GoodIndex rejects -1, which is how FileClickAction tells a
    /// first click from a second.
    /// </summary>
    int _firstIndexSelected = -1;

    #endregion

    #region Properties

    public string SwapGlobalParticle
    {
        get { return _swapGlobalParticle; }
        set { _swapGlobalParticle = value; }
    }

    /// <summary>
    /// The getter replaces a null list with an empty one so callers never get null; the other list
    /// properties follow the same pattern.
    /// </summary>
    public List<int> StartingState
    {
        get
        {
            if (_startingState == null)
                _startingState = new List<int>();

            return _startingState;
        }
        private set { _startingState = value; }
    }

    public List<int> EndingState
    {
        get
        {
            if (_endingState == null)
                _endingState = new List<int>();
            
            return _endingState;
        }
        set { _endingState = value; }
    }

    public List<FilesMinigameFileSlotDescriptor> FileSlotDescriptors
    {
        get
        {
            if (_fileSlotDescriptors == null)
                _fileSlotDescriptors = new List<FilesMinigameFileSlotDescriptor>();


            return _fileSlotDescriptors;
        }
        set { _fileSlotDescriptors = value; }
    }

    public List<int> CurrentState
    {
        get
        {
            if (_currentState == null)
                _currentState = new List<int>();
            
            return _currentState;
        }
        set { _currentState = value; }
    }

    public int FirstIndexSelected
    {
        get { return _firstIndexSelected; }
        private set { _firstIndexSelected = value; }
    }

    public string SwapSoundItem
    {
        get { return _swapSoundItem; }
        set { _swapSoundItem = value; }
    }

    public string FileSelectSoundItem
    {
        get { return _fileSelectSoundItem; }
        set { _fileSelectSoundItem = value; }
    }
    #endregion

	#region Methods (17) 
	#region Public Methods (5) 

    /// <summary>
    /// Starts a fresh round as soon as the component starts, so the current state and visuals are
    /// set before any click arrives.
    /// </summary>
    public override void Start()
    {
        base.Start();
        StartNewMinigameGame();
    }

    /// <summary>
    /// Checks ID, then the up object, then the down object, and stops at the first failure; a null
    /// descriptor returns false without logging.
    /// </summary>
    private bool IsCorrectFileSlotDescriptor(FilesMinigameFileSlotDescriptor desc)
    {
        if (desc == null)
        {
            return false;
        }

        if (string.IsNullOrEmpty(desc.ID))
        {
            Debug.LogError("FileSlotDescriptor ID is null or empty");
            return false;
        }

        if (desc.FileUpObject == null)
        {
            Debug.LogError("FileSlotDescriptor ID:" + desc.ID + " file up object is null");
            return false;
        }

        if (desc.FileDownObject == null)
        {
            Debug.LogError("FileSlotDescriptor ID:" + desc.ID + " file down object is null");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only logs problems and never stops setup, so a bad configuration still goes on to copying
    /// state and redrawing.
    /// </summary>
    private void CheckCorrectness()
    {
        foreach (var fileSlotDesc in FileSlotDescriptors)
        {
            if (!IsCorrectFileSlotDescriptor(fileSlotDesc))
            {
                Debug.LogError("fileSlotDesc is not correct!");
            }
        }

        if (StartingState.Count != EndingState.Count)
        {
            Debug.LogError("Files Minigame Starting state and endign state COUNT doesnt match!");
        }

        if (StartingState.Count != FileSlotDescriptors.Count)
        {
            Debug.LogError("Files Minigame Starting state and FileSlotDescriptors COUNT doesnt match!");
        }
    }
	
	/// <summary>
	/// Compares only the first EndingState.Count entries, so an empty EndingState counts as solved;
	/// CurrentState is expected to be at least that long.
	/// </summary>
	public override bool EndingCondition()
	{
        for (int i = 0; i < EndingState.Count; i++ )
        {
            if (CurrentState[i] != EndingState[i])
            {
                return false;
            }
        }
        return true;
	}

    /// <summary>
    /// Matches against each slot's FileDownObject component ID rather than the slot's ID, and
    /// returns the first match; for example, a click on slot 2's down object returns 2, and a null
    /// or empty ID returns -1.
    /// </summary>
    private int FindIndexByFileDownID(string filedownId)
    {
        if (string.IsNullOrEmpty(filedownId))
        {
            return -1;
        }

        int i = 0;
        foreach(var fileSlotDesc in FileSlotDescriptors)
        {
            if (fileSlotDesc.FileDownObject.ArchitectureComponentID.Equals(filedownId))
            {
                return i;
            }
            ++i;
        }

        return -1;
    }

    /// <summary>
    /// Bounds come from CurrentState rather than FileSlotDescriptors, so an index must fit the
    /// state list to be used.
    /// </summary>
    private bool GoodIndex(int index)
    {
        if (index < 0)
        {
            return false;
        }

        if (index >= CurrentState.Count)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Order matters: RefreshGraphics reads CurrentState, so the copy has to come before the
    /// redraw.
    /// </summary>
    public override void StartNewMinigameGame()
    {
        base.StartNewMinigameGame();
        CheckCorrectness();
        CopyStartingStateToCurrentState();
        RefreshGraphics();
    }
	#endregion Public Methods 

	#region Private Methods (12) 

    /// <summary>
    /// Copies element by element into the separate list, so later swaps never change StartingState
    /// and a restart always begins from the configured values.
    /// </summary>
    private void CopyStartingStateToCurrentState()
    {
        CurrentState.Clear();
        foreach (var s in StartingState)
        {
            CurrentState.Add(s);
        }
    }

    /// <summary>
    /// Invalid indices are ignored silently; only the values move, while each slot keeps its own
    /// visuals.
    /// </summary>
    private void SwapStonePositions(int firstIndex, int secondIndex)
    {
        if (!GoodIndex(firstIndex))
        {
            return;
        }

        if (!GoodIndex(secondIndex))
        {
            return;
        }

        int tempIndex = CurrentState[ firstIndex ];
        CurrentState[firstIndex] = CurrentState[secondIndex];
        CurrentState[secondIndex] = tempIndex;
    }

    /// <summary>
    /// Example with state [2,0,1]: clicking slot 0 selects it, then clicking slot 2 swaps the
    /// values to [1,0,2] and clears the selection. An unknown ID on the second click returns and
    /// leaves the selection in place.
    /// </summary>
    public void FileClickAction(string componentID)
    {
        int componentIndex = -1;

        if (!GoodIndex(FirstIndexSelected))
        {
            componentIndex = FindIndexByFileDownID(componentID);
            if (GoodIndex(componentIndex))
            {
                FirstIndexSelected = componentIndex;
                RefreshGraphics();
                AudioManager.PlaySound(FileSelectSoundItem);
            }
            return;
        }

        componentIndex = FindIndexByFileDownID(componentID);
        if (!GoodIndex(componentIndex))
        {
            return;
        }

        // Clicking the selected slot again does nothing, and the slot stays selected.
        if (componentIndex == FirstIndexSelected)
        {
            return;
        }

        SwapStonePositions(FirstIndexSelected, componentIndex);
        AudioManager.PlaySound(SwapSoundItem);
        // Cleared before the redraw so that no slot is drawn as selected after the swap.
        FirstIndexSelected = -1;

        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(SwapGlobalParticle, GlobalParticleManager.MousePositionForGlobalParticle());

        RefreshGraphics();
        // Runs only after swaps, because a selection alone never changes CurrentState.
        CheckForEndgame();
    }

    /// <summary>
    /// Indexes CurrentState by slot position, so the state list needs at least as many entries as
    /// there are slot descriptors.
    /// </summary>
    private void RefreshGraphics()
    {
        for (int i = 0; i < FileSlotDescriptors.Count; i++)
        {
            if (FirstIndexSelected == i)
            {
                // A selected slot gives its down object the flags (true, false) and its up object
                // (false, true); unselected slots get the opposite pairs.
                GeneralCommands.SetVisibleAndEnabled(true, FileSlotDescriptors[i].FileDownObject, true, false);
                GeneralCommands.SetVisibleAndEnabled(true, FileSlotDescriptors[i].FileUpObject, false, true);
                // The variant whose ColorValue equals the slot's value gets, on each mask, the
                // same flag pair as the file object on that side. Every other variant gets (true,
                // false) on both masks, whether or not the slot is selected.
                foreach (FilesMinigameColorVarDescriptor varDesc in FileSlotDescriptors[i].ColorVars)
                {
                    if (varDesc.ColorValue == CurrentState[i])
                    {
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForUpObject, false, true);
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForDownObject, true, false);
                    }
                    else
                    {
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForUpObject, true, false);
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForDownObject, true, false);
                    } 
                }
            }
            else
            {
                GeneralCommands.SetVisibleAndEnabled(true, FileSlotDescriptors[i].FileDownObject, false, true);
                GeneralCommands.SetVisibleAndEnabled(true, FileSlotDescriptors[i].FileUpObject, true, false);

                foreach (FilesMinigameColorVarDescriptor varDesc in FileSlotDescriptors[i].ColorVars)
                {
                    if (varDesc.ColorValue == CurrentState[i])
                    {
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForUpObject, true, false);
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForDownObject, false, true);
                    }
                    else
                    {
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForUpObject, true, false);
                        GeneralCommands.SetVisibleAndEnabled(true, varDesc.MaskForDownObject, true, false);
                    }
                }
            }
        }
    }
    #endregion Private Methods 
	#endregion Methods 
}
