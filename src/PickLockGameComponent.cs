/*
 * Declares a minigame component; Unity adds PickLockComponentLogic alongside it automatically.
 */
using UnityEngine;

[RequireComponent(typeof(PickLockComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/PickLock/PickLockGameComponent")]
public class PickLockGameComponent : BaseMinigameGameComponent
{

}
