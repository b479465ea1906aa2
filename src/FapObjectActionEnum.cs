/*
 * FapObject actions: collecting, placing or taking an item into hand, and entering or leaving a
 * silhouette.
 */
using UnityEngine;

public enum FapObjectActionEnum {

	CollectItem,

	PlaceItem,

	TakeItemIntoHand,

	SilhouetteEnter,

	SilhouetteExit,
}
