// Stand-in of the Unity engine: objects, components, their lifecycle, frames, coroutines and scenes.
// Plain and partial: only what the game's scripts call, plus the host's part (Host) for example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) {
            if (o != null) Engine.pendingDestroy.Add(o);
        }

        public static void DontDestroyOnLoad(Object o) {
            // Marks the object without checking that it is a root, and logs no warning as Unity
            // does. Only roots are checked on a scene load, so a marked child still dies with its
            // root.
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.keep = true;
        }

        /// <summary>
        /// worldPositionStays is ignored: the copy keeps the original's local position and scale,
        /// which Unity does only when the argument is false.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays) {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values) {
                if (o is Component c) Engine.Remap(c, map);
            }
            copy.transform.SetParentRaw(parent);
            Engine.SetLive(copy);
            if (parent == null) Engine.roots.Add(copy);
            Engine.Refresh(copy);
            return copy;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool keep;
        bool active = true;

        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live) {
            this.name = name;
            this.live = live;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (live) Engine.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy {
            get { return live && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            Add(c);
            Engine.Refresh(c);
            return c;
        }

        internal void Add(Component c) {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>() {
            var found = new List<T>();
            foreach (Component c in components) {
                if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>
        /// The first part of the path must name a root, so a bare name finds only root objects;
        /// Unity's Find without a slash searches the whole hierarchy.
        /// </summary>
        public static GameObject Find(string path) {
            string[] parts = path.TrimStart('/').Split('/', 2);
            foreach (GameObject root in Engine.roots) {
                if (root.name != parts[0] || root.destroyed) continue;
                Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public bool CompareTag(string t) { return gameObject.tag == t; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal Component Copy() { return (Component)MemberwiseClone(); }

        internal virtual void Cloned() { }
    }

    public class Behaviour : Component {
        bool isEnabled = true;

        public bool enabled {
            get { return isEnabled; }
            set { isEnabled = value; Engine.Refresh(this); }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, live;

        /// <summary>
        /// Starts even on an inactive object and runs up to the first yield, where Unity logs an
        /// error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Time {
        internal static double now;

        public static float deltaTime { get; internal set; }
    }

    /// <summary>The host's part: runs frames and gives the next frame's input. For example/ and tests/ only.</summary>
    public static class Host {
        public static void Frame(float seconds) { Engine.Frame(seconds); }

        public static void Press(KeyCode key) { Input.keys.Add(key); }

        public static void Click(Vector3 screenPosition) {
            Input.mouseDown = true;
            Input.mousePosition = screenPosition;
        }

        public static void Touch(TouchPhase phase, Vector2 screenPosition) {
            Input.touches.Add(new Touch { phase = phase, position = screenPosition });
            if (Input.touches.Count == 1) Input.mousePosition = screenPosition;
        }

        /// <summary>Destroys every object at once, as a fresh start of the game does.</summary>
        public static void Reset() {
            foreach (GameObject root in Engine.roots.ToArray()) Engine.Kill(root);
            Engine.roots.Clear();
            Engine.coroutines.Clear();
            Engine.pendingDestroy.Clear();
            Engine.pendingScene = -1;
            SceneManager.Clear();
            Advertisements.Advertisement.Reset();
            Input.Clear();
        }
    }

    static class Engine {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int pendingScene = -1;
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Only Start and Update are called here; LateUpdate and FixedUpdate, which Unity also
        /// calls each frame, are never called.
        /// </summary>
        internal static void Frame(float seconds) {
            frame++;
            Time.deltaTime = seconds;
            Time.now += seconds;
            var all = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, all);
            foreach (MonoBehaviour b in all) {
                if (b.live && !b.started) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in all) {
                if (b.live && b.started) Call(b, "Update");
            }
            StepCoroutines(false);
            StepCoroutines(true);
            FlushDestroy();
            if (pendingScene >= 0) LoadPendingScene();
            Input.Clear();
        }

        static void Collect(GameObject go, List<MonoBehaviour> all) {
            foreach (Component c in go.components) {
                if (c is MonoBehaviour b) all.Add(b);
            }
            for (int i = 0; i < go.transform.childCount; i++) Collect(go.transform.GetChild(i).gameObject, all);
        }

        internal static void Call(MonoBehaviour b, string method) {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                // Only parameterless methods are invoked and their result is dropped. An
                // IEnumerator Start therefore only builds its iterator and runs none of its body,
                // while Unity runs it as a coroutine.
                m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            Safe(() => m.Invoke(b, null));
        }

        /// <summary>As in Unity, an exception is logged and the frame goes on.</summary>
        internal static void Safe(Action action) {
            try {
                action();
            } catch (Exception e) {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void Refresh(GameObject go) {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(Component c) {
            if (!(c is MonoBehaviour b)) return;
            if (!b.gameObject.activeInHierarchy || b.destroyed) {
                if (b.live) {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                return;
            }
            if (!b.awoken) {
                b.awoken = true;
                Call(b, "Awake");
                if (!b.gameObject.activeInHierarchy) return;
            }
            if (b.enabled != b.live) {
                b.live = b.enabled;
                Call(b, b.live ? "OnEnable" : "OnDisable");
            }
        }

        internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) copy.SetActive(false);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components) {
                if (c is Transform || c.destroyed) continue;
                // A memberwise copy, so a list or array field is shared by the original and the
                // copy, while Unity's Instantiate gives the copy new serialized lists and arrays.
                Component cc = c.Copy();
                if (cc is MonoBehaviour b) b.awoken = b.started = b.live = false;
                cc.Cloned();
                copy.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children) {
                Clone(child.gameObject, map).transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        /// <summary>References into the copied tree point at the copies, as Unity's Instantiate does.</summary>
        internal static void Remap(Component c, Dictionary<Object, Object> map) {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) {
                        f.SetValue(c, mapped);
                    }
                }
            }
        }

        internal static void SetLive(GameObject go) {
            go.live = true;
            foreach (Transform child in go.transform.children) SetLive(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co) {
            while (co.stack.Count > 0) {
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                Safe(() => moved = top.MoveNext());
                if (!moved) {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested) {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                co.yieldFrame = frame;
                if (co.wait is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame) {
            switch (co.wait) {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.now >= co.resumeAt - 1e-6;
                case WWW www: return !endOfFrame && www.isDone;
                default: return !endOfFrame && co.yieldFrame < frame;
            }
        }

        static void StepCoroutines(bool endOfFrame) {
            foreach (Coroutine co in coroutines.ToArray()) {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (!co.done && Ready(co, endOfFrame)) Advance(co);
                if (co.done) coroutines.Remove(co);
            }
        }

        static void FlushDestroy() {
            while (pendingDestroy.Count > 0) {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                if (o.destroyed) continue;
                if (o is GameObject go) {
                    Kill(go);
                } else if (o is Component c) {
                    c.destroyed = true;
                    Refresh(c);
                    c.gameObject.components.Remove(c);
                }
            }
        }

        /// <summary>
        /// OnDisable is called through Refresh, but OnDestroy never is, though Unity calls it on
        /// each destroyed behaviour that has woken.
        /// </summary>
        internal static void Kill(GameObject go) {
            go.live = false;
            Refresh(go);
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null) {
                go.transform.parent.children.Remove(go.transform);
            } else {
                roots.Remove(go);
            }
        }

        static void LoadPendingScene() {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject root in roots.ToArray()) {
                if (!root.keep) Kill(root);
            }
            // No scene content is loaded: apart from kept roots, the new scene holds only what the
            // sceneLoaded handlers build.
            SceneManager.Loaded(index);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager {
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        /// <summary>As in Unity, the scene changes at the end of the frame.</summary>
        public static void LoadScene(int index) { Engine.pendingScene = index; }

        internal static void Loaded(int index) {
            active = new Scene { buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear() {
            sceneLoaded = null;
            active = new Scene();
        }
    }
}
