/*
 * Diary objectives operations: show or hide them, add or remove an objective, mark one fulfilled,
 * or clear them all.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta, ktera urcuje operaci,
/// se kterou se prichazi do kontaktu v diariu.
/// </summary>
public enum DiaryObjectivesActionEnum {

    ShowDiaryObjectives,

    AddDiaryObjective,
    RemoveDiaryObjective,
    MarkAsFulfilled,
    HideDiaryObjectives,
    ClearDiaryObjectives,
}
