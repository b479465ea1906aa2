/*
 * Declares a minigame component; Unity adds PadlockComponentLogic alongside it automatically.
 */
using UnityEngine;

[RequireComponent(typeof(PadlockComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Padlock/PadlockGameComponent")]
public class PadlockGameComponent : BaseMinigameGameComponent
{

}
