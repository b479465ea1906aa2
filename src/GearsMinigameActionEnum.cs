/*
 * Gears minigame actions: clicking a gear or a gear place, hovering over a place, skipping,
 * testing, and an empty hand.
 */
using UnityEngine;

public enum GearsMinigameActionEnum {

	GearClick,

	GearPlaceMouseEnter,

	GearPlaceMouseExit,

	GearPlaceClick,

	SkipMinigame,

	GearTest,

	HandIsEmpty
}
