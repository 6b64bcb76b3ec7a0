// Stand-in for the Unity engine: a plain 2D physics with box colliders only. Bodies fall and move
// by their velocity, are pushed out of colliders that have no body, and report contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;
        /// <summary>The force acts over the next physics step.</summary>
        public void AddForce(Vector2 force) => this.force = this.force + force;
    }

    public class Collider2D : Behaviour
    {
        internal Vector2 min, max;
    }

    /// <summary>A box of the given size, centred on its transform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal void Place()
        {
            Vector2 centre = transform.position;
            min = new Vector2(centre.x - size.x / 2, centre.y - size.y / 2);
            max = new Vector2(centre.x + size.x / 2, centre.y + size.y / 2);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Contact = 0.01f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<BoxCollider2D> Colliders()
        {
            var colliders = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
            colliders.ForEach(c => c.Place());
            return colliders;
        }

        static (float x, float y) Overlap(Collider2D a, Collider2D b) =>
            (Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y));

        /// <summary>
        /// One step: each body moves by its velocity and leaves the colliders without a body along
        /// the shallower axis; colliders that begin to touch send OnCollisionEnter2D to both objects.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var colliders = Colliders();
            var withoutBody = colliders.Where(c => c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>()).ToList())
            {
                body.velocity = body.velocity + (gravity * body.gravityScale + body.force * (1 / body.mass)) * dt;
                body.force = Vector2.zero;
                body.transform.Translate(body.velocity * dt);
                var box = body.GetComponent<BoxCollider2D>();
                if (box == null || !colliders.Contains(box)) continue;
                // Bodies are pushed only out of colliders that have no body, so two bodies pass
                // through each other in this stub, while Unity separates them.
                foreach (var other in withoutBody)
                {
                    box.Place();
                    var (x, y) = Overlap(box, other);
                    if (x <= 0 || y <= 0) continue;
                    if (x < y)
                    {
                        body.transform.Translate(box.min.x + box.max.x < other.min.x + other.max.x ? -x : x, 0, 0);
                        body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.Translate(0, box.min.y + box.max.y < other.min.y + other.max.y ? -y : y, 0);
                        body.velocity.y = 0;
                    }
                }
            }
            colliders.ForEach(c => c.Place());
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var (x, y) = Overlap(a, b);
                    // This stub sends only OnCollisionEnter2D; Unity also sends OnCollisionStay2D
                    // and OnCollisionExit2D.
                    if (x < -Contact || y < -Contact || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Engine.Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            touching = now;
        }

        /// <summary>The nearest collider the ray crosses within the distance, leaving out those that hold its origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            foreach (var c in Colliders())
            {
                // A collider that holds the origin is skipped here, whereas Unity by default
                // reports it as a hit at the origin.
                if (origin.x >= c.min.x && origin.x <= c.max.x && origin.y >= c.min.y && origin.y <= c.max.y) continue;
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, c.min.x, c.max.x, ref near, ref far) && Slab(origin.y, direction.y, c.min.y, c.max.y, ref near, ref far))
                {
                    distance = near;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float a = (min - origin) / direction, b = (max - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        /// <summary>The colliders that the circle touches.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => Colliders().Where(c =>
        {
            float dx = point.x - Math.Clamp(point.x, c.min.x, c.max.x), dy = point.y - Math.Clamp(point.y, c.min.y, c.max.y);
            return dx * dx + dy * dy <= radius * radius;
        }).ToArray();
    }
}
