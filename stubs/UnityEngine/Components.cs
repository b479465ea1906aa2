// Unity stand-in (stubs/): Camera, Light, audio, renderer, colliders and particle systems as plain state holders;
// the orthographic camera maps screen pixels to rays. Written for this project, not Unity's code.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox, Depth }

    public class Camera : Behaviour
    {
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>A ray from the screen point along the camera's forward axis (orthographic projection).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The orthographic field is never read, so rays always run parallel to forward, and
            // WorldToScreenPoint below maps the same way; in Unity a perspective camera, the
            // default here, casts rays that spread out from its position.
            Vector3 offset = transform.right * ((position.x - Screen.width / 2f) * UnitsPerPixel) + transform.up * ((position.y - Screen.height / 2f) * UnitsPerPixel);
            return new Ray(transform.position + offset + transform.forward * nearClipPlane, transform.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector3 s = transform.lossyScale;
            return new Vector3(local.x * s.x / UnitsPerPixel + Screen.width / 2f, local.y * s.y / UnitsPerPixel + Screen.height / 2f, local.z * s.z);
        }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pan;
        public float volume = 1f;

        /// <summary>There is no sound device here: playing changes nothing.</summary>
        public void Play() { }
    }

    public class Renderer : Component
    {
        private Material _sharedMaterial;
        private bool _instanced;

        public Material sharedMaterial { get { return _sharedMaterial; } set { _sharedMaterial = value; _instanced = false; } }

        /// <summary>The renderer's own material: the shared one is copied on first use.</summary>
        public Material material
        {
            get
            {
                if (!_instanced && _sharedMaterial != null) { _sharedMaterial = new Material(_sharedMaterial); _instanced = true; }
                return _sharedMaterial;
            }
            set { _sharedMaterial = value; _instanced = true; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Slab test of a ray against the box in the collider's local space.</summary>
        internal bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyPoint3x4(ray.origin + ray.direction) - o;
            // tMin starts at 0, so a ray whose origin is inside the box hits at that origin,
            // unlike Unity's physics raycasts, which do not detect colliders that contain the
            // ray's origin.
            float tMin = 0f, tMax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float min = center[i] - Math.Abs(size[i]) / 2f, max = center[i] + Math.Abs(size[i]) / 2f;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min || o[i] > max) return false;
                    continue;
                }
                float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hit = new RaycastHit { collider = this, point = ray.GetPoint(tMin) };
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Every enabled BoxCollider of an active object that the ray meets within the distance.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            System.Collections.Generic.List<RaycastHit> hits = new System.Collections.Generic.List<RaycastHit>();
            foreach (Component c in Engine.LiveComponents())
            {
                RaycastHit hit;
                // Only BoxCollider is tested, with no layer mask, so other collider types are
                // never hit, unlike Unity's RaycastAll, which tests every collider.
                if (c is BoxCollider box && box.enabled && box.Raycast(ray, distance, out hit)) hits.Add(hit);
            }
            return hits.ToArray();
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;
        public float startLifetime = 5f;
        public bool loop;
        private float _startTime = -1f;

        private void Awake() { _startTime = Time.time; }

        public bool isPlaying { get { return _startTime >= 0f && (loop || Time.time - _startTime < duration); } }

        public void Stop() { _startTime = -1f; }
    }
}
