/*
 * Adds an empty centered-rings game component to the menu and requires CenteredRingsComponentLogic
 * beside it.
 */
using UnityEngine;

[RequireComponent(typeof(CenteredRingsComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/CenteredRings/CenteredRingsGameComponent")]
public class CenteredRingsGameComponent : BaseMinigameGameComponent {
	
}
