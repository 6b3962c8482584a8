// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with the lifecycle calls, coroutines and deferred
// destroys of its player loop (Engine). No rendering, physics or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        private static bool isNull(Object o) {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object equals null and converts to false, as the engine's do.
        public static bool operator ==(Object a, Object b) {
            return isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object o) {
            return !isNull(o);
        }

        public override bool Equals(object o) {
            return o is Object other ? this == other : o == null && isNull(this);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object {
            return Instantiate(original, null);
        }

        // Copies the object, its children and its components' field values; assets they point to stay shared.
        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            // Only a GameObject can be copied here, and a component passed in fails. Unity instead
            // clones the component's whole object and returns the clone's matching component.
            GameObject copy = copyObject(original as GameObject, parent, "(Clone)");
            Engine.awaken(copy);
            return (T)(Object)copy;
        }

        private static GameObject copyObject(GameObject source, Transform parent, string suffix) {
            GameObject copy = new GameObject(source.name + suffix, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components) {
                // MemberwiseClone shares lists and references as they are, so a field that pointed
                // into the original hierarchy still points there. Unity copies serialized fields
                // only and redirects such references to the clone's own objects.
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                if (k is MonoBehaviour m) {
                    m.awoken = m.started = m.live = false;
                }
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children) {
                copyObject(child.gameObject, copy.transform, "");
            }
            return copy;
        }

        // Takes effect at the end of the frame, or after t seconds.
        public static void Destroy(Object obj, float t = 0f) {
            if (obj) {
                Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        // The array's element type is the type asked for, as the engine's is.
        public static Object[] FindObjectsOfType(Type type) {
            Component[] found = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        /// <summary>
        /// The transform is never in this list, so GetComponent&lt;Transform&gt;() and searches for
        /// Transform give null or nothing here, while Unity finds the transform as a component.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();
        // Prefabs registered with Resources are assets: outside the scene, never updated or found.
        internal bool asset;

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            all.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (Engine.loading == 0 && activeInHierarchy) {
                Engine.enable(c);
            }
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T found) {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value) {
            if (value != activeSelf) {
                if (!value) {
                    Engine.disable(this);
                }
                activeSelf = value;
                Engine.awaken(this);
            }
        }

        public static GameObject Find(string name) {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        // The object itself first, then its children depth first; active objects only.
        public T GetComponentInChildren<T>() {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() {
            List<T> found = new List<T>();
            collect(gameObject, found);
            return found.ToArray();
        }

        private static void collect<T>(GameObject g, List<T> found) {
            if (g.activeInHierarchy) {
                found.AddRange(g.components.OfType<T>());
                foreach (Transform child in g.transform.children) {
                    collect(child.gameObject, found);
                }
            }
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here: changing it calls neither OnEnable nor OnDisable, and a live script
        /// keeps getting Start and Update. Unity's enabled property sends those messages and stops
        /// the updates.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, live;

        // Runs to the first yield at once, then resumes on later frames.
        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (Engine.step(c)) {
                Engine.coroutines.Add(c);
            }
            return c;
        }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        internal Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        // World space: children follow their parent.
        public Vector3 position {
            // Only parent positions are added here, and the parent's rotation and scale are
            // ignored. Unity's world position goes through the full parent transform.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public int childCount { get { return children.Count; } }

        // Keeps the world position and appends the object as the last child.
        public void SetParent(Transform p) {
            Vector3 world = position;
            attach(p);
            position = world;
        }

        internal void attach(Transform p) {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) {
            return children[index];
        }

        public void SetAsLastSibling() {
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        public Transform Find(string n) {
            return children.FirstOrDefault(c => c.name == n);
        }

        public void Rotate(Vector3 eulers) {
            rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }
    }

    public class RectTransform : Transform {
    }

    // The player loop, run by the host: one Frame call is one frame.
    public static class Engine {
        internal static int loading;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // True while a scene is to load, a coroutine or destroy is pending, or a script has not started.
        public static bool busy {
            get { return SceneManagement.SceneManager.pending != null || coroutines.Count > 0 || destroys.Count > 0 || scripts().Any(s => !s.started); }
        }

        private static MonoBehaviour[] scripts() {
            return GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => s.live).ToArray();
        }

        // Calls the script's method of that name, private ones too, as the engine does; an exception is logged.
        internal static void call(Component c, string method) {
            string key = c.GetType().FullName + "." + method;
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = m;
            }
            try {
                // Any return type is invoked and its result dropped, so a Start written as an
                // IEnumerator never runs its body here, while Unity runs it as a coroutine.
                m?.Invoke(c, null);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void enable(Component c) {
            if (c is MonoBehaviour m && !m.destroyed) {
                if (!m.awoken) {
                    m.awoken = true;
                    call(m, "Awake");
                }
                if (m.enabled && !m.live) {
                    m.live = true;
                    call(m, "OnEnable");
                }
            }
        }

        internal static void awaken(GameObject g) {
            if (loading == 0 && g.activeInHierarchy) {
                foreach (Component c in g.components.ToArray()) {
                    enable(c);
                }
                foreach (Transform child in g.transform.children.ToArray()) {
                    awaken(child.gameObject);
                }
            }
        }

        internal static void disable(GameObject g) {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.live).ToArray()) {
                m.live = false;
                call(m, "OnDisable");
            }
            foreach (Transform child in g.transform.children.ToArray()) {
                disable(child.gameObject);
            }
        }

        internal static bool step(Coroutine c) {
            try {
                if (!c.routine.MoveNext()) {
                    return false;
                }
            } catch (Exception e) {
                Debug.LogError(e);
                return false;
            }
            // A yielded value other than WaitForSeconds, a Coroutine included, resumes on the next
            // frame here, while Unity waits for a yielded coroutine to finish.
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            return true;
        }

        public static void Frame(float deltaTime) {
            SceneManagement.SceneManager.loadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour s in scripts()) {
                if (s.live && !s.started) {
                    s.started = true;
                    call(s, "Start");
                }
            }
            // FixedUpdate runs once per frame here, just before Update, and LateUpdate never runs.
            // Unity runs FixedUpdate on a fixed timestep, zero or more times a frame.
            foreach (string method in new[] { "FixedUpdate", "Update" }) {
                foreach (MonoBehaviour s in scripts().Where(s => s.started)) {
                    if (s.live) {
                        call(s, method);
                    }
                }
            }
            foreach (Coroutine c in coroutines.ToArray()) {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
                    coroutines.Remove(c);
                } else if (Time.time >= c.resumeAt && !step(c)) {
                    coroutines.Remove(c);
                }
            }
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToArray()) {
                destroys.Remove(d);
                destroyNow(d.Key);
            }
        }

        // A destroyed GameObject leaves its parent and takes its children with it.
        private static void destroyNow(Object o) {
            // Only OnDisable is sent here; OnDestroy, which Unity sends to each destroyed script
            // that was awoken, is never called.
            if (o is GameObject g && !g.destroyed) {
                disable(g);
                g.transform.attach(null);
                mark(g);
            } else if (o is Component c && !c.destroyed) {
                if (c is MonoBehaviour m && m.live) {
                    m.live = false;
                    call(m, "OnDisable");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        private static void mark(GameObject g) {
            g.destroyed = g.transform.destroyed = true;
            GameObject.all.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(child => mark(child.gameObject));
        }

        // Ends every object of the scene; registered prefabs stay.
        internal static void endScene() {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.asset).ToArray()) {
                destroyNow(g);
            }
            coroutines.RemoveAll(c => !c.owner);
            destroys.RemoveAll(d => !d.Key);
        }

        // The engine's exit: OnApplicationQuit, then the scene ends.
        public static void Quit() {
            foreach (MonoBehaviour s in scripts()) {
                call(s, "OnApplicationQuit");
            }
            endScene();
        }
    }
}
