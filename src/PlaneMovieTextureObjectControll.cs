using UnityEngine;

/// <summary>
/// Renderer control of a PlaneMovieTextureObject: loops, plays and stops the movie texture on the
/// material's _MainTex (the desktop path), and writes the slice amount and the current alternative
/// texture into the material.
/// </summary>
public class PlaneMovieTextureObjectControll : BasePlaneObjectControll {

	public void NewMovieTextureInit(bool loop, bool inScene) {
		MovieTexture movie = GetMovieTexture(inScene);
		if (movie != null) {
			movie.loop = loop;
		}
	}

	public void MovieTexturePlay(bool inScene) {
		MovieTexture movie = GetMovieTexture(inScene);
		if (movie != null) {
			movie.Play();
		}
	}

	public void MovieTextureStop(bool inScene) {
		MovieTexture movie = GetMovieTexture(inScene);
		if (movie != null) {
			movie.Stop();
		}
	}

	/// <summary>
	/// valid: false when the alternative textures are shown instead of the movie texture; they reach
	/// the material through UpdateAlternativeTextureToMaterial, so nothing else changes here.
	/// </summary>
	public void MovieValidTexture(bool valid, bool inScene) {
	}

	/// <summary>
	/// The movie texture of the renderer's own material in a playing scene, else of the shared
	/// material, as the shader property setters choose the material.
	/// </summary>
	private MovieTexture GetMovieTexture(bool inScene) {
		Material material = (inScene && Application.isPlaying) ? this.renderer.material : this.renderer.sharedMaterial;
		return material == null ? null : material.GetTexture("_MainTex") as MovieTexture;
	}

	public void NewSliceAmount(float sliceAmount, bool inScene) {
		SetShaderFloatProperty("_SliceAmount", sliceAmount, inScene);
	}

	public void UpdateAlternativeTextureToMaterial(Texture2D texture, bool inScene) {
		SetShaderTextureProperty("_MainTex", texture, inScene);
	}
}
