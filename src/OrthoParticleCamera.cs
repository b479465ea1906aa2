/*
 * Configures the attached Camera as orthographic; Init sets the fixed settings, and the other
 * methods clamp and apply size, depth, far clip plane and culling mask.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class OrthoParticleCamera : MonoBehaviour
{
	public void NewCameraSize(float newSize)
	{
		camera.orthographicSize = Mathf.Max(1, newSize);
	}

	public void NewCameraDepth(float newDepth)
	{
		// Example: depth 50 moves the camera to local z -50 and sets the far clip to 50; z never
		// goes above 0.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Min(0, -newDepth));
		NewFarClipPlane(newDepth);
	}

	public void NewFarClipPlane(float cameraDepth)
	{
		camera.farClipPlane = Mathf.Max(0, cameraDepth);
	}

	public void NewCullingMaskFromLayerMask(LayerMask mask)
	{
		camera.cullingMask = 1 << mask.value;
	}

	public void Init()
	{
		camera.orthographic = true;
		camera.nearClipPlane = 0;
		camera.depth = 1;
		camera.clearFlags = CameraClearFlags.Depth;
		camera.cullingMask = 0;
	}
}
