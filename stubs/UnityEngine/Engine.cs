// Stand-in for the Unity player loop, not part of Unity's API: the host program (example/) registers a
// builder for each scene, loads one, steps fixed frames and sends taps and drags through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        internal static double now;
        internal static int frame;
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int pendingScene = -1;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Exceptions that scripts threw; each is also printed, as Unity's console would.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void RegisterScene(int index, Action build) { builders[index] = build; }

        /// <summary>Destroys every object and drops every tween, coroutine and saved value, as a fresh start of the player.</summary>
        public static void Reset(string prefsFile = null)
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            LeanTween.tweens.Clear();
            exceptions.Clear();
            pendingScene = -1;
            quitRequested = false;
            now = 0;
            frame = 0;
            Time.timeScale = 1f;
            Input.keys.Clear();
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.Load(prefsFile);
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in roots.ToList())
            {
                if (!go.keptOnLoad) DestroyNow(go);
            }
            building = true;
            try { builders[index](); }
            finally { building = false; }
            foreach (GameObject go in roots.ToList()) AwakeTree(go);
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        /// <summary>One fixed frame: Starts, Updates, coroutines, tweens, then destroys and scene loads.</summary>
        public static void Step()
        {
            // Every frame lasts a fixed 1/30 s times timeScale, whereas Unity's frame time follows
            // real time.
            float dt = FrameTime * Time.timeScale;
            now += dt;
            frame++;
            RunStarts();
            foreach (MonoBehaviour b in AllBehaviours())
            {
                if (b.started && Live(b)) Call(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && frame >= c.resumeFrame && now + 1e-6 >= c.resumeAt) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            LeanTween.Update(dt);
            Input.keys.Clear();
            while (destroyQueue.Count > 0)
            {
                GameObject go = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(go);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Start, once, for each live behaviour that has not started; input also waits for it.</summary>
        private static void RunStarts()
        {
            foreach (MonoBehaviour b in AllBehaviours())
            {
                if (b.awoken && !b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        /// <summary>The first active object of that name; "Parent/Name" picks one under an object of that name.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in Walk())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                for (int i = parts.Length - 2; i >= 0 && !(t is null); i--)
                {
                    do t = t.parent; while (!(t is null) && t.name != parts[i]);
                }
                if (!(t is null)) return go;
            }
            return null;
        }

        /// <summary>Every live object, depth first in sibling order.</summary>
        public static IEnumerable<GameObject> Walk()
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Pointer down, up and click on the object's handlers, then an enabled Button's onClick.
        /// Returns false when the object's Image does not take rays.</summary>
        public static bool Tap(GameObject go)
        {
            RunStarts();
            Image image = go.GetComponent<Image>();
            // Unity's raycaster would skip this image and let the tap reach whatever lies beneath
            // it; here the tap is simply dropped.
            if (image != null && !image.raycastTarget) return false;
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(go)) Guard(() => h.OnPointerDown(data));
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(go)) Guard(() => h.OnPointerUp(data));
            foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(go)) Guard(() => h.OnPointerClick(data));
            Button button = go.GetComponent<Button>();
            // This stub Button has no interactable flag, so only enabled and active are checked.
            if (button != null && button.enabled && go.activeInHierarchy) Guard(() => button.onClick.Invoke());
            return true;
        }

        /// <summary>Pointer down, a drag with the pointer over the target, the trigger with the target's
        /// collider (when both colliders are on), then pointer up.</summary>
        public static bool Drag(GameObject go, GameObject target)
        {
            RunStarts();
            Image image = go.GetComponent<Image>();
            if (image != null && !image.raycastTarget) return false;
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(go)) Guard(() => h.OnPointerDown(data));
            Input.mousePosition = target.transform.position;
            foreach (IDragHandler h in Handlers<IDragHandler>(go)) Guard(() => h.OnDrag(data));
            Collider2D own = go.GetComponent<Collider2D>();
            Collider2D other = target.GetComponent<Collider2D>();
            if (other != null && other.enabled && (own == null || own.enabled))
            {
                // Only the dragged object's components receive OnTriggerEnter2D, with no
                // Rigidbody2D or physics step. In Unity a trigger needs a Rigidbody2D and both
                // objects receive the message.
                foreach (Component c in go.components.ToList()) Call(c, "OnTriggerEnter2D", other);
            }
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(go)) Guard(() => h.OnPointerUp(data));
            return true;
        }

        private static List<T> Handlers<T>(GameObject go)
        {
            return go.components.OfType<T>().ToList();
        }

        private static bool Live(Behaviour b)
        {
            return !b.isGone && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> AllBehaviours()
        {
            return Walk().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        private static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            exceptions.Add(e);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a Unity message such as Awake or Update, whatever its access.</summary>
        internal static void Call(Component c, string message, params object[] args)
        {
            if (!messages.TryGetValue((c.GetType(), message), out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                messages[(c.GetType(), message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (Exception e) { Report(e); }
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awaken(c);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (building || wasActive == isActive) return;
            if (isActive) AwakeTree(go);
            else StopCoroutines(go);
        }

        private static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner.gameObject == go) c.done = true;
            }
            foreach (Transform child in go.transform.children) StopCoroutines(child.gameObject);
        }

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.resumeFrame = frame + 1;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? now + w.seconds : now;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = source.active;
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                // MemberwiseClone is shallow, so references to objects in the source tree and
                // reference members such as a Button's onClick stay shared with the original.
                // Unity's Instantiate remaps references inside the copied hierarchy.
                Component twin = (Component)c.CloneRaw();
                twin.gameObject = copy;
                if (twin is MonoBehaviour b) { b.awoken = false; b.started = false; }
                copy.components.Add(twin);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            }
            Forget(go);
            Transform parent = go.transform.parentTransform;
            if (parent is null) roots.Remove(go);
            else parent.children.Remove(go.transform);
        }

        private static void Forget(GameObject go)
        {
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Coroutine c in coroutines)
            {
                if (c.owner.gameObject == go) c.done = true;
            }
        }
    }
}
