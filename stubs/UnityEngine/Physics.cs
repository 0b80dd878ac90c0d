// Stand-in of the Unity engine's physics: box, sphere and capsule colliders as simple volumes,
// OnTriggerEnter when a trigger and another collider begin to overlap, raycasts against the
// colliders by layer, and rigidbodies moved by their velocity each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal Vector3 Scale
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }
        /// <summary>Half the size of the box that bounds the volume, in world units.</summary>
        internal abstract Vector3 Extents { get; }
        internal virtual bool IsSphere { get { return false; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Extents { get { return Vector3.Scale(size, Scale) * 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { Vector3 s = Scale; return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }
        internal override Vector3 Extents { get { float r = WorldRadius; return new Vector3(r, r, r); } }
        internal override bool IsSphere { get { return true; } }
    }

    /// <summary>Bounded by its box: radius across, height along its direction (0 x, 1 y, 2 z).</summary>
    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public int direction { get; set; } = 1;
        internal override Vector3 Extents
        {
            get
            {
                Vector3 e = new Vector3(radius, radius, radius);
                e[direction] = Mathf.Max(radius, height * 0.5f);
                return Vector3.Scale(e, Scale);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        /// <summary>Slows the body each second by this part of its speed, as Unity's drag.</summary>
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                // Force and Acceleration scale by the frame's Time.deltaTime, where Unity applies
                // them over the fixed physics time step.
                case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// Bodies are moved once per frame by velocity alone and pass through colliders, unlike
        /// Unity, which steps on a fixed time step and resolves collisions.
        /// </summary>
        internal override void Tick()
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * Time.deltaTime;
            velocity *= Mathf.Clamp01(1 - drag * Time.deltaTime);
            transform.position += velocity * Time.deltaTime;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        internal static void Reset() { touching.Clear(); }

        static IEnumerable<Collider> Active(IEnumerable<Component> live)
        {
            return live.OfType<Collider>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
            if (a.IsSphere && b.IsSphere)
            {
                float r = a.Extents.x + b.Extents.x;
                return (ca - cb).sqrMagnitude <= r * r;
            }
            if (a.IsSphere || b.IsSphere)
            {
                Collider s = a.IsSphere ? a : b, box = a.IsSphere ? b : a;
                Vector3 c = s.WorldCenter, bc = box.WorldCenter, e = box.Extents;
                Vector3 closest = new Vector3(Mathf.Clamp(c.x, bc.x - e.x, bc.x + e.x), Mathf.Clamp(c.y, bc.y - e.y, bc.y + e.y), Mathf.Clamp(c.z, bc.z - e.z, bc.z + e.z));
                return (closest - c).sqrMagnitude <= s.Extents.x * s.Extents.x;
            }
            Vector3 ea = a.Extents, eb = b.Extents;
            return Mathf.Abs(ca.x - cb.x) <= ea.x + eb.x && Mathf.Abs(ca.y - cb.y) <= ea.y + eb.y && Mathf.Abs(ca.z - cb.z) <= ea.z + eb.z;
        }

        /// <summary>Sends OnTriggerEnter to both sides of each trigger pair that began to overlap this frame.</summary>
        internal static void Step(List<Component> live)
        {
            Collider[] cs = Active(live).ToArray();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    var key = a.instanceId < b.instanceId ? (a.instanceId, b.instanceId) : (b.instanceId, a.instanceId);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }
        static void Send(Collider to, Collider other)
        {
            if (to.destroyed || other.destroyed) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Messages.Invoke(mb, "OnTriggerEnter", other);
        }

        /// <summary>
        /// Mask -1 here includes every layer, unlike Unity, whose default mask leaves out the
        /// Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, -1); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Active(Engine.Objects().SelectMany(g => g.components)))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t;
                if (Hit(c, origin, d, out t) && t <= best)
                {
                    best = t; found = true;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
                }
            }
            return found;
        }

        static bool Hit(Collider c, Vector3 o, Vector3 d, out float t)
        {
            Vector3 center = c.WorldCenter, e = c.Extents;
            t = 0;
            if (c.IsSphere)
            {
                Vector3 m = o - center;
                float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - e.x * e.x;
                // A ray that starts inside a collider does not hit it, as in Unity.
                if (cc <= 0 || b > 0) return false;
                float disc = b * b - cc;
                if (disc < 0) return false;
                t = Mathf.Max(0, -b - Mathf.Sqrt(disc));
                return true;
            }
            if (Mathf.Abs(o.x - center.x) <= e.x && Mathf.Abs(o.y - center.y) <= e.y && Mathf.Abs(o.z - center.z) <= e.z) return false;
            float tmin = 0, tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - e[i], hi = center[i] + e[i];
                if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < lo || o[i] > hi) return false; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
    }
}
