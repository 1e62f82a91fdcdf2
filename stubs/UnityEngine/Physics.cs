// Stand-in for the Unity engine: box colliders, triggers and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// An axis-aligned box of the given size around the object's position plus center.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box ignores the transform's rotation and scale, unlike Unity's BoxCollider, which
        /// turns and scales with its object.
        /// </summary>
        Vector3 min { get { return transform.position + center - size / 2; } }
        Vector3 max { get { return transform.position + center + size / 2; } }

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] > other.max[i] || other.min[i] > max[i]) return false;
            return true;
        }

        /// <summary>The distance along the ray to the box, or -1 when the ray misses it or starts inside.</summary>
        internal float Hit(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= origin[i] >= min[i] && origin[i] <= max[i];
                if (Math.Abs(direction[i]) < 1e-6f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return inside || near > far ? -1 : near;
        }
    }

    public class CapsuleCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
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
        public float distance;

        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return SceneManager.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = new RaycastHit { distance = maxDistance };
            direction = direction.normalized;
            foreach (Collider c in Colliders())
            {
                // Triggers are never hit here, while Unity's ray casts hit triggers by default.
                float t = c.isTrigger ? -1 : c.Hit(origin, direction);
                if (t >= 0 && (t < hit.distance || hit.collider == null && t <= hit.distance))
                    hit = new RaycastHit { collider = c, distance = t, point = origin + direction * t };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance);
        }

        /// <summary>
        /// Tells both objects of each trigger that overlaps another object's solid collider:
        /// OnTriggerEnter when the overlap begins, OnTriggerStay every frame.
        /// </summary>
        internal static void Triggers()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
                foreach (Collider other in all.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject && trigger.Overlaps(c)))
                {
                    now.Add((trigger, other));
                    if (!touching.Contains((trigger, other)))
                    {
                        trigger.gameObject.Message("OnTriggerEnter", other);
                        other.gameObject.Message("OnTriggerEnter", trigger);
                    }
                    trigger.gameObject.Message("OnTriggerStay", other);
                    other.gameObject.Message("OnTriggerStay", trigger);
                }
            // No OnTriggerExit is sent when an overlap ends, and neither object needs a Rigidbody,
            // unlike Unity, which requires both.
            touching = now;
        }
    }

    public struct LayerMask
    {
        public int value;
        static List<string> names = new List<string> { "Default" };

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layer in layerNames)
            {
                // A name not yet known is added here as a new layer, while Unity leaves out names
                // that are not defined layers.
                if (!names.Contains(layer)) names.Add(layer);
                mask |= 1 << names.IndexOf(layer);
            }
            return mask;
        }
    }
}
