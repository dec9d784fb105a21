// Stand-in for UnityEngine's Physics, RaycastHit, Collider shapes and Rigidbody (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    // World-space shape of a collider: an oriented box (C, R, E = half extents) or a sphere (C, Radius).
    internal struct Shape
    {
        public bool Box;
        public Vector3 C;
        public Quaternion R;
        public Vector3 E;
        public float Radius;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Shape s = WorldShape();
                if (!s.Box)
                {
                    return new Bounds(s.C, new Vector3(2 * s.Radius, 2 * s.Radius, 2 * s.Radius));
                }
                Vector3[] ax = Physics.Axes(s.R);
                Vector3 ext = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    float e = i == 0 ? s.E.x : i == 1 ? s.E.y : s.E.z;
                    ext += new Vector3(Math.Abs(ax[i].x), Math.Abs(ax[i].y), Math.Abs(ax[i].z)) * e;
                }
                return new Bounds(s.C, ext * 2);
            }
        }

        internal virtual Shape WorldShape()
        {
            return BoxShape(Vector3.zero, new Vector3(1, 1, 1));
        }

        internal Shape BoxShape(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 e = Vector3.Scale(size, s) * 0.5f;
            return new Shape { Box = true, C = t.position + t.rotation * Vector3.Scale(center, s), R = t.rotation, E = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z)) };
        }

        internal Shape SphereShape(Vector3 center, float radius)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float k = Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return new Shape { C = t.position + t.rotation * Vector3.Scale(center, s), R = t.rotation, Radius = radius * k };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Shape WorldShape()
        {
            return BoxShape(center, size);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            return SphereShape(center, radius);
        }
    }

    // Treated as a sphere of its radius around its center.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal override Shape WorldShape()
        {
            return SphereShape(center, radius);
        }
    }

    // Treated as a unit box.
    public class MeshCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        private Vector3 _velocity;
        private bool kinematic;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;

        public Vector3 velocity { get { return _velocity; } set { _velocity = value; } }

        // A body made kinematic loses its velocity, as PhysX clears it.
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                {
                    _velocity = Vector3.zero;
                }
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (kinematic)
            {
                return;
            }
            float m = mass > 0 ? mass : 1;
            // The velocity changes at once here, where Unity applies added forces during the next
            // physics step.
            switch (mode)
            {
                case ForceMode.Force: _velocity += force * (Time.fixedDeltaTime / m); break;
                case ForceMode.Acceleration: _velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: _velocity += force / m; break;
                default: _velocity += force; break;
            }
        }

        internal void Move(float dt)
        {
            if (kinematic)
            {
                return;
            }
            // Only velocity and drag move the body, and useGravity and mass are not read. Unity
            // would also apply gravity and resolve collisions.
            transform.position += _velocity * dt;
            if (drag > 0)
            {
                _velocity *= Math.Max(0f, 1f - drag * dt);
            }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // Hits come sorted nearest first here, where Unity returns RaycastAll hits in no
            // guaranteed order.
            return Cast(ray.origin, ray.direction, maxDistance, layerMask).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            Shape probe = new Shape { C = position, R = Quaternion.identity, Radius = radius };
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live(layerMask))
            {
                if (Overlap(probe, c.WorldShape()))
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        // Enabled colliders on active objects whose layer is in the mask.
        internal static List<Collider> Live(int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // Hits sorted by distance. As in Unity, a shape that contains the origin is not hit.
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude < 1e-12f)
            {
                return hits;
            }
            foreach (Collider c in Live(layerMask))
            {
                float t;
                Vector3 n;
                if (RayShape(origin, d, c.WorldShape(), out t, out n) && t <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        internal static Vector3[] Axes(Quaternion r)
        {
            return new Vector3[] { r * new Vector3(1, 0, 0), r * new Vector3(0, 1, 0), r * new Vector3(0, 0, 1) };
        }

        private static float[] ToFloats(Vector3 v)
        {
            return new float[] { v.x, v.y, v.z };
        }

        private static bool RayShape(Vector3 o, Vector3 d, Shape s, out float t, out Vector3 normal)
        {
            t = 0;
            normal = Vector3.zero;
            if (!s.Box)
            {
                Vector3 oc = o - s.C;
                float c = oc.sqrMagnitude - s.Radius * s.Radius;
                float b = Vector3.Dot(oc, d);
                float disc = b * b - c;
                if (c <= 0 || b > 0 || disc < 0)
                {
                    return false;
                }
                t = -b - (float)Math.Sqrt(disc);
                normal = (o + d * t - s.C).normalized;
                return true;
            }
            Quaternion inv = Quaternion.Inverse(s.R);
            float[] lo = ToFloats(inv * (o - s.C)), ld = ToFloats(inv * d), e = ToFloats(s.E);
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ld[i]) < 1e-9f)
                {
                    if (Math.Abs(lo[i]) > e[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-e[i] - lo[i]) / ld[i], t2 = (e[i] - lo[i]) / ld[i], sg = -1;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp; sg = 1;
                }
                if (t1 > tmin)
                {
                    tmin = t1; axis = i; sign = sg;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax)
                {
                    return false;
                }
            }
            if (axis < 0 || tmin < 0)
            {
                return false;
            }
            t = tmin;
            normal = Axes(s.R)[axis] * sign;
            return true;
        }

        internal static bool Overlap(Shape a, Shape b)
        {
            if (!a.Box && !b.Box)
            {
                float r = a.Radius + b.Radius;
                return (a.C - b.C).sqrMagnitude <= r * r;
            }
            if (a.Box && b.Box)
            {
                return BoxBox(a, b);
            }
            Shape box = a.Box ? a : b, sph = a.Box ? b : a;
            float[] p = ToFloats(Quaternion.Inverse(box.R) * (sph.C - box.C)), e = ToFloats(box.E);
            float d2 = 0;
            for (int i = 0; i < 3; i++)
            {
                float q = Math.Max(-e[i], Math.Min(e[i], p[i])) - p[i];
                d2 += q * q;
            }
            return d2 <= sph.Radius * sph.Radius;
        }

        // Separating-axis test of two oriented boxes.
        private static bool BoxBox(Shape a, Shape b)
        {
            Vector3[] aa = Axes(a.R), ba = Axes(b.R);
            float[] ae = ToFloats(a.E), be = ToFloats(b.E);
            List<Vector3> tests = new List<Vector3>(aa);
            tests.AddRange(ba);
            foreach (Vector3 x in aa)
            {
                foreach (Vector3 y in ba)
                {
                    tests.Add(Vector3.Cross(x, y));
                }
            }
            Vector3 between = b.C - a.C;
            foreach (Vector3 l in tests)
            {
                if (l.sqrMagnitude < 1e-8f)
                {
                    continue;
                }
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++)
                {
                    ra += ae[i] * Math.Abs(Vector3.Dot(aa[i], l));
                    rb += be[i] * Math.Abs(Vector3.Dot(ba[i], l));
                }
                if (Math.Abs(Vector3.Dot(between, l)) > ra + rb)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
