/*
 * Component menu entry with no members. It requires RepeatingSequencesMinigameComponentLogic on
 * the same object.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/RepeatingSequences/RepeatingSequencesMinigameComponent")]
[RequireComponent(typeof(RepeatingSequencesMinigameComponentLogic))]
public class RepeatingSequencesMinigameComponent : BaseMinigameGameComponent {
	

}
