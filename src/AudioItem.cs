/*
 * Describes one named sound: its volume, start delay, instance limit, loop flag, scene-load
 * behaviour and a list of sub items that each hold a clip. AudioManager looks an item up by name,
 * asks GetNextAudioSubItem which clip to play, and multiplies the item's volume with its own
 * factors. Items are ordered by name through CompareTo, so AudioCategory can sort and
 * binary-search its item array. Adding or removing sub items writes the chosen index into the
 * manager's AudioManagerSelection.
 */
using UnityEngine;
using System;

[Serializable]
public class AudioItem : IComparable<AudioItem>
{
	public static readonly string ItemStartingString = "<- Edit to UNIQUE audio item name ->";

	[SerializeField]
	private AudioManager _audioManager;
	/// <summary>
	/// The name is the sort and search key, so it should be unique within a category.
	/// </summary>
	public string audioItemName = AudioItem.ItemStartingString;
	public float audioItemVolume = 1.0f;
	public AudioObject audioObjectOverride = null;
	public float delay = 0.0f;
	public bool stopWhenSceneLoads = true;
	/// <summary>
	/// Zero means no limit: AudioManager's instance check returns false at once for 0.
	/// </summary>
	public int maxInstances = 0;
	public bool loop = false;
	public SubItemPickMode subItemPickMode = SubItemPickMode.Random;
	public AudioSubItem[] audioSubItems = new AudioSubItem[0];

	public AudioItem(AudioManager audioManager, AudioClip audioClip)
	{
		_audioManager = audioManager;

		// With a clip, the item takes the clip's name and gets one sub item. AddAudioSubItem then
		// writes to the manager's selection, so the manager must be non-null here. A null clip, as
		// in AudioCategory's search key, never touches the manager.
		if (audioClip != null)
		{
			audioItemName = audioClip.name;
			AddAudioSubItem(true, audioClip);
		}
	}

	/// <summary>
	/// Static, so all items share one generator.
	/// </summary>
	private static System.Random _subItemPickModeRandom = new System.Random();

	public bool ContainsEmptySubItem()
	{
		int subItemIndex;
		return ContainsEmptySubItem(out subItemIndex);
	}

	private bool ContainsEmptySubItem(out int index)
	{
		// Stays -1 when every sub item has a clip.
		index = -1;
		for (int i = 0; i < audioSubItems.Length; i++)
		{
			if (audioSubItems[i].subItemAudioClip == null)
			{
				index = i;
				return true;
			}
		}
		return false;
	}

	private bool ContainsSubItem(AudioSubItem subItem)
	{
		return ArraysUtil.Contains(this.audioSubItems, subItem);
	}

	/// <summary>
	/// Gets all audio sub item names from audio sub items.
	/// </summary>
	/// <returns>The all audio sub item names.</returns>
	public string[] GetAllAudioSubItemNames()
	{
		string[] list = new string[this.audioSubItems.Length];
		for (int index = 0; index < this.audioSubItems.Length; index++)
		{
			list[index] = "CLIP " + index + " : " + (this.audioSubItems[index].subItemAudioClip == null ? AudioSubItem.Unset : this.audioSubItems[index].subItemAudioClip.name);
		}
		return list;
	}

	public override string ToString()
	{
		return this.audioItemName;
	}

	/// <summary>
	/// Adds a audio sub item to the array of audio sub items.
	/// </summary>
	/// <param name="selectIfAlreadyThere">Set selector to sub item of already present, if sub item has no audio clip.</param>
	public void AddAudioSubItem(bool selectIfAlreadyThere, AudioClip audioClip)
	{
		AudioSubItem newSubItem = new AudioSubItem(audioClip);
		int existingIndex = -1;
		// Only clipless sub items are deduplicated; a clip that is already present is added again.
		if (newSubItem.subItemAudioClip == null)
		{
			if (this.ContainsEmptySubItem(out existingIndex))
			{
				if (selectIfAlreadyThere)
				{
					_audioManager.AudioManagerSelection.AudioSubItemIndex = existingIndex;
				}
				return;
			}
		}
		ArraysUtil.Add(ref this.audioSubItems, newSubItem);
		// Selects the sub item just added.
		_audioManager.AudioManagerSelection.AudioSubItemIndex = ArraysUtil.IndexOf(audioSubItems, newSubItem);
	}

	/// <summary>
	/// Removes the audio sub item from the array of audio sub items.
	/// </summary>
	/// <param name="subItem">Sub item.</param>
	public void RemoveAudioSubItem(AudioSubItem subItem)
	{
		if (subItem == null) return;

		if (!this.ContainsSubItem(subItem)) return;

		ArraysUtil.Remove(ref this.audioSubItems, subItem);
		// Selection falls back to the first sub item.
		_audioManager.AudioManagerSelection.AudioSubItemIndex = 0;
	}

	public AudioSubItem GetNextAudioSubItem()
	{
		if (NumberOfAudioSubItems <= 0) return null;

		switch (subItemPickMode)
		{
			case SubItemPickMode.Disabled:
				return audioSubItems[0];
			case SubItemPickMode.Random:
				if (_subItemPickModeRandom == null) Debug.Log("Random  je null");
				// The upper bound is exclusive, so any index from 0 to Length-1 can be picked.
				return audioSubItems[_subItemPickModeRandom.Next(0, audioSubItems.Length)];
		}
		// Any mode other than Random returns the first sub item.
		return audioSubItems[0];
	}

	public int NumberOfAudioSubItems
	{
		get { return audioSubItems.Length; }
	}

	public int CompareTo(AudioItem other)
	{
		// Plain string comparison of names. AudioCategory's Array.Sort and BinarySearch depend on
		// this order.
		return this.audioItemName.CompareTo(other.audioItemName);
	}
}
