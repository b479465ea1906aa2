/*
 * Marker component that requires HutShelfComponentLogic on the same object.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/HutShelf/HutShelfGameComponent")]
[RequireComponent(typeof(HutShelfComponentLogic))]
public class HutShelfGameComponent : BaseMinigameGameComponent {
}
