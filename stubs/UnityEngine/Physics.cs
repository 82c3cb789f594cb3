// A stand-in for the Unity engine: ray casts and sphere overlaps on sphere and box colliders, plain
// rigidbody motion with drag, and camera rays. It detects no collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        // The nearest enabled collider of an active object that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (var collider in Colliders())
            {
                float distance = collider.Hit(ray);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = collider };
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => c.Distance(position) <= radius).ToArray();

        static IEnumerable<Collider> Colliders() => Host.Live<Collider>().Where(c => c.enabled);
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // How far along the ray it enters this collider, or -1 where it misses or starts inside.
        internal abstract float Hit(Ray ray);

        // How far the point is from this collider, 0 inside it.
        internal abstract float Distance(Vector3 point);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Hit(Ray ray)
        {
            var offset = ray.origin - transform.position;
            float b = Vector3.Dot(offset, ray.direction);
            float c = Vector3.Dot(offset, offset) - radius * radius;
            float discriminant = b * b - c;
            return c <= 0 || discriminant < 0 ? -1 : -b - (float)Math.Sqrt(discriminant);
        }

        internal override float Distance(Vector3 point) => Math.Max(0, (point - transform.position).magnitude - radius);
    }

    // A box of size along the world axes, round the position.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override float Hit(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float offset = ray.origin[i] - transform.position[i], direction = ray.direction[i], half = size[i] / 2;
                if (direction == 0)
                {
                    if (Math.Abs(offset) > half)
                        return -1;
                    continue;
                }
                float first = (-half - offset) / direction, second = (half - offset) / direction;
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            return near <= far && near >= 0 ? near : -1;
        }

        internal override float Distance(Vector3 point)
        {
            float sum = 0;
            for (int i = 0; i < 3; i++)
            {
                float outside = Math.Max(Math.Abs(point[i] - transform.position[i]) - size[i] / 2, 0);
                sum += outside * outside;
            }
            return (float)Math.Sqrt(sum);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool freezeRotation;

        // One 50 Hz physics step of that force.
        public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force * (Time.deltaTime / mass);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour
    {
        // A perspective ray through that pixel, with 60 degrees of vertical field of view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
