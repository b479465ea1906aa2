/*
 * Screen overlay colour of the camera. StartFade moves the overlay from its current colour to a
 * target colour over a duration, advanced in Update by Time.deltaTime; SetScreenOverlayColor sets
 * the colour at once and ends a running fade. The overlay starts fully transparent.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {
	private Color	_screenOverlayColor		= new Color(0, 0, 0, 0);
	private Color	_fadeStartColor;
	private Color	_fadeTargetColor;
	private float	_fadeDuration;
	private float	_fadeElapsedTime;
	private bool	_fadingInProgress;

	#region Properties
	public bool FadingInProgress {
		get {
			return _fadingInProgress;
		}
	}

	/// <summary>
	/// The overlay colour in use now (during a fade, the colour reached so far).
	/// </summary>
	public Color LastUsedFadeColor {
		get {
			return _screenOverlayColor;
		}
	}
	#endregion

	#region Functions
	public void SetScreenOverlayColor(Color newScreenOverlayColor) {
		_screenOverlayColor = newScreenOverlayColor;
		_fadingInProgress = false;
	}

	/// <summary>
	/// Fades from the current overlay colour to newScreenOverlayColor; a duration of 0 or less sets it at once.
	/// </summary>
	public void StartFade(Color newScreenOverlayColor, float fadeDuration) {
		if (fadeDuration <= 0) {
			SetScreenOverlayColor(newScreenOverlayColor);
			return;
		}

		_fadeStartColor = _screenOverlayColor;
		_fadeTargetColor = newScreenOverlayColor;
		_fadeDuration = fadeDuration;
		_fadeElapsedTime = 0;
		_fadingInProgress = true;
	}

	private void Update() {
		if (!_fadingInProgress) return;

		_fadeElapsedTime += Time.deltaTime;
		if (_fadeElapsedTime >= _fadeDuration) {
			_screenOverlayColor = _fadeTargetColor;
			_fadingInProgress = false;
			return;
		}

		_screenOverlayColor = Color.Lerp(_fadeStartColor, _fadeTargetColor, _fadeElapsedTime / _fadeDuration);
	}
	#endregion
}
