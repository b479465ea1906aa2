/*
 * Menu-registered game component for the match minigame, requiring MatchMinigameComponentLogic
 * alongside.
 */
using UnityEngine;

[RequireComponent (typeof(MatchMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Match/MatchMinigameComponent")]
public class MatchMinigameComponent : BaseMinigameGameComponent
{
}
