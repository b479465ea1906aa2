/*
 * Holds the fixed, inspector-set data for one prehistoric ball item: an ID string, the collecting
 * and panel textures for three pieces, their starting obscured flags, the whole-item, silhouette
 * and placed visuals, and the in-hand cursor texture with its offset. Each
 * PreHOBCurrentItemDescriptor points back to one of these through its preHOBItemDescriptor field.
 */
using UnityEngine;

/// <summary>
/// this will exist one per item in preHOB. The ball a user clicks to get the ball pieces. The objects here can only be used to create a current item (also process a final state)
/// The textures and images will exist in the inspector so they don't need to be saved.
/// </summary>
[System.Serializable]
public class PreHOBItemDescriptor {
	public string itemID = string.Empty; //id indicating which item it is

	#region Assets 

    //most of the stuff in here will just be a reference to keep each of the levels produced the same way (not used anywhere else)
    //insure palette of colors is used (not used by scripting)
	public PlaneTextureObject collectingItem1;

	public PlaneTextureObject collectingItem2;

	public PlaneTextureObject collectingItem3;
	
	/// <summary>
	/// These three flags line up one-to-one with item1Obscured to item3Obscured on the current
	/// descriptor.
	/// </summary>
	public bool item1StartingAsObscured; //what item will be obscured or not from the start
	public bool item2StartingAsObscured;
	public bool item3StartingAsObscured;

	public PlaneTextureObject item1InPanel; //item in panel 1

	public PlaneTextureObject item2InPanel; //item in panel 2
	
	public PlaneTextureObject item3InPanel; //item in panel 3
	
	public PlaneTextureObject wholeItemInPanel; //selected item in panel

	public PlaneTextureObject itemSilhouette; //the shadow of the item in the panel
	
	public PlaneTextureObject itemPlaced; //spot where item is placed as final

	public Texture2D itemInHandTexture; //texture showed when you pick up munual item

	public Vector2 itemInHandOffset; //offset of region thats emphasized

	#endregion
}
