/*
 * Base of every scene object: its ID (with a run-time index when several instances share it), the
 * instance sign that tells such instances apart, and the logic on the same GameObject, which is
 * kept in step with the ID and index because events and lookups carry the logic's ID. A live
 * object registers itself with ComponentManager in Awake. Each load from the active profile hands
 * the saved data to its logic and raises ObjectLoaded; Start loads, then raises StartInit. A set
 * SceneInitOnStartFlag sends the logic the "sceneInit" signal in the next Update.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class BaseArchitectureComponent : MonoBehaviour {
	
	#region FIELDS
	
	[SerializeField] private string _architectureComponentID;
	[SerializeField] private bool _allowMultipleInstances;
	[SerializeField] private string _instanceSign = string.Empty;
	[SerializeField] private string _note = string.Empty;
	
	private int _architectureComponentIDIndex;
	private bool _sceneInitOnStartFlag;
	private ArchitectureComponentLogic _architectureComponentLogicCache;
	
	#endregion
	
	#region PROPERTIES
	
	public string ArchitectureComponentID {
		get { return _architectureComponentID; }
		set {
			_architectureComponentID = value;
			if (ArchitectureComponentLogic != null) {
				ArchitectureComponentLogic.ArchitectureComponentID = value;
			}
		}
	}
	
	public int ArchitectureComponentIDIndex {
		get { return _architectureComponentIDIndex; }
		set {
			_architectureComponentIDIndex = value;
			if (ArchitectureComponentLogic != null) {
				ArchitectureComponentLogic.ArchitectureComponentIDIndex = value;
			}
		}
	}
	
	/// <summary>
	/// Example: ID "Valve" with index 2 gives "Valve[2]", the same key as the logic's.
	/// </summary>
	public string ArchitectureComponentIDWithIDI { get { return _architectureComponentID + "[" + _architectureComponentIDIndex.ToString() + "]"; } }
	
	public bool AllowMultipleInstances {
		get { return _allowMultipleInstances; }
		set {
			_allowMultipleInstances = value;
			if (ArchitectureComponentLogic != null) {
				ArchitectureComponentLogic.AllowMultipleInstances = value;
			}
		}
	}
	
	public string InstanceSign { get { return _instanceSign; } set { _instanceSign = value; } }
	
	public string Note { get { return _note; } set { _note = value; } }
	
	public bool SceneInitOnStartFlag { get { return _sceneInitOnStartFlag; } set { _sceneInitOnStartFlag = value; } }
	
	/// <summary>
	/// The logic on the same GameObject.
	/// </summary>
	public ArchitectureComponentLogic ArchitectureComponentLogic {
		get {
			if (_architectureComponentLogicCache == null) {
				_architectureComponentLogicCache = GetComponent<ArchitectureComponentLogic>();
			}
			return _architectureComponentLogicCache;
		}
	}
	
	/// <summary>
	/// Name of the file that holds this object's data in the active profile's folder.
	/// </summary>
	private string SaveKey { get { return AllowMultipleInstances ? _architectureComponentID + InstanceSign : _architectureComponentID; } }
	
	#endregion
	
	#region FUNCTIONS
	
	protected virtual void Awake() {
		ArchitectureComponentID = _architectureComponentID;
		AllowMultipleInstances = _allowMultipleInstances;
		ComponentManager.RegisterAnyObject(this);
	}
	
	protected virtual void Start() {
		LoadMyData();
		if (ArchitectureComponentLogic != null) {
			ArchitectureComponentLogic.NewEvent(new StartInitLogicEvent(ArchitectureComponentLogic));
		}
	}
	
	protected virtual void Update() {
		if (SceneInitOnStartFlag) {
			SceneInitOnStartFlag = false;
			if (ArchitectureComponentLogic != null) {
				ArchitectureComponentLogic.NewEvent(new SignalEvent(ArchitectureComponentLogic, "sceneInit"));
			}
		}
	}
	
	protected virtual void OnDestroy() {
	}
	
	public virtual void SaveToFile() {
		if (ArchitectureComponentLogic != null) {
			ProfileManager.Instance.SaveObjectData(SaveKey, ArchitectureComponentLogic.GetObjectDataForSaving());
		}
	}
	
	public virtual void LoadFromFile() {
		LoadMyData();
	}
	
	/// <summary>
	/// Loads this object's own data (null for a new game) and tells its logic so.
	/// </summary>
	private void LoadMyData() {
		if (ArchitectureComponentLogic != null) {
			ArchitectureComponentLogic.LoadObjectFromSavedData(ProfileManager.Instance.LoadObjectData(SaveKey));
			ArchitectureComponentLogic.NewEvent(new ObjectLoadedLogicEvent(ArchitectureComponentLogic));
		}
	}
	
	#endregion
}
