/*
 * Requires DragBallsComponentLogic on its object and adds no members of its own.
 */
using UnityEngine;

[RequireComponent(typeof(DragBallsComponentLogic))]
[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/DragBalls/DragBallsGameComponent")]
public class DragBallsGameComponent : BaseMinigameGameComponent
{
}
