// Stand-in for the Unity engine's API: plain 2D physics of circles and axis-aligned boxes, with the
// members that the game calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;

        // Moves there at once, unless the collider would then overlap a solid one without a body
        public void MovePosition(Vector2 target)
        {
            var from = transform.position;
            transform.position = target;
            var own = GetComponent<Collider2D>();
            if (own != null && Physics2D.Active().Any(other => !other.isTrigger && other.GetComponent<Rigidbody2D>() == null && Physics2D.Touch(own, other)))
            {
                transform.position = from;
            }
        }
    }

    // Each shape is a box of half size `half` with corners rounded by `round`
    public class Collider2D : Component
    {
        public bool isTrigger;
        public LayerMask excludeLayers;
        internal virtual Vector2 half => Vector2.zero;
        internal virtual float round => 0;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float round => radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 half => size / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Shapes that only touch, or overlap by no more than this, do not overlap
        private const float tolerance = 0.0001f;
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, Vector2.zero, radius, direction, distance, layerMask);

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask) =>
            Cast(origin, size / 2, 0, direction, distance, layerMask);

        // Sweeps the shape in steps of 0.01 and gives the first collider on the mask it overlaps
        private static RaycastHit2D Cast(Vector2 origin, Vector2 half, float round, Vector2 direction, float distance, int layerMask)
        {
            var targets = Active().Where(target => (layerMask & 1 << target.gameObject.layer) != 0).ToList();
            int steps = (int)MathF.Ceiling(distance / 0.01f);
            for (int step = 0; step <= steps; step++)
            {
                var at = origin + direction * (steps == 0 ? 0 : distance * step / steps);
                var hit = targets.FirstOrDefault(target => Overlap(at - (Vector2)target.transform.position, half + target.half, round + target.round));
                if (hit != null)
                {
                    return new RaycastHit2D { collider = hit };
                }
            }
            return default;
        }

        internal static List<Collider2D> Active() =>
            Engine.components.OfType<Collider2D>().Where(collider => collider.gameObject.activeInHierarchy).ToList();

        // Two colliders touch unless either one's excludeLayers holds the other's layer
        internal static bool Touch(Collider2D a, Collider2D b) =>
            a.gameObject != b.gameObject && (a.excludeLayers & 1 << b.gameObject.layer) == 0 && (b.excludeLayers & 1 << a.gameObject.layer) == 0
            && Overlap(a.transform.position - b.transform.position, a.half + b.half, a.round + b.round);

        // Whether shapes whose centres are `apart` overlap, from the distance of the one's centre
        // to their summed box, negative inside it
        private static bool Overlap(Vector2 apart, Vector2 half, float round)
        {
            float x = Mathf.Abs(apart.x) - half.x;
            float y = Mathf.Abs(apart.y) - half.y;
            float outside = MathF.Sqrt(MathF.Max(x, 0) * MathF.Max(x, 0) + MathF.Max(y, 0) * MathF.Max(y, 0));
            return outside + MathF.Min(MathF.Max(x, y), 0) < round - tolerance;
        }

        // After a physics step: each pair that begins to overlap, one of them with a body, gets
        // its message on the scripts of both objects, disabled ones too
        internal static void Contacts()
        {
            var colliders = Active();
            var bodies = colliders.Select(collider => collider.GetComponent<Rigidbody2D>() != null).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((bodies[i] || bodies[j]) && Touch(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            var begun = now.Except(touching).ToList();
            touching = now;
            foreach (var (a, b) in begun)
            {
                Message(a, b);
                Message(b, a);
            }
        }

        private static void Message(Collider2D self, Collider2D other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
            }
        }
    }
}
