// Stand-in for Unity's physics (not the real UnityEngine): bodies fall with gravity and move with their velocity,
// colliders are axis-aligned boxes (size x lossyScale around the transform) that raise trigger messages when they
// overlap and one is a trigger. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange = 2,
    }

    public enum ForceMode2D
    {
        Force = 0,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>
        /// The mode argument is ignored, and force / mass × Time.deltaTime goes into velocity at
        /// once, whereas Unity applies a force during its next physics step; for example, force (0,
        /// 10) on mass 2 at deltaTime 0.1 adds (0, 0.5) immediately.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic) velocity += force / mass * Time.deltaTime;
        }

        internal override string State()
        {
            return (isKinematic ? "kinematic" : "dynamic") + (velocity == Vector2.zero ? "" : " velocity " + velocity);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>
        /// The mode argument is ignored: each call adds the torque, turned into world space,
        /// straight to angularVelocity and clamps it at once, as Unity's VelocityChange would,
        /// whatever mode is passed.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity += transform.rotation * torque;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        internal override string State() { return "angularVelocity " + angularVelocity; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        // the box of this stand-in, in the object's own units
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Live { get { return m_bEnabled && !m_bDestroyed && gameObject.activeInHierarchy && Engine.InScene(gameObject); } }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(offset), s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            min = new Vector2(c.x, c.y) - half;
            max = new Vector2(c.x, c.y) + half;
        }

        internal override string State() { return (isTrigger ? "trigger" : "solid") + (m_bEnabled ? "" : " off"); }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// Like every Collider2D here it acts as the box given by size and offset, unlike Unity, where
    /// the polygon's points give its shape.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
    }

    // a joined body keeps the distance it had to its connected body when they were joined
    public class WheelJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        /// <summary>
        /// anchor is not read here; unlike Unity's wheel joint, the body is held rigidly at its
        /// joined offset, with no suspension and no turning about the anchor.
        /// </summary>
        public Vector2 anchor;
        [NonSerialized] internal Rigidbody2D m_clsJoinedTo;
        [NonSerialized] internal Vector3 m_vOffset;

        internal void Join()
        {
            if (m_clsJoinedTo == connectedBody) return;
            m_clsJoinedTo = connectedBody;
            if (connectedBody) m_vOffset = transform.position - connectedBody.transform.position;
        }

        internal void Hold()
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            if (!m_bEnabled || !connectedBody || !body || body.isKinematic) return;
            transform.position = connectedBody.transform.position + m_vOffset;
            body.velocity = Vector2.zero;
        }
    }

    public class Collision
    {
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        private static readonly HashSet<(int, int)> s_setIgnoredLayers = new HashSet<(int, int)>();
        private static HashSet<(Collider2D, Collider2D)> s_setContacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { s_setIgnoredLayers.Add((layer1, layer2)); s_setIgnoredLayers.Add((layer2, layer1)); }
            else { s_setIgnoredLayers.Remove((layer1, layer2)); s_setIgnoredLayers.Remove((layer2, layer1)); }
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return LiveColliders().Where(c =>
            {
                Vector2 min, max;
                c.Box(out min, out max);
                return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
            }).ToArray();
        }

        private static List<Collider2D> LiveColliders()
        {
            return Engine.AllObjects().SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.Live).ToList();
        }

        internal static void Reset()
        {
            s_setIgnoredLayers.Clear();
            s_setContacts.Clear();
        }

        internal static void Step()
        {
            if (Time.deltaTime <= 0) return;
            MoveBodies();
            HashSet<(Collider2D, Collider2D)> setNow = new HashSet<(Collider2D, Collider2D)>();
            List<Collider2D> lst = LiveColliders();
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = i + 1; j < lst.Count; j++)
                {
                    if (Touching(lst[i], lst[j])) setNow.Add((lst[i], lst[j]));
                }
            }
            foreach ((Collider2D, Collider2D) pair in s_setContacts)
            {
                if (!setNow.Contains(pair)) Notify(pair, "OnTriggerExit2D");
            }
            foreach ((Collider2D, Collider2D) pair in setNow)
            {
                Notify(pair, s_setContacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            s_setContacts = setNow;
        }

        private static void MoveBodies()
        {
            float dt = Time.deltaTime;
            List<Rigidbody2D> lstBodies = Engine.AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D rb in lstBodies)
            {
                WheelJoint2D joint = rb.GetComponent<WheelJoint2D>();
                if (joint) joint.Join();
                if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
            }
            // a body keeps its own world place: a parent that moves does not carry a moving child along
            Vector3[] lstPos = lstBodies.Select(rb => rb.transform.position).ToArray();
            for (int i = 0; i < lstBodies.Count; i++)
            {
                Rigidbody2D rb = lstBodies[i];
                if (rb.velocity != Vector2.zero) rb.transform.position = lstPos[i] + (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.Rotate(Vector3.forward, rb.angularVelocity * dt);
            }
            foreach (Rigidbody2D rb in lstBodies)
            {
                WheelJoint2D joint = rb.GetComponent<WheelJoint2D>();
                if (joint) joint.Hold();
            }
        }

        private static bool Touching(Collider2D a, Collider2D b)
        {
            // Pairs where neither collider has a Rigidbody2D still raise trigger messages here,
            // whereas Unity sends trigger messages only when at least one of the two has a
            // Rigidbody2D.
            if (!a.isTrigger && !b.isTrigger) return false;
            if (s_setIgnoredLayers.Contains((a.gameObject.layer, b.gameObject.layer))) return false;
            Rigidbody2D ra = a.gameObject.GetComponentInParent<Rigidbody2D>(), rb = b.gameObject.GetComponentInParent<Rigidbody2D>();
            if (ra != null && ra == rb) return false;
            Vector2 minA, maxA, minB, maxB;
            a.Box(out minA, out maxA);
            b.Box(out minB, out maxB);
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y;
        }

        private static void Notify((Collider2D, Collider2D) pair, string message)
        {
            Collider2D a = pair.Item1, b = pair.Item2;
            if (!a.m_bDestroyed && !a.gameObject.m_bDestroyed) Engine.Send(a.gameObject, message, b);
            if (!b.m_bDestroyed && !b.gameObject.m_bDestroyed) Engine.Send(b.gameObject, message, a);
        }
    }
}
