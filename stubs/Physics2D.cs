// Stand-in for the Unity engine: colliders, bodies and the raycast. No physics is simulated: the
// host delivers contacts, and a body only keeps what is set on it.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        /// <summary>The other object's collider.</summary>
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public bool simulated = true;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force / mass;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest enabled collider along the ray, each taken as a unit box around its object;
        /// a collider whose body is not simulated is not hit. A ray that starts inside a box hits
        /// it at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var unit = direction / (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            var nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var collider in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled))
            {
                var body = collider.GetComponent<Rigidbody2D>();
                if (body != null && !body.simulated) continue;
                var centre = collider.transform.position;
                float near = 0, far = float.PositiveInfinity;
                if (Slab(origin.x, unit.x, centre.x, ref near, ref far) && Slab(origin.y, unit.y, centre.y, ref near, ref far)
                    && near < nearest.distance)
                    nearest = new RaycastHit2D { collider = collider, distance = near };
            }
            return nearest.collider == null ? default : nearest;
        }

        // Narrows [near, far] to where the ray lies within half a unit of centre on one axis.
        static bool Slab(float origin, float direction, float centre, ref float near, ref float far)
        {
            float low = centre - 0.5f - origin, high = centre + 0.5f - origin;
            if (direction == 0) return low <= 0 && high >= 0;
            near = Math.Max(near, Math.Min(low / direction, high / direction));
            far = Math.Min(far, Math.Max(low / direction, high / direction));
            return near <= far;
        }
    }
}
