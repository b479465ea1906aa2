/*
 * Drag ball minigame actions: clicking a ball, or skipping.
 */
using UnityEngine;

public enum DragBallObjectActionEnum {
	
	BallClick,

	Skip
}
