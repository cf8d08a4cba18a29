// A stand-in for the Unity engine: 2D physics with boxes and no rotation, as src/ calls it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D { }

    public struct RaycastHit2D {
        public Collider2D collider;
        public float distance;
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public bool simulated = true;
        public float gravityScale = 1, mass = 1;

        public void AddForce(Vector2 force) {
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public static class Physics2D {
        /// <summary>
        /// Per body, the colliders it was blocked by or overlapped as a trigger in the last step.
        /// </summary>
        internal static Dictionary<Rigidbody2D, HashSet<Collider2D>> touching = new Dictionary<Rigidbody2D, HashSet<Collider2D>>();

        internal static void Step() {
            List<BoxCollider2D> boxes = Engine.All<BoxCollider2D>();
            foreach(Rigidbody2D b in Engine.All<Rigidbody2D>()) {
                BoxCollider2D own = b.GetComponent<BoxCollider2D>();
                HashSet<Collider2D> now = new HashSet<Collider2D>();
                if(b.simulated) {
                    b.velocity.y -= 9.81f * b.gravityScale * Time.deltaTime;
                    // A body that runs into another body's collider just stops at its edge. Unlike
                    // in Unity, neither body is pushed, and nothing bounces or turns.
                    Move(b, own, true, boxes, now);
                    Move(b, own, false, boxes, now);
                    if(own != null) now.UnionWith(boxes.FindAll(c => c.isTrigger && Overlaps(own, b.transform.position, c)));
                }
                touching.TryGetValue(b, out HashSet<Collider2D> before);
                touching[b] = now;
                foreach(Collider2D c in now) {
                    // On a collision, both sides get a fresh, empty Collision2D instead of the
                    // collider and contacts Unity gives. OnCollisionStay2D, OnCollisionExit2D and
                    // OnTriggerStay2D are never sent.
                    if(before == null || !before.Contains(c)) Tell(c.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", own, c);
                }
                foreach(Collider2D c in before ?? now) {
                    if(c.isTrigger && !now.Contains(c)) Tell("OnTriggerExit2D", own, c);
                }
            }
        }

        /// <summary>
        /// Moves the body along one axis, or, where that would overlap a solid collider, up to it and
        /// stops it on that axis.
        /// </summary>
        static void Move(Rigidbody2D b, BoxCollider2D own, bool x, List<BoxCollider2D> boxes, HashSet<Collider2D> now) {
            float d = (x ? b.velocity.x : b.velocity.y) * Time.deltaTime;
            Vector3 p = b.transform.position;
            float from = x ? p.x : p.y, to = from + d;
            if(x) p.x = to; else p.y = to;
            List<BoxCollider2D> blocking = own == null || own.isTrigger ? new List<BoxCollider2D>() : boxes.FindAll(c => !c.isTrigger && Overlaps(own, p, c));
            foreach(BoxCollider2D c in blocking) {
                float edge = x ? c.transform.position.x - Math.Sign(d) * (own.size.x + c.size.x) / 2 : c.transform.position.y - Math.Sign(d) * (own.size.y + c.size.y) / 2;
                to = d > 0 ? Math.Max(from, Math.Min(to, edge)) : d < 0 ? Math.Min(from, Math.Max(to, edge)) : from;
            }
            if(x) p.x = to; else p.y = to;
            b.transform.position = p;
            if(blocking.Count != 0) {
                now.UnionWith(blocking);
                if(x) b.velocity.x = 0; else b.velocity.y = 0;
            }
        }

        static bool Overlaps(BoxCollider2D a, Vector3 p, BoxCollider2D c) {
            Vector3 q = c.transform.position;
            return c.gameObject != a.gameObject && Math.Abs(p.x - q.x) < (a.size.x + c.size.x) / 2 - 0.001f && Math.Abs(p.y - q.y) < (a.size.y + c.size.y) / 2 - 0.001f;
        }

        static void Tell(string message, Collider2D own, Collider2D other) {
            bool collision = message == "OnCollisionEnter2D";
            Engine.Send(own.gameObject, message, collision ? new Collision2D() : other);
            Engine.Send(other.gameObject, message, collision ? new Collision2D() : own);
        }

        static List<BoxCollider2D> OnLayers(int layerMask) => Engine.All<BoxCollider2D>().FindAll(c => (layerMask & 1 << c.gameObject.layer) != 0);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) {
            return OnLayers(layerMask).FindAll(c => {
                Vector3 q = c.transform.position;
                float dx = Math.Max(Math.Abs(point.x - q.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(point.y - q.y) - c.size.y / 2, 0);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
            RaycastHit2D hit = new RaycastHit2D();
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach(BoxCollider2D c in OnLayers(layerMask)) {
                Vector3 q = c.transform.position;
                float enter = 0, exit = distance;
                if(Slab(origin.x, direction.x / length, q.x, c.size.x, ref enter, ref exit) && Slab(origin.y, direction.y / length, q.y, c.size.y, ref enter, ref exit)
                    && (hit.collider == null || enter < hit.distance)) {
                    hit.collider = c;
                    hit.distance = enter;
                }
            }
            return hit;
        }

        /// <summary>
        /// Narrows [enter, exit] to where the ray lies between the box's two sides on one axis.
        /// </summary>
        static bool Slab(float o, float d, float centre, float size, ref float enter, ref float exit) {
            if(d == 0) return Math.Abs(o - centre) <= size / 2;
            float t1 = (centre - size / 2 - o) / d, t2 = (centre + size / 2 - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
