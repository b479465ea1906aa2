/*
 * Minigame component that adds nothing to its base but requires Sum15MinigameComponentLogic on
 * the same GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(Sum15MinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SumItems/SumItemsMinigameComponent")]
public class SumItemsMinigameComponent : BaseMinigameGameComponent
{

   
}
