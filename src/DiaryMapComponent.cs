using UnityEngine;

/// <summary>
/// This is a component designed to manages Diary Map logic
/// </summary>
[RequireComponent(typeof(DiaryMapComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/Diary/DiaryMapComponent")]
public class DiaryMapComponent : SimpleGameComponent
{
}
