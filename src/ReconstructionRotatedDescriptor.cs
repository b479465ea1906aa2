/*
 * Authored data for one piece: a loose visual and a placed visual, its starting rotation and the
 * rotation required for placement, and a cursor texture with an offset for each of the four
 * angles.
 */
using UnityEngine;


[System.Serializable]
public class ReconstructionRotatedDescriptor {
	[SerializeField] public string objectDescID;
	[SerializeField] public PlaneObjectVisual notPlacedObject;
	[SerializeField] public PlaneObjectVisual placedObject;
    [SerializeField] public FourRotationStateEnum StartingRotation;
    [SerializeField] public FourRotationStateEnum PlacingRequiredRotation;
	[SerializeField] public Texture2D inHandTexture_0;
	[SerializeField] public Vector2 inHandTextureOffset_0;
	[SerializeField] public Texture2D inHandTexture_90;
	[SerializeField] public Vector2 inHandTextureOffset_90;
	[SerializeField] public Texture2D inHandTexture_180;
	[SerializeField] public Vector2 inHandTextureOffset_180;
	[SerializeField] public Texture2D inHandTexture_270;
	[SerializeField] public Vector2 inHandTextureOffset_270;
}
