/*
 * Empty minigame component whose only effect is that Unity adds HOBPairsComponentLogic alongside
 * it.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/HOB/HOBPairsGameComponent")]
[RequireComponent(typeof(HOBPairsComponentLogic))]
public class HOBPairsGameComponent : BaseMinigameGameComponent {
	
}
