// Unity stand-in (stubs/): UnityEngine.Object — destroyed objects compare equal to null; written for this project, not Unity's code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's HideFlags has more members, with NotEditable 8 and HideAndDontSave 61.
    /// </summary>
    [Flags]
    public enum HideFlags { NotEditable = 1, HideAndDontSave = 2 }

    public class Object
    {
        internal bool destroyed;

        private string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity shows the full type name, such as UnityEngine.GameObject; this gives only the
        /// short name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Cloner.Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // A child object here marks its hierarchy's root as kept; Unity accepts only root
            // objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.LiveComponents())
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }
}
