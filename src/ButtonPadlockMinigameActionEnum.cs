/*
 * Button padlock minigame actions: rotating the padlock, or skipping the minigame.
 */
using UnityEngine;

public enum ButtonPadlockMinigameActionEnum{
    PadlockRotation,
    SkipMinigame,
}
