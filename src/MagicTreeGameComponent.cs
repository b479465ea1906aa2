/*
 * Adds the magic tree minigame to the component menu and requires its logic component.
 */
using UnityEngine;


[RequireComponent (typeof(MagicTreeComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/MagicTree/MagicTreeGameComponent")]
public class MagicTreeGameComponent : BaseMinigameGameComponent
{
}
