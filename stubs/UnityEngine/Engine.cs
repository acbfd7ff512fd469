// Stand-in for the Unity player loop (not the real UnityEngine): scenes, the lifecycle of components
// (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable, OnDestroy), messages, coroutines, copies,
// destroys, and the static Time, Input, Application, Screen, Debug, Resources and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_lstRoots = new List<GameObject>();
        internal static readonly Dictionary<string, Action> s_dicScenes = new Dictionary<string, Action>();
        internal static readonly List<string> s_lstLog = new List<string>();
        internal static readonly List<string> s_lstOpenedURLs = new List<string>();
        internal static Action<string> s_fnEcho;
        internal static string s_strScene;

        private static string s_strPendingScene;
        private static bool s_bInFrame;
        private static bool s_bBuilding;
        private static readonly List<Object> s_lstDestroy = new List<Object>();
        private static readonly List<MonoBehaviour> s_lstStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_lstCoroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_dicMethods = new Dictionary<(Type, string), MethodInfo>();

        #region log
        internal static void Print(string line)
        {
            s_lstLog.Add(line);
            if (s_fnEcho != null) s_fnEcho(line);
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            // An exception thrown by a script becomes one log line with its type, message and
            // first stack frame, and play goes on; Unity logs the whole stack trace.
            string strWhere = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Print(e.GetType().Name + ": " + e.Message + " " + strWhere);
        }
        #endregion

        #region hierarchy
        internal static void AddRoot(GameObject go)
        {
            go.m_bSceneRoot = true;
            s_lstRoots.Add(go);
        }

        internal static void MakePrefab(GameObject go)
        {
            go.m_bSceneRoot = false;
            s_lstRoots.Remove(go);
        }

        internal static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            for (; t.m_clsParent != null; t = t.m_clsParent)
            {
                if (t.gameObject.m_bDestroyed) return false;
            }
            return t.gameObject.m_bSceneRoot && !t.gameObject.m_bDestroyed;
        }

        internal static void Reparent(Transform t, Transform newParent)
        {
            bool bInScene = InScene(t.gameObject);
            if (t.m_clsParent != null) t.m_clsParent.m_lstChildren.Remove(t);
            else if (t.gameObject.m_bSceneRoot) { s_lstRoots.Remove(t.gameObject); t.gameObject.m_bSceneRoot = false; }
            t.m_clsParent = newParent;
            if (newParent != null) newParent.m_lstChildren.Add(t);
            else if (bInScene) AddRoot(t.gameObject);
        }

        internal static GameObject Find(string path)
        {
            string[] parts = path.Split('/').Where(p => p.Length > 0).ToArray();
            if (parts.Length == 0) return null;
            string strRest = string.Join("/", parts.Skip(1));
            foreach (GameObject root in s_lstRoots)
            {
                if (root.name != parts[0]) continue;
                Transform t = root.transform.Find(strRest);
                if (t != null) return t.gameObject;
            }
            if (parts.Length == 1)
            {
                foreach (GameObject go in AllObjects())
                {
                    if (go.name == parts[0] && go.activeInHierarchy) return go;
                }
            }
            return null;
        }

        internal static List<GameObject> AllObjects()
        {
            List<GameObject> lst = new List<GameObject>();
            foreach (GameObject root in s_lstRoots.ToArray()) Walk(root.transform, lst);
            return lst;
        }

        private static void Walk(Transform t, List<GameObject> lst)
        {
            lst.Add(t.gameObject);
            foreach (Transform c in t.m_lstChildren.ToArray()) Walk(c, lst);
        }
        #endregion

        #region messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (s_dicMethods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
                if (m != null) break;
            }
            s_dicMethods[(type, name)] = m;
            return m;
        }

        internal static bool Call(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool bReceived = false;
            foreach (Component c in go.m_lstComponents.ToArray())
            {
                if (c is MonoBehaviour && !c.m_bDestroyed) bReceived |= Call(c, name, arg);
            }
            return bReceived;
        }
        #endregion

        #region lifecycle
        // Brings every component under go in line with whether its object is live: Awake once, OnEnable / OnDisable
        // on change, Start queued. Children come before their parent, as the game's dialogs expect.
        internal static void Refresh(GameObject go)
        {
            if (s_bBuilding) return;
            foreach (Transform t in go.transform.m_lstChildren.ToArray()) Refresh(t.gameObject);
            foreach (Component c in go.m_lstComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_bDestroyed) continue;
                bool bLive = !go.m_bDestroyed && go.activeInHierarchy && InScene(go);
                if (bLive && !mb.m_bAwoken)
                {
                    mb.m_bAwoken = true;
                    Call(mb, "Awake");
                    bLive = !go.m_bDestroyed && go.activeInHierarchy && InScene(go);
                }
                bool bShould = bLive && mb.m_bEnabled && !mb.m_bDestroyed;
                if (bShould && !mb.m_bLive)
                {
                    mb.m_bLive = true;
                    if (!mb.m_bStarted && !s_lstStart.Contains(mb)) s_lstStart.Add(mb);
                    Call(mb, "OnEnable");
                }
                else if (!bShould && mb.m_bLive)
                {
                    mb.m_bLive = false;
                    Call(mb, "OnDisable");
                }
            }
        }

        private static void RunStarts()
        {
            for (int nPass = 0; nPass < 10 && s_lstStart.Count > 0; nPass++)
            {
                MonoBehaviour[] lst = s_lstStart.ToArray();
                s_lstStart.Clear();
                foreach (MonoBehaviour mb in lst)
                {
                    if (mb.m_bDestroyed || mb.m_bStarted) continue;
                    if (!mb.m_bLive) { s_lstStart.Add(mb); continue; }
                    mb.m_bStarted = true;
                    Call(mb, "Start");
                }
                if (s_lstStart.All(mb => !mb.m_bLive)) break;
            }
        }

        private static void CallAll(string name)
        {
            foreach (GameObject go in AllObjects())
            {
                foreach (Component c in go.m_lstComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_bLive && mb.m_bStarted && !mb.m_bDestroyed) Call(mb, name);
                }
            }
        }

        internal static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
            // This marks the root of whatever hierarchy the object is in; Unity keeps only root
            // objects across loads and warns for an object that has a parent.
            go.transform.root.gameObject.m_bDontDestroy = true;
        }

        internal static void Destroy(Object o)
        {
            if (Object.IsDead(o)) return;
            if (s_bInFrame) { if (!s_lstDestroy.Contains(o)) s_lstDestroy.Add(o); }
            else DestroyNow(o);
        }

        private static void DestroyNow(Object o)
        {
            if (Object.IsDead(o)) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.m_bLive) { mb.m_bLive = false; Call(mb, "OnDisable"); }
                if (mb != null && mb.m_bAwoken) Call(mb, "OnDestroy");
                c.m_bDestroyed = true;
                c.gameObject.m_lstComponents.Remove(c);
                return;
            }
            go.m_bDestroyed = true;
            Refresh(go);
            foreach (GameObject x in Subtree(go))
            {
                foreach (Component c in x.m_lstComponents.ToArray())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).m_bAwoken) Call(c, "OnDestroy");
                    c.m_bDestroyed = true;
                }
                x.m_bDestroyed = true;
            }
            Transform t = go.transform;
            if (t.m_clsParent != null) t.m_clsParent.m_lstChildren.Remove(t);
            else s_lstRoots.Remove(go);
        }

        private static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> lst = new List<GameObject>();
            Walk(go.transform, lst);
            return lst;
        }
        #endregion

        #region copies
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, null, map);
            clone.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            AddRoot(clone);
            clone.transform.position = position ?? src.transform.position;
            clone.transform.rotation = rotation ?? src.transform.rotation;
            clone.transform.localScale = src.transform.localScale;
            Refresh(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0], false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_bActiveSelf = src.m_bActiveSelf;
            go.transform.m_vLocalPosition = src.transform.m_vLocalPosition;
            go.transform.m_qLocalRotation = src.transform.m_qLocalRotation;
            go.transform.m_vLocalScale = src.transform.m_vLocalScale;
            go.transform.m_clsParent = parent;
            if (parent != null) parent.m_lstChildren.Add(go.transform);
            foreach (Component c in src.m_lstComponents)
            {
                if (c is Transform || c.m_bDestroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform t in src.transform.m_lstChildren) CloneTree(t.gameObject, go.transform, map);
            return go;
        }

        // Unity copies serialized fields: public or [SerializeField] ones of scripts, every field of engine types;
        // references into the copied hierarchy point at the copies.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool bEngineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!bEngineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null) { Object copy; return map.TryGetValue(o, out copy) ? copy : o; }
            Array a = value as Array;
            if (a == null) return value;
            Array b = (Array)a.Clone();
            if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
            }
            return b;
        }
        #endregion

        #region coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_clsOwner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.m_bDone = true;
                return c;
            }
            c.m_stkRoutine.Push(routine);
            Advance(c);
            if (!c.m_bDone) s_lstCoroutines.Add(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            while (c.m_stkRoutine.Count > 0)
            {
                IEnumerator top = c.m_stkRoutine.Peek();
                bool bMore;
                try { bMore = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.m_bDone = true; return; }
                if (!bMore) { c.m_stkRoutine.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.m_stkRoutine.Push((IEnumerator)y); continue; }
                // A yielded WWW blocks the frame for up to ten seconds, so the download has
                // finished or been given up by the next frame, when the coroutine resumes; Unity
                // never blocks for it. Any other yield that is not a Coroutine, null included,
                // waits exactly one frame, so timed waits such as Unity's WaitForSeconds add no
                // delay here.
                if (y is WWW) ((WWW)y).Wait();
                c.m_clsWaitFor = y as Coroutine;
                return;
            }
            c.m_bDone = true;
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine c in s_lstCoroutines.ToArray())
            {
                if (c.m_clsOwner.m_bDestroyed || !c.m_clsOwner.gameObject.activeInHierarchy) c.m_bDone = true;
                else if (c.m_clsWaitFor == null || c.m_clsWaitFor.m_bDone) Advance(c);
                if (c.m_bDone) s_lstCoroutines.Remove(c);
            }
        }
        #endregion

        #region frames and scenes
        internal static void Frame()
        {
            s_bInFrame = true;
            // Each frame advances time by a fixed 1/60 second scaled by timeScale, and FixedUpdate
            // runs once a frame whenever time moves; in Unity, deltaTime follows real frame time
            // and FixedUpdate can run zero or several times in a frame.
            Time.s_fDeltaTime = Time.FIXED_DELTA_TIME * Time.timeScale;
            Time.s_fTime += Time.deltaTime;
            // realtimeSinceStartup also grows by exactly 1/60 a frame instead of by wall-clock
            // time, so FingerGestures' held times and swipe speeds are counted in frames: a
            // release 30 frames after the press reports 0.5 seconds.
            Time.s_fRealtime += Time.FIXED_DELTA_TIME;
            Time.s_nFrameCount++;
            RunStarts();
            if (Time.deltaTime > 0) CallAll("FixedUpdate");
            Physics2D.Step();
            // NGUI and FingerGestures take the input in their own Update, after physics
            Input.BeginFrame();
            UICamera.Dispatch();
            FingerGestures.Dispatch();
            CallAll("Update");
            StepCoroutines();
            // OnGUI gets one call a frame here; Unity calls it at least twice, for layout and
            // repaint, plus once for each input event.
            CallAll("OnGUI");
            while (s_lstDestroy.Count > 0)
            {
                Object o = s_lstDestroy[0];
                s_lstDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            Input.EndFrame();
            s_bInFrame = false;
            if (s_strPendingScene != null) LoadNow(s_strPendingScene);
        }

        internal static void LoadScene(string name)
        {
            if (!s_dicScenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            if (s_bInFrame) s_strPendingScene = name;
            else LoadNow(name);
        }

        private static void LoadNow(string name)
        {
            s_strPendingScene = null;
            Unload(false);
            s_strScene = name;
            s_bBuilding = true;
            try { s_dicScenes[name](); }
            finally { s_bBuilding = false; }
            foreach (GameObject root in s_lstRoots.ToArray()) Refresh(root);
        }

        internal static void Unload(bool bAll)
        {
            foreach (GameObject root in s_lstRoots.ToArray())
            {
                if (bAll || !root.m_bDontDestroy) DestroyNow(root);
            }
            s_lstDestroy.Clear();
            s_lstStart.RemoveAll(mb => mb.m_bDestroyed);
            s_lstCoroutines.RemoveAll(c => c.m_clsOwner.m_bDestroyed);
        }
        #endregion
    }

    public static class Time
    {
        internal const float FIXED_DELTA_TIME = 1.0f / 60;
        internal static float s_fDeltaTime = FIXED_DELTA_TIME;
        internal static float s_fTime;
        internal static float s_fRealtime;
        internal static int s_nFrameCount;

        public static float timeScale = 1;
        public static float deltaTime { get { return s_fDeltaTime; } }
        public static float time { get { return s_fTime; } }
        public static float realtimeSinceStartup { get { return s_fRealtime; } }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Alpha1 = 49,
        Alpha3 = 51,
        A = 97,
        B = 98,
        M = 109,
        Q = 113,
        RightArrow = 275,
        LeftArrow = 276,
        Home = 278,
        End = 279,
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_setHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_setDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> s_lstTouches = new List<Touch>();
        internal static Vector3 s_vMouse;
        internal static bool s_bMouseHeld;
        internal static bool s_bMouseWasHeld;
        internal static bool s_bMouseDown;
        internal static bool s_bMouseUp;

        public static bool GetKey(KeyCode key) { return s_setHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_setDown.Contains(key); }
        public static Vector3 mousePosition { get { return s_vMouse; } }
        public static int touchCount { get { return s_lstTouches.Count; } }
        public static Touch GetTouch(int index) { return s_lstTouches[index]; }

        internal static void BeginFrame()
        {
            s_bMouseDown = s_bMouseHeld && !s_bMouseWasHeld;
            s_bMouseUp = !s_bMouseHeld && s_bMouseWasHeld;
        }

        internal static void EndFrame()
        {
            s_setDown.Clear();
            s_bMouseWasHeld = s_bMouseHeld;
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        /// <summary>
        /// The platform starts as Android, where Unity reports the device the game runs on.
        /// </summary>
        internal static RuntimePlatform s_ePlatform = RuntimePlatform.Android;
        internal static string s_strDataPath = "";
        internal static string s_strPersistentDataPath = "";

        public static RuntimePlatform platform { get { return s_ePlatform; } }
        public static string dataPath { get { return s_strDataPath; } }
        public static string persistentDataPath { get { return s_strPersistentDataPath; } }

        public static void OpenURL(string url)
        {
            Engine.s_lstOpenedURLs.Add(url);
            Engine.Print("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1136 by 640; Unity reports the real window or device size.
        /// </summary>
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// LogError prints exactly as Log does, with nothing to mark it as an error, whereas Unity
        /// logs it as an error entry with a stack trace.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Resources
    {
        internal static readonly List<Object> s_lstAssets = new List<Object>();

        /// <summary>
        /// Only assets that added themselves to s_lstAssets, such as Sprite, come back; Unity's
        /// FindObjectsOfTypeAll also returns loaded scene objects, components and hidden objects.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return s_lstAssets.OfType<T>().ToArray(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
