/*
 * Runs a column-stacking puzzle: each configured column owns a cyclic list of part visuals, and
 * clicking any part advances that column to its next part, fading the old part out and the new one
 * in. StartNewMinigameGame builds one runtime entry per valid column descriptor, all starting at
 * part 0, and the order of those entries is the required solving order. A column counts as done
 * only when its shown part is the correct one and the column before it is already done. After each
 * click, a cascade pass completes later columns that were already right. The game ends once every
 * runtime entry is done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Inspector data for one column. correctPartIndex indexes PartsList and must be below its count
/// for the column to be accepted. partInPlaceSignal is sent as a signal event when the column
/// completes. turningParticle names the global particle shown on the part being turned away.
/// </summary>
[Serializable]
public class ColumnDescriptor 
{
    public string itemID = string.Empty;
    public int correctPartIndex         = 0;
    public List<PlaneObjectVisual> _partsList = new List<PlaneObjectVisual>();
    public PlaneObjectVisual partsSiluethe = null;

    public string partInPlaceSignal     = string.Empty;
    public string turningParticle       = "placingDust1";


    public List<PlaneObjectVisual> PartsList
    {
        get { return _partsList;    }
        set { _partsList = value;   }
    }
}

/// <summary>
/// Runtime state for one column, created fresh by StartNewMinigameGame. currentColumnpartIndex
/// always stays within the column's PartsList. thisColumnPartIsDone, once set, is only reset by
/// building a new list at the next game start.
/// </summary>
[Serializable]
public class ColumnCurrentDescriptor
{
    public ColumnDescriptor columnDesscriptor;
    public int currentColumnpartIndex       =    0;
    public bool thisColumnPartIsDone        =    false;
}

public class ColumnComponentLogic : BaseMinigameComponentLogic
{
    [SerializeField]
    private List<ColumnDescriptor> _columnPartDescriptors = new List<ColumnDescriptor>();
    /// <summary>
    /// Rebuilt on every StartNewMinigameGame from the inspector list with invalid entries dropped;
    /// its order is the order in which columns must be completed.
    /// </summary>
    private List<ColumnCurrentDescriptor> _currentColumnPartDescriptors;
    [SerializeField]
    private string _moveStoneAudioItem = "stone_move";
    /// <summary>
    /// Alpha over normalised time, fading from 1 to 0 by default; it is passed with
    /// _hidePartAnimDuration to the alpha order of the part being turned away.
    /// </summary>
    [SerializeField]
    private AnimationCurve _hidePartAlphaAnim = new AnimationCurve(new Keyframe(0f,1f),new Keyframe(1f,0));
    [SerializeField]
    private float _hidePartAnimDuration = 0.5f;
    /// <summary>
    /// Fades from 0 to 1 by default and is played on the newly shown part, together with
    /// _showPartAnimDuration.
    /// </summary>
    [SerializeField]
    private AnimationCurve _showPartAlphaAnim = new AnimationCurve(new Keyframe(0f,0),new Keyframe(1f,1f));
    [SerializeField]
    private float _showPartAnimDuration = 0.5f;


    public string MoveStoneAudioItem
    {
        get { return _moveStoneAudioItem; }
        set { _moveStoneAudioItem = value; }
    }
    public AnimationCurve HidePartAlphaAnim
    {
        get { return _hidePartAlphaAnim; }
        set { _hidePartAlphaAnim = value; }
    }
    /// <summary>
    /// Duration of hide part animation. Cannot be negative, automatically clamped
    /// </summary>
    public float HidePartAnimDuration
    {
        get { return _hidePartAnimDuration; }
        set { _hidePartAnimDuration = Mathf.Max(0f,value); }
    }
    public AnimationCurve ShowPartAlphaAnim
    {
        get { return _showPartAlphaAnim; }
        set { _showPartAlphaAnim = value; }
    }
    /// <summary>
    /// Duration of show part animation. Cannot be negative, automatically clamped
    /// </summary>
    public float ShowPartAnimDuration
    {
        get { return _showPartAnimDuration; }
        set { _showPartAnimDuration = Mathf.Max(0f, value); }
    }

    public List<ColumnDescriptor> ColumnPartDescriptors
    {
        get 
        {
            // Recreated if serialization or the setter left it null, so callers can iterate
            // without a null check.
            if(_columnPartDescriptors==null)
            {
                _columnPartDescriptors = new List<ColumnDescriptor>();
            }
            return _columnPartDescriptors;        
        }
        set { _columnPartDescriptors = value;   }
    }
    public List<ColumnCurrentDescriptor> CurrentColumnPartDescriptors
    {
        get 
        {
            if(_currentColumnPartDescriptors==null)
            {
                _currentColumnPartDescriptors = new List<ColumnCurrentDescriptor>();
            }
            return _currentColumnPartDescriptors;        
        }
        private set { _currentColumnPartDescriptors = value;   }
    }

    public override void Start()
    {
        base.Start();
        // Begins a game right after base setup, so the runtime list exists before any click
        // arrives.
        StartNewMinigameGame();
    }
    /// <summary>
    /// Rejects a descriptor with a warning unless it has an ID, a silhouette and at least one part,
    /// and correctPartIndex is below the part count. For example, 3 parts with correctPartIndex 3
    /// is rejected.
    /// </summary>
    private bool HasNeccessaryDescriptorFields(ColumnDescriptor descriptor)
    {
        if(descriptor==null)
        {
            Debug.LogWarning("Checking neccessary field of ColumnDescriptor , but entire descriptor is null.");
            return false;
        }
        if(string.IsNullOrEmpty(descriptor.itemID))
        {
            Debug.LogWarning("In ColumnDescriptor is object with null or empty ID");
            return false;
        }
        if(descriptor.partsSiluethe == null)
        {
            Debug.LogWarning("In ColumnDescriptor is partsSiluethe with null ");
            return false;
        }
        if(descriptor.PartsList==null)
        {
            Debug.LogWarning("In ColumnDescriptor is PartsList is null ");
            return false;
        }
        if(descriptor.PartsList.Count < 1)
        {
            Debug.LogWarning("In ColumnDescriptor is PartsList.Count < 1 ");
            return false;
        }
        if(descriptor.correctPartIndex>=descriptor.PartsList.Count)
        {
            Debug.LogWarning("In ColumnDescriptor is correctPartIndex >= descriptor.PartsList.Count");
            return false;
        }
        return true;
    }
    private ColumnCurrentDescriptor CreateNewCurrentDescriptor(ColumnDescriptor item)
    {
        if(item == null)
        {
            return null;
        }
        // Every column starts on part 0 and not done.
        ColumnCurrentDescriptor i = new ColumnCurrentDescriptor();
        i.columnDesscriptor = item;
        i.currentColumnpartIndex = 0;
        i.thisColumnPartIsDone = false;
        return i;
    }
    public override void StartNewMinigameGame ()
    {
        base.StartNewMinigameGame();
        // Clears previous progress so a restart begins from part 0 everywhere. Null or invalid
        // descriptors are skipped, so they neither block nor count toward the ending.
        CurrentColumnPartDescriptors.Clear();
        foreach(ColumnDescriptor item in ColumnPartDescriptors)
        {
            if(item == null)
            {
                continue;
            }
            if(!HasNeccessaryDescriptorFields(item))
            {
                continue;
            }
            ColumnCurrentDescriptor t = CreateNewCurrentDescriptor(item);
            if(t != null )
            {
                CurrentColumnPartDescriptors.Add(t);
            }
        }
    }
    /// <summary>
    /// True when every runtime column is done. With no valid columns the list is empty and this
    /// returns true at once.
    /// </summary>
    public override bool EndingCondition()
    {
        foreach(ColumnCurrentDescriptor menuItem in CurrentColumnPartDescriptors)
        {
            if(menuItem.thisColumnPartIsDone == false)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Maps a clicked or hovered component ID to its column by scanning every part of every column.
    /// The first column holding a part with that ArchitectureComponentID wins; null means the ID
    /// belongs to no column.
    /// </summary>
    private ColumnCurrentDescriptor FindCurrentColumnDescByColumnPartID(string id)
    {
        foreach (ColumnCurrentDescriptor columndesc in CurrentColumnPartDescriptors)
        {
            if(columndesc.columnDesscriptor == null)
            {
                continue;
            }
            foreach (var item in columndesc.columnDesscriptor.PartsList)
            {
                if(item.ArchitectureComponentID.Equals(id))
                {                    
                    return columndesc;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Are column parts in order, so far?
    /// </summary>
    /// <returns><c>true</c> if this instance part before is done the specified curDesc; otherwise, <c>false</c>.</returns>
    /// <param name="curDesc">Curr desc.</param>
    private bool PartBeforeIsDone(ColumnCurrentDescriptor curDesc)
    {
        // acc is overwritten, not combined, so the result is the done flag of the entry
        // immediately before curDesc, or true when curDesc is first. Completion is only granted
        // when the predecessor is done and flags are never cleared during a game, so that one flag
        // implies all earlier columns are done.
        bool acc = true;
        foreach(ColumnCurrentDescriptor cd in  CurrentColumnPartDescriptors)
        {
            if(cd == curDesc)
            {
                break;
            }
            acc =  cd.thisColumnPartIsDone;
        }
        return acc;
    }
    public void ColumnPartClick(string componentID)
    {
        ColumnCurrentDescriptor currentColumnDesc = FindCurrentColumnDescByColumnPartID(componentID);
        if(currentColumnDesc == null)
        {
            return;
        }
        // Finished columns no longer turn, so their correct part stays shown.
        if(currentColumnDesc.thisColumnPartIsDone == true)
        {
            return;
        }
        // Kept so the old part can be faded out after the index moves on.
        int oldIndex = currentColumnDesc.currentColumnpartIndex;
        currentColumnDesc.currentColumnpartIndex += 1;
        // Wraps around: with 3 parts, index 2 plus 1 is 3, which resets to 0.
        if(currentColumnDesc.currentColumnpartIndex >= currentColumnDesc.columnDesscriptor.PartsList.Count)
        {
            currentColumnDesc.currentColumnpartIndex =  0;
        }
        bool previouseIsDone = PartBeforeIsDone(currentColumnDesc);
        // Completion needs both the correct part and a finished predecessor. A column turned to
        // its correct part too early stays not done, and CheckAfterThisIfAreAlreadyCorrect picks
        // it up later.
        if(currentColumnDesc.currentColumnpartIndex == currentColumnDesc.columnDesscriptor.correctPartIndex && (previouseIsDone== true))
        {
            NewEvent(new SignalEvent(this,currentColumnDesc.columnDesscriptor.partInPlaceSignal));
            currentColumnDesc.thisColumnPartIsDone = true;
            GeneralCommands.SetVisibleAndEnabled(true,currentColumnDesc.columnDesscriptor.partsSiluethe,true,false);
        }
        // The visual change runs on every click, including the completing one: a particle on the
        // old part, the old part faded out, the new part faded in.
        MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(currentColumnDesc.columnDesscriptor.turningParticle,currentColumnDesc.columnDesscriptor.PartsList[oldIndex]);

        GeneralCommands.ApplyLogicOrder(true,currentColumnDesc.columnDesscriptor.PartsList[oldIndex],
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(currentColumnDesc.columnDesscriptor.PartsList[oldIndex],HidePartAnimDuration,HidePartAlphaAnim,false,0));
        GeneralCommands.SetVisibleAndEnabled(true,currentColumnDesc.columnDesscriptor.PartsList[oldIndex],false,false);

        GeneralCommands.ApplyLogicOrder(true,currentColumnDesc.columnDesscriptor.PartsList[currentColumnDesc.currentColumnpartIndex],
            GeneralCommands.CreateChangeAlphaLogicOrderOverTime(currentColumnDesc.columnDesscriptor.PartsList[currentColumnDesc.currentColumnpartIndex],ShowPartAnimDuration,ShowPartAlphaAnim,false,0));
        GeneralCommands.SetVisibleAndEnabled(true,currentColumnDesc.columnDesscriptor.PartsList[currentColumnDesc.currentColumnpartIndex],false,true);
        AudioManager.PlaySound(MoveStoneAudioItem);
        // The cascade runs before the end check, so columns it completes count toward the ending
        // on this same click.
        CheckAfterThisIfAreAlreadyCorrect();
        CheckForEndgame();
    }
    /// <summary>
    /// Check if columns after current one are already in correct position.
    /// </summary>
    private void CheckAfterThisIfAreAlreadyCorrect()
    {
        // A single pass in list order, so a run of already-correct columns completes in one call.
        // With A, B and C where B and C already show their correct parts, finishing A lets B pass
        // its predecessor check, and then C. The pass also covers columns before the clicked one,
        // so a column with correctPartIndex 0, which matches from the start, is completed on the
        // first click anywhere once its predecessors are done.
        foreach(ColumnCurrentDescriptor currd in  CurrentColumnPartDescriptors)
        {
            if(currd.currentColumnpartIndex == currd.columnDesscriptor.correctPartIndex && currd.thisColumnPartIsDone == false)
            {
                bool previouseIsDone = PartBeforeIsDone(currd);
                if(previouseIsDone == true)
                {
                    NewEvent(new SignalEvent(this,currd.columnDesscriptor.partInPlaceSignal));
                    currd.thisColumnPartIsDone = true;
                    GeneralCommands.SetVisibleAndEnabled(true,currd.columnDesscriptor.partsSiluethe,true,false);
                }
            }
        }
    }
    /// <summary>
    /// Hovering a part of an unfinished column calls SetVisibleAndEnabled on its silhouette with
    /// the last two flags reversed from the leave handler. Finished columns are ignored.
    /// </summary>
    public void ColumnPartMouseEnter(string componentID)
    {
        ColumnCurrentDescriptor currentColumnDesc = FindCurrentColumnDescByColumnPartID(componentID);
        if(currentColumnDesc == null)
        {
            return;
        }
        if(currentColumnDesc.thisColumnPartIsDone == true)
        {
            return;
        }
        GeneralCommands.SetVisibleAndEnabled(true,currentColumnDesc.columnDesscriptor.partsSiluethe,false,true);
    }
    /// <summary>
    /// Leaving also runs for finished columns and makes the same silhouette call that completion
    /// makes.
    /// </summary>
    public void ColumnPartMouseLeave(string componentID)
    {
        ColumnCurrentDescriptor currentColumnDesc = FindCurrentColumnDescByColumnPartID(componentID);
        if(currentColumnDesc == null)
        {
            return;
        }
        GeneralCommands.SetVisibleAndEnabled(true,currentColumnDesc.columnDesscriptor.partsSiluethe,true,false);
    }
}
