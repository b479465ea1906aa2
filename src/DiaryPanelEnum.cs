/*
 * Names the four diary pages: objectives, notes, map and guide.
 */
using UnityEngine;

/// <summary>
/// Vyctova konstanta, ktera vybira, ktery panel zobraziti
/// v Diari.
/// </summary>
public enum DiaryPanelEnum{
    Objectives,
    Notes,
    Map,
    Guide,
}
