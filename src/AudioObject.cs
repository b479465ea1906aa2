/*
 * Plays one clip on the required AudioSource and tracks its lifetime for AudioManager. StartAudio
 * stores the four volume factors and the fade times, starts an optional fade-in and, for
 * non-looping clips, a timer that begins the fade-out so it ends with the clip. Update advances
 * the active fade each frame and reapplies the volume. EndAudio and EndAudioAndDestroy fade out
 * and then set AudioFinished; AudioManager polls that flag to destroy finished objects.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
[AddComponentMenu ("AdventureGameExtension/Audio/AudioObject")]
public class AudioObject : MonoBehaviour
{
	private string _audioItemName;
	public string AudioItemName
	{
		get { return _audioItemName; }
	}

	private string _audioCategory;
	public string AudioCategory
	{
		get { return _audioCategory; }
	}

	private bool _audioFinished;
	public bool AudioFinished
	{
		get { return _audioFinished; }
	}

	private float _fadeInTime = 0.0f;
	private float _fadeOutTime = 0.0f;
	/// <summary>
	/// A fade factor from 0 to 1, applied to the volume only while a fade is running.
	/// </summary>
	private float _fadeVolumeModifier = 0.0f;
	private bool _isFadingIn = false;
	private bool _isFadingOut = false;
	private float _fadeElapsedTime = 0.0f;

	private float _masterVolume = 1.0f;
	private float _categoryVolume = 1.0f;
	private float _ItemVolume = 1.0f;
	private float _SubItemVolume = 1.0f;

	void Update()
	{
		if (_isFadingIn || _isFadingOut)
		{
			_fadeElapsedTime += Time.deltaTime;

			if (_isFadingIn)
			{
				// The factor is elapsed time divided by fade time, clamped. With a 2 s fade-in and
				// 0.5 s elapsed it is 0.25. Max keeps a zero duration from dividing by zero.
				_fadeVolumeModifier = Mathf.Clamp01(_fadeElapsedTime / Mathf.Max(0.001f, _fadeInTime));
			}

			if (_isFadingOut)
			{
				_fadeVolumeModifier = 1 - Mathf.Clamp01(_fadeElapsedTime / Mathf.Max(0.001f, _fadeOutTime));
			}

			RefreshAudioSourceVolume();

			if (_isFadingIn)
			{
				// Clamp01 returns exactly 1 once elapsed time reaches the duration, so this
				// equality ends the fade.
				if (_fadeVolumeModifier == 1.0f)
				{
					StopFading();
				}
			}

			if (_isFadingOut)
			{
				if (_fadeVolumeModifier == 0.0f)
				{
					StopFading();
				}
			}
		}
	}

	private IEnumerator DeathTimer(float clipLength)
	{
		// Starts the fade-out early enough to finish with the clip. For a 10 s clip with a 2 s
		// fade-out, fading begins at 8 s.
		yield return new WaitForSeconds(clipLength - _fadeOutTime);

		StartCoroutine(FinalFadeOutAndSilence());
	}

	private void StartFadeIn()
	{
		// With a zero fade-in, fading stays off and the clip starts at its full computed volume.
		if (_fadeInTime == 0.0f) return;
		if (_isFadingIn) return;

		_isFadingOut = false;
		_isFadingIn = true;
		_fadeElapsedTime = 0.0f;
		_fadeVolumeModifier = 0.0f;
	}

	private void StartFadeOut()
	{
		// With a zero fade-out, the final coroutines wait zero seconds and then silence at once.
		if (_fadeOutTime == 0.0f) return;
		if (_isFadingOut) return;

		_isFadingOut = true;
		_isFadingIn = false;
		_fadeElapsedTime = 0.0f;
		_fadeVolumeModifier = 1.0f;
	}

	private void StopFading()
	{
		_isFadingIn = false;
		_isFadingOut = false;
	}

	public void StartAudio(AudioClip audioClip, string audioItemName, string audioCategory, float masterVolume, float categoryVolume, float itemVolume, float subItemVolume, bool loop, bool stopWhenSceneLoads, float fadeIn, float fadeOut, float pan2D)
	{
		// Without a clip, the object just marks itself finished, so AudioManager's Update removes
		// it.
		if (audioClip == null)
		{
			// No clip assigned
			EndAudio();

			return;
		}

		_masterVolume = masterVolume;
		_categoryVolume = categoryVolume;
		_ItemVolume = itemVolume;
		_SubItemVolume = subItemVolume;
		_fadeInTime = fadeIn;
		_fadeOutTime = fadeOut;

		audio.loop = loop;
		audio.pan = pan2D;

		_audioItemName = audioItemName;
		_audioCategory = audioCategory;

		// Set before the first volume refresh, so a fading clip starts at volume 0 instead of full
		// for one frame.
		StartFadeIn();

		audio.clip = audioClip;
		RefreshAudioSourceVolume();
		audio.Play();

		// Looping clips get no timer and play until EndAudio or EndAudioAndDestroy is called.
		if (!loop)
		{
			StartCoroutine(DeathTimer(audioClip.length));
		}

		if (!stopWhenSceneLoads)
		{
			// Lets the object survive scene changes.
			DontDestroyOnLoad(gameObject);
		}
	}

	private float GetCurrentVolume()
	{
		if (_isFadingIn || _isFadingOut)
		{
			// Example: master 1 × category 0.5 × item 0.8 × sub item 1 × fade 0.25 = 0.1.
			return Mathf.Clamp01(_masterVolume * _categoryVolume * _ItemVolume * _SubItemVolume * _fadeVolumeModifier);
		}
		else
		{
			return Mathf.Clamp01(_masterVolume * _categoryVolume * _ItemVolume * _SubItemVolume);
		}
	}

	private void RefreshAudioSourceVolume()
	{
		audio.volume = GetCurrentVolume();
	}

	public void ChangeCategoryVolume(float newVolume)
	{
		// Only the category factor changes; the other factors keep their values from StartAudio.
		this._categoryVolume = Mathf.Clamp01(newVolume);
		RefreshAudioSourceVolume();
	}

	private IEnumerator FinalFadeOutAndSilence()
	{
		StartFadeOut();

		// Wait sequence

		yield return new WaitForSeconds(_fadeOutTime);

		// After wait sequence
		_audioFinished = true;
		// A zero master volume silences the source whether or not a fade is active; the object
		// stays alive until AudioManager destroys it.
		_masterVolume = 0.0f;
		RefreshAudioSourceVolume();
	}

	private IEnumerator FinalFadeOutAndDestroy()
	{
		StartFadeOut();

		// Wait sequence

		yield return new WaitForSeconds(_fadeOutTime);

		// After wait sequence
		_audioFinished = true;
		_masterVolume = 0.0f;

		RefreshAudioSourceVolume();

		Destroy(gameObject);
	}

	public void EndAudio()
	{
		StartCoroutine(FinalFadeOutAndSilence());
	}

	public void EndAudioAndDestroy()
	{
		StartCoroutine(FinalFadeOutAndDestroy());
	}
}
