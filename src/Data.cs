/*
 * Serializable enums naming an achievement kind, and the minigame start, end and hint events.
 */
using UnityEngine;
using System;

[Serializable]
public enum AchievementType
{
	completeHOBWithoutHint
}

[Serializable]
public enum AchievementEventType
{
	startHOBMinigame,
	endHOBMinigame,
	usedHintInMinigame
}
