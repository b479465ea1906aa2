/*
 * Owns the orthographic scene camera, the active layer system's visualisation and per-frame mouse
 * handling. Each Update raycasts from the clamped mouse position to a length of
 * CameraDepthPosition, sorts the hit PlaneObjects by depth and focuses them until one that is not
 * click-through, then compares this frame's focus list with the previous one to send leave, click
 * and enter events. Visualising a layer system rebuilds the layer hierarchy under a holder
 * transform and sets the camera depth from the depth it reports, which also sets the ray length.
 * Camera properties forward their values to the OrthoCamera, creating it on first use, and static
 * wrappers do nothing when no instance exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameVisualisationManager : MonoSingleton<GameVisualisationManager> {
	#region Variables
	
	#region Customable Variables
	[SerializeField] private OrthoCamera	_managerCamera;
	
	[SerializeField] private float			_cameraSize						= 384.5f;
	[SerializeField] private Vector2		_cameraPosition					= new Vector2();
	[SerializeField] private float			_cameraDepthPosition			= 100f;
	
	[SerializeField] private LayerMask		_globalParticlesLayer			= 0;
	[SerializeField] private bool			_visualiseOnStart 				= true;
	
	[SerializeField] private Transform		_layerComponentsHolder;
	[SerializeField] private BaseLayerComponent _layerComponentRoot;
	
	[SerializeField] private BaseLayerSystem _currentLayerSystemComponent;
	[SerializeField] private BaseLayerSystem _layerSystemVisualiseOnStart;
	#endregion
	
	#region Non Customable variables
	private bool								_mouseInputEnabled 				= true;
	private Vector3								_mousePositionOnMousePressed;
	private Vector3								_lastMousePosition;
	private Vector3								_currentMousePosition;
	/// <summary>
	/// Maps each hit object's ID to its raycast hit so the hit point can be looked up after
	/// sorting.
	/// </summary>
	private Dictionary<string, RaycastHit> 		_hitsInformation				= new Dictionary<string, RaycastHit>(10);
	private List<PlaneObject>					_planeObjectsSorted				= new List<PlaneObject>(10);
	
	/// <summary>
	/// Objects focused this frame; HandleMouseEvents compares them with the previous frame's list.
	/// </summary>
	private List<PlaneObject>					_focusedPlaneObjectsNew			= new List<PlaneObject>(10);
	private List<PlaneObject>					_focusedPlaneObjectsOld			= new List<PlaneObject>(10);
	#endregion
	#endregion
	
	#region Properties
	public Vector3 MousePositionOnMousePressed {
		get {
			return _mousePositionOnMousePressed;
		}
		private set {
			_mousePositionOnMousePressed = value;
		}
	}
	
	public Vector3 LastMousePosition {
		get {
			return _lastMousePosition;
		}
		private set {
			_lastMousePosition = value;
		}
	}
	
	public Vector3 CurrentMousePosition {
		get {
			return _currentMousePosition;
		}
		set {
			_currentMousePosition = value;
		}
	}
	
	public LayerMask GlobalParticlesLayer {
		get {
			return _globalParticlesLayer;
		}
		set {
			_globalParticlesLayer = value;
			ManagerCamera.NewGlobalParticleLayer(_globalParticlesLayer);
		}
	}
	
	public bool MouseInputEnabled {
		get {
			return _mouseInputEnabled;
		}
		set {
			_mouseInputEnabled = value;
		}
	}
	
	public bool VisualiseOnStart {
		get {
			return _visualiseOnStart;
		}
		set {
			_visualiseOnStart = value;
		}
	}
	
	public BaseLayerSystem LayerSystemVisualiseOnStart {
		get {
			return _layerSystemVisualiseOnStart;
		}
		set {
			_layerSystemVisualiseOnStart = value;
		}
	}
	
	public float CameraSize {
		get {
			return _cameraSize;
		}
		set {
			// Negative sizes become 0 here; OrthoCamera then raises anything below 1 to 1.
			_cameraSize = Mathf.Max(0, value);
			ManagerCamera.NewCameraSize(CameraSize);
		}
	}

    public Vector2 CameraPosition {
		get {
			return _cameraPosition;
		}
		set {
			_cameraPosition = value;
			ManagerCamera.NewCameraPosition(value);
		}
	}

	public float CameraDepthPosition {
		get {
			return _cameraDepthPosition;
		}
		set {
			// The depth is also the raycast length in CheckMouseEvents, so it limits how far back
			// objects can receive mouse events.
			_cameraDepthPosition = Mathf.Max(0, value);
			ManagerCamera.NewCameraDepth(_cameraDepthPosition);
		}
	}

	public static BaseLayerSystem CurrentLayerSystemComponent {
		get {
			GameVisualisationManager gvManager = GameVisualisationManager.Instance;
			if (gvManager == null) {
				return null;
			}

			return gvManager.LayerSystemComponentCurrent;
		} set {
			GameVisualisationManager gvManager = GameVisualisationManager.Instance;
			if (gvManager == null) {
				return;
			}

			gvManager.LayerSystemComponentCurrent = value;
		}
	}
	
	public BaseLayerSystem LayerSystemComponentCurrent {
		get {
			return _currentLayerSystemComponent;
		}
		set {
			_currentLayerSystemComponent = value;
		}
	}
	
	public OrthoCamera ManagerCamera {
		get {
			// Reading the camera creates and initialises one if none is assigned, so any camera
			// property setter can add a camera object.
			if (_managerCamera == null) {
				CreateNewOrthographicCamera();
			}
			
			return _managerCamera;
		}
	}
	
	private Transform LayerComponentsHolder {
		get {
			if (_layerComponentsHolder == null) {
				CreateNewLayerComponentsRoot();
			}
			
			return _layerComponentsHolder;
		}
	}

	private BaseLayerComponent LayerComponentRoot {
		get {
			return _layerComponentRoot;
		}
		set {
			_layerComponentRoot = value;
		}
	}
	#endregion
	
	#region Functions
	public override void Update() {
		base.Update();
		
		if (MouseInputEnabled) {
			// Runs before the positions below are updated, though the raycast reads
			// Input.mousePosition itself.
			CheckMouseEvents();
			
			if (Input.GetMouseButtonDown(0)) {
				MousePositionOnMousePressed = Input.mousePosition;
			}
		}
		
		// Shifting current to last after the checks makes GetMousePositionDelta the movement
		// between the last two Updates.
		LastMousePosition = CurrentMousePosition;
		CurrentMousePosition = Input.mousePosition;
	}
	
	public override void Start()
	{
		base.Start();
		
		Handheld.StopActivityIndicator();
		
		if (VisualiseOnStart && LayerSystemVisualiseOnStart != null) {
			// Clears whatever is shown before switching systems; the visualise call also clears,
			// so the order stays consistent.
			RemoveCurrentVisualisation();
			CurrentLayerSystemComponent = LayerSystemVisualiseOnStart;
			VisualiseCurrentLayerComponent();
		}
	}
	
	#region Mouse Functions
	private void CheckMouseEvents() {

		//copy last frame  focusetobjects
		_focusedPlaneObjectsOld.Clear();
		_focusedPlaneObjectsOld.AddRange(_focusedPlaneObjectsNew);

		//clear new frame focused objects
		_focusedPlaneObjectsNew.Clear();
		if (!MouseInputEnabled) return;

		Ray mouseRay = ManagerCamera.camera.ScreenPointToRay(ClampInputMousePositionToScreen(Input.mousePosition));

		// If nothing is hit, the new list stays empty and every previously focused object gets
		// MouseLeave.
		RaycastHit[] hits = Physics.RaycastAll(mouseRay, CameraDepthPosition);
		if (hits.Length > 0) {
			_hitsInformation.Clear();
			_planeObjectsSorted.Clear();

			foreach (RaycastHit hit in hits) {
				PlaneObject po = hit.collider.GetComponent<PlaneObject>();

				if (po == null) continue;

				// Dictionary.Add throws on a duplicate key, so a second object with the same ID is
				// logged and skipped and only the first hit is kept.
				try {
					_hitsInformation.Add(po.ArchitectureComponentIDWithIDI, hit);
				} catch {
					Debug.LogError("Raycasting: two same ArchitectureComponentIDWithIDI in the same line!  ID: " + po.ArchitectureComponentID);
					continue;
				}

				_planeObjectsSorted.Add(po);
			}
			// Objects are walked in ascending depth as the comparer defines it, which decides
			// which object takes focus first.
			_planeObjectsSorted.Sort(PlaneObjectDepthComparer.SortPlaneObjectsByRealDepthAscendant());
			for (int i = 0; i < _planeObjectsSorted.Count; i++) {
				PlaneObject po = _planeObjectsSorted[i];

				RaycastHit hitInfo;
				if (!_hitsInformation.TryGetValue(po.ArchitectureComponentIDWithIDI, out hitInfo)) {
					continue;
				}

				// Objects without collision detection or whose shape test fails at the hit point
				// are passed over without stopping the walk.
				if (po.CollisionDetection && po.CollisionOccured(hitInfo.point)) {
					_focusedPlaneObjectsNew.Add(po);

					// The first hit object that is not click-through ends the walk, so objects
					// behind it get no focus; click-through objects let focus pass on to objects
					// behind.
					if (!po.ClickThrough) break;
				}
			}
		}

		HandleMouseEvents();
	}
	
	private void HandleMouseEvents() {
		//check old focues onjects maybe leave some mouse
		for (int i = 0; i < _focusedPlaneObjectsOld.Count; i++) {
			// Null checks skip objects destroyed since they were focused.
			if (_focusedPlaneObjectsOld[i] == null) continue;
			
			if (!_focusedPlaneObjectsNew.Contains(_focusedPlaneObjectsOld[i])) {
				_focusedPlaneObjectsOld[i].MouseLeave();
			}
		}

		//check mouse down click event for new focused otjects
		for (int i = 0; i < _focusedPlaneObjectsNew.Count; i++) {
			if (_focusedPlaneObjectsNew[i] == null) continue;

			if (Input.GetMouseButtonDown(0)) {
				_focusedPlaneObjectsNew[i].MouseClick(MouseClickType.LeftClick);
			}
			
			if (Input.GetMouseButtonDown(1)) {
				_focusedPlaneObjectsNew[i].MouseClick(MouseClickType.RightClick);
			}
			
			if (Input.GetMouseButtonDown(2)) {
				_focusedPlaneObjectsNew[i].MouseClick(MouseClickType.MiddleClick);
			}
		}

		//check mouse enter for new focused objects
		for (int i = 0; i < _focusedPlaneObjectsNew.Count; i++) {
			if (_focusedPlaneObjectsNew[i] == null) continue;

			if (!_focusedPlaneObjectsOld.Contains(_focusedPlaneObjectsNew[i])) {
				_focusedPlaneObjectsNew[i].MouseEnter();
			}
		}
	}
	
	private void ResetFocusedPlaneObjects() {
		_focusedPlaneObjectsNew.Clear();
		_focusedPlaneObjectsOld.Clear();
	}
	
	public UnityEngine.Vector3 GetMousePosition() {
		return CurrentMousePosition;
	}
	
	public bool GetMousePressedDown() {
		return Input.GetMouseButtonDown(0);
	}
	
	public bool GetMouseHoldingDown() {
		return Input.GetMouseButton(0);
	}
	
	public bool GetMouseUp() {
		return Input.GetMouseButtonUp(0);
	}
	
	public Vector3 GetMousePositionDelta() {
		return CurrentMousePosition - LastMousePosition;
	}

	private Vector3 ClampInputMousePositionToScreen(Vector3 inputMousePosition) {
		// Example: on an 800x600 screen, (-20, 900) becomes (0, 600, 0), keeping the ray inside
		// the screen.
		return new Vector3(
				Mathf.Clamp(inputMousePosition.x, 0, Screen.width),
				Mathf.Clamp(inputMousePosition.y, 0, Screen.height),
				0);
	}
	#endregion
	#region Camera Functions
	private void CreateNewOrthographicCamera() {
		if (_managerCamera != null) return;
		
		Debug.LogWarning("No instance of OrthoCamera, a new one is created.");
		// The new camera is parented to this manager and given the stored size and depth.
		_managerCamera = new GameObject("OrthoCamera", typeof(OrthoCamera)).GetComponent<OrthoCamera>();
		_managerCamera.transform.parent = transform;
		InitialiseOrthoCamera();
	}
	
	private void InitialiseOrthoCamera() {
		ManagerCamera.Init();
		ManagerCamera.NewCameraSize(CameraSize);
		ManagerCamera.NewCameraDepth(CameraDepthPosition);
	}
	#endregion
	#region Layer Functions
	private void CreateNewLayerComponentsRoot() {
		GameObject layerComponentsHolder = new GameObject("LayerComponentsRoot");
		layerComponentsHolder.transform.parent = transform;
		layerComponentsHolder.transform.position = Vector3.zero;
		_layerComponentsHolder = layerComponentsHolder.transform;
	}
	
	public static void VisualiseCurrentLayerComponent() {
		GameVisualisationManager gvManager = GameVisualisationManager.Instance;
		if (gvManager == null) {
			return;
		}
		
		gvManager.CurrentLayerComponentVisualise();
	}

	public void CurrentLayerComponentVisualise() {
		if (LayerSystemComponentCurrent == null) {
			Debug.Log("CurrentLayerComponent is set to null. Nothing to visualise.");
			return;
		}
		
		RemoveCurrentVisualisation();
		
		// VisualiseLayers starts at depth 0 and reports the total depth of the built layers.
		float layerSystemDepth;
		LayerComponentRoot = LayerSystemComponentCurrent.VisualiseLayers(LayerComponentsHolder, 0f, out layerSystemDepth);
		// One unit past the deepest layer; a depth of 40 puts the camera at z -41, makes the ray
		// 41 long and the far clip 291.
		CameraDepthPosition = layerSystemDepth + 1f;
	}

	public static void ClearCurrentVisualisation() {
		GameVisualisationManager gvManager = GameVisualisationManager.Instance;
		if (gvManager == null) {
			return;
		}
		
		gvManager.RemoveCurrentVisualisation();
	}
	
	public void RemoveCurrentVisualisation() {
		if (LayerComponentRoot == null) return;

		LayerComponentRoot.ClearVisualisation();
		LayerComponentRoot = null;
	}
	
    public override void OnApplicationQuit() {
        base.OnApplicationQuit();
		// Visible layers are saved when the application quits.
		SaveToFileAllVisible();
    }
	
	public void SaveToFileAllVisible() {
		if (LayerComponentRoot != null) {
			LayerComponentRoot.SaveToFile();
		}
	}
	
	public void LoadFromFileAllVisible() {
		if (LayerComponentRoot != null) {
			LayerComponentRoot.LoadFromFile();
		}
	}
	#endregion
	
	#region Fading
	public static void CameraFade(Color fromColor, Color toColor, float fadeDuration, bool IfInProgresUseCurrent=false) {
		GameVisualisationManager gvManager = GameVisualisationManager.Instance;
		if (gvManager == null) {
			return;
		}
		
		gvManager.FadingCamera(fromColor, toColor, fadeDuration, IfInProgresUseCurrent);
	}
	
	public void FadingCamera(Color fromColor, Color toColor, float fadeDuration, bool IfInProgresUseCurrent=false) {
		// With the flag set and a fade running, the overlay restarts from the last fade color
		// instead of fromColor, so the new fade continues without a jump.
		if (IfInProgresUseCurrent && ManagerCamera.CameraFadeChache.FadingInProgress) {
			ManagerCamera.CameraFadeChache.SetScreenOverlayColor(ManagerCamera.CameraFadeChache.LastUsedFadeColor);
			ManagerCamera.CameraFadeChache.StartFade(toColor,fadeDuration);
			return;
		}
		
		ManagerCamera.CameraFadeChache.SetScreenOverlayColor(fromColor);
		ManagerCamera.CameraFadeChache.StartFade(toColor,fadeDuration);
	}
	#endregion
	
	#endregion
}
