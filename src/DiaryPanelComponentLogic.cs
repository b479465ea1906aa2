/*
 * Controls a diary panel that shows one part at a time (objectives, notes, map or guide) and sends
 * a signal when the panel opens or closes. Each public Show action first marks the panel visible,
 * then hides the previously shown part. It then looks the chosen part up in ComponentManager by
 * its ID and calls that part's own show method. The panel remembers the last part shown, so
 * HideDiaryPanelAction followed by ShowDiaryPanelAction reopens the same part.
 */
using UnityEngine;

public class DiaryPanelComponentLogic : GraphicArchitectureComponentLogic
{
	#region Properties
	
	[SerializeField]
	private DiaryObjectivesComponent _objectivesDiaryPart;
	[SerializeField]
	private DiaryNotesComponent _notesDiaryPart;
	[SerializeField]
	private DiaryMapComponent _mapDiaryPart;
	[SerializeField]
	private DiaryGuideComponent _guideDiaryPart;
	/// <summary>
	/// Guards ShowDiaryPanel and HideDiaryPanel so each signal goes out once per change of
	/// visibility, not on every call.
	/// </summary>
	private bool _currentlyVisible = false;

	[SerializeField]
	private string _signalWhenDiaryPanelShow = "diaryPanelShow";
	[SerializeField]
	private string _signalWhenDiaryPanelHide = "diaryPanelHide";

	/// <summary>
	/// This is the part opened the first time through ShowDiaryPanelAction. It changes only after a
	/// part's lookup and show call succeed.
	/// </summary>
	private DiaryPanelEnum _currentDiaryPart = DiaryPanelEnum.Map;
	
	/// <summary>
	/// These references supply only their ArchitectureComponentID. The live component is looked up
	/// again through ComponentManager on every show or hide.
	/// </summary>
	public DiaryGuideComponent GuideDiaryPart { get { return _guideDiaryPart; } set { _guideDiaryPart = value; } }
	public DiaryMapComponent MapDiaryPart { get { return _mapDiaryPart; } set { _mapDiaryPart = value; } }
	public DiaryNotesComponent NotesDiaryPart { get { return _notesDiaryPart; } set { _notesDiaryPart = value; } }
	public DiaryObjectivesComponent ObjectivesDiaryPart { get { return _objectivesDiaryPart; } set { _objectivesDiaryPart = value; } }




	public string SignalWhenDiaryPanelHide { get { 
			return _signalWhenDiaryPanelHide; 
		}
		// A null assignment is ignored and the old name kept. An empty string is still accepted
		// and only flagged by CheckDiaryPanel.
		set { if(value == null) return;
			_signalWhenDiaryPanelHide = value; 
		}
	}
	public string SignalWhenDiaryPanelShow { get { 
			return _signalWhenDiaryPanelShow; 
		}
		set { if(value == null) return;
			_signalWhenDiaryPanelShow = value; 
		}
	}
	



	public DiaryPanelEnum CurrentDiaryPart { get { return _currentDiaryPart; } private set { _currentDiaryPart = value; } }
	public bool CurrentlyVisible { get { return _currentlyVisible; } private set { _currentlyVisible = value; } }
	
	#endregion






	








	#region Unity methods
	
	public override void Start()
	{
		base.Start();
		
		CheckDiaryPanel();
	}
	
	



	/// <summary>
	/// Only logs warnings and disables nothing, because the objectives, notes and map show and hide
	/// methods already return early when their reference is null.
	/// </summary>
	private void CheckDiaryPanel()
	{
		if(ObjectivesDiaryPart == null)
		{
			Debug.LogWarning("ObjectivesDIaryPart is missing!");
		}
		if(NotesDiaryPart == null)
		{
			Debug.LogWarning("NotesDiaryPart is missing!");
		}
		if(MapDiaryPart == null)
		{
			Debug.LogWarning("MapDiaryPart is missing!");
		}
		if(GuideDiaryPart == null)
		{
			Debug.LogWarning("GuideDiaryPart is missing!");
		}
		
		if(string.IsNullOrEmpty(SignalWhenDiaryPanelHide))
		{
			Debug.LogWarning("SignalWhenDiaryPanelHide should not be empty!");
		}
		if(string.IsNullOrEmpty(SignalWhenDiaryPanelShow))
		{
			Debug.LogWarning("SignalWhenDiaryPanelShow should not be empty!");
		}
	}
	
	
	
	
	
