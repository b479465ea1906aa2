/*
 * Abstract base for minigame game components; requires minigame logic beside it.
 */
using UnityEngine;

[RequireComponent(typeof(BaseMinigameComponentLogic))]
public abstract class BaseMinigameGameComponent : SimpleGameComponent
{	
	protected BaseMinigameGameComponent(){}
	
} // BaseMinigameGameComponent
