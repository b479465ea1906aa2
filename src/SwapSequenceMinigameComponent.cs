/*
 * Makes Unity add SwapSequenceMinigameComponentLogic to any object carrying this component.
 */
using UnityEngine;

[RequireComponent(typeof(SwapSequenceMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SwapSequence/SwapSequenceMinigameComponent")]
public class SwapSequenceMinigameComponent : BaseMinigameGameComponent
{
}
