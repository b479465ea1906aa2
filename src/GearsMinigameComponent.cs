/*
 * Minigame component that makes Unity also attach GearsMinigameComponentLogic to its GameObject.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Gears/GearsMinigameComponent")]
[RequireComponent(typeof(GearsMinigameComponentLogic))]
public class GearsMinigameComponent : BaseMinigameGameComponent 
{


}
