/*
 * Empty game component; RequireComponent makes Unity add the ring puzzle logic to the same
 * GameObject.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/AlignSymbolsOnRings/AlignSymbolsOnRingsGameComponent")]
[RequireComponent(typeof(AlignSymbolsOnRingsComponentLogic))]
public class AlignSymbolsOnRingsGameComponent : BaseMinigameGameComponent
{
}
