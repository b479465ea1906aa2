/*
 * Declares a minigame component; Unity adds SoundSequenceMinigameComponentLogic alongside it
 * automatically.
 */
using UnityEngine;

[RequireComponent(typeof(SoundSequenceMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SoundSequence/SoundSequenceMinigameComponent")]
public class SoundSequenceMinigameComponent : BaseMinigameGameComponent
{

}
