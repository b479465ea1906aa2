/*
 * Empty minigame component; RequireComponent makes Unity attach HOBAnd4ItemsComponentLogic
 * alongside it, and AddComponentMenu lists it under the HOB menu path.
 */
using UnityEngine;

[RequireComponent(typeof(HOBAnd4ItemsComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/HOB/HOBAnd4ItemsGameComponent")]
public class HOBAnd4ItemsGameComponent : BaseMinigameGameComponent
{
}
