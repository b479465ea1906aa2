/*
 * Diary panel actions: open or close the panel, or show its map, objectives, guide or notes page.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta, ktera urcuje operaci,
/// se kterou se prichazi do kontaktu v diariu.
/// </summary>
public enum DiaryPanelActionEnum {

    
    ShowDiaryPanel,
    ShowMap,
    ShowObjectives,
    ShowGuide,
    ShowNotes,
    HideDiaryPanel,
}
