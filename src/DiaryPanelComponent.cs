/*
 * Adds a menu entry for this empty game component and makes Unity attach DiaryPanelComponentLogic
 * alongside it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/Diary/DiaryPanelComponent")]
[RequireComponent(typeof(DiaryPanelComponentLogic))]
public class DiaryPanelComponent : SimpleGameComponent 
{
}
