// Stand-in for UnityEngine physics (Unity engine): colliders as world-space boxes and spheres, rigidbodies as holders, ray and overlap queries, trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal bool Live { get { return this != null && enabled && gameObject.activeInHierarchy; } }

        // World centre and half extents; radius > 0 makes it a sphere.
        internal virtual void Shape(out Vector3 center, out Vector3 extents, out float radius)
        {
            center = transform.position;
            extents = Abs(transform.lossyScale) * 0.5f;
            radius = 0f;
        }

        internal static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }

        public Bounds bounds
        {
            get
            {
                Shape(out Vector3 c, out Vector3 e, out float r);
                return new Bounds(c, r > 0f ? Vector3.one * (2f * r) : e * 2f);
            }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            Shape(out Vector3 c, out Vector3 e, out float r);
            if (r > 0f)
            {
                Vector3 d = position - c;
                return d.magnitude <= r ? position : c + d.normalized * r;
            }
            return new Bounds(c, e * 2f).ClosestPoint(position);
        }

        internal bool Raycast(Ray ray, out float distance)
        {
            Shape(out Vector3 c, out Vector3 e, out float r);
            if (r <= 0f)
            {
                return new Bounds(c, e * 2f).IntersectRay(ray, out distance);
            }
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            float disc = b * b - q;
            distance = 0f;
            // A ray that starts inside a sphere hits it at distance 0; Unity's Physics.Raycast
            // does not report colliders the ray starts inside.
            if (disc < 0f || (q > 0f && b > 0f))
            {
                return false;
            }
            distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            return true;
        }

        internal bool OverlapsSphere(Vector3 p, float radius)
        {
            Shape(out Vector3 c, out Vector3 e, out float r);
            Vector3 closest = r > 0f ? c : new Bounds(c, e * 2f).ClosestPoint(p);
            return (closest - p).magnitude <= radius + r;
        }

        internal bool Overlaps(Collider o)
        {
            Shape(out Vector3 c, out Vector3 e, out float r);
            if (r > 0f)
            {
                return o.OverlapsSphere(c, r);
            }
            o.Shape(out Vector3 oc, out Vector3 oe, out float or);
            return or > 0f ? OverlapsSphere(oc, or) : new Bounds(c, e * 2f).Intersects(new Bounds(oc, oe * 2f));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Rotation is ignored: the box stays axis-aligned in world space and is sized by the
        /// absolute lossy scale, whereas Unity's BoxCollider turns with its transform.
        /// </summary>
        internal override void Shape(out Vector3 c, out Vector3 extents, out float radius)
        {
            c = transform.TransformPoint(center);
            extents = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
            radius = 0f;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Shape(out Vector3 c, out Vector3 extents, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            c = transform.TransformPoint(center);
            r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
            extents = Vector3.one * r;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        /// <summary>
        /// The capsule is treated as the box around it, with square corners, unlike Unity's capsule
        /// with rounded ends.
        /// </summary>
        internal override void Shape(out Vector3 c, out Vector3 extents, out float r)
        {
            float d = 2f * radius, h = Math.Max(height, d);
            Vector3 size = direction == 0 ? new Vector3(h, d, d) : direction == 1 ? new Vector3(d, h, d) : new Vector3(d, d, h);
            c = transform.TransformPoint(center);
            extents = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
            r = 0f;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        /// <summary>
        /// The transform moves at once; Unity's MovePosition takes effect during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            float dt = Time.fixedDeltaTime;
            // The velocity change is applied at once instead of during the next physics step as in
            // Unity. For Force the result matches one step: 10 units on a mass of 2 with
            // fixedDeltaTime 0.02 adds 0.1.
            velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt : mode == ForceMode.Impulse ? force / mass : force;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Query(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && (triggers || !c.isTrigger))
                {
                    list.Add(c);
                }
            }
            return list;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Query(layerMask, queryTriggerInteraction))
            {
                if (c.Raycast(ray, out float d) && d <= maxDistance)
                {
                    Vector3 p = ray.GetPoint(d);
                    c.Shape(out Vector3 center, out Vector3 e, out float r);
                    Vector3 n = p - center;
                    if (r <= 0f)
                    {
                        Vector3 rel = new Vector3(n.x / Math.Max(e.x, 1e-6f), n.y / Math.Max(e.y, 1e-6f), n.z / Math.Max(e.z, 1e-6f));
                        Vector3 a = Collider.Abs(rel);
                        n = a.x >= a.y && a.x >= a.z ? new Vector3(Math.Sign(rel.x), 0f, 0f) : a.y >= a.z ? new Vector3(0f, Math.Sign(rel.y), 0f) : new Vector3(0f, 0f, Math.Sign(rel.z));
                    }
                    hits.Add(new RaycastHit { collider = c, point = p, normal = n.normalized, distance = d });
                }
            }
            // Hits are sorted nearest first; Unity's RaycastAll gives them in no set order.
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction).Length > 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Query(layerMask, queryTriggerInteraction).FindAll(c => c.OverlapsSphere(position, radius)).ToArray();
        }

        // Called by the player loop after each FixedUpdate: OnTriggerEnter/OnTriggerExit between a trigger collider and another collider, one of them with a Rigidbody.
        internal static void SimulateTriggers()
        {
            // OnTriggerStay and collision messages are never sent, and no layer collision matrix
            // is consulted, unlike Unity.
            List<Collider> all = Query(AllLayers, QueryTriggerInteraction.Collide);
            List<Rigidbody> bodies = all.ConvertAll(c => c.attachedRigidbody);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && (bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                {
                    Send(a, b, Engine.Msg.OnTriggerEnter);
                }
            }
            // A pair that ends because one side was disabled or destroyed gets no exit, as in Unity.
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && a.Live && b.Live)
                {
                    Send(a, b, Engine.Msg.OnTriggerExit);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider a, Collider b, Engine.Msg msg)
        {
            Deliver(a, b, msg);
            Deliver(b, a, msg);
        }

        // To the components of the collider's object and of its Rigidbody's object.
        static void Deliver(Collider self, Collider other, Engine.Msg msg)
        {
            if (!self.Live)
            {
                return;
            }
            Rigidbody rb = self.attachedRigidbody;
            foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour>())
            {
                Engine.Send(m, msg, other);
            }
            if (rb != null && rb.gameObject != self.gameObject)
            {
                foreach (MonoBehaviour m in rb.gameObject.GetComponents<MonoBehaviour>())
                {
                    Engine.Send(m, msg, other);
                }
            }
        }
    }
}
