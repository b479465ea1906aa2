/*
 * Animates this renderer's material either by scrolling the texture vertically or by stepping
 * through a uvX by uvY sprite sheet. Sheet frames come from the time elapsed after an initial
 * delay, read left to right starting at the top row. When the particle system stops, the offset,
 * scale, timer and delay are reset so the next play starts over.
 */
using UnityEngine;
using System;

[Serializable]
public partial class MeshAnime : MonoBehaviour
{
	public Material thisMaterial;
	public float delay;
	public float delayBck;
	public float timer;
	public float offsetSpd;
	public float animeSpeed;
	public int uvX;
	public int uvY;
	public bool offsetAnimeYFlg;
	public bool onceFlg;
	public Vector2 initOffset;
	
	public virtual void Start() {
		thisMaterial = this.renderer.material;
		// The original delay is kept so it can be restored at each reset.
		delayBck = delay;
	}
	
	public virtual void Update() {
		int uvIndex = 0;
		Vector2 uvFrame = Vector2.zero;
		int row = 0;
		int column = 0;
		Vector2 uvOffset = Vector2.zero;
		if (!(delay > 0)) {
			timer += Time.deltaTime;
		}
		else {
			delay -= Time.deltaTime;
		}
		if (offsetAnimeYFlg) {
			Vector2 textureOffset = thisMaterial.mainTextureOffset;
			textureOffset.y = thisMaterial.mainTextureOffset.y + (Time.deltaTime * offsetSpd);
			thisMaterial.mainTextureOffset = textureOffset;
			// The offset wraps back to 0 once it passes 1.
			if (!(thisMaterial.mainTextureOffset.y <= 1)) {
				textureOffset = thisMaterial.mainTextureOffset;
				textureOffset.y = 0;
				thisMaterial.mainTextureOffset = textureOffset;
			}
		}
		else {
			if (!this.particleSystem.isPlaying) {
				thisMaterial.SetTextureOffset("_MainTex", new Vector2(0, 0));
				thisMaterial.SetTextureScale("_MainTex", new Vector2(0, 0));
				timer = 0;
				initOffset = Vector2.zero;
				delay = delayBck;
			}
			else {
				// For example, a timer of 0.5 at speed 30 gives index 15; in a 4 by 4 sheet that
				// is column 3, row 3, so the offset is (0.75, 0), the bottom-right cell.
				uvIndex = (int)(timer * animeSpeed);
				uvIndex %= uvX * uvY;
				uvFrame = new Vector2(1.0f / uvX, 1.0f / uvY);
				column = uvIndex % uvX;
				row = uvIndex / uvX;
				uvOffset = new Vector2(column * uvFrame.x, 1.0f - uvFrame.y - (row * uvFrame.y));
				if (onceFlg) {
					// A zero initOffset means nothing is latched yet; the last cell's offset is
					// stored and then reused for every frame until the reset.
					if (initOffset.magnitude == 0 && uvIndex == uvX * uvY - 1) {
						initOffset = uvOffset;
					}
					else {
						if (initOffset.magnitude != 0) {
							uvOffset = initOffset;
						}
					}
				}
				thisMaterial.SetTextureOffset("_MainTex", uvOffset);
				thisMaterial.SetTextureScale("_MainTex", uvFrame);
			}
		}
	}
	
	public virtual void Main() {
	}
	
	public MeshAnime() {
		offsetSpd = 1;
		animeSpeed = 30f;
	}
}
