// Stand-in for the Unity engine (not available here): colliders, trigger pairs and raycasts.
// No bodies are simulated; overlaps are checked once a frame and reported as Unity reports them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_Parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal virtual bool Contains(Vector3 point) { return false; }
        internal virtual Vector3 ClosestPoint(Vector3 point) { return point; }
        internal virtual bool Overlaps(Collider other) { return false; }
        internal virtual bool Raycast(Vector3 origin, Vector3 end) { return false; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(m_Center); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Mathf.Max(Math.Abs(s.x), Mathf.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Contains(Vector3 point) { return (point - WorldCenter).magnitude <= WorldRadius; }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 d = point - WorldCenter;
            return d.magnitude <= WorldRadius ? point : WorldCenter + d.normalized * WorldRadius;
        }

        internal override bool Overlaps(Collider other)
        {
            Vector3 closest = other.ClosestPoint(WorldCenter);
            return (closest - WorldCenter).magnitude <= WorldRadius;
        }

        internal override bool Raycast(Vector3 origin, Vector3 end)
        {
            Vector3 c = WorldCenter;
            float r = WorldRadius;
            Vector3 d = end - origin;
            float len2 = d.sqrMagnitude;
            float t = len2 > 0 ? Mathf.Clamp01(Vector3.Dot(c - origin, d) / len2) : 0;
            return (origin + d * t - c).magnitude <= r;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        Vector3 Min { get { return m_Center - m_Size * 0.5f; } }
        Vector3 Max { get { return m_Center + m_Size * 0.5f; } }

        internal override bool Contains(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point), min = Min, max = Max;
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        internal override Vector3 ClosestPoint(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point), min = Min, max = Max;
            Vector3 clamped = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return transform.TransformPoint(clamped);
        }

        internal override bool Overlaps(Collider other)
        {
            if (other is SphereCollider) return other.Overlaps(this);
            // Box against box: each one holds a point of the other near its centre.
            Vector3 mine = ClosestPoint(other.ClosestPoint(transform.TransformPoint(m_Center)));
            return other.Contains(mine) || Contains(other.ClosestPoint(mine));
        }

        /// <summary>The segment is taken into the box's own space, where the box is axis aligned.</summary>
        internal override bool Raycast(Vector3 origin, Vector3 end)
        {
            Vector3 a = transform.InverseTransformPoint(origin), b = transform.InverseTransformPoint(end);
            Vector3 min = Min, max = Max;
            float t0 = 0f, t1 = 1f;
            float[] pa = { a.x, a.y, a.z }, pb = { b.x, b.y, b.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                float d = pb[i] - pa[i];
                if (Math.Abs(d) < 1E-9f)
                {
                    if (pa[i] < lo[i] || pa[i] > hi[i]) return false;
                    continue;
                }
                float ta = (lo[i] - pa[i]) / d, tb = (hi[i] - pa[i]) / d;
                if (ta > tb) { float tmp = ta; ta = tb; tb = tmp; }
                t0 = Math.Max(t0, ta);
                t1 = Math.Min(t1, tb);
                if (t0 > t1) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Has no members and nothing moves it in this stub; it only marks objects for trigger pairs,
    /// whereas a Unity Rigidbody is moved by gravity and forces.
    /// </summary>
    public class Rigidbody : Component
    {
    }

    public static class Physics
    {
        static bool Live(Collider c) { return !c.m_Destroyed && c.gameObject.activeInHierarchy; }

        /// <summary>True when the ray meets a collider of an active object within the distance;
        /// colliders the ray starts inside of are not met, as in Unity.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 end = origin + direction.normalized * maxDistance;
            foreach (Collider c in World.s_Colliders)
                if (Live(c) && !c.Contains(origin) && c.Raycast(origin, end)) return true;
            return false;
        }

        /// <summary>Finds the trigger pairs of this frame (at least one trigger, a rigidbody on at
        /// least one side) and sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to both
        /// objects' scripts and to the rigidbody's object.</summary>
        internal static void Simulate()
        {
            List<Collider> live = World.s_Colliders.FindAll(Live);
            Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in live) bodies[c] = c.attachedRigidbody;
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            List<KeyValuePair<Collider, Collider>> stayed = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (!a.Overlaps(b)) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    (World.s_TouchingPairs.Contains(key) ? stayed : entered).Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            List<KeyValuePair<Collider, Collider>> exited = new List<KeyValuePair<Collider, Collider>>();
            foreach (long key in World.s_TouchingPairs)
            {
                if (now.Contains(key)) continue;
                Collider a = live.Find(c => c.m_Id == (int)(key >> 32)), b = live.Find(c => c.m_Id == (int)(key & 0xffffffff));
                if (a != null && b != null) exited.Add(new KeyValuePair<Collider, Collider>(a, b));
            }
            World.s_TouchingPairs = now;
            foreach (KeyValuePair<Collider, Collider> p in entered) Report("OnTriggerEnter", p.Key, p.Value);
            foreach (KeyValuePair<Collider, Collider> p in stayed) Report("OnTriggerStay", p.Key, p.Value);
            foreach (KeyValuePair<Collider, Collider> p in exited) Report("OnTriggerExit", p.Key, p.Value);
        }

        static long Key(Collider a, Collider b)
        {
            int lo = Math.Min(a.m_Id, b.m_Id), hi = Math.Max(a.m_Id, b.m_Id);
            return ((long)lo << 32) | (uint)hi;
        }

        static void Report(string message, Collider a, Collider b)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            if (ra != null && ra.gameObject != a.gameObject) Send(ra.gameObject, message, b);
            if (rb != null && rb.gameObject != b.gameObject) Send(rb.gameObject, message, a);
        }

        static void Send(GameObject go, string message, Collider other)
        {
            if (go.m_Destroyed || other.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Messages.Send((MonoBehaviour)c, message, other);
        }
    }
}