	#endregion














	#region Views functions

	/// <summary>
	/// Order matters here: the show signal is sent and the old part hidden before the lookup. So if
	/// any lookup or cast fails, the panel is open with no part shown and CurrentDiaryPart still
	/// names the old part.
	/// </summary>
	public void ShowObjectivesAction()
	{
		ShowDiaryPanel();

		// Skipping the hide when the target is already current avoids hiding and reshowing the
		// same part, as happens when ShowCurrentDiaryPart calls back in here.
		if(CurrentDiaryPart != DiaryPanelEnum.Objectives)
		{
			HideCurrentDiaryPart();
		}

		if(ObjectivesDiaryPart == null) 
		{
			return;
		}
		
		BaseArchitectureComponent archComp;
		// The lookup, the cast to the component type and the cast of its logic must all succeed;
		// any failure returns silently.
		if(ComponentManager.RetrieveAnyObject(
			ObjectivesDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryObjectivesComponent objectivesComp = archComp as DiaryObjectivesComponent;
		if(objectivesComp == null) return;
		
		DiaryObjectivesComponentLogic objectives = objectivesComp.ArchitectureComponentLogic 
			as DiaryObjectivesComponentLogic;
		if(objectives == null) return;
		
		
		objectives.ShowDiaryObjectivesAction();


		CurrentDiaryPart = DiaryPanelEnum.Objectives;
	}
	/// <summary>
	/// Repeats ShowObjectivesAction's lookup but leaves both visibility and CurrentDiaryPart
	/// unchanged.
	/// </summary>
	private void HideObjectivesAction()
	{
		if(ObjectivesDiaryPart == null) 
		{
			return;
		}
		
		BaseArchitectureComponent archComp;
		if(ComponentManager.RetrieveAnyObject(
			ObjectivesDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryObjectivesComponent objectivesComp = archComp as DiaryObjectivesComponent;
		if(objectivesComp == null) return;
		
		DiaryObjectivesComponentLogic objectives = objectivesComp.ArchitectureComponentLogic 
			as DiaryObjectivesComponentLogic;
		if(objectives == null) return;
		
		
		objectives.HideDiaryObjectivesAction();
	}




	/// <summary>
	/// Example: panel hidden, Map current. ShowNotesAction sends diaryPanelShow, sets
	/// CurrentlyVisible, hides the map through HideMapAction, shows notes, then sets
	/// CurrentDiaryPart to Notes.
	/// </summary>
	public void ShowNotesAction()
	{
		ShowDiaryPanel();

		if(CurrentDiaryPart != DiaryPanelEnum.Notes)
		{
			HideCurrentDiaryPart();
		}

		if(NotesDiaryPart == null) 
		{
			return;
		}

		
		BaseArchitectureComponent archComp;
		if(ComponentManager.RetrieveAnyObject(
			NotesDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryNotesComponent notesComp = archComp as DiaryNotesComponent;
		if(notesComp == null) return;

		DiaryNotesComponentLogic notes = notesComp.ArchitectureComponentLogic 
			as DiaryNotesComponentLogic;
		if(notes == null) return;

		
		notes.ShowDiaryNotesAction();


		CurrentDiaryPart = DiaryPanelEnum.Notes;
	}
	private void HideNotesAction()
	{
		if(NotesDiaryPart == null) 
		{
			return;
		}

		
		BaseArchitectureComponent archComp;
		if(ComponentManager.RetrieveAnyObject(
			NotesDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryNotesComponent notesComp = archComp as DiaryNotesComponent;
		if(notesComp == null) return;
		
		DiaryNotesComponentLogic notes = notesComp.ArchitectureComponentLogic 
			as DiaryNotesComponentLogic;
		if(notes == null) return;

    	
		notes.HideDiaryNotesAction();
	}




	public void ShowMapAction()
	{
		ShowDiaryPanel();

		if(CurrentDiaryPart != DiaryPanelEnum.Map)
		{
			HideCurrentDiaryPart();
		}

		if(MapDiaryPart == null) 
		{
			return;
		}
		
		
		BaseArchitectureComponent archComp;
		if(ComponentManager.RetrieveAnyObject(
			MapDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryMapComponent mapComp = archComp as DiaryMapComponent;
		if(mapComp == null) return;
		
		DiaryMapComponentLogic map = mapComp.ArchitectureComponentLogic 
			as DiaryMapComponentLogic;
		if(map == null) return;
		

		map.ShowDiaryMapAction();

		CurrentDiaryPart = DiaryPanelEnum.Map;
	}
	private void HideMapAction()
	{
		if(MapDiaryPart == null) 
		{
			return;
		}
		
		
		BaseArchitectureComponent archComp;
		if(ComponentManager.RetrieveAnyObject(
			MapDiaryPart.ArchitectureComponentID, out archComp) == false) return;
		
		DiaryMapComponent mapComp = archComp as DiaryMapComponent;
		if(mapComp == null) return;
		
		DiaryMapComponentLogic map = mapComp.ArchitectureComponentLogic 
			as DiaryMapComponentLogic;
		if(map == null) return;
	
		
		map.HideDiaryMapAction();
	}







	public void ShowGuideAction()
	{
	}
	private void HideGuideAction()
	{
	}
	
	
	
	

	
	/// <summary>
	/// Sends no signal itself; the part's Show action reached through ShowCurrentDiaryPart calls
	/// ShowDiaryPanel.
	/// </summary>
	public void ShowDiaryPanelAction()
	{
		ShowCurrentDiaryPart();
	}
	/// <summary>
	/// The part is hidden before the hide signal goes out. CurrentDiaryPart is kept, so the next
	/// ShowDiaryPanelAction restores it.
	/// </summary>
	public void HideDiaryPanelAction()
	{
		HideCurrentDiaryPart();
		HideDiaryPanel();
	}



	private void ShowDiaryPanel()
	{
		if(CurrentlyVisible) 
		{
			return;
		}

		NewEvent(new SignalEvent(this, SignalWhenDiaryPanelShow));

		CurrentlyVisible = true;
	}
	private void ShowCurrentDiaryPart()
	{
		switch(CurrentDiaryPart)
		{
			case DiaryPanelEnum.Objectives:
				ShowObjectivesAction();
				break;
			case DiaryPanelEnum.Notes:
				ShowNotesAction();
				break;
			case DiaryPanelEnum.Map:
				ShowMapAction();
				break;
			case DiaryPanelEnum.Guide:
				ShowGuideAction();
				break;
			// Values outside the four named parts fall back to objectives.
			default:
				ShowObjectivesAction();
				break;
		}
	}

	private void HideDiaryPanel()
	{
		if(CurrentlyVisible == false) 
		{
			return;
		}
		
		NewEvent(new SignalEvent(this, SignalWhenDiaryPanelHide));
		
		CurrentlyVisible = false;
	}
	private void HideCurrentDiaryPart()
	{
		// Guide has nothing to hide, and values outside the listed parts hide nothing.
		switch(CurrentDiaryPart)
		{
		case DiaryPanelEnum.Objectives:
			HideObjectivesAction();
			break;
		case DiaryPanelEnum.Notes:
			HideNotesAction();
			break;
		case DiaryPanelEnum.Map:
			HideMapAction();
			break;
		case DiaryPanelEnum.Guide:
			break;
		}
	}
	#endregion
}
