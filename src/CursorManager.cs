/*
 * Chooses and animates the mouse cursor from a list of serialized descriptors looked up by ID.
 * ShowCursor resolves a descriptor, picks its software or hardware textures from the descriptor's
 * support type and the software flag, and resets the frame state that Update then uses to cycle
 * frames through Cursor.SetCursor. The software flag is read from the active profile on Start and
 * Init and written back to it when changed. A held item can replace the cursor; while it is shown,
 * calls that pass checkIfItemInHand are ignored until HideCustomItemAsCursor restores the default.
 */
using System.Collections.Generic;
using UnityEngine;

public class CursorManager : MonoSingleton<CursorManager> {
	
	#region Variables
	
	#region Customiseable Variables
	
	[SerializeField] private bool					_softwareCursorsEnabled = false;

	#endregion
	
	#region Non Customiseable Variables
	
	/// <summary>
	/// Support type of the descriptor last accepted by ShowCursor, which selects the switch branch
	/// there.
	/// </summary>
	private				CursorType					_currentCursorsDescriptorSupport= CursorType.CursorUnDefinied;
	
	/// <summary>
	/// Seconds per animation frame; float.MaxValue keeps Update from ever advancing single-frame or
	/// zero-FPS cursors.
	/// </summary>
	private				float						_timePerFrame					= float.MaxValue;
	private				CursorDescriptor			_currentCursorDescriptor;
	
	private				float						_elapsedTime					= 0;
	private				int							_currentFrame					= 0;
	private				int							_numberOfFrames					= 1;
	
	private				Vector2						_offset							= Vector2.zero;
	private				CursorMode					_cursorMode						= CursorMode.Auto;
	private				Texture2D[]					_cursorTextureArray;
	
	
	
	[SerializeField] 
	private List<CursorDescriptor>					_cursorDescriptors				= new List<CursorDescriptor>();
	/// <summary>
	/// One shared descriptor rebuilt for each held item, so each call to ShowCustomItemAsCursor
	/// overwrites the previous item cursor.
	/// </summary>
	private CursorDescriptor						_reusableDescriptor				=  new CursorDescriptor();
	#endregion
	
	#region CustomiseVariables
	[SerializeField] private string					_defaultCursorID				= string.Empty;
	#endregion
	
	/// <summary>
	/// When true, ShowCursor calls made with checkIfItemInHand are skipped so the item texture
	/// stays visible.
	/// </summary>
	private bool									_showingInventoryItem			= false;
	#endregion

	#region Properties

	private CursorDescriptor ReusableDescriptor {
		get	{
			if (_reusableDescriptor == null) {
				_reusableDescriptor = new CursorDescriptor();
			}
			return _reusableDescriptor;
		}
	}
	
	/// <summary>
	/// Static access through the singleton; the getter reports false when no instance exists.
	/// </summary>
	public static bool SoftwareCursorsEnabled { 
		get { 
			CursorManager cManager = CursorManager.Instance;
			if (cManager == null) {
				return false;
			}
			
			return cManager._SoftwareCursorsEnabled;
		} 
		set { 
			CursorManager cManager = CursorManager.Instance;
			cManager._SoftwareCursorsEnabled = value;
		} 
	}
	
    public bool _SoftwareCursorsEnabled {
		get {
			return _softwareCursorsEnabled;
		}
		set {
			bool aEnabledValue = value;
			
			// Only a real change is saved, so setting the same value does not rewrite the profile
			// list.
			if (_softwareCursorsEnabled != aEnabledValue) {
				_softwareCursorsEnabled = aEnabledValue;
				
				//Save value to profile.
				ProfileManager.Instance.ActiveProfile.SoftCursorActvated = aEnabledValue;
				ProfileManager.Instance.SaveProfilesList();
				
				if (Application.isPlaying) {
					// Reapplies the current descriptor so a SoftwareHardware cursor switches
					// texture set at once; checkIfItemInHand is false so an item cursor is
					// reapplied too.
					ShowCursor(_currentCursorDescriptor, false);
				}
			}
		}
	}
	
