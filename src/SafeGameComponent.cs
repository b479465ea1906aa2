/*
 * Makes Unity add SafeComponentLogic to any object carrying this component.
 */
using UnityEngine;

[RequireComponent(typeof(SafeComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Safe/SafeGameComponent")]
public class SafeGameComponent : BaseMinigameGameComponent
{
}
