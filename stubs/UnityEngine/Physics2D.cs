// Stand-in for Unity's 2D physics (the Unity engine can't be had here): Collider2D bounds, trigger messages, Rigidbody2D velocity.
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
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> touching = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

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

        // Enter on the first frame of overlap, Stay on the frames after, Exit when it ends.
        internal static void UpdateTriggers()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.AllObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) colliders.Add((Collider2D)c);

            Dictionary<long, KeyValuePair<Collider2D, Collider2D>> now = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger)) continue;
                    if (!Overlap(a.bounds, b.bounds)) continue;
                    if (a.GetInstanceID() > b.GetInstanceID()) { Collider2D t = a; a = b; b = t; }
                    now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new KeyValuePair<Collider2D, Collider2D>(a, b);
                }

            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> old in new List<KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>>>(touching))
                if (!now.ContainsKey(old.Key)) Notify(old.Value.Key, old.Value.Value, "OnTriggerExit2D");
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> pair in now)
                Notify(pair.Value.Key, pair.Value.Value, touching.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            touching.Clear();
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> pair in now) touching.Add(pair.Key, pair.Value);
        }

        static void Notify(Collider2D a, Collider2D b, string message)
        {
            Deliver(a.gameObject, b, message);
            Deliver(b.gameObject, a, message);
        }

        static void Deliver(GameObject target, Collider2D other, string message)
        {
            if (Object.IsNull(target) || !target.activeInHierarchy) return;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Messages.Send(c, message, other);
        }
    }
}