	public List<CursorDescriptor> CursorDescriptors {
		get {
			return _cursorDescriptors;
		}
		private set {
			_cursorDescriptors = value;
		}
	}
	
	public string DefaultCursorID {
		get {
			return _defaultCursorID;
		}
		set	{
			// A null ID is ignored, leaving the previous default in place.
			if (value == null) {
				return;
			}
			
			_defaultCursorID = value;
		}
	}
	
	#endregion
	
	#region Functions
	public void OnGUI() {
		if (_currentCursorDescriptor == null) {
			return;
		}
		
		if (_cursorTextureArray[_currentFrame] == null) {
			return;
		}
	}
	
	public override void Update()
	{
		if (_currentCursorDescriptor == null) {
			return;
		}
		
		// Zero elapsed time marks the first Update after ShowCursor reset the state, so the first
		// frame is applied then.
		if (_elapsedTime == 0) {
			Cursor.SetCursor(_cursorTextureArray[_currentFrame], _offset, _cursorMode);
		}
		
		_elapsedTime += Time.deltaTime;
		// Example: 4 frames at 8 FPS gives 0.125 s per frame; subtracting instead of zeroing keeps
		// leftover time, and the modulo cycles frames 0, 1, 2, 3, 0.
		if (_elapsedTime >= _timePerFrame) {
			_elapsedTime -= _timePerFrame;
			
			_currentFrame = (_currentFrame + 1) % _numberOfFrames;
			Cursor.SetCursor(
				_cursorTextureArray[_currentFrame], 
				_offset, 
				_cursorMode
			);
		}
	}
	
	public override void Start()
	{
		base.Start();
		
		//Read Cursor visability value from current profile.
		_softwareCursorsEnabled = ProfileManager.Instance.ActiveProfile.SoftCursorActvated;
		
		ShowDefaultCursor();
	}
	
	public override void Init()
	{
		base.Init();
		
		//Read Cursor visability value from current profile.
		_softwareCursorsEnabled = ProfileManager.Instance.ActiveProfile.SoftCursorActvated;
		
		ShowDefaultCursor();
	}
	
