/*
 * Runs a combination-lock minigame in which each switch cycles through a list of numeric values,
 * and each lock opens when the sum of all switches' current values equals its target.
 * StartNewMinigameGame validates the configured lock and switch descriptors and wraps them in
 * runtime entries that hold a lock's opened flag or a switch's value index. A switch click
 * advances that index with wraparound, updates which value object stands out, rechecks every lock
 * against the new sum and then defers to the base end check. Opened locks stay open, and
 * EndingCondition is true once every lock is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class LockReleaseOnSumComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Name of the global particle shown on a lock's open object when it opens.
	/// </summary>
	[SerializeField]
	private string _lockReleaseGLobpart="placingDust1";
	[SerializeField]
	private string _switchAudioItem;
	[SerializeField]
	private string _lockReleaseAudioItem="lunchbox_lock";
	
	
	public string LockReleaseGlobPart { get{return _lockReleaseGLobpart;} set{_lockReleaseGLobpart=value;} }
	public string LockReleaseAudioItem { get{return _lockReleaseAudioItem;} set{_lockReleaseAudioItem=value;} }
	public string SwitchAudioItem { get{return _switchAudioItem;} set{_switchAudioItem=value;} }
	
	[SerializeField]
	private List<LockReleaseOnSum_Switch_Descriptor> _switchDescriptors=new List<LockReleaseOnSum_Switch_Descriptor>();
	[SerializeField]
	private List<LockReleaseOnSum_Lock_Descriptor> _lockDescriptors=new List<LockReleaseOnSum_Lock_Descriptor>();

	public List<LockReleaseOnSum_Switch_Descriptor> SwitchDescriptors { 
		get{
			if(_switchDescriptors==null)
				_switchDescriptors=new List<LockReleaseOnSum_Switch_Descriptor>();
			return _switchDescriptors;
		} 
		set{
			_switchDescriptors=value;
		} 
	}
	
	public List<LockReleaseOnSum_Lock_Descriptor> LockDescriptors { 
		get{
			if(_lockDescriptors==null)
				_lockDescriptors=new List<LockReleaseOnSum_Lock_Descriptor>();
			return _lockDescriptors;
		} 
		set{
			_lockDescriptors=value;
		} 
	}
	
	
	/// <summary>
	/// Runtime switch state, rebuilt each game.
	/// </summary>
	private List<LockReleaseOnSum_CurrentSwitch_Descriptor> _currentSwitchDescriptors;
	
	public List<LockReleaseOnSum_CurrentSwitch_Descriptor> CurrentSwitchDescriptors 
	{ 
		get
		{ 
			if(_currentSwitchDescriptors==null) 
				_currentSwitchDescriptors=new List<LockReleaseOnSum_CurrentSwitch_Descriptor>(); 
			return _currentSwitchDescriptors; 
		}  
		private set
		{
			_currentSwitchDescriptors=value;
		}
	}
	
	private List<LockReleaseOnSum_CurrentLock_Descriptor> _currentLockDescriptors;

	public List<LockReleaseOnSum_CurrentLock_Descriptor> CurrentLockDescriptors 
	{ 
		get
		{ 
			if(_currentLockDescriptors==null) 
				_currentLockDescriptors=new List<LockReleaseOnSum_CurrentLock_Descriptor>(); 
			return _currentLockDescriptors; 
		}  
		private set
		{
			_currentLockDescriptors=value;
		}
	}
	
	
	
	public override void Start ()
	{
		base.Start();
		
		
		StartNewMinigameGame();
	}
	
	bool HasNeccessaryDescriptorFields(LockReleaseOnSum_Lock_Descriptor descriptor)
	{
		if(descriptor==null)
		{
			Debug.LogWarning("Checking neccessary field of LockReleaseOnSum_Lock_Descriptor , but entire descriptor is null.");
			return false;	
		}
		if(string.IsNullOrEmpty(descriptor.itemID))
		{
			Debug.LogWarning("In LockReleaseOnSum_Lock_Descriptor is object with null or empty ID");
			return false;
		}
		if(descriptor.lockOpenObject==null)
		{
			Debug.LogWarning("In LockReleaseOnSum_Lock_Descriptor is lockOpenObject  null ");
			return false;	
		}
		if(descriptor.lockClosedObject==null)
		{
			Debug.LogWarning("In LockReleaseOnSum_Lock_Descriptor is lockClosedObject  null ");
			return false;	
		}
		return true;
	}
	/// <summary>
	/// Rejecting switches with no values, or with a value lacking an object, is what lets
	/// LockSwitchClick and CheckIfLockShouldOpen index SwitchValues directly. The index starts at 0
	/// and always wraps below Count.
	/// </summary>
	bool HasNeccessaryDescriptorFields(LockReleaseOnSum_Switch_Descriptor descriptor)
	{
		if(descriptor==null)
		{
			Debug.LogWarning("Checking neccessary field of LockReleaseOnSum_Switch_Descriptor , but entire descriptor is null.");
			return false;	
		}
		if(string.IsNullOrEmpty(descriptor.itemID))
		{
			Debug.LogWarning("In LockReleaseOnSum_Switch_Descriptor is object with null or empty ID");
			return false;
		}
		if(descriptor.switchObject==null)
		{
			Debug.LogWarning("In LockReleaseOnSum_Switch_Descriptor is switchObject  null ");
			return false;	
		}
		if(descriptor.SwitchValues==null)
		{
			Debug.LogWarning("In LockReleaseOnSum_Switch_Descriptor is SwitchValues  null ");
			return false;	
		}
		if(descriptor.SwitchValues.Count<=0)
		{
			Debug.LogWarning("In LockReleaseOnSum_Switch_Descriptor is SwitchValues.Count  <= 0 ");
			return false;	
		}
		
		foreach(LockReleaseOnSum_SwitchValue_Descriptor item in descriptor.SwitchValues)
		{
			if(item.switchObjectValue==null)
			{
				Debug.LogWarning("In LockReleaseOnSum_Switch_Descriptor.descriptor.SwitchValues is item.switchObjectValue == null");
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Both runtime lists are cleared and rebuilt. Switches start at index 0 and no lock check runs
	/// here, so a lock whose target equals the starting sum opens only after the first switch
	/// click.
	/// </summary>
	public override void StartNewMinigameGame()
	{
		base.StartNewMinigameGame();
		CurrentLockDescriptors.Clear();
		CurrentSwitchDescriptors.Clear();
		foreach(LockReleaseOnSum_Lock_Descriptor item in LockDescriptors)
		{
			if(item==null)
				continue;
			
			if(!HasNeccessaryDescriptorFields(item))
				continue;
			
			LockReleaseOnSum_CurrentLock_Descriptor newCurrentDescriptor=CreateNewCurrentLockDescriptor(item);
			if(newCurrentDescriptor!=null)
			{
				CurrentLockDescriptors.Add(newCurrentDescriptor);
			}
		}
		
		foreach(LockReleaseOnSum_Switch_Descriptor item in SwitchDescriptors)
		{
			if(item==null)
				continue;
			
			if(!HasNeccessaryDescriptorFields(item))
				continue;
			LockReleaseOnSum_CurrentSwitch_Descriptor newCurrentDescriptor=CreateNewCurrentSwitchDescriptor(item);
			if(newCurrentDescriptor!=null)
			{
				CurrentSwitchDescriptors.Add(newCurrentDescriptor);
			}
		}
		
	}
	
	LockReleaseOnSum_CurrentLock_Descriptor CreateNewCurrentLockDescriptor(LockReleaseOnSum_Lock_Descriptor item)
	{
		if(item==null)
			return null;
		
		LockReleaseOnSum_CurrentLock_Descriptor newDescriptor=new LockReleaseOnSum_CurrentLock_Descriptor();
		
		newDescriptor.switchLockDesscriptor=item;
		newDescriptor.LockOpened=false;
		
		return newDescriptor;		
	}
	LockReleaseOnSum_CurrentSwitch_Descriptor CreateNewCurrentSwitchDescriptor(LockReleaseOnSum_Switch_Descriptor item)
	{
		if(item==null)
			return null;
		
		LockReleaseOnSum_CurrentSwitch_Descriptor newDescriptor=new LockReleaseOnSum_CurrentSwitch_Descriptor();
		
		newDescriptor.switchDesscriptor=item;
		newDescriptor.SwitchValueIndex=0;
		
		return newDescriptor;		
	}
	
	/// <summary>
	/// An empty lock list counts as finished.
	/// </summary>
	public override bool EndingCondition ()
	{
		foreach(LockReleaseOnSum_CurrentLock_Descriptor currentItem in CurrentLockDescriptors)
		{
			if(!currentItem.LockOpened)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns the first runtime switch whose object ID matches, or null when none does, such as
	/// for a click on another object.
	/// </summary>
	LockReleaseOnSum_CurrentSwitch_Descriptor FindSwitchByObjectID(string id)
	{
		foreach(LockReleaseOnSum_CurrentSwitch_Descriptor item in CurrentSwitchDescriptors)
		{
			if(item.switchDesscriptor.switchObject.ArchitectureComponentID.Equals(id))
			{
				return item;
			}
		}
		return null;
	}
	
	
	
	public void LockSwitchClick(string componentID)
	{
		LockReleaseOnSum_CurrentSwitch_Descriptor curSwitchDescriptor=FindSwitchByObjectID(componentID);
		if(curSwitchDescriptor==null)
			return;
		
		
		AudioManager.PlaySound(SwitchAudioItem);

		
		// The index advances and wraps: with three values, index 2 becomes 3, which equals Count,
		// so it resets to 0.
		curSwitchDescriptor.SwitchValueIndex++;
		if(curSwitchDescriptor.SwitchValueIndex>=curSwitchDescriptor.switchDesscriptor.SwitchValues.Count)
			curSwitchDescriptor.SwitchValueIndex=0;
		
		// Every value object first gets the flag pair also given to a lock's closed object, and
		// then only the current one gets the pair given to the open object, so exactly one value
		// object differs.
		foreach(LockReleaseOnSum_SwitchValue_Descriptor item in curSwitchDescriptor.switchDesscriptor.SwitchValues)
		{
			GeneralCommands.SetVisibleAndEnabled(true, item.switchObjectValue, true, false);
			
		}
		GeneralCommands.SetVisibleAndEnabled(true, curSwitchDescriptor.switchDesscriptor.SwitchValues[curSwitchDescriptor.SwitchValueIndex].switchObjectValue, false, true);

		CheckIfLockShouldOpen();
		CheckForEndgame();
	}
	
	/// <summary>
	/// Example: switches currently on values 3 and 5 sum to 8, and every lock whose lockSumVale is
	/// 8 opens. Several locks with the same target open together, and opened locks are skipped, so
	/// they never close when the sum changes later.
	/// </summary>
	void CheckIfLockShouldOpen()
	{
		int currentSum=0;
		foreach(LockReleaseOnSum_CurrentSwitch_Descriptor curSwitch in CurrentSwitchDescriptors)
		{
			currentSum+=curSwitch.switchDesscriptor.SwitchValues[curSwitch.SwitchValueIndex].value;
		}
		
		foreach(LockReleaseOnSum_CurrentLock_Descriptor curLock in CurrentLockDescriptors)
		{
			if(curLock.switchLockDesscriptor.lockSumVale==currentSum)
			{
				if(curLock.LockOpened)
					continue;
				
				curLock.LockOpened=true;
				// The open and closed objects get opposite flag pairs, and then the particle and
				// sound follow, once per lock.
				GeneralCommands.SetVisibleAndEnabled(true, curLock.switchLockDesscriptor.lockOpenObject, false, true);
				GeneralCommands.SetVisibleAndEnabled(true, curLock.switchLockDesscriptor.lockClosedObject, true, false);
				GlobalParticleManager.Instance.ShowGlobalParticle(LockReleaseGlobPart, curLock.switchLockDesscriptor.lockOpenObject);
				AudioManager.PlaySound(LockReleaseAudioItem);
				
			}
			
		}
	}

	
}
