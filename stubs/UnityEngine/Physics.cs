// Stand-in for the Unity engine: sphere colliders, rays, sphere casts and rigid bodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every collider here is a sphere of this radius around its object's position, with no scale
    /// or offset; Unity's colliders keep their own shapes.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal Vector3 center => transform.position;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        internal float distance;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() =>
            EngineLoop.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>());

        // The nearest collider on the ray; one that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Vector3 toCenter = c.center - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float missSqr = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= c.radius * c.radius || along < 0 || missSqr > c.radius * c.radius) continue;
                float distance = along - System.MathF.Sqrt(c.radius * c.radius - missSqr);
                if (distance > maxDistance || distance >= best) continue;
                best = distance;
                hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * distance, distance = distance };
            }
            return hitInfo.collider != null;
        }

        // Every collider within radius of the segment that the sphere sweeps.
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                float along = Mathf.Clamp(Vector3.Dot(c.center - origin, direction), 0, maxDistance);
                Vector3 nearest = origin + direction * along;
                if (Vector3.Distance(nearest, c.center) > radius + c.radius) continue;
                hits.Add(new RaycastHit { collider = c, point = c.center + (nearest - c.center).normalized * c.radius, distance = along });
            }
            return hits.ToArray();
        }
    }

    // Moves its object each frame under gravity and comes to rest on the ground, y = 0.
    public class Rigidbody : Component
    {
        const float fixedDeltaTime = 0.02f;

        public Vector3 velocity;
        internal Vector3 angularVelocity;

        /// <summary>
        /// Mass is taken as 1 here, where Unity divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * fixedDeltaTime;
        public void AddTorque(Vector3 torque) => angularVelocity += torque * fixedDeltaTime;

        internal void Move(float dt)
        {
            velocity += new Vector3(0, -9.81f, 0) * dt;
            transform.position += velocity * dt;
            transform.Rotate(angularVelocity * dt * Mathf.Rad2Deg);
            if (transform.position.y > 0) return;
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            velocity = angularVelocity = Vector3.zero;
        }
    }
}
