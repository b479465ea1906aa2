/*
 * Final fight actions: clicking a symbol, the pointer entering or leaving a conceal element, or
 * skipping.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta aktivity 
/// FinalFightObject
/// </summary>
public enum FinalFightObjectActionEnum{


    SymbolClick,

    ConcealMouseEnter,
    
    ConcealMouseLeave,

    Skip
}
