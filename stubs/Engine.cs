// Stand-in for the Unity player loop: scene loading, the object lifecycle (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnApplicationQuit), Invoke and coroutines on scaled time,
// Instantiate, Destroy, messages, and the lines that the console would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Output = new List<string>();
        public static bool quitRequested;
        internal static float realTime, scaledTime;
        static int frame;
        static bool deferred;
        static string pendingScene;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<(float at, MonoBehaviour owner, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Print(string line) => Output.Add(line);

        public static void Report(Exception e)
        {
            if (e is TargetInvocationException t) e = t.InnerException;
            Print("exception: " + e.GetType().Name + ": " + e.Message);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Remove(go);
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            Output.Clear();
            pendingScene = null;
            quitRequested = false;
            realTime = scaledTime = 0f;
            Time.timeScale = 1f;
            Input.key = null;
            Input.buttonPressed = Input.buttonReleased = false;
        }

        // Loads a scene at once: everything not kept is disabled and destroyed, the scene's objects are
        // created with Awake deferred, then Awake and OnEnable run in creation order.
        public static void Load(string sceneName)
        {
            (Scene scene, Action build) = SceneManager.Find(sceneName);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Remove(go);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            Print("scene: " + scene.name);
            SceneManager.active = scene;
            int first = components.Count;
            deferred = true;
            try { build(); }
            finally { deferred = false; }
            foreach (Component c in components.GetRange(first, components.Count - first))
                if (c is MonoBehaviour b && !b.destroyed && b.gameObject.activeInHierarchy) Activate(b);
        }

        internal static void LoadLater(string sceneName) => pendingScene = sceneName;

        public static void Frame(float realDelta)
        {
            frame++;
            realTime += realDelta;
            Time.deltaTime = realDelta * Time.timeScale;
            scaledTime += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
                if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Live())
                if (b.live && b.enabled && b.started) Call(b, "Update");
            List<(float at, MonoBehaviour owner, string method)> due = invokes.FindAll(i => i.at <= scaledTime);
            due.Sort((x, y) => x.at.CompareTo(y.at));
            foreach ((float at, MonoBehaviour owner, string method) i in due)
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.steppedFrame != frame && c.resumeAt <= scaledTime) Step(c);
            foreach (MonoBehaviour b in Live())
                if (b.live && b.enabled && b.started) Call(b, "LateUpdate");
            foreach (GameObject go in doomed.ToArray()) Remove(go);
            doomed.Clear();
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                Load(next);
            }
        }

        /// <summary>
        /// Only OnApplicationQuit is sent; Unity then tears the objects down, sending OnDisable and
        /// OnDestroy as well.
        /// </summary>
        public static void Quit()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, "OnApplicationQuit");
        }

        public static IEnumerable<Component> Components => components.FindAll(c => !c.destroyed);

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (Component c in components)
                if (c is MonoBehaviour b && b.live) live.Add(b);
            return live;
        }

        // Calls a message method (private too) by name; an exception in it is printed and the caller goes on.
        internal static bool Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method, args.Length), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == method && candidate.GetParameters().Length == args.Length) m = candidate;
                methods[(type, method, args.Length)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e); }
            return true;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            components.Add(c);
            if (!deferred && c is MonoBehaviour b && c.gameObject.activeInHierarchy) Activate(b);
        }

        static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour b)
        {
            coroutines.RemoveAll(c => ReferenceEquals(c.owner, b));
            if (!b.live) return;
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            List<bool> before = tree.ConvertAll(o => o.activeInHierarchy);
            go.active = value;
            if (deferred) return;
            for (int i = 0; i < tree.Count; i++)
                if (before[i] != tree[i].activeInHierarchy)
                    foreach (Component c in tree[i].components.ToArray())
                        if (c is MonoBehaviour b)
                        {
                            if (value) Activate(b);
                            else Deactivate(b);
                        }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        internal static void Destroy(GameObject go)
        {
            if (!doomed.Contains(go)) doomed.Add(go);
        }

        /// <summary>
        /// Sends OnDisable but no OnDestroy, unlike Unity, which calls OnDestroy on each destroyed
        /// script that had been awoken.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b) Deactivate(b);
                c.destroyed = true;
            }
            components.RemoveAll(c => ReferenceEquals(c.gameObject, go));
            invokes.RemoveAll(i => ReferenceEquals(i.owner.gameObject, go));
            go.destroyed = go.transform.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static GameObject Find(string name) => objects.Find(o => o.name == name && o.activeInHierarchy);

        internal static Camera MainCamera()
        {
            foreach (Component c in components)
                if (c is Camera cam && cam.enabled && cam.gameObject.tag == "MainCamera" && cam.gameObject.activeInHierarchy) return cam;
            return null;
        }

        internal static void Send(GameObject go, string method, object value, bool children)
        {
            List<GameObject> tree = new List<GameObject>();
            if (children) Collect(go, tree);
            else tree.Add(go);
            foreach (GameObject o in tree)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components.ToArray())
                        if (c is MonoBehaviour && (value == null || !Call(c, method, value))) Call(c, method);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((scaledTime + time, owner, method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Any yielded value other than WaitForSeconds resumes on the next frame, so yielding a
            // nested IEnumerator or Coroutine does not wait for it to finish as it does in Unity.
            c.resumeAt = scaledTime + (c.routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        // Clones an object with its children and components; references inside the clone are pointed
        // at the cloned parts. Awake runs after the pose is set, if the clone is active.
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasDeferred = deferred;
            deferred = true;
            int first = components.Count;
            GameObject clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position ?? original.transform.position;
            clone.transform.rotation = rotation ?? original.transform.rotation;
            foreach (Component c in components.GetRange(first, components.Count - first))
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            deferred = wasDeferred;
            if (!deferred)
                foreach (Component c in components.GetRange(first, components.Count - first))
                    if (c is MonoBehaviour b && b.gameObject.activeInHierarchy) Activate(b);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                Component copy = c.Copy();
                copy.gameObject = clone;
                if (copy is Behaviour b) b.awoken = b.started = b.live = false;
                map[c] = copy;
                clone.components.Add(copy);
                components.Add(copy);
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parent = clone.transform;
                childClone.transform.localPosition = child.localPosition;
                childClone.transform.localRotation = child.localRotation;
            }
            return clone;
        }
    }
}
