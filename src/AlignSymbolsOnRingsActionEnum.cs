/*
 * Ring alignment actions: turn the inner, middle or outer ring either way, or skip.
 */
using UnityEngine;

public enum AlignSymbolsOnRingsActionEnum{

    innerRingCW,
    innerRingCCW,
    middleRingCW,
    middleRingCCW,
    outerRingCW,
    outerRingCCW,
    SkipGame,
}
