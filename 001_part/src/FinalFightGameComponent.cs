using UnityEngine;
using AdventureCreatorFreeExtension;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/FinalFight/FinalFightGameComponent")]
[RequireComponent(typeof(FinalFightComponentLogic))]
public class FinalFightGameComponent : BaseMinigameGameComponent
{


}
