/*
 * Inspector-authored data for one reconstruction piece: its ID, the loose and placed scene
 * visuals, and the cursor texture and offset used while the piece is carried.
 * ReconstructionComponentLogic skips any entry with an empty ID or an unassigned visual or
 * texture, and it matches clicks by each visual's ArchitectureComponentID.
 */
using UnityEngine;

/// <summary>
/// AdventureCreator Developers: Make a copy of this per object in the reconstruction set.
/// </summary>
[System.Serializable]
public class ReconstructionDescriptor 
{
	public string objectDescID; //Make this unqiue. Use to test whether a level is working correctly and load current state. optional
	
	public PlaneObjectVisual notPlacedObject; //should have been filled out in set up level. uses the pointer (is required to have one). shows and looks like their not in spot and not activated
	public PlaneObjectVisual placedObject; //use a pointer to take an existing image from scene (is required to have one). makes their final state by showing/activating it and hiding/deactivating the not placed object.

    public Texture2D inHandTexture; // must link to all the files accessable location even if this class might be part of a prefab.
    public Vector2 inHandTextureOffset; // what part of the image is the part that should be touching the position on the cursor. this offset needs to be in 0,1 amounts.

}
