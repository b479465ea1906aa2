/*
 * Shows a new task by writing text into a scene text object found by ID, then sending the newTask
 * signal.
 */
using UnityEngine;

public class TaskPopupComponentLogic : GraphicArchitectureComponentLogic
{
	private const string NewTaskSignalString = "newTask";
	
	
	
	
	
	
	
	[SerializeField]
	private PlaneTextObject _taskText;
	
	public PlaneTextObject TaskText {
		get { return _taskText; }
		set { _taskText = value; }
	}
	
	
	
	
	
	/// <summary>
	/// When the ID does not resolve to a PlaneTextObject, this logs a warning and returns without
	/// sending a signal. itemTextAsKey is passed straight to TextAsKey.
	/// </summary>
	public void NewTask(string itemText, bool itemTextAsKey)
	{
		// Set item name
		PlaneObject planeObject;
		ComponentManager.RetrievePlaneObject(TaskText.ArchitectureComponentID, out planeObject);
		PlaneTextObject newTaskTextObj = planeObject as PlaneTextObject;
		if(newTaskTextObj == null) 
		{
			Debug.LogWarning("NewTask Text with ID: "+TaskText.ArchitectureComponentID+" does not exist in scene.");
			return;
		}
	
		newTaskTextObj.Text = itemText;
		newTaskTextObj.TextAsKey = itemTextAsKey;
		
		NewEvent(new SignalEvent(this, NewTaskSignalString));
	}
}
