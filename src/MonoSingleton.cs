/*
 * Base of the managers. Instance finds the scene's object of T (a subclass counts, so the scene's
 * WendigoAudioManager answers for AudioManager) or creates one on a new GameObject, and calls
 * Init() on it exactly once. Awake adopts the object when nothing was found before.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;
	private bool _initialised;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = (T)Object.FindObjectOfType(typeof(T));
				if (_instance == null) {
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				(_instance as MonoSingleton<T>).InitOnce();
			}
			return _instance;
		}
	}

	private void InitOnce() {
		if (_initialised) return;
		_initialised = true;
		Init();
	}

	protected virtual void Awake() {
		if (_instance == null) {
			_instance = this as T;
		}
		InitOnce();
	}

	public virtual void Init() {
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}

	public virtual void OnApplicationQuit() {
	}
}
