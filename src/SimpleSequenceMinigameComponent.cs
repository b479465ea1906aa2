/*
 * Declares a minigame component; Unity adds SimpleSequenceMinigameComponentLogic alongside it
 * automatically.
 */
using UnityEngine;

[RequireComponent(typeof(SimpleSequenceMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SimpleSequence/SimpleSequenceMinigameComponent")]
public class SimpleSequenceMinigameComponent : BaseMinigameGameComponent
{

}
