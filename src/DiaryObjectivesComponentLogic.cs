/*
 * Keeps the list of objectives shown in a diary, each one picked by ID from the configured
 * ObjectiveDescriptors and marked fulfilled or not. Every change through the public actions
 * redraws the display slots, where objective i fills slot i and any slots left over are hidden.
 * Show and hide actions send the configured signals only when visibility really changes. The
 * current list is saved as a single text block of a count followed by an ID line and a fulfilled
 * line per objective, and loading reads that block back, clearing the diary on any problem. Start
 * only checks the configuration and logs what is wrong.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;










public class DiaryObjectivesComponentLogic : GraphicArchitectureComponentLogic
{
	#region Properties

	[SerializeField]
	private TaskPopupGameComponent _TaskPopup;
	/// <summary>
	/// Changed only by the show and hide actions; it stops a second show or hide from repeating the
	/// sound, signal and particle.
	/// </summary>
	private bool _currentlyVisible = false;
		
	[SerializeField]
	private List<DiaryObjectiveSlotDescriptor> _objectiveSlotDescriptors = new List<DiaryObjectiveSlotDescriptor>();
	[SerializeField]
	private List<DiaryObjectiveDescriptor> _objectiveDescriptors = new List<DiaryObjectiveDescriptor>();
	[SerializeField]
	private string _signalWhenDiaryObjectivesShow = "diaryObjectivesShow";
	[SerializeField]
	private string _signalWhenDiaryObjectivesHide = "diaryObjectivesHide";
	[SerializeField]
	private string _diaryObjectivesShowAudioItem = "diary_page";
	[SerializeField]
	private string _nextDiarypageParticle = "nextDiaryPage";

	/// <summary>
	/// Not serialized; the list order is the display order, and it reaches later sessions only
	/// through GetObjectDataForSaving and LoadObjectFromSavedData.
	/// </summary>
	private List<DiaryCurrentObjectiveDescriptor> _currentObjectives = new List<DiaryCurrentObjectiveDescriptor>();

	public string NextDiaryPageParticle
	{
		get { 
			return _nextDiarypageParticle;
		}
		set { 
			_nextDiarypageParticle = value; 
		}
	}

	/// <summary>
	/// The getters of these lists replace a null list with an empty one, so callers can loop over
	/// them without null checks.
	/// </summary>
	public List<DiaryObjectiveSlotDescriptor> ObjectiveSlotDescriptors { get {
			if (_objectiveSlotDescriptors == null) _objectiveSlotDescriptors = new List<DiaryObjectiveSlotDescriptor>();
			return _objectiveSlotDescriptors;
		}
		set { _objectiveSlotDescriptors = value; }
	}
	
	public List<DiaryObjectiveDescriptor> ObjectiveDescriptors { get {
			if (_objectiveDescriptors == null) _objectiveDescriptors = new List<DiaryObjectiveDescriptor>();
			return _objectiveDescriptors;
		}
		set { _objectiveDescriptors = value; }
	}

	public TaskPopupGameComponent TaskPopup {
		get { return _TaskPopup; }
		set { _TaskPopup = value; }
	}

	public string SignalWhenDiaryObjectivesHide {
		get { return _signalWhenDiaryObjectivesHide; }
		// A null value is ignored and the old name kept; an empty string is accepted and only
		// warned about in CheckDiaryObjectives.
		set { if(value == null) return;
			_signalWhenDiaryObjectivesHide = value; }
	}
	public string SignalWhenDiaryObjectivesShow {
		get { return _signalWhenDiaryObjectivesShow; }
		set { if(value == null) return;
			_signalWhenDiaryObjectivesShow = value; }
	}

	public string DiaryObjectivesShowAudioItem {
		get { return _diaryObjectivesShowAudioItem; }
		set { _diaryObjectivesShowAudioItem = value; }
	}

	public List<DiaryCurrentObjectiveDescriptor> CurrentObjectives { get {
			if (_currentObjectives == null) _currentObjectives = new List<DiaryCurrentObjectiveDescriptor>();
			return _currentObjectives;
		}
		private set { _currentObjectives = value; }
	}
	public bool CurrentlyVisible { get { return _currentlyVisible; } private set { _currentlyVisible = value; } }

	#endregion






	#region Unity methods


	public override void Start()
	{
		base.Start();

		// The check only logs; invalid descriptors are not removed and stay in the lists.
		CheckDiaryObjectives();
	}






	/// <summary>
	/// A usable slot needs an ID, a checkmark object and a text object; a missing object is logged
	/// with the slot's ID.
	/// </summary>
	private bool CorrectDiaryObjectiveSlotDescriptor(DiaryObjectiveSlotDescriptor descr)
	{
		if (descr == null) return false;
		if (string.IsNullOrEmpty(descr.ObjectiveSlotID)) return false;

		if(descr.CheckmarkTextureObject == null) {
			Debug.LogError("CheckmarkTextureObject is null in "+descr.ObjectiveSlotID);
			return false;
		}
		if(descr.ObjectiveTextObject == null) {
			Debug.LogError("ObjectiveTextObject is null in "+descr.ObjectiveSlotID);
			return false;
		}
		
		return true;
	}

	private bool CorrectDiaryObjectiveDescriptor(DiaryObjectiveDescriptor descr)
	{
		if (descr == null) return false;
		if (string.IsNullOrEmpty(descr.ObjectiveID)) return false;
		
		if(string.IsNullOrEmpty(descr.ObjectiveTextKey)) {
			Debug.LogError("ObjectiveTextKey is empty in "+descr.ObjectiveID);
			return false;
		}
		
		return true;
	}







	private void CheckDiaryObjectives()
	{
		foreach(DiaryObjectiveSlotDescriptor descr in ObjectiveSlotDescriptors)
		{
			if(CorrectDiaryObjectiveSlotDescriptor(descr) == false)
			{
				Debug.LogError("ObjectiveSlotDescriptor is not correct!");
			}
		}
	
		foreach(DiaryObjectiveDescriptor descr in ObjectiveDescriptors)
		{
			if(CorrectDiaryObjectiveDescriptor(descr) == false)
			{
				Debug.LogError("ObjectiveDescriptor is not correct!");
			}
		}

		if(string.IsNullOrEmpty(SignalWhenDiaryObjectivesShow))
		{
			Debug.LogWarning("SignalWhenDiaryObjectivesShow should not be empty!");
		}
		if(string.IsNullOrEmpty(SignalWhenDiaryObjectivesHide))
		{
			Debug.LogWarning("SignalWhenDiaryObjectivesHide should not be empty!");
		}

		if(TaskPopup == null)
		{
			Debug.LogWarning("Task popup should not be empty!");
		}
	}










	#endregion






	#region Private methods




	private bool IsObjectiveInCurrent(string objectiveID)
	{
		if(string.IsNullOrEmpty(objectiveID)) return false;
		
		foreach(var curObj in CurrentObjectives)
		{
			if(curObj.ObjectiveDescriptor == null) continue;
			// The first current objective with an equal ID decides; entries without a descriptor
			// are skipped.
			if(curObj.ObjectiveDescriptor.ObjectiveID.Equals(objectiveID)) return true;
		}
		
		return false;
	}

	

	/// <summary>
	/// Example: with 5 slots and 3 current objectives, slots 0 to 2 show "1.", "2." and "3." with
	/// their text and a checkmark call that depends on the fulfilled flag, while slots 3 and 4 have
	/// all three objects hidden. Objectives beyond the number of slots are not drawn.
	/// </summary>
	private void RefreshDisplayedObjectiveSlots()
	{
		for(int i = 0; i < ObjectiveSlotDescriptors.Count; i++)
		{
			if(i < CurrentObjectives.Count)
			{
				if(CurrentObjectives[i].ObjectiveFulfilled)
				{
					GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].CheckmarkTextureObject, false, true);
				}
				else
				{
					GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].CheckmarkTextureObject, true, true);
				}

				// Numbers are 1-based: slot index 0 shows "1.".
				GeneralCommands.SetText(true, ObjectiveSlotDescriptors[i].ObjectiveSlotNumberObject, (i + 1) + ".", false);

				GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].ObjectiveSlotNumberObject, false, true);

				GeneralCommands.SetText(true, ObjectiveSlotDescriptors[i].ObjectiveTextObject, 
				                        CurrentObjectives[i].ObjectiveDescriptor.ObjectiveTextKey, true);

				GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].ObjectiveTextObject, false, true);
			}
			else
			{
				GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].CheckmarkTextureObject, true, false);
				GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].ObjectiveSlotNumberObject, true, false);
				GeneralCommands.SetVisibleAndEnabled(true, ObjectiveSlotDescriptors[i].ObjectiveTextObject, true, false);
			}
		}
	}
	
	
	/// <summary>
	/// Linear search that returns the first descriptor with an equal ID, or null; both adding and
	/// loading depend on it to turn an ID back into a descriptor.
	/// </summary>
	private DiaryObjectiveDescriptor FindObjectiveDescriptorByID(string objectiveID)
	{
		foreach(var curObjDescr in ObjectiveDescriptors)
		{
			if(curObjDescr.ObjectiveID.Equals(objectiveID)) return curObjDescr;
		}
		
		return null;
	}
	
	/// <summary>
	/// Removes only the first match; adding refuses duplicates, so there should be no second one.
	/// </summary>
	private bool RemoveFromCurrentObjectives(string objectiveID)
	{
		for(int i = 0; i < CurrentObjectives.Count; i++)
		{
			if(CurrentObjectives[i].ObjectiveDescriptor == null) continue;
			if(CurrentObjectives[i].ObjectiveDescriptor.ObjectiveID.Equals(objectiveID))
			{
				CurrentObjectives.RemoveAt(i);
				return true;
			}
		}

		return false;
	}


	#endregion






	#region Public actions






	/// <summary>
	/// Duplicate IDs and IDs with no descriptor are refused with a warning. A new objective is
	/// added at the end, not fulfilled. The popup is looked up through ComponentManager by its ID,
	/// so the task goes to the live registered instance found under that ID.
	/// </summary>
	public void AddDiaryObjectiveAction(string objectiveID, bool showInPopup)
	{
		if(IsObjectiveInCurrent(objectiveID) == true)
		{
			// If objective is already in the currently displayed objectives, exit
			Debug.LogWarning("Objective with ID: "+objectiveID+" is already in current objectives!");
			return;
		}

		// Find a descriptor for the objective
		DiaryObjectiveDescriptor objToAdd = FindObjectiveDescriptorByID(objectiveID);
		if(objToAdd == null)
		{
			// Descriptor could not be found, exit
			Debug.LogWarning("Objective with ID: "+objectiveID+" cannot be added because is no tin objectivee descriptors!");
			return;
		}

		DiaryCurrentObjectiveDescriptor newItem = new DiaryCurrentObjectiveDescriptor();
		newItem.ObjectiveDescriptor = objToAdd;
		newItem.ObjectiveFulfilled = false;
		CurrentObjectives.Add(newItem);

		if(showInPopup && TaskPopup != null)
		{
			BaseGameComponent newBase;
			ComponentManager.RetrieveBaseGameComponent(TaskPopup.ArchitectureComponentID, out newBase);
			TaskPopupGameComponent taskPopup = newBase as TaskPopupGameComponent;
			if(taskPopup != null)
			{
				TaskPopupComponentLogic taskLogic = taskPopup.ArchitectureComponentLogic as TaskPopupComponentLogic;
				if(taskLogic != null)
				{
					taskLogic.NewTask(objToAdd.ObjectiveTextKey, true);
				}
			}
		}

		// The redraw happens even when no popup was shown.
		RefreshDisplayedObjectiveSlots();
	}
	
	
	public void RemoveDiaryObjectiveAction(string objectiveID)
	{
		// Checked first so a missing ID gives a warning; a redraw follows only when something was
		// removed.
		if(IsObjectiveInCurrent(objectiveID) == false)
		{
			// If objective is not among the current objectives, exit
			Debug.LogWarning("Objective with ID: "+objectiveID+" cannot be removed becuase is not in current objectives!");
			return;
		}

		if(RemoveFromCurrentObjectives(objectiveID) == true) 
		{	// If objective was successfully removed
			RefreshDisplayedObjectiveSlots();
		}
	}
	
	
	public void ClearDiaryObjectivesAction()
	{
		// An empty list needs no redraw, so the call does nothing then.
		if(CurrentObjectives.Count <= 0) return;
		
		CurrentObjectives.Clear();
		
		RefreshDisplayedObjectiveSlots();
	}
	
	/// <summary>
	/// The first current objective with the ID is marked and the slots are redrawn; an unknown ID
	/// does nothing. No action clears the mark again.
	/// </summary>
	public void MarkDiaryObjectiveAsFulfilledAction(string objectiveID)
	{
		foreach(var curObjDescr in CurrentObjectives)
		{
			if(curObjDescr.ObjectiveDescriptor == null) continue;
			
			if(curObjDescr.ObjectiveDescriptor.ObjectiveID.Equals(objectiveID)) 
			{
				curObjDescr.ObjectiveFulfilled = true;

				RefreshDisplayedObjectiveSlots();

				return;
			}
		}
	}

	
	/// <summary>
	/// Steps run in this order: sound, show signal, then the particle at the fixed screen point
	/// (458, 50), and last the flag, which blocks a repeat until a hide.
	/// </summary>
	public void ShowDiaryObjectivesAction()
	{
		if(CurrentlyVisible) 
		{
			return;
		}

		AudioManager.PlaySound(DiaryObjectivesShowAudioItem);
	
		NewEvent(new SignalEvent(this, SignalWhenDiaryObjectivesShow));
		MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(NextDiaryPageParticle, new Vector2(458, 50));

		CurrentlyVisible = true;
	}
	
	
	public void HideDiaryObjectivesAction()
	{
		if(CurrentlyVisible == false) 
		{	// If the object is not visible, exit
			return;
		}
	
		NewEvent(new SignalEvent(this, SignalWhenDiaryObjectivesHide));
		
		CurrentlyVisible = false;
	}




	#region Saving and Loading Crime Logic

	//	Currend objectives								(int) Number of objectives that are displayed in the diary
	//	Current objective ID								(string) ID of the currently displayed objective in the diary
	//	Current objective fulfilled						(bool) Is the objective displayed in the diary complete?

	// If for some reason we have problems with reading, we simply clear all the information in the diary
	public override void LoadObjectFromSavedData(string[] dataHolders)
	{
		// Null data, as for a new game, or any number of strings other than one, clears the diary.
		// When it is already empty, ClearDiaryObjectivesAction returns early and no redraw is
		// done.
		if(dataHolders == null) 
		{	
			ClearDiaryObjectivesAction();
			return;
		}
		else if(dataHolders.Length != 1)
		{
			ClearDiaryObjectivesAction();
			return;
		}

		StringReader sr = null;
		try
		{
			sr = new StringReader(dataHolders[0]);

			// Clear out the current objectives
			CurrentObjectives.Clear();

			// Example block: "2", "A", "True", "B", "False" gives A fulfilled and B open. A
			// missing or non-numeric line makes a parse call throw, and the catch then clears
			// everything.
			int objectivesCount = Int32.Parse(sr.ReadLine());
			for (int i = 0; i < objectivesCount; i++)
			{
				DiaryObjectiveDescriptor noteItem = FindObjectiveDescriptorByID(sr.ReadLine());	
				if(noteItem == null)
				{
					// An unknown ID still has its fulfilled line, which is read and thrown away so
					// the next ID is read from the right line.
					sr.ReadLine();
					continue;
				}

				DiaryCurrentObjectiveDescriptor objectiveItem = new DiaryCurrentObjectiveDescriptor();
				objectiveItem.ObjectiveDescriptor = noteItem;
				objectiveItem.ObjectiveFulfilled = Boolean.Parse(sr.ReadLine());
				
				CurrentObjectives.Add(objectiveItem);
			}

			RefreshDisplayedObjectiveSlots();
		}
		catch
		{
			// Any failure leaves an empty list rather than a half-loaded one, and the slots are
			// redrawn to match.
			CurrentObjectives.Clear();
			RefreshDisplayedObjectiveSlots();
		}
		finally
		{
			if(sr != null) sr.Close();
		}

	}

	/// <summary>
	/// Writes the layout that LoadObjectFromSavedData reads: the count, then for each objective its
	/// ID and its flag as "True" or "False", which Boolean.Parse accepts.
	/// </summary>
	public override string[] GetObjectDataForSaving()
	{
		string[] save = new string[1];
		System.Text.StringBuilder data = new System.Text.StringBuilder();

		data.AppendLine(CurrentObjectives.Count.ToString());
		foreach(DiaryCurrentObjectiveDescriptor descr in CurrentObjectives)
		{
			// Every entry made by adding or loading has a descriptor, since both refuse an ID that
			// has none.
			data.AppendLine(descr.ObjectiveDescriptor.ObjectiveID);
			data.AppendLine(descr.ObjectiveFulfilled.ToString());
		}
		
		save[0] = data.ToString();
		return save;
	}

	#endregion
	




	#endregion
}
