/*
 * Adds a menu entry for this empty game component and makes Unity attach TaskPopupComponentLogic
 * alongside it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Diary/TaskPopupGameComponent")]
[RequireComponent(typeof(TaskPopupComponentLogic))]
public class TaskPopupGameComponent : SimpleGameComponent 
{
}
