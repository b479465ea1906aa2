using UnityEngine;

/// <summary>
/// Column minigame game component.
/// </summary>
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/Column/ColumnGameComponent")]
[RequireComponent(typeof(ColumnComponentLogic))]
public class ColumnGameComponent : BaseMinigameGameComponent
{

}
