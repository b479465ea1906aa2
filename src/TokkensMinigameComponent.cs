/*
 * Inspector component for the tokens minigame that always brings its logic component along.
 */
using UnityEngine;

[RequireComponent(typeof(TokkensMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Tokkens/TokkensMinigameComponent")]
public class TokkensMinigameComponent : BaseMinigameGameComponent
{

}
