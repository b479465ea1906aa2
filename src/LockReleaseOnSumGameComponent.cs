/*
 * Declares the minigame's marker component and the serializable switch and lock descriptors that
 * its logic reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("AdventureGameExtension/AtchitectureComponents/LockReleaseOnSum/LockReleaseOnSumGameComponent")]
[RequireComponent(typeof(LockReleaseOnSumComponentLogic))]
public class LockReleaseOnSumGameComponent : BaseMinigameGameComponent {

}

[Serializable]
public class LockReleaseOnSum_Switch_Descriptor
{
	public string itemID=string.Empty;
	public PlaneObjectVisual switchObject;
	
	/// <summary>
	/// Public field kept beside the SwitchValues property; both reach the same list, and its order
	/// is the cycling order.
	/// </summary>
	public List<LockReleaseOnSum_SwitchValue_Descriptor> _switchValues = new List<LockReleaseOnSum_SwitchValue_Descriptor>();
	public List<LockReleaseOnSum_SwitchValue_Descriptor> SwitchValues { get{return _switchValues;} set{_switchValues=value;} }
	
	
	
}

[Serializable]
public class LockReleaseOnSum_SwitchValue_Descriptor
{
	/// <summary>
	/// Added into the sum whenever this entry is the switch's current value.
	/// </summary>
	public int value;
	public PlaneObjectVisual switchObjectValue;
}

[Serializable]
public class LockReleaseOnSum_CurrentSwitch_Descriptor
{
	public LockReleaseOnSum_Switch_Descriptor switchDesscriptor;
	
	private int _swichValueIndex;
	
	//index of the shown value object in LockReleaseOnSum_Switch_Descriptor.SwitchValues
	public int SwitchValueIndex {get{return _swichValueIndex;} set{_swichValueIndex=value;}}
	
	
}

[Serializable]
public class LockReleaseOnSum_Lock_Descriptor
{
	public string itemID=string.Empty;
	public PlaneObjectVisual lockOpenObject;
	public PlaneObjectVisual lockClosedObject;
	
	/// <summary>
	/// Target sum; the lock opens once the switches' current values add up to exactly this.
	/// </summary>
	public int lockSumVale;
}

[Serializable]
public class LockReleaseOnSum_CurrentLock_Descriptor
{
	public LockReleaseOnSum_Lock_Descriptor switchLockDesscriptor;
	
	private bool _lockOpened;
	
	public bool LockOpened {get{return _lockOpened;} set{_lockOpened=value;}}
}
