/*
 * Hut shelf actions: clicking a symbol, or skipping the minigame.
 */
using UnityEngine;

public enum HutShelfObjectActionEnum {

	SymbolClick,

	Skip
}
