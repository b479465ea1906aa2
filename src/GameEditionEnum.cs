/*
 * Game edition on disk, numbered 1 for standard and 2 for collector's.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta, ktera
/// rika, jaka edice hry se nachazi
/// na disku.
/// </summary>
public enum GameEditionEnum{

    StandartEdition = 1,

    CollectorsEdition = 2,
}
