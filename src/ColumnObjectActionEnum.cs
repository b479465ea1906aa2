/*
 * Column minigame actions: clicking a column part, the pointer entering or leaving it, and
 * skipping.
 */
using UnityEngine;

/// <summary>
/// CS: Vyctova konstanta sloupu
/// </summary>
public enum ColumnObjectActionEnum{

	ColumnPartClick,
	ColumnPartMouseEnter,
	ColumnPartMouseLeave,


	Skip
}
