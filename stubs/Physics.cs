// Stand-in for the Unity engine's physics (UnityEngine): every collider is a sphere, rays and
// overlaps are tested against those spheres, and a Rigidbody keeps a velocity that forces change.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal abstract float Radius { get; }
        internal virtual Vector3 Center => transform.position;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Radius => radius;
        internal override Vector3 Center => transform.position + transform.rotation * center;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Radius => radius;
        internal override Vector3 Center => transform.position + transform.rotation * center;
    }

    /// <summary>A unit sphere around the object.</summary>
    public class MeshCollider : Collider
    {
        internal override float Radius => 1f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        /// <summary>The nearest collider along the ray within maxDistance; a collider that holds the origin is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders())
            {
                Vector3 oc = origin - c.Center;
                float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - c.Radius * c.Radius, disc = b * b - cc;
                if (cc <= 0 || disc < 0) continue;
                float t = -b - System.MathF.Sqrt(disc);
                if (t < 0 || t > maxDistance || (hitInfo.collider && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
            }
            return hitInfo.collider;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(position, c.Center) <= radius + c.Radius).ToArray();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool freezeRotation;

        /// <summary>A force applied over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f / mass;

        /// <summary>Pushes away from the explosion, shifted down by the upwards modifier, less with distance, nothing past the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            AddForce((transform.position - from).normalized * explosionForce * (1 - distance / explosionRadius));
        }
    }
}