	/// <summary>
	/// Search through the _cursorDescriptors variable trying to found an CursorDescriptor matching the cursorID. 
	/// </summary>
	/// <param name="cursorID">The id of the CursorDescriptor that your want to found.</param>
	/// <returns>Returns found cursor descriptor, if not found returns null.</returns>
	private CursorDescriptor FindInCursorDescriptors(string cursorID) {
		// Null or empty IDs never match; otherwise the first descriptor with an equal ID wins, so
		// duplicate IDs after it are unreachable.
		if (string.IsNullOrEmpty(cursorID)) {
			return null;
		}
		
		for (int i=0;i<_cursorDescriptors.Count;i++) {
			if (_cursorDescriptors[i].cursorID.Equals(cursorID)) {
				return _cursorDescriptors[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Shows wanted cursor, searched by its id from the cursor descriptors.
	/// </summary>
	/// <param name="cursorID">The name of the cursor you want to show.</param>
	public void ShowCursor(string cursorID, bool checkIfItemInHand) {
		
		//Find cursor descriptor from our cursor managers lists.
		CursorDescriptor cursorDescriptor = FindInCursorDescriptors(cursorID);
		if (cursorDescriptor == null) {
			Debug.LogError("Could not find cursor descriptor: " +
				(cursorID == null ? "NULL" : cursorID) );
			return;
		}
		
		ShowCursor(cursorDescriptor, checkIfItemInHand);
	}
	
	/// <summary>
	/// Show the cursor with given CursorDescriptor object.
	/// </summary>
	/// <param name="cursorDescriptor">Cursor descriptor Object</param>
    public void ShowCursor(CursorDescriptor cursorDescriptor, bool checkIfItemInHand) {
		if(cursorDescriptor == null) {
			return;
			
		} else if (checkIfItemInHand && _showingInventoryItem) {
			return;
		}
		
		//check cursor support
		CursorType curSupport = cursorDescriptor.CursorSupport();
		
		// Descriptors with no usable textures are rejected before any state changes, so the
		// previous cursor keeps animating.
		if (curSupport == CursorType.CursorUnDefinied) {
			Debug.Log("Cursor Manager tries to show cursor that has undefinied cursor descriptor" +
				"  No hardware or software textures.");
			return;
		}
		
		_currentCursorsDescriptorSupport = curSupport;
		
		//Set current cursor information.
		_currentCursorDescriptor = cursorDescriptor;

		// Initialise variables
		_elapsedTime = 0;
		_currentFrame = 0;
		_numberOfFrames = 1;
		_timePerFrame = float.MaxValue;
		
		switch(_currentCursorsDescriptorSupport) {
			case CursorType.SoftwareHardware:
				// A descriptor with both texture sets follows the user's software flag;
				// software-only and hardware-only descriptors ignore it.
				if (_softwareCursorsEnabled) {
					_offset = _currentCursorDescriptor.softwareCursorOffset;
					_cursorMode = CursorMode.ForceSoftware;
					_numberOfFrames = _currentCursorDescriptor.softwareCursorTexture.Length;
					_cursorTextureArray = _currentCursorDescriptor.softwareCursorTexture;
					
					// Animation only runs with more than one frame and a non-zero FPS; otherwise
					// _timePerFrame stays at float.MaxValue.
					if (_numberOfFrames > 1 && _currentCursorDescriptor.softwareCursorsFPS != 0) {
						_timePerFrame = 1f/_currentCursorDescriptor.softwareCursorsFPS;
					}
				} else {
					_offset = _currentCursorDescriptor.hardwareCursorOffset;
					_cursorMode = CursorMode.Auto;
					_numberOfFrames = _currentCursorDescriptor.hardwareCursorTexture.Length;
					_cursorTextureArray = _currentCursorDescriptor.hardwareCursorTexture;
					
					if (_numberOfFrames > 1 && _currentCursorDescriptor.hardwareCursorsFPS != 0) {
						_timePerFrame = 1f/_currentCursorDescriptor.hardwareCursorsFPS;
					}
					
				}
				break;
			case CursorType.SoftwareOnly:
				_offset = _currentCursorDescriptor.softwareCursorOffset;
				_cursorMode = CursorMode.ForceSoftware;
				_numberOfFrames = _currentCursorDescriptor.softwareCursorTexture.Length;
				_cursorTextureArray = _currentCursorDescriptor.softwareCursorTexture;
				
				if (_numberOfFrames > 1 && _currentCursorDescriptor.softwareCursorsFPS != 0) {
					_timePerFrame = 1f/_currentCursorDescriptor.softwareCursorsFPS;
				}
				break;
			case CursorType.HardwareOnly:
				_offset = _currentCursorDescriptor.hardwareCursorOffset;
				_cursorMode = CursorMode.Auto;
				_numberOfFrames = _currentCursorDescriptor.hardwareCursorTexture.Length;
				_cursorTextureArray = _currentCursorDescriptor.hardwareCursorTexture;
				
				if (_numberOfFrames > 1 && _currentCursorDescriptor.hardwareCursorsFPS != 0) {
					_timePerFrame = 1f/_currentCursorDescriptor.hardwareCursorsFPS;
				}
				break;
		}
	}
	
	/// <summary>
	/// Shows the cursor set as the default cursor. If default cursor not found, shows no cursor.
	/// </summary>
	public void ShowDefaultCursor() {
		ShowCursor(_defaultCursorID, false);
	}
	
	public void ShowCustomItemAsCursor(Texture2D texture, Vector2 offset) {
		// The item is shown only if the descriptor could be built from the texture; on failure the
		// current cursor and flag are unchanged.
		if (ReusableDescriptor.FactorySoftwareCursorWithOneTexture(texture, offset, string.Empty)) {
			_showingInventoryItem = true;
			ShowCursor(ReusableDescriptor, false);
		}
	}
	
	public void HideCustomItemAsCursor() {
		// The flag must be cleared before ShowDefaultCursor, though that call passes false and is
		// not blocked by it.
		_showingInventoryItem = false;
		ShowDefaultCursor();
	}
	#endregion
}
