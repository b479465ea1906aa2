using UnityEngine;
using System;

[Serializable]
public class AudioCategory
{
	private static readonly string emptyAudioItemName = "---";

	public static readonly string CategoryStartingString = "<- Edit to UNIQUE category name ->";

	public string categoryName = AudioCategory.CategoryStartingString;
	public float categoryVolume = 1.0f;
	public AudioItem[] audioItems = new AudioItem[0];

	[SerializeField]
	private AudioManager _audioManager;

	public AudioCategory(AudioManager audioManager)
	{
		if (audioManager == null) Debug.Log("Creating audio category with null manager !");
		_audioManager = audioManager;
	}

	/// <summary>
	/// Checks if there exists a item with the specified name.
	/// </summary>
	/// <returns>True if a item with the specified name exists.</returns>
	/// <param name="itemName">Item name.</param>
	/// <param name="sortAllItems">If true, items are sorted, to ensure that binary search algorithm when item is added, but was already added.</param>
	public bool ContainsItem(string itemName, bool sortAllItems)
	{
		int itemIndex;
		return ContainsItem(itemName, out itemIndex, sortAllItems);
	}

	/// <summary>
	/// Checks if there exists a item with the specified name.
	/// </summary>
	/// <returns>True if a item with the specified name exists.</returns>
	/// <param name="itemName">Item name.</param>
	/// <param name="index">Index of item if present, negative otherwise.</param>
	/// <param name="sortAllItems">If true, items are sorted, to ensure that binary search algorithm when item is added, but was already added.</param>
	public bool ContainsItem(string itemName, out int index, bool sortAllItems)
	{
		if (sortAllItems) //When adding, we have to sort because data maybe loaded from disk without sorting.
		{
			Array.Sort<AudioItem>(audioItems);
		}

		// Create fake audio item because Array.BinarySearch works wit IComparable
		AudioItem fake = new AudioItem(_audioManager, null);
		fake.audioItemName = itemName;

		// Perfrom a search on array (requires IComparable implementation)
		index = Array.BinarySearch<AudioItem>(audioItems, fake);

		if (index >= 0)
		{
			if (sortAllItems)
			{
				_audioManager.AudioManagerSelection.AudioItemIndex = index;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gets the all audio item names.
	/// </summary>
	/// <returns>The all audio item names.</returns>
	public string[] GetAllAudioItemNames()
	{
		string[] list = new string[this.audioItems.Length];
		for (int index = 0; index < this.audioItems.Length; index++)
		{
			list[index] = this.audioItems[index].audioItemName.Equals(AudioItem.ItemStartingString) ? emptyAudioItemName : this.audioItems[index].audioItemName;
		}
		return list;
	}

	public override string ToString()
	{
		return this.categoryName;
	}

	/// <summary>
	/// Adds a audio item to the array of audio items.
	/// </summary>
	/// <param name="selectIfAlreadyThere">Set selector to item of already present, if item name is already there.</param>
	public void AddAudioItem(bool selectIfAlreadyThere, AudioClip audioClip)
	{
		AudioItem newItem = new AudioItem(_audioManager, audioClip);
		int existingItemIndex = -1;
		Array.Sort<AudioItem>(audioItems); // Sort because data maybe loaded from disk without sorting.
		if (this.ContainsItem(newItem.audioItemName, out existingItemIndex, false))
		{
			if (selectIfAlreadyThere)
			{
				_audioManager.AudioManagerSelection.AudioItemIndex = existingItemIndex;
			}
			return;
		}

		ArraysUtil.Add(ref this.audioItems, newItem);

		Array.Sort<AudioItem>(audioItems); // Always sort so category binary search can work

		_audioManager.AudioManagerSelection.AudioItemIndex = Array.BinarySearch<AudioItem>(audioItems, newItem);
	}

	/// <summary>
	/// Removes the audio item from the array of audio items.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	public void RemoveAudioItem(string itemName)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		int index;
		if (!this.ContainsItem(itemName, out index, true)) return;

		ArraysUtil.RemoveAt(ref this.audioItems, index);
		_audioManager.AudioManagerSelection.AudioItemIndex = 0;
	}

	public int NumberOfAudioItems
	{
		get { return audioItems.Length; }
	}
}
