using UnityEngine;

/// <summary>
/// Doll minigame game component.
/// </summary>
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Doll/DollMinigameComponent")]
[RequireComponent(typeof(DollMinigameComponentLogic))]
public class DollMinigameComponent : BaseMinigameGameComponent
{

}
