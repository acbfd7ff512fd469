// Stand-in for Unity's assets and media components (not the real UnityEngine): text assets, sprites, textures,
// sprite renderers, audio sources, the camera, WWW (fetching with HttpClient) and AndroidJavaClass, which calls the
// Java side of the game's Android plug-in as it stands in stubs/Plugins.
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_strText;

        public TextAsset(string text) { m_strText = text; }
        public string text { get { return m_strText; } }
    }

    public class Sprite : Object
    {
        internal Sprite(string name)
        {
            this.name = name;
            Resources.s_lstAssets.Add(this);
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;

        internal override string State()
        {
            return (sprite ? sprite.name : "") + (color == Color.white ? "" : " " + color) + (m_bEnabled ? "" : " hidden");
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        private bool m_bPlayed;

        public bool isPlaying { get { return m_bPlayed; } }
        /// <summary>
        /// Play only sets a flag, so isPlaying stays true from then on, unlike Unity, where it
        /// turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() { m_bPlayed = true; }

        internal override string State() { return "volume " + volume + (m_bPlayed ? " played" : ""); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Engine.AllObjects().Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        // orthographic, 100 pixels to a world unit, centred on the camera
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - Screen.width / 2) / 100 + p.x, (position.y - Screen.height / 2) / 100 + p.y, p.z + position.z);
        }
    }

    public class WWW
    {
        private static readonly HttpClient s_clsClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<byte[]> m_task;

        public WWW(string url)
        {
            m_task = Fetch(url);
        }

        private static async Task<byte[]> Fetch(string url)
        {
            using (HttpResponseMessage response = await s_clsClient.GetAsync(url))
            {
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        internal void Wait()
        {
            try { m_task.Wait(TimeSpan.FromSeconds(10)); }
            catch (AggregateException) { }
        }

        public bool isDone { get { return m_task.IsCompleted; } }
        public string error
        {
            get
            {
                if (!m_task.IsCompleted) return null;
                return m_task.IsFaulted ? m_task.Exception.InnerException.Message : null;
            }
        }
        public byte[] bytes { get { return m_task.IsCompletedSuccessfully ? m_task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                // the size stands in a PNG's header; anything else is Unity's 8 x 8 "?" texture
                bool bPng = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return new Texture2D { width = bPng ? BigEndian(b, 16) : 8, height = bPng ? BigEndian(b, 20) : 8 };
            }
        }

        private static int BigEndian(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class AndroidJavaClass
    {
        private readonly Type m_clsType;

        public AndroidJavaClass(string className)
        {
            // The class name is looked up as a C# type in this assembly, and calls go to its
            // public static methods by reflection; Unity reaches a Java class through JNI, and
            // failures there raise AndroidJavaException rather than a plain Exception.
            m_clsType = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (m_clsType == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        private object Invoke(string methodName, object[] args)
        {
            MethodInfo m = m_clsType.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
