/*
 * Declares a minigame component; Unity adds PreHOBComponentLogic alongside it automatically.
 */
using UnityEngine;

[RequireComponent(typeof(PreHOBComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/HOB/PreHOBComponent")]
public class PreHOBComponent : BaseMinigameGameComponent
{
}
