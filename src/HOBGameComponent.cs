/*
 * Empty game component; RequireComponent makes Unity attach HOBComponentLogic with it.
 */
using UnityEngine;

[RequireComponent(typeof(HOBComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/HOB/HOBGameComponent")]
public class HOBGameComponent : BaseMinigameGameComponent
{
}
