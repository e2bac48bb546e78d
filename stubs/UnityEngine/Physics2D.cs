// Stand-in for the Unity engine: plain 2D physics of boxes. Bodies fall, move and stop against
// colliders that have no Rigidbody2D; bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force * (Engine.step / mass);
    }

    // A box of size x localScale around the object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
        Vector2 Half => new Vector2(size.x * transform.localScale.x / 2, size.y * transform.localScale.y / 2);

        internal bool Contains(Vector2 p) => p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y;

        // How deep the two boxes overlap on each axis; both are positive when they overlap.
        internal Vector2 Overlap(Collider2D other) =>
            new Vector2(Math.Min(Max.x, other.Max.x) - Math.Max(Min.x, other.Min.x), Math.Min(Max.y, other.Max.y) - Math.Max(Min.y, other.Min.y));
    }

    /// <summary>
    /// Unlike Unity's RaycastHit2D, this carries only the collider, with no point, distance or
    /// normal, and has no conversion to bool.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // A collider of the layer mask that the circle touches, or null.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c, point) <= radius);

        static float Distance(Collider2D c, Vector2 p)
        {
            float dx = Math.Max(Math.Max(c.Min.x - p.x, p.x - c.Max.x), 0);
            float dy = Math.Max(Math.Max(c.Min.y - p.y, p.y - c.Max.y), 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        // The nearest collider on the ray within the distance, passing over those that hold its origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            Vector2 d = direction * (1 / length);
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            // Skipping colliders that hold the origin differs from Unity's default settings, where
            // a ray starting inside a collider reports it as hit at distance zero.
            foreach(Collider2D c in Engine.Colliders().Where(c => !c.Contains(origin)))
            {
                float enter = 0, exit = float.MaxValue;
                if(!Slab(origin.x, d.x, c.Min.x, c.Max.x, ref enter, ref exit) || !Slab(origin.y, d.y, c.Min.y, c.Max.y, ref enter, ref exit))
                    continue;
                if(enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float d, float min, float max, ref float enter, ref float exit)
        {
            if(d == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return true;
        }

        // One fixed step: gravity, motion, and bodies pushed out of the solid colliders they entered.
        internal static void Step(float step)
        {
            // Only colliders without a Rigidbody2D stop bodies here, whereas in Unity two dynamic
            // bodies also collide with each other. There is no friction or bounce either.
            List<Collider2D> walls = Engine.Colliders().Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() == null).ToList();
            foreach(Rigidbody2D body in Engine.Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity += gravity * step;
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * step;
                Collider2D box = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                if(box == null)
                    continue;
                foreach(Collider2D wall in walls)
                {
                    Vector2 depth = box.Overlap(wall);
                    if(depth.x <= 0 || depth.y <= 0)
                        continue;
                    Vector3 position = body.transform.position;
                    if(depth.x < depth.y)
                    {
                        float side = position.x < wall.transform.position.x ? -1 : 1;
                        body.transform.position = new Vector3(position.x + side * depth.x, position.y, position.z);
                        if(body.velocity.x * side < 0)
                            body.velocity.x = 0;
                    }
                    else
                    {
                        float side = position.y < wall.transform.position.y ? -1 : 1;
                        body.transform.position = new Vector3(position.x, position.y + side * depth.y, position.z);
                        if(body.velocity.y * side < 0)
                            body.velocity.y = 0;
                    }
                }
            }
        }
    }
}
