/*
 * Doll minigame actions: start moving a part, or skip the game.
 */
using UnityEngine;

public enum DollMinigameActionEnum {
    StartMovingPart,
    SkipGame
}
