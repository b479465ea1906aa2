/*
 * Empty game component; RequireComponent makes Unity add the padlock minigame logic to the same
 * GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonPadlockMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/ButtonPadlock/ButtonPadlockMinigameComponent")]
public class ButtonPadlockMinigameComponent : BaseMinigameGameComponent 
{
}
