// The host's handle on the engine stand-in (Unity has no such class; no game code calls it): what Unity's player,
// its scene files and the person at the device do. Register and load scenes, step frames, press keys, move the
// pointer and touches, name the UI object under the pointer, click, read the log, and print the live hierarchy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using com.gardetro.water.drop;

namespace UnityEngine
{
    public static class Host
    {
        static Host()
        {
            // Unity's Mono runtime has the Windows code pages (ExcelDataReader asks for 1252)
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            Application.s_strPersistentDataPath = Path.Combine(Path.GetTempPath(), "DeviceGears");
            Directory.CreateDirectory(Application.s_strPersistentDataPath);
        }

        public static IReadOnlyList<string> Log { get { return Engine.s_lstLog; } }
        public static IReadOnlyList<string> OpenedURLs { get { return Engine.s_lstOpenedURLs; } }
        public static Action<string> Echo { set { Engine.s_fnEcho = value; } }
        public static string Scene { get { return Engine.s_strScene; } }

        public static string DataPath { get { return Application.s_strDataPath; } set { Application.s_strDataPath = value; } }
        public static string PersistentDataPath
        {
            get { return Application.s_strPersistentDataPath; }
            set { Application.s_strPersistentDataPath = value; Directory.CreateDirectory(value); }
        }
        public static RuntimePlatform Platform { set { Application.s_ePlatform = value; } }
        public static void Seed(int seed) { Random.InitState(seed); }

        public static void RegisterScene(string name, Action builder) { Engine.s_dicScenes[name] = builder; }
        public static void LoadScene(string name) { Engine.LoadScene(name); }

        // takes a built object out of the scene: it becomes a prefab, which only copies bring to life
        public static T Prefab<T>(T obj) where T : Object
        {
            Engine.MakePrefab(obj is GameObject ? (GameObject)(Object)obj : ((Component)(Object)obj).gameObject);
            return obj;
        }

        public static Sprite MakeSprite(string name) { return new Sprite(name); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        public static void Key(KeyCode key)
        {
            bool bHeld = Input.s_setHeld.Contains(key);
            Input.s_setHeld.Add(key);
            Input.s_setDown.Add(key);
            Engine.Frame();
            if (!bHeld) Input.s_setHeld.Remove(key);
        }

        public static void Hold(KeyCode key)
        {
            Input.s_setHeld.Add(key);
            Input.s_setDown.Add(key);
            Engine.Frame();
        }

        public static void Release(KeyCode key)
        {
            Input.s_setHeld.Remove(key);
            Engine.Frame();
        }

        public static void Down(float x, float y, GameObject hovered = null) { Pointer(x, y, hovered, true); }
        public static void Move(float x, float y, GameObject hovered = null) { Pointer(x, y, hovered, Input.s_bMouseHeld); }
        public static void Up(float x, float y, GameObject hovered = null) { Pointer(x, y, hovered, false); }

        private static void Pointer(float x, float y, GameObject hovered, bool bHeld)
        {
            Input.s_vMouse = new Vector3(x, y, 0);
            Input.s_bMouseHeld = bHeld;
            UICamera.hoveredObject = hovered;
            Engine.Frame();
        }

        // two fingers around the centre of the screen spread apart by distance pixels (closer when negative)
        public static void Pinch(float distance)
        {
            Vector2 c = new Vector2(Screen.width / 2, Screen.height / 2), d = new Vector2(100, 0);
            Touches(c - d, c + d);
            d.x += distance / 2;
            Touches(c - d, c + d);
            Input.s_lstTouches.Clear();
            Engine.Frame();
        }

        private static void Touches(Vector2 p1, Vector2 p2)
        {
            Input.s_lstTouches.Clear();
            Input.s_lstTouches.Add(new Touch { fingerId = 0, position = p1 });
            Input.s_lstTouches.Add(new Touch { fingerId = 1, position = p2 });
            Engine.Frame();
        }

        // a UGUI Button or Toggle as its listeners are wired, else NGUI's OnClick to the object
        public static void Click(GameObject go)
        {
            UI.Button button = go.GetComponent<UI.Button>();
            UI.Toggle toggle = go.GetComponent<UI.Toggle>();
            if (!go.activeInHierarchy) Debug.Log(go.name + " is not active");
            else if (button) button.onClick.Invoke();
            else if (toggle) toggle.isOn = !toggle.isOn;
            else UICamera.Notify(go, "OnClick");
            Engine.Frame();
        }

        // the live hierarchy with the state of each component: the renderer's stand-in
        public static string Show(GameObject go = null)
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in go == null ? Engine.s_lstRoots.ToList() : new List<GameObject> { go }) Show(root.transform, 0, sb);
            return sb.ToString();
        }

        private static void Show(Transform t, int nDepth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy) return;
            IEnumerable<string> parts = t.gameObject.m_lstComponents.Select(c =>
            {
                string s = c.State();
                return c is Transform ? s : s.Length == 0 ? c.GetType().Name : c.GetType().Name + " " + s;
            }).Where(s => s.Length > 0);
            sb.Append(new string(' ', nDepth * 2)).Append(t.gameObject.name).Append(" : ").AppendLine(string.Join(", ", parts));
            foreach (Transform c in t.m_lstChildren.ToArray()) Show(c, nDepth + 1, sb);
        }

        // a new start of the player: every object, scene, input and stand-in state goes
        public static void Reset()
        {
            Engine.Unload(true);
            Engine.s_lstLog.Clear();
            Engine.s_lstOpenedURLs.Clear();
            Engine.s_strScene = null;
            Input.s_setHeld.Clear();
            Input.s_setDown.Clear();
            Input.s_lstTouches.Clear();
            Input.s_bMouseHeld = Input.s_bMouseWasHeld = false;
            Time.timeScale = 1;
            Time.s_fTime = Time.s_fRealtime = 0;
            Physics2D.Reset();
            UICamera.Reset();
            FingerGestures.Reset();
            AdstirAPI.Reset();
            NativeUtils.Reset();
            GooglePlayIABPlugin.Reset();
            Application.s_ePlatform = RuntimePlatform.Android;
        }
    }
}
