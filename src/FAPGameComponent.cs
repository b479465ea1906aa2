/*
 * Has no members of its own; its attributes list it in the component menu and require a
 * FAPComponentLogic on the same object.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/FAP/FAPGameComponent")]
[RequireComponent(typeof(FAPComponentLogic))]
public class FAPGameComponent : BaseMinigameGameComponent {

}
