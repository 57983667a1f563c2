// Stand-in for the Unity engine's 2D physics (not the engine): bodies move by their velocity each
// fixed step, with no gravity, and trigger contacts begin when two colliders start to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
            => velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Engine.FixedStep);
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    // Not called by src/: the host gives walls and touch areas a box, axis-aligned here.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Always gives an empty hit, unlike Unity, which returns the first collider along the ray.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => default;

        internal static void Simulate(float step)
        {
            foreach (var body in Engine.Live(typeof(Rigidbody2D)).Cast<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * step);
                body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * step, Vector3.forward) * body.transform.rotation;
            }
            // As in the engine, a contact needs a body on at least one side.
            var colliders = Engine.Live(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).ToArray();
            var moving = colliders.Select(c => c.GetComponent<Rigidbody2D>() != null).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if ((moving[i] || moving[j]) && colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            // Only newly begun overlaps are reported, and for any pair: Unity sends
            // OnTriggerEnter2D only when one side is a trigger, and also sends stay and exit
            // messages, which this stub never does.
            var begun = now.Where(pair => !contacts.Contains(pair)).ToArray();
            contacts = now;
            foreach (var (a, b) in begun)
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D && b is CircleCollider2D)
                return Overlap(b, a);
            Vector2 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D circle)
            {
                if (b is CircleCollider2D other)
                    return Vector2.Distance(pa, pb) < Radius(circle) + Radius(other);
                var half = Half((BoxCollider2D)b);
                var nearest = new Vector2(Mathf.Clamp(pa.x, pb.x - half.x, pb.x + half.x), Mathf.Clamp(pa.y, pb.y - half.y, pb.y + half.y));
                return Vector2.Distance(pa, nearest) < Radius(circle);
            }
            Vector2 ha = Half((BoxCollider2D)a), hb = Half((BoxCollider2D)b);
            return Mathf.Abs(pa.x - pb.x) < ha.x + hb.x && Mathf.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        static float Radius(CircleCollider2D circle)
            => circle.radius * Mathf.Max(Mathf.Abs(circle.transform.localScale.x), Mathf.Abs(circle.transform.localScale.y));

        static Vector2 Half(BoxCollider2D box)
            => new Vector2(box.size.x * Mathf.Abs(box.transform.localScale.x), box.size.y * Mathf.Abs(box.transform.localScale.y)) / 2;
    }

    public struct RaycastHit2D
    {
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
    }

    // A 2D scene holds no 3D colliders, so a 3D ray finds nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }
}
