// Stand-in for the Unity engine: a plain physics of boxes. Colliders are boxes around their
// object's position; a non-kinematic Rigidbody moves by its velocity; overlaps send trigger and
// collision messages, and Linecast finds the nearest box a segment crosses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                float enter;
                // A segment that starts inside a box hits it at enter 0, whereas Unity's Linecast
                // misses colliders its start lies in.
                if (collider.enabled && collider.Crosses(start, end, out enter) && enter < nearest)
                {
                    nearest = enter;
                    // Only the collider is set; Unity's RaycastHit also gives the point, normal
                    // and distance.
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step()
        {
            List<Collider> colliders = Engine.Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any overlapping pair counts here, even with no Rigidbody on either, which
                    // Unity requires for these messages.
                    if (colliders[i].Overlaps(colliders[j])) now.Add(new KeyValuePair<Collider, Collider>(colliders[i], colliders[j]));
                }
            }
            foreach (var pair in now.Where(p => !touching.Contains(p)))
            {
                if (pair.Key.isTrigger || pair.Value.isTrigger)
                {
                    Engine.SendToObject(pair.Key.gameObject, "OnTriggerEnter", pair.Value);
                    Engine.SendToObject(pair.Value.gameObject, "OnTriggerEnter", pair.Key);
                }
                else
                {
                    Collide(pair, "OnCollisionEnter");
                }
            }
            // Only collision pairs get an exit here; Unity also sends OnTriggerExit and the Stay
            // messages.
            foreach (var pair in touching.Where(p => !now.Contains(p) && !p.Key.isTrigger && !p.Value.isTrigger && p.Key != null && p.Value != null))
            {
                Collide(pair, "OnCollisionExit");
            }
            touching = now;
        }

        static void Collide(KeyValuePair<Collider, Collider> pair, string message)
        {
            Engine.SendToObject(pair.Key.gameObject, message, new Collision { gameObject = pair.Value.gameObject });
            Engine.SendToObject(pair.Value.gameObject, message, new Collision { gameObject = pair.Key.gameObject });
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 distance = transform.position - other.transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(distance[axis]) > (size[axis] + other.size[axis]) / 2f) return false;
            }
            return true;
        }

        /// <summary>Whether the segment crosses the box, and at which fraction of it.</summary>
        internal bool Crosses(Vector3 start, Vector3 end, out float enter)
        {
            enter = 0f;
            float exit = 1f;
            Vector3 center = transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = center[axis] - size[axis] / 2f, max = center[axis] + size[axis] / 2f;
                float direction = end[axis] - start[axis];
                if (Math.Abs(direction) < 1e-6f)
                {
                    if (start[axis] < min || start[axis] > max) return false;
                    continue;
                }
                float t1 = (min - start[axis]) / direction, t2 = (max - start[axis]) / direction;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit) return false;
            }
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        /// <summary>With unit mass and no rotation, an impulse adds straight to the velocity.</summary>
        public void AddRelativeForce(float x, float y, float z, ForceMode mode)
        {
            velocity += new Vector3(x, y, z) * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
        }

        internal override void Tick()
        {
            // No gravity is applied, unlike Unity's default Rigidbody, and the step uses
            // Time.deltaTime rather than the fixed timestep.
            if (!isKinematic) transform.position += velocity * Time.deltaTime;
        }
    }
}
