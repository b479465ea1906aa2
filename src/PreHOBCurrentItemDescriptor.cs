/*
 * Holds the changing state of one prehistoric ball item: a link to its fixed descriptor, plus
 * collected and obscured flags for each of its three pieces and a placed flag. Because it is
 * serializable, this state can be stored or reset apart from the fixed descriptor.
 */
using UnityEngine;
/// <summary>
/// This will exist one per item in prehistoric ball. When they are first used on the level they are is created and put one in the current state
/// list. The purpose of this class is to hold all the assets which will be updated each time user interacts with an item. The parent preHOBItemDescriptor
/// holds all the assets which will remain same, remain the same because we want to have the current state of this that we can reset to or save later on
/// </summary>
[System.Serializable]
public class PreHOBCurrentItemDescriptor {
	public PreHOBItemDescriptor preHOBItemDescriptor; //which item  this belongs to

	public bool item1collected; //first, second, or third item of a ball has been collection. its collected as soon as they click to pick it up
	public bool item2collected;
	public bool item3collected;
	public bool item1Obscured; //first, second, or third item of ball is obscured. should this item be obscured or not. should only be covered if item is not collected.
	public bool item2Obscured;
	public bool item3Obscured;
	public bool placed; //has ball been snapped into place. final settings now
}
