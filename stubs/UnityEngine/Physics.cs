/*
 * Stand-in for the Unity engine (not Unity's code): plain physics. Bodies move by velocity and
 * gravity, sphere and box colliders meet in world space and get their enter and exit messages once
 * per contact, and the overlap and ray queries answer from the same colliders. No collision
 * response and no solver.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;

        /// <summary>
        /// Changes velocity at once, even on a kinematic body. Unity instead applies added forces
        /// during the next physics step and ignores them on kinematic bodies.
        /// </summary>
        public void AddForce(Vector3 a_Force, ForceMode a_Mode = ForceMode.Force)
        {
            switch (a_Mode)
            {
                case ForceMode.Force: velocity += a_Force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += a_Force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += a_Force / mass; break;
                case ForceMode.VelocityChange: velocity += a_Force; break;
            }
        }

        /// <summary>
        /// The position is ignored here, so no torque results. In Unity, a force applied away from
        /// the centre of mass also turns the body.
        /// </summary>
        public void AddForceAtPosition(Vector3 a_Force, Vector3 a_Position, ForceMode a_Mode = ForceMode.Force) { AddForce(a_Force, a_Mode); }

        // Pushes away from the point, full at the centre and nothing at the radius or past it.
        public void AddExplosionForce(float a_Force, Vector3 a_Position, float a_Radius)
        {
            Vector3 away = transform.TransformPoint(centerOfMass) - a_Position;
            float distance = away.magnitude;
            if (distance >= a_Radius) return;
            AddForce(away.normalized * (a_Force * (1 - distance / a_Radius)));
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal bool Active { get { return enabled && !m_Destroyed && gameObject.m_InScene && gameObject.activeInHierarchy && !Host.Leaving(this); } }
        internal abstract Vector3 Centre { get; }
        // Closest point of the collider to a point (the point itself when inside).
        internal abstract Vector3 Closest(Vector3 a_Point);
        // Distance along a ray where it enters the collider, or -1.
        internal abstract float RayEntry(Vector3 a_Origin, Vector3 a_Direction);
        internal bool Contains(Vector3 a_Point) { return (Closest(a_Point) - a_Point).sqrMagnitude < 1e-10f; }
        internal bool OverlapsSphere(Vector3 a_Centre, float a_Radius) { return (Closest(a_Centre) - a_Centre).sqrMagnitude <= a_Radius * a_Radius; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }

        internal override Vector3 Closest(Vector3 a_Point)
        {
            Vector3 offset = a_Point - Centre;
            return offset.magnitude <= WorldRadius ? a_Point : Centre + offset.normalized * WorldRadius;
        }

        internal override float RayEntry(Vector3 a_Origin, Vector3 a_Direction)
        {
            Vector3 m = a_Origin - Centre;
            float b = Vector3.Dot(m, a_Direction), c = m.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Centre { get { return transform.TransformPoint(center); } }
        internal Vector3 Half { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2; } }
        internal Vector3[] Axes { get { Quaternion r = transform.rotation; return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward }; } }

        static float Get(Vector3 v, int i) { return i == 0 ? v.x : (i == 1 ? v.y : v.z); }

        internal override Vector3 Closest(Vector3 a_Point)
        {
            Vector3 offset = a_Point - Centre, half = Half, result = Centre;
            Vector3[] axes = Axes;
            for (int i = 0; i < 3; i++)
            {
                result += axes[i] * Mathf.Clamp(Vector3.Dot(offset, axes[i]), -Get(half, i), Get(half, i));
            }
            return result;
        }

        internal override float RayEntry(Vector3 a_Origin, Vector3 a_Direction)
        {
            Vector3 offset = a_Origin - Centre, half = Half;
            Vector3[] axes = Axes;
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(offset, axes[i]), d = Vector3.Dot(a_Direction, axes[i]), h = Get(half, i);
                if (Math.Abs(d) < 1e-8f)
                {
                    if (Math.Abs(o) > h) return -1;
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }

        // Separating axis test of two oriented boxes.
        internal bool OverlapsBox(BoxCollider a_Other)
        {
            Vector3[] a = Axes, b = a_Other.Axes;
            Vector3 ha = Half, hb = a_Other.Half, between = a_Other.Centre - Centre;
            List<Vector3> tests = a.Concat(b).ToList();
            foreach (Vector3 x in a) foreach (Vector3 y in b) tests.Add(Vector3.Cross(x, y));
            foreach (Vector3 axis in tests)
            {
                if (axis.sqrMagnitude < 1e-8f) continue;
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++)
                {
                    ra += Get(ha, i) * Math.Abs(Vector3.Dot(a[i], axis));
                    rb += Get(hb, i) * Math.Abs(Vector3.Dot(b[i], axis));
                }
                if (Math.Abs(Vector3.Dot(between, axis)) > ra + rb) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Carries only the other collider. Unity's Collision also gives contact points, impulse and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    /// <summary>
    /// Carries only the collider. Unity's RaycastHit also gives the point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();
        internal static HashSet<(int, int)> s_Ignored = new HashSet<(int, int)>();

        internal static void Reset() { s_Contacts.Clear(); s_Ignored.Clear(); }

        static List<Collider> Colliders() { return Host.SceneObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.Active).ToList(); }

        internal static bool Overlap(Collider a, Collider b)
        {
            if (a is BoxCollider boxA && b is BoxCollider boxB) return boxA.OverlapsBox(boxB);
            SphereCollider sphere = a as SphereCollider ?? (SphereCollider)b;
            Collider other = ReferenceEquals(sphere, a) ? b : a;
            return other.OverlapsSphere(sphere.Centre, sphere.WorldRadius);
        }

        internal static void Step(float a_Step)
        {
            foreach (Rigidbody body in Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                if (body.isKinematic) continue;
                Vector3 v = body.velocity;
                // Gravity is a fixed 9.81 downward in this stub, unlike Unity, where
                // Physics.gravity sets it.
                if (body.useGravity) v.y -= 9.81f * a_Step;
                if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
                body.velocity = v;
                body.transform.position += v * a_Step;
            }

            List<Collider> all = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all)
            {
                Rigidbody bodyA = a.attachedRigidbody;
                if (bodyA == null) continue;
                foreach (Collider b in all)
                {
                    if (ReferenceEquals(a, b)) continue;
                    Rigidbody bodyB = b.attachedRigidbody;
                    if (ReferenceEquals(bodyA, bodyB)) continue;
                    if (bodyB != null && a.GetInstanceID() > b.GetInstanceID()) continue;
                    if (s_Ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            }
            foreach ((Collider a, Collider b) in now.ToList())
            {
                if (s_Contacts.Contains((a, b)) || !a.Active || !b.Active) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Message(a, "OnTriggerEnter", b);
                    Message(b, "OnTriggerEnter", a);
                }
                else
                {
                    Message(a, "OnCollisionEnter", new Collision { collider = b });
                    Message(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach ((Collider a, Collider b) in s_Contacts)
            {
                // Only trigger pairs get an exit message, and no Stay messages are ever sent.
                // Unity also sends OnCollisionExit when a collision ends, and OnCollisionStay and
                // OnTriggerStay on each step of a contact.
                if (now.Contains((a, b)) || !(a.isTrigger || b.isTrigger) || !a.Active || !b.Active) continue;
                Message(a, "OnTriggerExit", b);
                Message(b, "OnTriggerExit", a);
            }
            s_Contacts = now;
        }

        // To the collider's object and, when it is another, its Rigidbody's.
        static void Message(Collider a_To, string a_Name, object a_Argument)
        {
            Host.SendToObject(a_To.gameObject, a_Name, a_Argument);
            Rigidbody body = a_To.attachedRigidbody;
            if (body != null && body.gameObject != a_To.gameObject) Host.SendToObject(body.gameObject, a_Name, a_Argument);
        }

        public static Collider[] OverlapSphere(Vector3 a_Position, float a_Radius, int a_LayerMask = -1)
        {
            return Colliders().Where(c => (a_LayerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapsSphere(a_Position, a_Radius)).ToArray();
        }

        // Colliders that the ray starts inside are not hit, as in Unity.
        public static RaycastHit[] RaycastAll(Vector3 a_Origin, Vector3 a_Direction, float a_MaxDistance)
        {
            Vector3 direction = a_Direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                if (c.Contains(a_Origin)) continue;
                float t = c.RayEntry(a_Origin, direction);
                if (t >= 0 && t <= a_MaxDistance) hits.Add(new RaycastHit { collider = c });
            }
            return hits.ToArray();
        }
    }
}
