/*
 * Per-clip settings inside an audio item: the clip, a volume factor, pan, an extra delay and fade
 * times. AudioManager reads these before calling AudioObject.StartAudio.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioSubItem
{
	public static readonly string Unset = "<- Waiting to be set ->";
	public AudioClip subItemAudioClip;
	public float subItemVolume = 1.0f;
	public float pan2D = 0.0f;
	public float delay = 0.0f;
	public float fadeIn = 0.0f;
	public float fadeOut = 0.0f;

	public AudioSubItem(AudioClip audioClip)
	{
		this.subItemAudioClip = audioClip;
	}

	public override string ToString()
	{
		if (subItemAudioClip == null) return "NoAudioSubItem";

		return subItemAudioClip.name;
	}
}
