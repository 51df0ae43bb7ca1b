// Stand-in for Unity's physics module: world boxes and spheres that touch and take rays; no forces.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 center;

        // Each contact pass takes the collider's place once, then tests the pairs.
        internal virtual void Sample() => center = transform.position;
        internal abstract Vector3 ClosestPoint(Vector3 point);
        internal abstract bool Overlaps(Collider other);
        // The distance along the ray to where it enters, or -1 where it misses.
        internal abstract float Raycast(Ray ray);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        Vector3 min, max;

        /// <summary>
        /// The box ignores the transform's rotation and scale and has no centre offset; it stays
        /// world-axis-aligned, where a Unity BoxCollider turns and scales with its transform.
        /// </summary>
        internal override void Sample()
        {
            base.Sample();
            min = center - size / 2;
            max = center + size / 2;
        }

        internal override Vector3 ClosestPoint(Vector3 p) => new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));

        internal override bool Overlaps(Collider other)
        {
            if (!(other is BoxCollider box))
                return other.Overlaps(this);
            return min.x < box.max.x && box.min.x < max.x && min.y < box.max.y && box.min.y < max.y && min.z < box.max.z && box.min.z < max.z;
        }

        internal override float Raycast(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (Math.Abs(direction) < 1e-9f)
                {
                    if (origin < min[axis] || origin > max[axis])
                        return -1;
                    continue;
                }
                float t1 = (min[axis] - origin) / direction, t2 = (max[axis] - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            var offset = p - center;
            return offset.magnitude <= radius ? p : center + offset.normalized * radius;
        }

        internal override bool Overlaps(Collider other) => (other.ClosestPoint(center) - center).magnitude < radius;

        internal override float Raycast(Ray ray)
        {
            var offset = ray.origin - center;
            float b = Vector3.Dot(offset, ray.direction), discriminant = b * b - Vector3.Dot(offset, offset) + radius * radius;
            if (discriminant < 0)
                return -1;
            float root = (float)Math.Sqrt(discriminant);
            return -b - root >= 0 ? -b - root : -b + root >= 0 ? -b + root : -1;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        /// <summary>
        /// A collider holding the ray's origin still counts as hit here (a box at distance 0, a
        /// sphere where the ray leaves it), while Unity's Physics.Raycast skips colliders the ray
        /// starts inside.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            bool hit = false;
            foreach (var collider in Engine.Live<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                collider.Sample();
                float distance = collider.Raycast(ray);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hit = true;
                    hitInfo.point = ray.origin + ray.direction * distance;
                }
            }
            return hit;
        }
    }
}
