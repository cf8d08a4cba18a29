// A stand-in for the Unity engine: objects, components, the frame and coroutines, as src/ calls them.
// Engine.Frame() is the host call that runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public class Object {
        public string name;
        internal virtual bool destroyed => false;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be destroyed here: a component passed in fails the cast and
        /// throws, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object o) {
            Engine.toDestroy.Add((GameObject)o);
        }

        public static GameObject Instantiate(GameObject original) {
            // Unlike Unity, children are not cloned, and each copied component's fields still
            // point where the original's did, including at the original's own components.
            GameObject g = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            g.transform.position = original.transform.position;
            g.transform.localScale = original.transform.localScale;
            foreach(Component c in original.components) {
                g.components.Add(c.CopyTo(g));
            }
            return g;
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool gone;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal override bool destroyed => gone;
        public bool active { get => activeSelf; set => SetActive(value); }
        internal bool activeInHierarchy => activeSelf && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach(Component c in components) {
                if(c is T t) return t;
            }
            return default;
        }

        internal T GetComponentInChildren<T>() {
            T t = GetComponent<T>();
            for(int i = 0; t == null && i < transform.children.Count; i++) {
                t = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return t;
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => gameObject.gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component CopyTo(GameObject g) {
            Component c = (Component)MemberwiseClone();
            c.gameObject = g;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(this, routine);
        }

        public void StartCoroutine(string methodName) {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));
        }
    }

    public class Transform {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal GameObject gameObject;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public void Translate(Vector3 translation) {
            position += translation;
        }

        public void SetParent(Transform p) {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class ScriptableObject : Object { }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName, menuName;
    }

    public class HideInInspectorAttribute : Attribute { }

    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time {
        public static float deltaTime => 0.02f;
    }

    public class WaitForSeconds {
        internal float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The host's side of the engine: Frame() runs one frame in Unity's order.
    /// </summary>
    public static class Engine {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
        static int frame;

        /// <summary>
        /// Only Start and Update are ever called. Awake, OnEnable, FixedUpdate and LateUpdate,
        /// which Unity calls, never are.
        /// </summary>
        public static void Frame() {
            Input.Step();
            foreach(MonoBehaviour m in All<MonoBehaviour>()) {
                if(m.gameObject.activeInHierarchy && started.Add(m)) Call(m, "Start");
            }
            Physics2D.Step();
            foreach(MonoBehaviour m in All<MonoBehaviour>()) {
                if(m.gameObject.activeInHierarchy && started.Contains(m)) Call(m, "Update");
            }
            var due = coroutines.FindAll(c => c.frame <= frame);
            coroutines.RemoveAll(c => c.frame <= frame);
            foreach(var c in due) {
                if(c.owner.gameObject.activeInHierarchy) Resume(c.owner, c.routine);
            }
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            foreach(GameObject g in toDestroy) Remove(g);
            toDestroy.Clear();
            if(SceneManager.next != null) {
                foreach(GameObject g in objects.ToArray()) Remove(g);
                coroutines.Clear();
                started.Clear();
                Physics2D.touching.Clear();
                SceneManager.Loaded();
            }
            frame++;
        }

        internal static List<T> All<T>() {
            List<T> l = new List<T>();
            foreach(GameObject g in objects) {
                if(!g.activeInHierarchy) continue;
                foreach(Component c in g.components) {
                    if(c is T t) l.Add(t);
                }
            }
            return l;
        }

        internal static void Call(MonoBehaviour m, string method, params object[] args) {
            try {
                m.GetType().GetMethod(method, Any)?.Invoke(m, args);
            } catch(TargetInvocationException e) {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Send(GameObject g, string method, object arg) {
            foreach(Component c in g.components.ToArray()) {
                if(c is MonoBehaviour m) Call(m, method, arg);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if(routine.MoveNext()) {
                // Any yield other than WaitForSeconds waits a single frame, a nested IEnumerator
                // included, whereas Unity runs a nested IEnumerator to its end first. At the fixed
                // 0.02 deltaTime, 0.5 seconds become 25 frames.
                int frames = routine.Current is WaitForSeconds w ? (int)Math.Round(w.seconds / Time.deltaTime) : 1;
                coroutines.Add((owner, routine, frame + Math.Max(frames, 1)));
            }
        }

        static void Remove(GameObject g) {
            g.gone = true;
            objects.Remove(g);
            foreach(Transform t in g.transform.children) Remove(t.gameObject);
        }
    }
}
