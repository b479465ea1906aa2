/*
 * Minigame component that adds nothing to its base but requires SumItemsMinigameComponentLogic on
 * the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(SumItemsMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SumItems/SumItemsMinigameComponent")]
public class SumItemsMinigameComponent : BaseMinigameGameComponent
{

   
}
