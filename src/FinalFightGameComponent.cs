/*
 * Minigame component that makes Unity also attach FinalFightComponentLogic to its GameObject.
 */
using UnityEngine;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/FinalFight/FinalFightGameComponent")]
[RequireComponent(typeof(FinalFightComponentLogic))]
public class FinalFightGameComponent : BaseMinigameGameComponent
{


}
