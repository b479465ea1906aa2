/*
 * HOB pairs actions: collecting an item, asking for a hint, and all pairs collected.
 */
using UnityEngine;

public enum HOBPairsObjectActionEnum {

	CollectItem,

	Hint,

	AllPairsCollected
}
