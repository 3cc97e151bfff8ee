// Stand-in for Unity's 2D physics (the Unity engine can't be had here): Collider2D bounds, trigger messages, Rigidbody2D velocity;
// the 3D trigger boxes (Collider.cs) send their messages from the same pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // World axis-aligned box from the transform position and the shape.
        public Bounds bounds
        {
            get
            {
                // The box is the shape moved to the transform position only; Unity also applies
                // the collider's offset and the transform's rotation and scale.
                Vector3 p = transform.position;
                Vector2 min, max;
                LocalBox(out min, out max);
                float x1 = p.x + min.x, x2 = p.x + max.x;
                float y1 = p.y + min.y, y2 = p.y + max.y;
                return new Bounds(new Vector3((x1 + x2) / 2f, (y1 + y2) / 2f, p.z), new Vector3(x2 - x1, y2 - y1, 0f));
            }
        }

        internal virtual void LocalBox(out Vector2 min, out Vector2 max) { min = Vector2.zero; max = Vector2.zero; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = size * -0.5f;
            max = size * 0.5f;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        // A unit square until the points are set.
        public Vector2[] points = new Vector2[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = Vector2.zero;
            max = Vector2.zero;
            for (int i = 0; i < points.Length; i++)
            {
                Vector2 p = points[i];
                if (i == 0) { min = p; max = p; continue; }
                if (p.x < min.x) min.x = p.x;
                if (p.y < min.y) min.y = p.y;
                if (p.x > max.x) max.x = p.x;
                if (p.y > max.y) max.y = p.y;
            }
        }
    }

    // Moves its object by velocity each fixed step (no gravity, no collisions).
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    internal static class Physics2DWorld
    {
        static readonly Dictionary<long, KeyValuePair<Component, Component>> touching = new Dictionary<long, KeyValuePair<Component, Component>>();

        internal static void Clear() { touching.Clear(); }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null && (rb.velocity.x != 0f || rb.velocity.y != 0f))
                    go.transform.position = go.transform.position + (Vector3)(rb.velocity * dt);
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        // Two 2D colliders or two 3D ones (these in depth too), one of them a trigger.
        static bool Touch(Component a, Component b)
        {
            // No Rigidbody2D or Rigidbody is required on either side here, unlike Unity, which
            // raises trigger messages only when at least one of the pair has a rigidbody.
            Collider2D a2 = a as Collider2D, b2 = b as Collider2D;
            if (a2 != null && b2 != null) return (a2.isTrigger || b2.isTrigger) && Overlap(a2.bounds, b2.bounds);
            Collider a3 = a as Collider, b3 = b as Collider;
            if (a3 == null || b3 == null || !(a3.isTrigger || b3.isTrigger)) return false;
            Bounds p = a3.bounds, q = b3.bounds;
            return Overlap(p, q) && p.min.z <= q.max.z && q.min.z <= p.max.z;
        }

        // Enter on the first frame of overlap, Stay on the frames after, Exit when it ends.
        internal static void UpdateTriggers()
        {
            List<Component> colliders = new List<Component>();
            foreach (GameObject go in Engine.AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if ((c is Collider2D && ((Collider2D)c).enabled || c is Collider) && !c.destroyed) colliders.Add(c);

            Dictionary<long, KeyValuePair<Component, Component>> now = new Dictionary<long, KeyValuePair<Component, Component>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Component a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !Touch(a, b)) continue;
                    if (a.GetInstanceID() > b.GetInstanceID()) { Component t = a; a = b; b = t; }
                    now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new KeyValuePair<Component, Component>(a, b);
                }

            foreach (KeyValuePair<long, KeyValuePair<Component, Component>> old in new List<KeyValuePair<long, KeyValuePair<Component, Component>>>(touching))
                if (!now.ContainsKey(old.Key)) Notify(old.Value.Key, old.Value.Value, "OnTriggerExit");
            foreach (KeyValuePair<long, KeyValuePair<Component, Component>> pair in now)
                Notify(pair.Value.Key, pair.Value.Value, touching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            touching.Clear();
            foreach (KeyValuePair<long, KeyValuePair<Component, Component>> pair in now) touching.Add(pair.Key, pair.Value);
        }

        // The 2D messages carry the 2D suffix.
        static void Notify(Component a, Component b, string message)
        {
            if (a is Collider2D) message += "2D";
            Deliver(a.gameObject, b, message);
            Deliver(b.gameObject, a, message);
        }

        /// <summary>
        /// Only scripts on the collider's own object get the message; Unity also sends it to the
        /// object holding the collider's attached rigidbody.
        /// </summary>
        static void Deliver(GameObject target, Component other, string message)
        {
            if (Object.IsNull(target) || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Messages.Send(c, message, other);
        }
    }
}
