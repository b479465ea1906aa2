using UnityEngine;

/// <summary>
/// This is a component designed to manages Diary Guide logic
/// </summary>
[RequireComponent(typeof(DiaryGuideComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/Diary/DiaryGuideComponent")]
public class DiaryGuideComponent : SimpleGameComponent
{
}

public class DiaryGuideComponentLogic : GraphicArchitectureComponentLogic
{
}
