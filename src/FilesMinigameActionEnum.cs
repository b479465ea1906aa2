/*
 * Find-files minigame actions: clicking an object, or skipping the minigame.
 */
using UnityEngine;

public enum FilesMinigameActionEnum {

    ObjectClick,

    SkipMinigame,

    }
