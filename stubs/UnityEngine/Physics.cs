// Stand-in for Unity physics: gravity, Rigidbody integration on the fixed step, sphere/box overlap with trigger and
// collision messages (and a simple bounce), layers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, VelocityChange = 2 }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        const float bounceDamping = 0.5f;

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); touching.Clear(); }

        internal static void Step(float dt)
        {
            var cols = EngineHost.comps.FindAll(c => c is Collider);
            foreach (Component c in EngineHost.comps.ToArray())
            {
                if (!(c is Rigidbody rb) || rb.destroyed || !rb.gameObject.activeInHierarchy) continue;
                if (rb.isKinematic) { rb.velocity = rb.angularVelocity = Vector3.zero; Contacts(rb, cols); continue; }
                // Force is applied with no mass and torque with no inertia tensor, as if both were
                // one. Unity divides by mass and inertia. No drag is applied either, where Unity's
                // default angular drag is 0.05.
                Vector3 v = rb.velocity + rb.force * dt;
                if (rb.useGravity) v += gravity * dt;
                Vector3 w = rb.angularVelocity + rb.torque * dt;
                rb.force = rb.torque = Vector3.zero;
                if (w.magnitude > rb.maxAngularVelocity) w = w.normalized * rb.maxAngularVelocity;
                rb.velocity = v; rb.angularVelocity = w;
                SphereCollider s = rb.GetComponent<SphereCollider>();
                float r = s != null ? s.WorldRadius : 0.5f;
                int steps = Mathf.Clamp(Mathf.CeilToInt(v.magnitude * dt / Mathf.Max(r * 0.5f, 0.01f)), 1, 50);
                Transform t = rb.transform;
                for (int i = 0; i < steps && !rb.destroyed && !rb.isKinematic; i++)
                {
                    t.position += rb.velocity * (dt / steps);
                    Vector3 av = rb.angularVelocity;
                    if (av != Vector3.zero) t.rotation = Quaternion.AngleAxis(av.magnitude * dt / steps * Mathf.Rad2Deg, av) * t.rotation;
                    Contacts(rb, cols);
                }
            }
        }

        // Checks the rigidbody's sphere colliders against every other collider; sends the messages on entering overlap.
        static void Contacts(Rigidbody rb, List<Component> cols)
        {
            // Only the body's sphere colliders are tested, so a rigidbody with just a box collider
            // never touches anything here. Unity tests every collider on the body.
            foreach (SphereCollider s in rb.GetComponents<SphereCollider>())
                foreach (Component c in cols)
                {
                    if (!(c is Collider other) || other.gameObject == s.gameObject) continue;
                    var key = s.GetInstanceID() < other.GetInstanceID() ? ((Collider)s, other) : (other, s);
                    bool live = s.Live && other.Live;
                    Vector3 normal = Vector3.zero; float depth = 0;
                    if (!live || !other.Overlap(s.WorldCenter, s.WorldRadius, out normal, out depth)) { touching.Remove(key); continue; }
                    // Only the Enter messages are sent, on the first step of an overlap. Unity
                    // also sends the Stay and Exit messages.
                    if (!touching.Add(key)) continue;
                    if (s.isTrigger || other.isTrigger)
                    {
                        Messages.Send(s.gameObject, "OnTriggerEnter", other);
                        Messages.Send(other.gameObject, "OnTriggerEnter", s);
                        continue;
                    }
                    if (rb.isKinematic) continue;
                    Vector3 v = rb.velocity;
                    float vn = Vector3.Dot(v, normal);
                    // Each hit reflects half the inward speed and pushes only this body out by the
                    // depth. Unity's default physics material has zero bounciness.
                    if (vn < 0) rb.velocity = v - (1 + bounceDamping) * vn * normal;
                    rb.transform.position += normal * depth;
                    Messages.Send(s.gameObject, "OnCollisionEnter", new Collision { collider = other });
                    Messages.Send(other.gameObject, "OnCollisionEnter", new Collision { collider = s });
                }
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField] float m_MaxAngularVelocity = 7;
        [SerializeField] bool m_UseGravity = true, m_IsKinematic;
        internal Vector3 force, torque;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get => m_MaxAngularVelocity; set => m_MaxAngularVelocity = value; }
        public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }

        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: torque += t; break;
                case ForceMode.VelocityChange: angularVelocity += t; break;
            }
        }
        public void AddRelativeTorque(float x, float y, float z) => AddTorque(transform.rotation * new Vector3(x, y, z));
        public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(f, mode);
            AddTorque(Vector3.Cross(position - transform.position, f), mode);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true, m_IsTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        internal bool Live => m_Enabled && !destroyed && gameObject.activeInHierarchy;

        // Whether a world sphere overlaps this collider; normal points from this collider towards the sphere.
        internal virtual bool Overlap(Vector3 c, float r, out Vector3 normal, out float depth) { normal = Vector3.up; depth = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }
        internal Vector3 WorldCenter => transform.position;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

        internal override bool Overlap(Vector3 c, float r, out Vector3 normal, out float depth)
        {
            Vector3 d = c - WorldCenter;
            float dist = d.magnitude;
            normal = dist > 1e-6f ? d / dist : Vector3.up;
            depth = r + WorldRadius - dist;
            return depth > 0;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center, m_Size = Vector3.one;
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }

        internal override bool Overlap(Vector3 c, float r, out Vector3 normal, out float depth)
        {
            Transform t = transform;
            Vector3 l = t.InverseTransformPoint(c), h = m_Size / 2;
            var q = new Vector3(Mathf.Clamp(l.x, m_Center.x - h.x, m_Center.x + h.x), Mathf.Clamp(l.y, m_Center.y - h.y, m_Center.y + h.y), Mathf.Clamp(l.z, m_Center.z - h.z, m_Center.z + h.z));
            Vector3 d = c - t.TransformPoint(q);
            float dist = d.magnitude;
            normal = dist > 1e-6f ? d / dist : (c - t.TransformPoint(m_Center)).normalized;
            depth = r - dist;
            return depth > 0;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct Ray
    {
        Vector3 m_Direction;
        public Vector3 origin { get; set; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; m_Direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + m_Direction * distance;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int i) ? i : -1;

        internal static int Register(string name, int index)
        {
            if (index < 0 && layers.TryGetValue(name, out int known)) return known;
            for (int i = 8; index < 0 && i < 32; i++) if (!layers.ContainsValue(i)) index = i;
            layers[name] = index;
            return index;
        }
    }
}
