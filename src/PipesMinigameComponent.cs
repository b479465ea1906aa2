/*
 * Inspector component for the pipes minigame that always brings its logic component along.
 */
using UnityEngine;

[RequireComponent(typeof(PipesMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Pipes/PipesMinigameComponent")]
public class PipesMinigameComponent : BaseMinigameGameComponent
{

}
