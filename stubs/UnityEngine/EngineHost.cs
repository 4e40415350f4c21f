// The host that plays the Unity engine's part for the stand-in (not Unity API): the frame loop,
// the lifecycle, coroutines, destruction and the input the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated game loop over registered objects and behaviours. Each Frame advances time
    /// and gives Start to live behaviours that have not started. It then runs FixedUpdate, physics,
    /// Update, coroutines waiting on a frame, OnAnimatorMove, LateUpdate and OnGUI, then
    /// end-of-frame coroutines. Last, it performs destroys whose time has come and drops destroyed
    /// entries. Messages are found by reflection, cached per type, name and argument type, and a
    /// message returning an IEnumerator starts a coroutine. Flags on each behaviour keep Awake to
    /// one call and OnEnable and OnDisable paired, and a coroutine is a stack of enumerators
    /// stepped until one yields a non-enumerator.
    /// </summary>
    public static class EngineHost
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static bool s_InFrame;

        /// <summary>Where PlayerPrefs are saved (Application.persistentDataPath).</summary>
        public static string DataPath { get; set; } = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SniperGame");

        internal static bool InFrame { get { return s_InFrame; } }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.Where(go => !go.m_Destroyed).ToArray();
        }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            s_Behaviours.Add(mb);
            Activate(mb);
        }

        internal static void Track(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        /// <summary>Awake, OnEnable and OnDisable for every behaviour under go whose state changed.</summary>
        internal static void RefreshActivation(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Activate(mb);
            foreach (var child in go.transform.m_Children.ToArray()) RefreshActivation(child.gameObject);
        }

        static void Activate(MonoBehaviour mb)
        {
            var go = mb.m_GameObject;
            if (!go.activeInHierarchy)
            {
                if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); StopCoroutines(mb); }
                return;
            }
            if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
            if (mb.m_Destroyed || !go.activeInHierarchy) return;
            bool on = mb.enabled;
            if (on && !mb.m_EnableCalled) { mb.m_EnableCalled = true; Call(mb, "OnEnable"); }
            else if (!on && mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
        }

        /// <summary>A method by name on the type or its bases, public or not, taking no argument or the value.</summary>
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value))))
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMessage(mb.GetType(), name, null);
            if (m == null || m.GetParameters().Length != 0) return;
            object result;
            try { result = m.Invoke(mb, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.m_GameObject.activeInHierarchy; }

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            s_InFrame = true;
            try
            {
                Time.Advance(dt);
                foreach (var mb in s_Behaviours.ToArray())
                    if (Live(mb) && !mb.m_Started) { mb.m_Started = true; Call(mb, "Start"); }
                // FixedUpdate runs exactly once per Frame whatever dt is, unlike Unity, which runs
                // it zero or more times to keep a fixed timestep.
                Phase("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
                Phase("Update");
                ResumeCoroutines(false);
                // The animators' update: OnAnimatorMove on the behaviours beside an enabled Animator.
                foreach (var mb in s_Behaviours.ToArray())
                    if (Live(mb) && mb.m_Started && mb.GetComponent<Animator>() is Animator a && a.enabled) Call(mb, "OnAnimatorMove");
                Phase("LateUpdate");
                Phase("OnGUI");
                ResumeCoroutines(true);
                SceneManagement.SceneManager.EndOfFrame();
                foreach (var pair in s_DestroyQueue.ToArray())
                    if (pair.Value <= Time.time) { s_DestroyQueue.Remove(pair); DestroyNow(pair.Key); }
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
                s_Objects.RemoveAll(go => go.m_Destroyed);
                Input.EndFrame();
            }
            finally { s_InFrame = false; }
        }

        public static void Frames(int n, float dt = 1f / 60f)
        {
            for (int i = 0; i < n; i++) Frame(dt);
        }

        static void Phase(string name)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (Live(mb) && mb.m_Started) Call(mb, name);
        }

        /// <summary>Drops every object, coroutine, scene and in-memory pref, sets the screen back to 800x480 and serves no address; the next pref read loads the saved file.</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            Time.ResetClock();
            Input.ResetAll();
            Screen.SetResolution(800, 480, true);
            WWW.Served.Clear();
            PlayerPrefs.Unload();
            Resources.ClearCache();
            SceneManagement.SceneManager.ResetScenes();
            Application.ResetRecords();
            Networking.NetworkManager.ResetNetwork();
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                DisableTree(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb) { Finish(mb); }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DisableTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
            foreach (var child in go.transform.m_Children.ToArray()) DisableTree(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) Finish(mb);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            foreach (var child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
        }

        static void Finish(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Call(mb, "OnDisable"); }
            StopCoroutines(mb);
            if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
        }

        /// <summary>Destroys the scene's objects, keeping those marked DontDestroyOnLoad.</summary>
        internal static void UnloadScene()
        {
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroy) DestroyNow(go);
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        // Coroutines: a stack of enumerators; yield null waits a frame, WaitForEndOfFrame the end of
        // the frame, a nested IEnumerator or Coroutine its end, an AsyncOperation until done; a yielded
        // IEnumerator (a WWW among them) runs as a nested one.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = owner };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines.Where(c => c.m_Owner == owner).ToArray()) { co.m_Done = true; s_Coroutines.Remove(co); }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if ((co.m_Waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.m_Frame == Time.frameCount) continue;
                if (!Ready(co.m_Waiting)) continue;
                Step(co);
            }
        }

        static bool Ready(object waiting)
        {
            if (waiting is Coroutine c) return c.m_Done;
            if (waiting is AsyncOperation op) return op.isDone;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (co.m_Stack.Count > 0)
            {
                var top = co.m_Stack.Peek();
                if (!top.MoveNext())
                {
                    co.m_Stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Waiting = current;
                co.m_Frame = Time.frameCount;
                return;
            }
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }
    }
}
