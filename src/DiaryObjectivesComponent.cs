/*
 * Menu entry component that has Unity add DiaryObjectivesComponentLogic alongside it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/Diary/DiaryObjectivesComponent")]
[RequireComponent(typeof(DiaryObjectivesComponentLogic))]
public class DiaryObjectivesComponent : SimpleGameComponent
{

}
