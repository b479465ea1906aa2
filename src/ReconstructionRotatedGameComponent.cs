/*
 * Component menu entry for the minigame. It requires ReconstructionRotatedComponentLogic on the
 * same object and adds no members.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/ReconstructionRotated/ReconstructionRotatedGameComponent")]
[RequireComponent(typeof(ReconstructionRotatedComponentLogic))]
public class ReconstructionRotatedGameComponent : BaseMinigameGameComponent {

}
