// Unity stand-in (stubs/): the engine loop behind Host — messages, coroutines, deferred destroys, scene loads; written for this project, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<Component> awake = new HashSet<Component>();
        private static readonly HashSet<Component> started = new HashSet<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string loadedLevelName = "";
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) DestroyNow(go, false);
            objects.Clear(); awake.Clear(); started.Clear(); coroutines.Clear(); pendingDestroy.Clear(); scenes.Clear();
            loadedLevelName = ""; pendingLevel = null; pendingOperation = null;
        }

        internal static List<Component> LiveComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (!c.destroyed) list.Add(c);
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + ":" + name + ":" + parameterCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount) { found = m; break; }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name like the engine does; an exception is logged and the frame goes on.</summary>
        internal static void Send(object target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message, 0);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static bool IsAwake(Component c) { return awake.Contains(c); }

        internal static void Wake(Component c)
        {
            if (c is Transform || !awake.Add(c)) return;
            Send(c, "Awake");
            if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) Send(c, "OnEnable");
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (!c.destroyed) Wake(c);
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        private static bool Runs(Component c)
        {
            return !c.destroyed && awake.Contains(c) && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        /// <summary>
        /// No FixedUpdate, physics or collision message is ever sent here, unlike Unity, which runs
        /// FixedUpdate and physics on its fixed timestep alongside these frames.
        /// </summary>
        internal static void RunFrame()
        {
            if (pendingLevel != null) LoadPendingLevel();
            List<Component> live = LiveComponents();
            foreach (Component c in live)
                if (c is MonoBehaviour && Runs(c) && started.Add(c)) Send(c, "Start");
            foreach (Component c in live) if (c is MonoBehaviour && Runs(c) && started.Contains(c)) Send(c, "Update");
            StepCoroutines();
            foreach (Component c in live) if (c is MonoBehaviour && Runs(c) && started.Contains(c)) Send(c, "LateUpdate");
            GUI.labels.Clear();
            // OnGUI runs once per frame here, on a fresh list of live components and with the
            // labels of the previous frame cleared just before; Unity calls OnGUI several times
            // per frame, once for each GUI event such as layout and repaint.
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && Runs(c) && started.Contains(c)) Send(c, "OnGUI");
            ProcessDestroys();
        }

        internal static void SendToAll(string message)
        {
            foreach (Component c in LiveComponents()) if (c is MonoBehaviour && Runs(c)) Send(c, message);
        }

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = methodName, started = Time.frameCount };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && match(co)) Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        private static void Advance(Coroutine co)
        {
            co.resumeAt = 0f; co.waitUntil = null;
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (y is Coroutine inner) co.waitUntil = () => inner.done;
                else if (y is AsyncOperation op) co.waitUntil = () => op.isDone;
                else if (y is WWW www) co.waitUntil = () => www.isDone;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            Finish(co);
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                if (co.started == Time.frameCount) continue;
                if (co.waitUntil != null ? !co.waitUntil() : Time.time < co.resumeAt) continue;
                Advance(co);
            }
        }
        #endregion

        #region Destroy
        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
                if (p.Value <= Time.time + Time.deltaTime * 0.5f)
                {
                    pendingDestroy.Remove(p);
                    if (p.Key != null) DestroyNow(p.Key);
                }
        }

        internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }

        private static void DestroyNow(Object obj, bool send)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, send);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c, send);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                return;
            }
            if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject, send); return; }
                if (send && awake.Contains(comp))
                {
                    if (!(comp is Behaviour b) || b.enabled) Send(comp, "OnDisable");
                    Send(comp, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                awake.Remove(comp); started.Remove(comp);
                return;
            }
            if (send) { Send(obj, "OnDisable"); Send(obj, "OnDestroy"); }
            obj.destroyed = true;
        }
        #endregion

        #region Scenes
        private static void LoadPendingLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Action build;
            if (!scenes.TryGetValue(level, out build)) Debug.LogError("Level '" + level + "' is not registered with the host.");
            else
            {
                loadedLevelName = level;
                Time.levelLoadTime = Time.time;
                build();
            }
            // An async load ends in one step: progress jumps to 1 and isDone turns true in the
            // same frame the builder runs, with no values in between, unlike Unity, where progress
            // rises while the level loads.
            if (pendingOperation != null) { pendingOperation.progress = 1f; pendingOperation.isDone = true; pendingOperation = null; }
        }
        #endregion
    }
}
