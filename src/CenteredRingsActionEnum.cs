/*
 * Centered rings minigame actions: acting on one of four rings, or skipping the game.
 */
using UnityEngine;

public enum CenteredRingsActionEnum{

    Ring1Action,
    Ring2Action,
    Ring3Action,
    Ring4Action,
    SkipGame
    }
