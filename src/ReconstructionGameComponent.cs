/*
 * A component shell that adds no behaviour and requires a ReconstructionComponentLogic on the same
 * GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(ReconstructionComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Reconstruction/ReconstructionGameComponent")]
public class ReconstructionGameComponent : BaseMinigameGameComponent {

}
