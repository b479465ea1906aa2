using UnityEngine;

/// <summary>
/// Renderer control of a PlaneMovieTextureObject: keeps whether the movie plays and loops and whether
/// the movie texture (not the alternative textures) is shown, and writes the slice amount and the
/// current alternative texture into the material. No movie plug-in is driven.
/// </summary>
public class PlaneMovieTextureObjectControll : BasePlaneObjectControll {

	private bool _moviePlaying;
	private bool _movieLoop;
	private bool _movieTextureValid = true;

	public bool MoviePlaying {
		get { return _moviePlaying; }
	}

	public bool MovieLoop {
		get { return _movieLoop; }
	}

	public bool MovieTextureValid {
		get { return _movieTextureValid; }
	}

	public void NewMovieTextureInit(bool loop, bool inScene) {
		_movieLoop = loop;
	}

	public void MovieTexturePlay(bool inScene) {
		_moviePlaying = true;
	}

	public void MovieTextureStop(bool inScene) {
		_moviePlaying = false;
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
