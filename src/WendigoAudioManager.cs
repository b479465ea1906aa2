/*
 * Extends AudioManager to play a random track from MusicAudioItems. Whenever a track ends, it
 * waits a random pause between MusicPauseMin and MusicPauseMax seconds before choosing another. At
 * Start it applies the active profile's music and sound volumes to the two audio categories. Any
 * later change to either category is copied into the active profile and saved to disk at once.
 * MusicCyclingOn is checked both when a track ends and again after the pause.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[AddComponentMenu("AdventureGameExtension/Audio/WendigoAudioManager")]
public class WendigoAudioManager : AudioManager {
	/// <summary>
	/// Private variables
	/// </summary>
	private System.Random _musicSelectionRandom;
	
	/// <summary>
	/// Variables accessed via editor.	
	/// </summary>
	[SerializeField()]
	private List<string> _musicAudioItems = new List<string>();
	[SerializeField()]
	private float _musicPauseMin = 15f;
	[SerializeField()]
	private float _musicPauseMax = 30f;
	[SerializeField()]
	private bool _startMusicOnStart = true;
	[SerializeField()]
	private bool _musicCyclingOn = true;

	/// <summary>
	/// Public Members and functions
	/// </summary>
	
	///<summary>
	///Gets or sets the music audio items.
	///</summary>
	///<value>
	///The music audio items.
	///</value>
	public List<string> MusicAudioItems {
		get {
			if(_musicAudioItems == null) {
				_musicAudioItems = new List<string>();
			}
			return _musicAudioItems;
		} 
		private set { _musicAudioItems = value; }
	}

	///<summary>
	///Gets or sets the music pause max.
	///</summary>
	///<value>
	///The music pause max.
	///</value>
	public float MusicPauseMax {
		get { return _musicPauseMax; }
		// Clamped only at 0; the min and max pair is passed to RandomGenerators.GetRandomFloat
		// without being compared.
		set { _musicPauseMax = Mathf.Max(0, value); }
	}

	///<summary>
	///Gets or sets the music pause min.
	///</summary>
	///<value>
	///The music pause min.
	///</value>
	public float MusicPauseMin {
		get { return _musicPauseMin; }
		set { _musicPauseMin = Mathf.Max(0, value); }
	}

	///<summary>
	///Gets or sets a value indicating whether this <see cref="WendigoAudioManager"/> start music on start.
	///</summary>
	///<value>
	///<c>true</c> if start music on start; otherwise, <c>false</c>.
	///</value>
	public bool StartMusicOnStart {
		get { return _startMusicOnStart; }
		set { _startMusicOnStart = value; }
	}

	///<summary>
	///Gets or sets a value indicating whether this <see cref="WendigoAudioManager"/> music cycling on.
	///</summary>
	///<value>
	///<c>true</c> if music cycling on; otherwise, <c>false</c>.
	///</value>
	public bool MusicCyclingOn {
		get { return _musicCyclingOn; }
		set { _musicCyclingOn = value; }
	}


	///<summary>
	///Gets or sets the music selection random.
	///</summary>
	///<value>
	///The music selection random.
	///</value>
	private System.Random MusicSelectionRandom {
		get { return _musicSelectionRandom;}
		set { _musicSelectionRandom = value;}
	}
	
	public override void Start() {
		base.Start();
		// Volumes are applied before the first track so it starts at the profile's level.
		SetStartingVolumeFromProfile();
		if(StartMusicOnStart) {
			PlayRandomAudioMusicFromMusicAudioItems();
		}
	}
	
	///<summary>
	///Sets the starting volume from profile.
	///</summary>
	private void SetStartingVolumeFromProfile() {
		// Reading ActiveProfile may load or create the profile list on first use.
		AudioManager.ChangeCategoryVolume(ProfileData.MusicCategoryName, MonoSingleton<ProfileManager>.Instance.ActiveProfile.MusicVolume);
		AudioManager.ChangeCategoryVolume(ProfileData.SoundCategoryName, MonoSingleton<ProfileManager>.Instance.ActiveProfile.SoundVolume);
	}

	public override void PlayAudioSound(string itemName) {
		base.PlayAudioSound(itemName);
	}
	
	///<summary>
	///Music ended, cycle
	///</summary>
	protected override void MusicEnded() {
		base.MusicEnded();
		if(MusicCyclingOn) {
			// The pause runs as a coroutine, so ending a track never blocks, and each track end
			// starts its own wait.
			StartCoroutine(PlayRandomAudioMusicAfterDelay());
		}
	}

	private IEnumerator PlayRandomAudioMusicAfterDelay() {
		yield return new WaitForSeconds(RandomGenerators.GetRandomFloat(MusicPauseMin, MusicPauseMax));
		// Checked again after the pause, so turning cycling off during the wait prevents the next
		// track.
		if(MusicCyclingOn) {
			PlayRandomAudioMusicFromMusicAudioItems();
		}
	}
	
	public virtual void PlayRandomAudioMusicFromMusicAudioItems() {
		// An empty list plays nothing, so no track end can restart the cycle.
		if(MusicAudioItems.Count <= 0) {
			return;
		}
		
		// Nothing excludes the track that just ended, so the same item can play twice in a row.
		string itemNameToPlay = MusicAudioItems[RandomGenerators.MultipurposeRandomGenerator.Next(0, MusicAudioItems.Count)];
		PlayAudioMusic(itemNameToPlay);
	}
	
	public override void StopAudioMusic() {
		base.StopAudioMusic();
	}

	///<summary>
	///Changes the volume of category.
	///</summary>
	///<param name='categoryName'>
	///Category name.
	///</param>
	///<param name='newVolume'>
	///New volume.
	///</param>
	public override void ChangeVolumeOfCategory (string categoryName, float newVolume)
	{
		// The base applies the volume first. Changes to the music and sound categories are then
		// stored in the active profile, and the whole profile list file is rewritten on every
		// call.
		base.ChangeVolumeOfCategory (categoryName, newVolume);
		if(categoryName.Equals(ProfileData.MusicCategoryName)) {
			MonoSingleton<ProfileManager>.Instance.ActiveProfile.MusicVolume = newVolume;
			MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
		}
		if(categoryName.Equals(ProfileData.SoundCategoryName)) {
			MonoSingleton<ProfileManager>.Instance.ActiveProfile.SoundVolume = newVolume;
			MonoSingleton<ProfileManager>.Instance.SaveProfilesList();
		}
	}
}
