/*
 * Diary notes operations: show or hide the notes, add, remove or clear notes, and scroll them left
 * or right.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta, ktera urcuje operaci,
/// se kterou se prichazi do kontaktu v diariu.
/// </summary>
public enum DiaryNotesActionEnum {
    ShowDiaryNotes,
    AddDiaryNote,
    RemoveDiaryNote,
    ClearDiaryNotes,
    ScrollDiaryNotesRight,
    ScrollDiaryNotesLeft,
    HideDiaryNotes
}
