/*
 * Serializable per-item data: an ID, a text key, four plane texture objects (collecting,
 * silhouette, placed, in panel), an in-hand texture with its offset, and an obscured flag.
 */
using UnityEngine;
[System.Serializable]
public class FAPItemDescriptor {
	public string itemID = string.Empty;
	public string itemTextKey = string.Empty;
	public PlaneTextureObject collectingItem = null;
	public PlaneTextureObject itemSilhouette = null;
	public PlaneTextureObject itemPlaced = null;
	public PlaneTextureObject itemInPanel = null;
	public Texture2D itemInHandTexture = null;
	public bool itemObscured;
	public Vector2 itemInHandOffset;

}
