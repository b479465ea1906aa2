/*
 * A HOB object has one action, which is collecting an item.
 */
using UnityEngine;

public enum HOBObjectActionEnum {

	CollectItem
}
