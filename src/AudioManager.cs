using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("AdventureGameExtension/Audio/AudioManager")]
[Serializable]
public class AudioManager : MonoSingleton<AudioManager>
{
	private static readonly string emptyCategoryName = "---";

	private enum AudioType
	{
		Music = 0,
		Sound,
		Ambient
	};

	public static void PlayMusic(string itemName)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioMusic(itemName);
	}

	public static void PlayMusic(string itemName, Vector3 startPosition, Transform parent)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioMusic(itemName, startPosition, parent);
	}

	public static void StopMusic()
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.StopAudioMusic();
	}

	public static void PlaySound(string itemName)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioSound(itemName);
	}

	public static void PlaySound(string itemName, Vector3 startPosition, Transform parent)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioSound(itemName, startPosition, parent);
	}

	public static void StopSound(string itemName)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.StopAudioSound(itemName);
	}

	public static void PlayAmbient(string itemName)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioAmbient(itemName);
	}

	public static void PlayAmbient(string itemName, Vector3 startPosition, Transform parent)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.PlayAudioAmbient(itemName, startPosition, parent);
	}

	public static void StopAmbient()
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.StopAmbientAudio();
	}

	public static void ChangeCategoryVolume(string categoryName, float newVolume)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return;

		audiomanager.ChangeVolumeOfCategory(categoryName, newVolume);
	}

	public static AudioObject GetCurrentMusicAudioObject()
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return null;

		return audiomanager.GetAudioObjectOfCurrentMusic();
	}

	public static float GetAudioCategoryVolume(string audioCategory)
	{
		AudioManager audiomanager = MonoSingleton<AudioManager>.Instance;
		if (audiomanager == null) return 0;

		return audiomanager.GetVolumeOfCategory(audioCategory);
	}

	private AudioObject _currentMusicAudioObject;
	private AudioObject _currentAmbientAudioObject;

	public bool disableAudio = false;
	public AudioManagerSelection AudioManagerSelection = new AudioManagerSelection();
	public AudioCategory[] audioCategories = new AudioCategory[0];
	public AudioObject audioObject;
	public float masterVolume = 1.0f;
	private AudioObject[] _currentSoundAudioObjects = new AudioObject[5];
	public override void Update()
	{
		base.Update();

	    if (_currentMusicAudioObject != null)
		{
			if (_currentMusicAudioObject.AudioFinished)
			{
				Destroy(_currentMusicAudioObject.gameObject);
				_currentMusicAudioObject = null;
				MusicEnded();
			}
		}

		if (_currentAmbientAudioObject != null)
		{
			if (_currentAmbientAudioObject.AudioFinished)
			{
				Destroy(_currentAmbientAudioObject.gameObject);
				_currentAmbientAudioObject = null;
			}
		}

		for (int audioIndex = 0; audioIndex < _currentSoundAudioObjects.Length; audioIndex++)
		{
			if (_currentSoundAudioObjects[audioIndex] != null)
			{
				if (_currentSoundAudioObjects[audioIndex].AudioFinished)
				{
					Destroy(_currentSoundAudioObjects[audioIndex].gameObject);
					_currentSoundAudioObjects[audioIndex] = null;
				}
			}
		}
	}

	protected virtual void MusicEnded()
	{
	}

	/// <summary>
	/// Checks if there exists a category with the specified name.
	/// </summary>
	/// <returns>True if a category with the specified name exists.</returns>
	/// <param name="categoryName">Category name.</param>
	public bool ContainsCategory(string categoryName)
	{
		int categoryIndex;
		return ContainsCategory(categoryName, out categoryIndex);
	}

	/// <summary>
	/// Checks if there exists a category with the specified name.
	/// </summary>
	/// <returns>True if a category with the specified name exists.</returns>
	/// <param name="categoryName">Category name.</param>
	/// <param name="index">Index of category if present, -1 otherwise.</param>
	private bool ContainsCategory(string categoryName, out int index)
	{
		index = -1;
		for (int i = 0; i < audioCategories.Length; i++)
		{
			if (audioCategories[i].categoryName.Equals(categoryName))
			{
				index = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks if the number of playing instances of the item has reached maxInstances.
	/// </summary>
	/// <returns>True if the count of playing instances is not lesser than maxInstances.</returns>
	/// <param name="itemName">Item name to search for.</param>
	/// <param name="maxInstances">Maximum instances allowed.</param>
	private bool IsNotBelowMaxInstancesCount(string itemName, int maxInstances)
	{
		if (maxInstances == 0) return false;

		int itemCount = 0;
		if (_currentMusicAudioObject != null && _currentMusicAudioObject.AudioItemName.Equals(itemName))
		{
			itemCount++;
		}

		for (int audioIndex = 0; audioIndex < _currentSoundAudioObjects.Length; audioIndex++)
		{
			if (_currentSoundAudioObjects[audioIndex] != null && _currentSoundAudioObjects[audioIndex].AudioItemName.Equals(itemName)) itemCount++;

			if (itemCount >= maxInstances)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Checks if there is audio sound currently playing.
	/// </summary>
	/// <returns>True if audio is there and playing.</returns>
	/// <param name="item">Audio sound item name.</param>
	public bool IsAudioSoundPlaying(string item)
	{
		if (string.IsNullOrEmpty(item)) return false;

		for (int audioIndex = 0; audioIndex < _currentSoundAudioObjects.Length; audioIndex++)
		{
			if (_currentSoundAudioObjects[audioIndex] == null) continue;

			if (_currentSoundAudioObjects[audioIndex].AudioItemName.Equals(item)) return true;
		}
		return false;
	}


	public string[] GetAllAudioCategoryNames()
	{
		string[] list = new string[this.audioCategories.Length];
		for (int index = 0; index < this.audioCategories.Length; index++)
		{
			list[index] = this.audioCategories[index].categoryName.Equals(AudioCategory.CategoryStartingString) ? emptyCategoryName : this.audioCategories[index].categoryName;
		}
		return list;
	}

	/// <summary>
	/// Gets the current selected audio category.
	/// </summary>
	/// <returns>The current audio category. Null if there are no audio categories stored.</returns>
	public AudioCategory GetCurrentAudioCategory()
	{
		if (NumberOfAudioCategories == 0) return null;

		int catIndex = this.AudioManagerSelection.AudioCategoryIndex;
		if (catIndex < 0 || catIndex >= audioCategories.Length) return null;

		return this.audioCategories[catIndex];
	}

	/// <summary>
	/// Gets the current selected audio item.
	/// </summary>
	/// <returns>The current audio item. Null if there are no audio items stored.</returns>
	public AudioItem GetCurrentAudioItem()
	{
		AudioCategory currentCategory = GetCurrentAudioCategory();
		if (currentCategory == null) return null;

		int itemIndex = this.AudioManagerSelection.AudioItemIndex;
		if (itemIndex < 0 || itemIndex >= currentCategory.audioItems.Length) return null;

		return currentCategory.audioItems[itemIndex];
	}

	/// <summary>
	/// Gets the current selected audio sub item.
	/// </summary>
	/// <returns>The current audio item. Null if there are no audio sub items stored.</returns>
	public AudioSubItem GetCurrentAudioSubItem()
	{
		AudioItem currentAudioItem = GetCurrentAudioItem();
		if (currentAudioItem == null) return null;

		int subItemIndex = this.AudioManagerSelection.AudioSubItemIndex;
		if (subItemIndex < 0 || subItemIndex >= currentAudioItem.audioSubItems.Length) return null;

		return currentAudioItem.audioSubItems[subItemIndex];
	}

	/// <summary>
	/// Gets the current audio object of the currently playing music.
	/// </summary>
	/// <returns>Current audio object or null if no Music is playing.</returns>
	public AudioObject GetAudioObjectOfCurrentMusic()
	{
		return _currentMusicAudioObject;
	}

	/// <summary>
	/// Gets the audio item with the specified name if present.
	/// </summary>
	/// <returns>Null if the item cannot be found in any category. Audio item otherwise.</returns>
	/// <param name="itemName">Item name.</param>
	/// <param name="categoryVolume">Category volume.</param>
	/// <param name="categoryName">Category name of item.</param>
	private AudioItem GetAudioItemFromCategoryWithSoundAndCategory(string itemName, out float categoryVolume, out string categoryName)
	{
		for (int i = 0; i < audioCategories.Length; i++)
		{
			int itemIndex;
			if (audioCategories[i].ContainsItem(itemName, out itemIndex, false))
			{
				categoryVolume = audioCategories[i].categoryVolume;
				categoryName = audioCategories[i].categoryName;

				return audioCategories[i].audioItems[itemIndex];
			}
		}

		categoryVolume = 0;
		categoryName = string.Empty;

		return null;
	}

	/// <summary>
	/// Finds the audio category with the specified name if it exists.
	/// </summary>
	/// <returns>The audio category. Null if no audio category with the given name exists.</returns>
	/// <param name="categoryName">Category name to search for.</param>
	private AudioCategory FindAudioCategory(string categoryName)
	{
		for (int index = 0; index < this.audioCategories.Length; index++)
		{
			if (this.audioCategories[index].categoryName.Equals(categoryName))
			{
				return audioCategories[index];
			}
		}

		return null;
	}

	/// <summary>
	/// Adds a audio category to the array of audio categories.
	/// </summary>
	/// <param name="selectIfAlreadyThere">Set selector to category of already present, if category name is already there.</param>
	public void AddAudioCategory(bool selectIfAlreadyThere)
	{
		AudioCategory newCategory = new AudioCategory(this);
		int existingCategoryIndex = -1;
		if (this.ContainsCategory(newCategory.categoryName, out existingCategoryIndex))
		{
			if (selectIfAlreadyThere)
			{
				this.AudioManagerSelection.AudioCategoryIndex = existingCategoryIndex;
			}
			return;
		}
		ArraysUtil.Add(ref this.audioCategories, newCategory);
		this.AudioManagerSelection.AudioCategoryIndex = ArraysUtil.IndexOf(audioCategories, newCategory);
	}

	/// <summary>
	/// Removes the audio category from the array of audio categories.
	/// </summary>
	/// <param name="categoryName">Category name.</param>
	public void RemoveAudioCategory(string categoryName)
	{
		if (string.IsNullOrEmpty(categoryName)) return;

		int index;
		if (!this.ContainsCategory(categoryName, out index)) return;

		ArraysUtil.RemoveAt(ref this.audioCategories, index);
		this.AudioManagerSelection.AudioCategoryIndex = 0;
	}

	/// <summary>
	/// Plays the audio item with the specified name as music, sound or ambient.
	/// </summary>
	/// <param name="audioType">Type of audio to play.</param>
	/// <param name="itemName">Item name.</param>
	/// <param name="startPosition">Start position.</param>
	/// <param name="parent">Parent transform, may be null.</param>
	private IEnumerator PlayAudio(AudioType audioType, string itemName, Vector3 startPosition, Transform parent)
	{
		if (!disableAudio)
		{
			if (this.audioObject == null)
			{
				Debug.LogError("AudioManager does not have AudioObject assigned!");
				yield break;
			}
			string audioCategoryName;
			float categoryVolume;

			AudioItem audioItem = GetAudioItemFromCategoryWithSoundAndCategory(itemName, out categoryVolume, out audioCategoryName);
			if (audioItem == null) yield break;

			AudioSubItem audioSubItem = audioItem.GetNextAudioSubItem();
			if (audioSubItem == null) yield break;
			if (audioSubItem.subItemAudioClip == null) yield break;

			if (audioItem.delay != 0)
			{
				yield return new WaitForSeconds(audioItem.delay);
			}

			if (audioSubItem.delay != 0)
			{
				yield return new WaitForSeconds(audioSubItem.delay);
			}

			if (IsNotBelowMaxInstancesCount(audioItem.audioItemName, audioItem.maxInstances))
			{
				yield break;
			}

			AudioObject newAudioObject = GameObject.Instantiate((audioItem.audioObjectOverride != null) ? audioItem.audioObjectOverride : this.audioObject, startPosition, Quaternion.identity) as AudioObject;

			if (parent != null)
			{
				newAudioObject.transform.parent = parent;
			}

			newAudioObject.name = "AudioObject: I: " + audioItem.audioItemName + " , SI: " + audioSubItem.subItemAudioClip.name;

			switch (audioType)
			{
				case AudioType.Music:
					if (_currentMusicAudioObject != null)
					{
						_currentMusicAudioObject.EndAudioAndDestroy();
					}
					_currentMusicAudioObject = newAudioObject;
					break;
				case AudioType.Ambient:
					if (_currentAmbientAudioObject != null)
					{
						_currentAmbientAudioObject.EndAudioAndDestroy();
					}
					_currentAmbientAudioObject = newAudioObject;
					break;
				case AudioType.Sound:
					AddToFirstNotNullPosition(newAudioObject);
					break;
			}

			newAudioObject.StartAudio(
				audioSubItem.subItemAudioClip,
				audioItem.audioItemName,
				audioCategoryName,
				masterVolume,
				categoryVolume,
				audioItem.audioItemVolume,
				audioSubItem.subItemVolume,
				audioItem.loop,
				audioItem.stopWhenSceneLoads,
				audioSubItem.fadeIn,
				audioSubItem.fadeOut,
				audioSubItem.pan2D);
		}
	}

	/// <summary>
	/// Adds to first position of array that has no element stored, if there is no empty slot, new array structure is created.
	/// </summary>
	/// <param name="newAudioObject">New audio object.</param>
	private void AddToFirstNotNullPosition(AudioObject newAudioObject)
	{
		for (int i = 0; i < _currentSoundAudioObjects.Length; i++)
		{
			if (_currentSoundAudioObjects[i] == null)
			{
				_currentSoundAudioObjects[i] = newAudioObject;
				return;
			}
		}

		ArraysUtil.Add(ref _currentSoundAudioObjects, newAudioObject);
	}

	public void PlayAudioMusic(string itemName)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Music, itemName, Vector3.zero, null));
	}

	public void PlayAudioMusic(string itemName, Vector3 startPosition, Transform parent)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Music, itemName, startPosition, parent));
	}

	public virtual void StopAudioMusic()
	{
		if (_currentMusicAudioObject != null)
		{
			_currentMusicAudioObject.EndAudioAndDestroy();
			_currentMusicAudioObject = null;
			MusicEnded();
		}
		else
		{
			Debug.Log("Wanto to stop music auto object but is null");
		}
	}

	public virtual void PlayAudioSound(string itemName)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Sound, itemName, Vector3.zero, null));
	}

	public void PlayAudioSound(string itemName, Vector3 startPosition, Transform parent)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Sound, itemName, startPosition, parent));
	}

	/// <summary>
	/// Stops the audio sound which name is set as given parameter.
	/// </summary>
	/// <param name="item">Audio item name.</param>
	public void StopAudioSound(string item)
	{
		if (string.IsNullOrEmpty(item)) return;
		if (_currentSoundAudioObjects == null) return;

		for (int audioIndex = 0; audioIndex < _currentSoundAudioObjects.Length; audioIndex++)
		{
			if (_currentSoundAudioObjects[audioIndex] == null) continue;

			if (!_currentSoundAudioObjects[audioIndex].AudioFinished && _currentSoundAudioObjects[audioIndex].AudioItemName.Equals(item))
			{
				_currentSoundAudioObjects[audioIndex].EndAudio();
			}
		}
	}

	public virtual void PlayAudioAmbient(string itemName)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Ambient, itemName, Vector3.zero, null));
	}

	public void PlayAudioAmbient(string itemName, Vector3 startPosition, Transform parent)
	{
		if (string.IsNullOrEmpty(itemName)) return;

		StartCoroutine(PlayAudio(AudioType.Ambient, itemName, startPosition, parent));
	}

	public virtual void StopAmbientAudio()
	{
		if (_currentAmbientAudioObject != null)
		{
			_currentAmbientAudioObject.EndAudioAndDestroy();
			_currentAmbientAudioObject = null;
		}
	}

	public virtual void ChangeVolumeOfCategory(string categoryName, float newVolume)
	{
		AudioCategory currentCategory = FindAudioCategory(categoryName);
		if (currentCategory == null) return;

		currentCategory.categoryVolume = Mathf.Clamp01(newVolume);

		if (_currentMusicAudioObject != null)
		{
			if (_currentMusicAudioObject.AudioCategory.Equals(categoryName))
			{
				_currentMusicAudioObject.ChangeCategoryVolume(currentCategory.categoryVolume);
			}
		}

		if (_currentAmbientAudioObject != null)
		{
			if (_currentAmbientAudioObject.AudioCategory.Equals(categoryName))
			{
				_currentAmbientAudioObject.ChangeCategoryVolume(currentCategory.categoryVolume);
			}
		}

		for (int i = 0; i < _currentSoundAudioObjects.Length; i++)
		{
			if (_currentSoundAudioObjects[i] != null)
			{
				if (_currentSoundAudioObjects[i].AudioCategory.Equals(categoryName))
				{
					_currentSoundAudioObjects[i].ChangeCategoryVolume(currentCategory.categoryVolume);
				}
			}
		}
	}

	public float GetVolumeOfCategory(string categoryName)
	{
		AudioCategory currentCategory = FindAudioCategory(categoryName);
		if (currentCategory == null) return 0;

		return currentCategory.categoryVolume;
	}

	public override void Init()
	{
		base.Init();
	}

	public int NumberOfAudioCategories
	{
		get { return this.audioCategories.Length; }
	}

	/// <summary>
	/// Debug function that lists any subsitem that is lacking audio clip.
	/// </summary>
	public void FindEmptySubItems()
	{
		if (this.audioCategories == null) return;
		if (this.audioCategories.Length == 0) return;

		foreach (var category in audioCategories)
		{
			if (category == null) continue;
			if (category.audioItems == null) continue;
			if (category.audioItems.LongLength == 0) continue;

			foreach (var item in category.audioItems)
			{
				if (item == null) continue;
				if (item.audioSubItems == null) continue;
				if (item.audioSubItems.LongLength == 0) continue;

				foreach (var subItem in item.audioSubItems)
				{
					if (subItem.subItemAudioClip == null)
					{
						Debug.Log(category.ToString() + "/" + item.ToString() + "/" + subItem.ToString() + " has no AudiClip");
					}
				}
			}
		}
	}
}
