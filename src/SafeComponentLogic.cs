/*
 * Runs the safe-dial puzzle. A click on the handle starts a drag, and each frame of the drag turns
 * the handle by the change in the mouse's angle around the handle's screen position. After each
 * turn, only the first combination not yet done is tested, so the ranges must be met in list
 * order. Each range needs the handle inside its angle range while the last move ran in its
 * required direction. StartNewMinigameGame rebuilds the progress list from the authored
 * descriptors, and the puzzle counts as finished once every entry in that list is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class SafeComponentLogic : BaseMinigameComponentLogic
{
	/// <summary>
	/// Its ArchitectureComponentID is used both to recognise clicks and to fetch the object whose
	/// rotation is turned.
	/// </summary>
	[SerializeField]
	private PlaneObjectVisual
		_safeHandleObject;
	/// <summary>
	/// Authored combination steps, in the order they must be completed; invalid entries are dropped
	/// when a game starts.
	/// </summary>
	[SerializeField]
	private List<SafeDescriptor>
		_safeDescriptors
			= new List<SafeDescriptor> ();
	[SerializeField]
	private string
		_correctAudioItem = "correct";
	[SerializeField]
	private string
		_correctGlobalParticle = "RD_SoundWave";

	public string CorrectGlobalParticle {
		get { return _correctGlobalParticle; }
		set { _correctGlobalParticle = value; }
	}

	public string CorrectAudioItem {
		get { return _correctAudioItem; }
		set { _correctAudioItem = value; }
	}

	public List<SafeDescriptor> SafeDescriptors {
		get {
			if (_safeDescriptors == null) {
				_safeDescriptors
					= new List<SafeDescriptor> ();
			}
			return _safeDescriptors;
		}
		set { _safeDescriptors = value; }
	}

	public PlaneObjectVisual SafeHandleObject {
		get { return _safeHandleObject; }
		set { _safeHandleObject = value; }
	}

	/// <summary>
	/// Per-game progress, one entry per valid descriptor, rebuilt by StartNewMinigameGame.
	/// </summary>
	private List<SafeCurrentDescriptor>
		_currentSafeDescriptors;

	public List<SafeCurrentDescriptor>
		CurrentSafeDescriptors {
		get {
			if (_currentSafeDescriptors == null) {
				_currentSafeDescriptors
					= new List<
					        SafeCurrentDescriptor
					    > ();
			}
			return _currentSafeDescriptors;
		}
		private set { _currentSafeDescriptors = value; }
	}

	private bool _draggingInProgress;

	public bool DraggingInProgress {
		get { return _draggingInProgress; }
		set { _draggingInProgress = value; }
	}

	/// <summary>
	/// Mouse angle around the handle, in degrees 0..360, at the last processed frame; each Update
	/// turns the handle by the difference from it.
	/// </summary>
	private float _lastMosuePositionEulerRor;

	public float LastMosuePositionEulerRor {
		get { return _lastMosuePositionEulerRor; }
		set { _lastMosuePositionEulerRor = value; }
	}

	/// <summary>
	/// Direction of the last nonzero move: true when the angle fell, which counts as clockwise.
	/// </summary>
	private bool _lastWasCW;

	public bool LastWasCW {
		get { return _lastWasCW; }
		set { _lastWasCW = value; }
	}

	public override void Update ()
	{
		base.Update ();
		if (!DraggingInProgress)
			return;
		// Releasing the button ends the drag, but this frame's movement is still applied below.
		if (
			MonoSingleton<GameVisualisationManager>.Instance.GetMouseUp ()) {
			DraggingInProgress = false;
		}
		var angleDiff = GetAngleAccordingToHandle ();
		var diff = angleDiff - LastMosuePositionEulerRor;
		// Wrap the change into -180..180 so crossing 0 degrees reads as a small step: last 350 and
		// now 10 gives -340, corrected to +20.
		if (diff > 180)
			diff -= 360;
		else if (diff < -180)
			diff += 360;
		// Zero movement leaves direction and rotation untouched, so a resting mouse never flips
		// LastWasCW.
		if (diff != 0) {
			if (diff < 0) {
				LastWasCW = true;
			} else {
				LastWasCW = false;
			}
			LastMosuePositionEulerRor = angleDiff;
			// Set rotation accordingly
			var obj
				= GeneralCommands.Get_PlaneObjectVisual_FromScene (
				      SafeHandleObject.ArchitectureComponentID);
			if (obj != null) {
				// Since diff lies within ±180, one correction keeps the rotation in 0..360; for
				// example 10 + (-30) = -20 becomes 340.
				var newEulerRot = obj.LayeComponentRotation + diff;
				if (newEulerRot < 0)
					newEulerRot += 360;
				if (newEulerRot > 360)
					newEulerRot -= 360;
				obj.LayeComponentRotation = newEulerRot;
			}
			// The combination check runs first so the flag it sets is already in place when
			// CheckForEndgame runs.
			if (!MinigameEnded) {
				CheckLastNotDoneCombination ();
				CheckForEndgame ();
			}
		}
	}

	public override void Start ()
	{
		base.Start ();
		StartNewMinigameGame ();
	}

	/// <summary>
	/// Returns false, with a warning, when the descriptor is null, has an empty itemID, has a bound
	/// outside 0..360, or has min above max. A single range therefore cannot wrap across 0 degrees,
	/// while min equal to max is accepted.
	/// </summary>
	private bool HasNeccessaryDescriptorFields (
	    SafeDescriptor descriptor)
	{
		if (descriptor == null) {
			Debug.LogWarning (
			    "Checking neccessary field of SafeDescriptor , but entire descriptor is null.");
			return false;
		}
		if (string.IsNullOrEmpty (descriptor.itemID)) {
			Debug.LogWarning (
			    "In SafeDescriptor is object with null or empty ID");
			return false;
		}
		if (descriptor.angleMaxEuler > 360 ||
		    descriptor.angleMaxEuler < 0) {
			Debug.LogWarning (
			    "In SafeDescriptor (descriptor.angleMaxEuler  > 360 ) ||  (descriptor.angleMaxEuler  < 0 )");
			return false;
		}
		if (descriptor.angleMinEuler > 360 ||
		    descriptor.angleMinEuler < 0) {
			Debug.LogWarning (
			    "In SafeDescriptor (descriptor.angleMinEuler  > 360 ) ||  (descriptor.angleMinEuler  < 0 )");
			return false;
		}
		if (descriptor.angleMaxEuler
		    < descriptor.angleMinEuler) {
			Debug.LogWarning (
			    "In SafeDescriptor angleMaxEuler < descriptor.angleMinEuler");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Tests only the first combination not yet done. Bounds are inclusive, and the direction of
	/// the latest move must equal the descriptor's CW. Example: range 90..120 with CW true is
	/// completed when a clockwise step leaves the handle at 100.
	/// </summary>
	private void CheckLastNotDoneCombination ()
	{
		foreach (var current in CurrentSafeDescriptors) {
			if (!current.ThisCombinationIsDone) {

				// Get the plane object
				var obj
					= GeneralCommands.Get_PlaneObjectVisual_FromScene (
					      SafeHandleObject.ArchitectureComponentID);
				if (obj != null) {
					// Is new mouse position inside the last not done combination diapazon ?
					if (obj.LayeComponentRotation >=
					    current.safeDesscriptor.angleMinEuler &&
					    obj.LayeComponentRotation <=
					    current.safeDesscriptor.angleMaxEuler
					    && current.safeDesscriptor.CW ==
					    LastWasCW) {
						current.ThisCombinationIsDone = true;

						// Activate anyting?
						if (current.safeDesscriptor.activateWhenDoneObject !=
						    null) {
							GeneralCommands.SetVisibleAndEnabled (
							    true,
							    current.safeDesscriptor.
							    activateWhenDoneObject,
							    false,
							    true);
						}
						// Fire up audio and  effects !
						AudioManager.PlaySound (
						    CorrectAudioItem);
						MonoSingleton<
						    GlobalParticleManager>.Instance.ShowGlobalParticle (
						    CorrectGlobalParticle,
						    GlobalParticleManager.
						    MousePositionForGlobalParticle ());
					}
				}
				// The break sits outside the match test, so later combinations are never examined
				// in the same call, even when this one fails.
				break;
			}
		}
	}

	private SafeCurrentDescriptor
		CreateNewCurrentDescriptor (
		    SafeDescriptor item)
	{
		if (item == null) {
			return null;
		}
		var current = new SafeCurrentDescriptor ();
		current.safeDesscriptor = item;
		current.ThisCombinationIsDone = false;
		return current;
	}

	/// <summary>
	/// Clears all progress and rebuilds it from SafeDescriptors; with no valid descriptors the list
	/// stays empty and AllSafeCombinationsDone reports true.
	/// </summary>
	public override void StartNewMinigameGame ()
	{
		base.StartNewMinigameGame ();

		CurrentSafeDescriptors.Clear ();

		// This is only logged; SafeHandleClick returns early when the handle is missing, so no
		// drag can start.
		if (SafeHandleObject == null) {
			Debug.LogError ("Safe Handle is null!");
		}

		foreach (var item in SafeDescriptors) {
			if (item == null) {
				continue;
			}
			if (!HasNeccessaryDescriptorFields (item)) {
				continue;
			}

			var newCurrent = CreateNewCurrentDescriptor (item);
			if (newCurrent != null) {
				CurrentSafeDescriptors.Add (newCurrent);
			}
		}
	}

	/// <summary>
	/// Entry point for clicks: any component ID other than the handle's is ignored.
	/// </summary>
	public void SafeHandleClick (string componentID)
	{
		if (SafeHandleObject == null)
			return;
		if (!SafeHandleObject.ArchitectureComponentID
		    .Equals (componentID)) {
			return;
		}

		// OK , this is in deed safe handle , so lets initialize the dragging
		StartDraggingStoreAngleInformationFromSafeHandle ();
	}

	/// <summary>
	/// Records the starting mouse angle so the first dragged frame measures its change from the
	/// click point and not from a stale angle.
	/// </summary>
	private void
		StartDraggingStoreAngleInformationFromSafeHandle ()
	{
		// Store current mouse position information
		LastMosuePositionEulerRor = GetAngleAccordingToHandle ();
		DraggingInProgress = true;
	}

	/// <summary>
	/// Returns the mouse's angle, 0..360 degrees, around the handle's screen position, or 0 when
	/// the handle or its scene object is missing.
	/// </summary>
	private float GetAngleAccordingToHandle ()
	{
		if (SafeHandleObject == null)
			return 0;
		// Get the plane object
		var obj
			= GeneralCommands.Get_PlaneObjectVisual_FromScene (
			      SafeHandleObject.ArchitectureComponentID);
		if (obj == null)
			return 0;

		Vector3
			mPos
				= MonoSingleton<GameVisualisationManager>.Instance.
				  GetMousePosition ();
		var pPos
			= MonoSingleton<GameVisualisationManager>.Instance.
			  ManagerCamera.camera.WorldToScreenPoint (
			      obj.transform.position);
		// Drops the depth WorldToScreenPoint puts in z, so the direction is taken in the screen
		// plane only.
		pPos.z = 0;

		var pToM = mPos - pPos;
		// With the mouse exactly on the centre the vector stays zero, which GetAngleRad maps to 0.
		pToM.Normalize ();
		return GetAngleEul (pToM);
	}

	// Convert complex to euler angles
	private float GetAngleEul (Vector3 norm)
	{
		var r = GetAngleRad (norm);
		return r * Mathf.Rad2Deg;
	}

	// Convert complex to radians
	private float GetAngleRad (Vector3 norm)
	{
		// Maps a unit vector to its angle in 0..2π by quadrant, since Asin alone only covers
		// -π/2..π/2. Examples: (-1,0) gives π - 0 = π (180°), and (0,-1) gives 2π - Asin(1) = 3π/2
		// (270°).
		if (norm.y >= 0) {
			if (norm.x >= 0)
				return Mathf.Asin (norm.y);
			else
				return Mathf.PI - Mathf.Asin (norm.y);
		} else {
			if (norm.x >= 0)
				return 2 * Mathf.PI - Mathf.Asin (-norm.y);
			else
				return Mathf.PI + Mathf.Asin (-norm.y);
		}
	}

	public override bool EndingCondition ()
	{
		return AllSafeCombinationsDone ();
	}

	/// <summary>
	/// Every progress entry must be done; an empty list counts as done.
	/// </summary>
	private bool AllSafeCombinationsDone ()
	{
		foreach (var current in CurrentSafeDescriptors) {
			if (!current.ThisCombinationIsDone) {
				return false;
			}
		}
		return true;
	}

	public override void EndMinigame ()
	{
		base.EndMinigame ();
	}
}
