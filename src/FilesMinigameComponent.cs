/*
 * Has no members of its own; its attributes list it in the component menu and require
 * FilesMinigameComponentLogic on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(FilesMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Files/FilesMinigameComponent")]
public class FilesMinigameComponent : BaseMinigameGameComponent
{

}
