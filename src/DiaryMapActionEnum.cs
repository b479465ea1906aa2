/*
 * Diary map operations: showing, hiding, adding or clearing the map, locking or unlocking a
 * location, and transporting to a location.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta, ktera urcuje operaci,
/// se kterou se prichazi do kontaktu v diariu.
/// </summary>
public enum DiaryMapActionEnum {

    ShowDiaryMap,
    HideDiaryMap,
    AddDiaryMap,
    ClearDiaryMap,

    UnlockDiaryMapLocation,
    LockDiaryMapLocation,
    TransportToMapLocation,
}
