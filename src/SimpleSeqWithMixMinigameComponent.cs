/*
 * Declares the sequence puzzle component; Unity adds SimpleSeqWithMixMinigameComponentLogic
 * alongside it automatically.
 */
using UnityEngine;

[RequireComponent(typeof(SimpleSeqWithMixMinigameComponentLogic))]
[AddComponentMenu("AdventureGameExtension/ArchitectureComponents/ProjectWendigo/Minigames/SimpleSequence/SimpleSeqWithMixMinigameComponent")]
public class SimpleSeqWithMixMinigameComponent : BaseMinigameGameComponent
{

}
