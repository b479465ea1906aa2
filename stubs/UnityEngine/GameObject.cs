// Unity stand-in (stubs/): GameObject — a named holder of components with a transform; written for this project, not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        private bool _activeSelf = true;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components) : this(name, false, components) { }

        internal GameObject(string name, bool asset, params Type[] types)
        {
            this.name = name;
            isAsset = asset;
            Transform t = new Transform();
            t.gameObject = this;
            this.components.Add(t);
            if (!isAsset) Engine.objects.Add(this);
            foreach (Type type in types) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public int layer { get; set; }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            // Deactivating sends nothing, and reactivating wakes only components never woken
            // before, so OnDisable and a repeated OnEnable never come; Unity sends both on
            // deactivation and reactivation.
            if (value && !isAsset) Engine.Awaken(this);
        }

        public Component AddComponent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), false))
                    foreach (Type required in rc.required)
                        if (!required.IsAbstract && GetComponent(required) == null) AddComponent(required);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!isAsset && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeSelf) return;
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children) Collect(child, includeInactive, found);
        }

        public static GameObject Find(string name)
        {
            // Inactive objects are returned too, unlike Unity, whose Find returns only active
            // GameObjects.
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.name == name) return go;
            return null;
        }
    }
}
