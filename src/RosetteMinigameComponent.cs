/*
 * Inspector component for the rosette minigame that always brings its logic component along.
 */
using UnityEngine;

[RequireComponent(typeof(RosetteMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/Rosette/RosetteMinigameComponent")]
public class RosetteMinigameComponent : BaseMinigameGameComponent
{

}
