// Stand-in for UnityEngine.Physics and its colliders, Rigidbody and hits (Unity engine, not available
// here): rays are cast for real against the enabled colliders of active objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int triangleIndex { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(new Ray(origin, direction), 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray, 0f, out hitInfo, maxDistance, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Cast(new Ray(start, end - start), 0f, out hitInfo, (end - start).magnitude, layerMask);
        }

        /// <summary>The sphere is swept as a ray against the colliders grown by its radius.</summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            // Growing the collider turns this into a ray hit on the grown shape, so hit.point is
            // where the sphere's centre stops and a grown box keeps square corners; Unity sweeps a
            // round sphere and reports the contact point on the collider's surface.
            return Cast(ray, radius, out hitInfo, maxDistance, layerMask);
        }

        static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Cast(ray, radius, maxDistance, out var hit) && (!found || hit.distance < hitInfo.distance))
                {
                    hit.collider = c;
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        internal static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

        // One physics step: each non-kinematic body falls under gravity and moves by its velocity; the
        // first collider in its way stops it, and a new contact sends it OnCollisionEnter.
        internal static void Simulate(float dt)
        {
            // Unlike Unity's solver, each body sweeps as one point at its transform's position, so
            // its own collider may sink into others, and a blocked body stops with zero velocity,
            // without bounce, friction, drag or rotation; mass, constraints and
            // collisionDetectionMode are not read. Only the moving body gets OnCollisionEnter,
            // never OnCollisionStay, OnCollisionExit or trigger messages, where Unity sends these
            // to both objects.
            var bodies = EngineHost.SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody>());
            foreach (var rb in bodies.Where(b => !b.isKinematic).ToArray())
            {
                if (rb.useGravity) rb.velocity += s_Gravity * dt;
                var move = rb.velocity * dt;
                if (move == Vector3.zero) continue;
                var ray = new Ray(rb.transform.position, move);
                RaycastHit hit = new RaycastHit();
                foreach (var c in Colliders())
                    if (!c.isTrigger && c.attachedRigidbody != rb && c.Cast(ray, 0f, move.magnitude, out var h) && (hit.collider == null || h.distance < hit.distance))
                    {
                        h.collider = c;
                        hit = h;
                    }
                var touched = rb.m_Touching;
                rb.m_Touching = hit.collider;
                if (hit.collider == null) { rb.transform.position += move; continue; }
                rb.transform.position = hit.point - ray.direction * 0.001f;
                rb.velocity = Vector3.zero;
                if (hit.collider != touched)
                    rb.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = hit.collider, contacts = new[] { new ContactPoint { point = hit.point, normal = hit.normal } } },
                        SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return EngineHost.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The world box around the local bounds (a point where the collider has none here).
        public Bounds bounds
        {
            get
            {
                var l = LocalBounds;
                var b = new Bounds(transform.TransformPoint(l.center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(l.center + Vector3.Scale(l.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
                return b;
            }
        }

        /// <summary>
        /// Only box and mesh colliders override this, so the bounds of a sphere, capsule or
        /// character controller is a point at the transform's position, where Unity encloses the
        /// shape.
        /// </summary>
        internal virtual Bounds LocalBounds { get { return new Bounds(); } }

        internal abstract bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit);

        /// <summary>A hit from a world ray and a local-space hit parameter along the local ray.</summary>
        internal bool Accept(Ray worldRay, Vector3 localPoint, Vector3 localNormal, float maxDistance, out RaycastHit hit)
        {
            var point = transform.TransformPoint(localPoint);
            var normal = transform.TransformDirection(Vector3.Scale(localNormal, Inverse(transform.lossyScale))).normalized;
            hit = new RaycastHit { point = point, normal = normal, distance = Vector3.Dot(point - worldRay.origin, worldRay.direction) };
            return hit.distance >= 0f && hit.distance <= maxDistance;
        }

        static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

        internal Ray LocalRay(Ray ray)
        {
            return new Ray(transform.InverseTransformPoint(ray.origin), transform.InverseTransformVector(ray.direction));
        }

        // Sphere and capsule are cast in world space, their sizes scaled by the largest axis.
        internal float WorldScale { get { var s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }

        internal static bool RaySphere(Ray ray, Vector3 center, float r, out float t)
        {
            var oc = ray.origin - center;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r, disc = b * b - c;
            t = 0f;
            if (disc < 0f) return false;
            float s = Mathf.Sqrt(disc);
            t = -b - s;
            // From inside the sphere this picks the exit point, so a ray that starts inside a
            // sphere collider or a capsule's end cap still hits it; Unity does not detect
            // colliders a ray starts inside.
            if (t < 0f) t = -b + s;
            return t >= 0f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }

        internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            var local = LocalRay(ray);
            var s = transform.lossyScale;
            var grow = new Vector3(radius / Mathf.Max(Mathf.Abs(s.x), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.y), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.z), 1e-6f));
            var min = center - size * 0.5f - grow;
            var max = center + size * 0.5f + grow;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = 0;
            float sign = -1f;
            for (int i = 0; i < 3; i++)
            {
                float o = local.origin[i], d = local.direction[i];
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < min[i] || o > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                float near = Mathf.Min(t1, t2), far = Mathf.Max(t1, t2);
                if (near > tmin) { tmin = near; axis = i; sign = d > 0 ? -1f : 1f; }
                tmax = Mathf.Min(tmax, far);
                if (tmin > tmax) return false;
            }
            if (tmin < 0f) return false;
            var n = Vector3.zero;
            n[axis] = sign;
            return Accept(ray, local.GetPoint(tmin), n, maxDistance, out hit);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Cast(Ray ray, float castRadius, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            var c = transform.TransformPoint(center);
            if (!RaySphere(ray, c, radius * WorldScale + castRadius, out var t)) return false;
            var p = ray.GetPoint(t);
            hit = new RaycastHit { point = p, normal = (p - c).normalized, distance = t };
            return t <= maxDistance;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override bool Cast(Ray ray, float castRadius, float maxDistance, out RaycastHit hit)
        {
            var axis = Vector3.zero;
            axis[direction] = 1f;
            float half = Mathf.Max(0f, height * 0.5f - radius);
            return CastCapsule(ray, transform.TransformPoint(center - axis * half), transform.TransformPoint(center + axis * half),
                radius * WorldScale + castRadius, maxDistance, out hit);
        }

        internal static bool CastCapsule(Ray ray, Vector3 a, Vector3 b, float r, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            Vector3 normal = Vector3.zero;
            var ab = b - a;
            float len = ab.magnitude;
            var axis = len > 1e-6f ? ab / len : Vector3.up;
            // The side: the ray's part across the axis meets the circle of radius r.
            var d = ray.direction - axis * Vector3.Dot(ray.direction, axis);
            var o = (ray.origin - a) - axis * Vector3.Dot(ray.origin - a, axis);
            float qa = d.sqrMagnitude, qb = Vector3.Dot(o, d), qc = o.sqrMagnitude - r * r;
            if (qa > 1e-12f && qb * qb - qa * qc >= 0f)
            {
                float t = (-qb - Mathf.Sqrt(qb * qb - qa * qc)) / qa;
                float along = Vector3.Dot(ray.GetPoint(t) - a, axis);
                if (t >= 0f && along >= 0f && along <= len) { best = t; normal = (o + d * t).normalized; }
            }
            foreach (var end in new[] { a, b })
                if (RaySphere(ray, end, r, out var ts) && ts < best) { best = ts; normal = (ray.GetPoint(ts) - end).normalized; }
            if (float.IsPositiveInfinity(best) || best > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(best), normal = normal, distance = best };
            return true;
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 center;

        float m_FallSpeed;

        /// <summary>
        /// Moves across at speed (per second) for this frame while gravity pulls it down: the capsule's bottom comes
        /// to rest on the first collider or terrain below its centre, never through it (a capsule grown into the
        /// ground is lifted out). Triggers and the colliders of its own body are passed. True when grounded.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            if (!enabled) return false;
            // This horizontal move is made with no collision test, so it passes through walls,
            // where Unity's controller collides with them and slides along them.
            transform.position += new Vector3(speed.x, 0f, speed.z) * Time.deltaTime;
            m_FallSpeed -= Physics.s_Gravity.y * Time.deltaTime;
            float fall = m_FallSpeed * Time.deltaTime, gap = float.PositiveInfinity;
            var ray = new Ray(transform.TransformPoint(center), Vector3.down);
            foreach (var c in Physics.Colliders())
                if (!c.isTrigger && !Own(c.transform) && c.Cast(ray, 0f, Mathf.Infinity, out var hit))
                    gap = Mathf.Min(gap, hit.distance - height * 0.5f * WorldScale);
            bool grounded = fall >= gap;
            float drop = grounded ? gap : fall;
            // As Unity's minMoveDistance, a move under a millimetre is not made.
            if (Mathf.Abs(drop) >= 0.001f) transform.position += Vector3.down * drop;
            if (grounded) m_FallSpeed = 0f;
            return grounded;
        }

        bool Own(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t == transform) return true;
            return false;
        }

        internal override bool Cast(Ray ray, float castRadius, float maxDistance, out RaycastHit hit)
        {
            float half = Mathf.Max(0f, height * 0.5f - radius);
            return CapsuleCollider.CastCapsule(ray, transform.TransformPoint(center - Vector3.up * half), transform.TransformPoint(center + Vector3.up * half),
                radius * WorldScale + castRadius, maxDistance, out hit);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Not read here: rays always meet the mesh's own triangles, where Unity casts against the
        /// convex hull when this is set.
        /// </summary>
        public bool convex;

        internal override Bounds LocalBounds { get { return sharedMesh == null ? new Bounds() : sharedMesh.bounds; } }

        /// <summary>The nearest front face along the ray (faces are one-sided, as Unity's).</summary>
        internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            // The cast radius is not used, so a sphere cast meets a mesh collider as a thin ray,
            // unlike Unity.
            hit = new RaycastHit();
            if (sharedMesh == null) return false;
            var local = LocalRay(ray);
            var v = sharedMesh.vertices;
            var tris = sharedMesh.triangles;
            float best = float.PositiveInfinity;
            int bestTri = -1;
            Vector3 bestNormal = Vector3.zero;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = v[tris[i]], b = v[tris[i + 1]], c = v[tris[i + 2]];
                var n = Vector3.Cross(b - a, c - a);
                if (Vector3.Dot(n, local.direction) >= 0f) continue;
                if (RayTriangle(local, a, b, c, out var t) && t < best) { best = t; bestTri = i / 3; bestNormal = n.normalized; }
            }
            if (bestTri < 0) return false;
            if (!Accept(ray, local.GetPoint(best), bestNormal, maxDistance, out hit)) return false;
            hit = new RaycastHit { point = hit.point, normal = hit.normal, distance = hit.distance, triangleIndex = bestTri };
            return true;
        }

        // Moller-Trumbore; t is along the ray's (unit) local direction.
        static bool RayTriangle(Ray r, Vector3 a, Vector3 b, Vector3 c, out float t)
        {
            t = 0f;
            var e1 = b - a; var e2 = c - a;
            var p = Vector3.Cross(r.direction, e2);
            float det = Vector3.Dot(e1, p);
            if (Mathf.Abs(det) < 1e-12f) return false;
            float inv = 1f / det;
            var s = r.origin - a;
            float u = Vector3.Dot(s, p) * inv;
            if (u < 0f || u > 1f) return false;
            var q = Vector3.Cross(s, e1);
            float w = Vector3.Dot(r.direction, q) * inv;
            if (w < 0f || u + w > 1f) return false;
            t = Vector3.Dot(e2, q) * inv;
            return t >= 0f;
        }
    }

    public sealed class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyConstraints constraints;

        // Forces change the velocity as Unity's next physics step would; the spin is not kept.
        public void AddForceAtPosition(Vector3 force, Vector3 position) { if (!isKinematic) velocity += force * Time.fixedDeltaTime / mass; }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { }
        public void AddForce(float x, float y, float z) { AddForceAtPosition(new Vector3(x, y, z), transform.position); }
        internal Collider m_Touching;
    }

    public enum ForceMode { Force = 0, VelocityChange = 2, Acceleration = 5 }

    [System.Flags]
    public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }
}
