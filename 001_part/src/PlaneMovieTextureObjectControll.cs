using UnityEngine;

/// <summary>
/// Renderer control of a PlaneMovieTextureObject: keeps whether the movie texture (not the alternative
/// textures) is shown, and writes the slice amount and the current alternative texture into the
/// material. No movie plug-in is driven, so playing, stopping and looping change nothing here.
/// </summary>
public class PlaneMovieTextureObjectControll : BasePlaneObjectControll {

	private bool _movieTextureValid = true;

	public bool MovieTextureValid {
		get { return _movieTextureValid; }
	}

	public void NewMovieTextureInit(bool loop, bool inScene) {
	}

	public void MovieTexturePlay(bool inScene) {
	}

	public void MovieTextureStop(bool inScene) {
	}

	/// <summary>
	/// valid: false when the alternative textures are shown instead of the movie texture.
	/// </summary>
	public void MovieValidTexture(bool valid, bool inScene) {
		_movieTextureValid = valid;
	}

	public void NewSliceAmount(float sliceAmount, bool inScene) {
		SetShaderFloatProperty("_SliceAmount", sliceAmount, inScene);
	}

	public void UpdateAlternativeTextureToMaterial(Texture2D texture, bool inScene) {
		SetShaderTextureProperty("_MainTex", texture, inScene);
	}
}
