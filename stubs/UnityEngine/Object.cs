// Stand-in for Unity's object model (not the real UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Lifecycle, messages, destroys and copies are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity rejects a tag that is not defined; this stub's GameObject keeps any string in tag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool m_bDestroyed;
        [NonSerialized] private string m_strName = "";

        public virtual string name { get { return m_strName; } set { m_strName = value; } }

        internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

        public static implicit operator bool(Object o) { return !IsDead(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool bDeadA = IsDead(a), bDeadB = IsDead(b);
            if (bDeadA || bDeadB) return bDeadA && bDeadB;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && IsDead(this)); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Engine.Destroy(o); }
        public static void DontDestroyOnLoad(Object o) { Engine.DontDestroyOnLoad(o); }
        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_lstComponents = new List<Component>();
        [NonSerialized] internal Transform m_clsTransform;
        [NonSerialized] internal bool m_bActiveSelf = true;
        [NonSerialized] internal bool m_bSceneRoot;
        [NonSerialized] internal bool m_bDontDestroy;
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name, params Type[] components) : this(name, components, true) { }

        internal GameObject(string name, Type[] components, bool bRoot)
        {
            this.name = name;
            m_clsTransform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(m_clsTransform);
            if (bRoot) Engine.AddRoot(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        public Transform transform { get { return m_clsTransform; } }
        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_bActiveSelf && (m_clsTransform.m_clsParent == null || m_clsTransform.m_clsParent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            m_bActiveSelf = value;
            Engine.Refresh(this);
        }

        public static GameObject Find(string name) { return Engine.Find(name); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_clsGameObject = this;
            m_lstComponents.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_lstComponents)
            {
                if (c is T && !c.m_bDestroyed) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> lst = new List<T>();
            foreach (Component c in m_lstComponents)
            {
                if (c is T && !c.m_bDestroyed) lst.Add((T)(object)c);
            }
            return lst.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> lst = new List<T>();
            Collect(this, includeInactive, lst);
            return lst.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> lst)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            lst.AddRange(go.GetComponents<T>());
            foreach (Transform t in go.m_clsTransform.m_lstChildren.ToArray()) Collect(t.gameObject, includeInactive, lst);
        }

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_clsTransform; t != null; t = t.m_clsParent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            bool bReceived = false;
            for (Transform t = m_clsTransform; t != null; t = t.m_clsParent)
            {
                bReceived |= Engine.Send(t.gameObject, methodName, value);
            }
            if (!bReceived) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_clsGameObject;

        public GameObject gameObject { get { return m_clsGameObject; } }
        public Transform transform { get { return m_clsGameObject == null ? null : m_clsGameObject.m_clsTransform; } }
        public override string name
        {
            get { return m_clsGameObject == null ? "" : m_clsGameObject.name; }
            set { m_clsGameObject.name = value; }
        }
        public string tag { get { return m_clsGameObject.tag; } set { m_clsGameObject.tag = value; } }

        public T GetComponent<T>() { return m_clsGameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_clsGameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_clsGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_clsGameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { m_clsGameObject.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName, object value = null) { m_clsGameObject.SendMessageUpwards(methodName, value); }

        // what the host's "show" prints for this component; empty prints the type name only
        internal virtual string State() { return ""; }
    }

    public class Behaviour : Component
    {
        internal bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (this is MonoBehaviour && m_clsGameObject != null) Engine.Refresh(m_clsGameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_bAwoken;
        [NonSerialized] internal bool m_bLive;
        [NonSerialized] internal bool m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_clsOwner;
        internal readonly Stack<IEnumerator> m_stkRoutine = new Stack<IEnumerator>();
        internal Coroutine m_clsWaitFor;
        internal bool m_bDone;
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_clsParent;
        [NonSerialized] internal readonly List<Transform> m_lstChildren = new List<Transform>();
        [NonSerialized] internal Vector3 m_vLocalPosition;
        [NonSerialized] internal Quaternion m_qLocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_vLocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
        public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
        public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_qLocalRotation.eulerAngles; } set { m_qLocalRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return m_clsParent == null ? m_vLocalPosition : m_clsParent.TransformPoint(m_vLocalPosition); }
            set { m_vLocalPosition = m_clsParent == null ? value : m_clsParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_clsParent == null ? m_qLocalRotation : m_clsParent.rotation * m_qLocalRotation; }
            set { m_qLocalRotation = m_clsParent == null ? value : Quaternion.Inverse(m_clsParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_clsParent == null ? m_vLocalScale : Vector3.Scale(m_clsParent.lossyScale, m_vLocalScale); } }

        public Transform parent { get { return m_clsParent; } set { SetParent(value, true); } }
        public Transform root { get { return m_clsParent == null ? this : m_clsParent.root; } }
        public int childCount { get { return m_lstChildren.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
        /// throws its own exception.
        /// </summary>
        public Transform GetChild(int index) { return m_lstChildren[index]; }
        public IEnumerator GetEnumerator() { return m_lstChildren.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 vPos = position, vScale = lossyScale;
            Quaternion qRot = rotation;
            Engine.Reparent(this, newParent);
            if (worldPositionStays)
            {
                position = vPos;
                rotation = qRot;
                Vector3 s = newParent == null ? Vector3.one : newParent.lossyScale;
                m_vLocalScale = new Vector3(Div(vScale.x, s.x), Div(vScale.y, s.y), Div(vScale.z, s.z));
            }
            Engine.Refresh(gameObject);
        }

        private static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }
        public Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (v - position), s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 axis, float angle) { m_qLocalRotation = m_qLocalRotation * Quaternion.AngleAxis(angle, axis); }

        public Transform FindChild(string path) { return Find(path); }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                t = part == ".." ? t.m_clsParent : t.m_lstChildren.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal override string State()
        {
            string s = m_vLocalPosition == Vector3.zero ? "" : "at " + m_vLocalPosition;
            if (Math.Abs(m_qLocalRotation.w) < 0.99999f) s += " rot " + localEulerAngles;
            if (m_vLocalScale != Vector3.one) s += " scale " + m_vLocalScale;
            return s.Trim();
        }
    }

    public class RectTransform : Transform
    {
    }
}
