/*
 * Sets up the main orthographic camera and a child particle camera, keeping the particle camera's
 * size, far clip plane and culling mask matched to it. The manager sets size, position and depth
 * through these methods, and depth also moves the far clip plane. Screen fades come from the
 * CameraFade component required on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioListener), typeof(Camera), typeof(CameraFade))]
public class OrthoCamera : MonoBehaviour {
	[SerializeField] private CameraFade		_cameraFadeCache;
	[SerializeField] private OrthoParticleCamera _orthoParticleCamera;

	#region Properties
	public CameraFade CameraFadeChache {
		get {
			if (_cameraFadeCache == null) {
				_cameraFadeCache = GetComponent<CameraFade>();
			}
			return _cameraFadeCache;
		}
		set {
			_cameraFadeCache = value;
		}
	}

	public OrthoParticleCamera OrthoParticleCamera {
		get {
			if (_orthoParticleCamera == null) {
				CreateOrthoParticleCamera();
			}
			
			return _orthoParticleCamera;
		}
		private set {
			_orthoParticleCamera = value;
		}
	}
	#endregion

	#region Functions
	private void Awake() {
		// Caps the frame rate at 30 and keeps the screen from sleeping whenever this camera
		// exists.
		Application.targetFrameRate = 30;
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
	}
	
	/// <summary>
	/// Editor-only guide lines: two verticals at x ±512 and a rectangle from (-640, -384) to (640,
	/// 384).
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawLine (new Vector3(-512, 384), new Vector3(-512, -384));
		Gizmos.DrawLine (new Vector3(512, 384), new Vector3(512, -384));
		
		Gizmos.DrawLine (new Vector3(-640, 384), new Vector3(640, 384));
		Gizmos.DrawLine (new Vector3(640, 384), new Vector3(640, -384));
		Gizmos.DrawLine (new Vector3(640, -384), new Vector3(-640, -384));
		Gizmos.DrawLine (new Vector3(-640, -384), new Vector3(-640, 384));
	}
	public void NewCameraSize(float newSize) {
		// Sizes under 1 are raised to 1, and the particle camera gets the clamped size.
		camera.orthographicSize = Mathf.Max(1, newSize);
		OrthoParticleCamera.NewCameraSize(camera.orthographicSize);
	}

	public void NewCameraPosition(Vector2 value) {
		transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
	}
	
	public void NewCameraDepth(float newDepth) {
		// The camera sits at negative z; a depth of 100 gives z -100 and far clip 350, and a
		// negative depth gives z 0.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Min(0, -newDepth) );
		NewFarClipPlane(newDepth+250);
	}
	
	public void NewFarClipPlane(float cameraDepth) {
		camera.farClipPlane = Mathf.Max(0, cameraDepth);
		OrthoParticleCamera.NewFarClipPlane(camera.farClipPlane);
	}
	
	public void NewGlobalParticleLayer(LayerMask mask) {
		OrthoParticleCamera.NewCullingMaskFromLayerMask(mask);
	}
	
	public void Init() {
		camera.orthographic = true;
		camera.nearClipPlane = 0;
		camera.depth = 0;
		camera.backgroundColor = Color.black;

		CreateOrthoParticleCamera();
		OrthoParticleCamera.NewFarClipPlane(camera.farClipPlane);
		OrthoParticleCamera.NewCameraSize(camera.orthographicSize);
	}

	private void CreateOrthoParticleCamera() {
		if (_orthoParticleCamera != null) return;
		_orthoParticleCamera = new GameObject("OrthoParticleCamera", typeof(OrthoParticleCamera)).GetComponent<OrthoParticleCamera>();
		// Position and rotation are copied before parenting, so the particle camera sits on this
		// camera with no offset.
		_orthoParticleCamera.transform.position = transform.position;
		_orthoParticleCamera.transform.rotation = transform.rotation;
		_orthoParticleCamera.transform.parent = transform;
		OrthoParticleCamera.Init();
	}
	#endregion
}
