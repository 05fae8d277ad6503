// Stand-in for the Unity engine (not Unity's code): box colliders, layer masks, overlap boxes and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component { }

    // Covers its position, with size times |localScale|.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Bounds use only position and localScale, ignoring rotation and any parent's scale,
        /// unlike Unity, whose collider follows the full world transform.
        /// </summary>
        internal Vector2 Min => (Vector2)transform.position - Half;
        internal Vector2 Max => (Vector2)transform.position + Half;
        Vector2 Half => new Vector2(size.x * Mathf.Abs(transform.localScale.x), size.y * Mathf.Abs(transform.localScale.y)) * 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public override string ToString() => value.ToString();
    }

    public static class Physics2D
    {
        static IEnumerable<BoxCollider2D> Colliders(int layerMask) =>
            Engine.Live().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<BoxCollider2D>());

        // Writes up to results.Length overlapping colliders and leaves the later entries as they were.
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask)
        {
            // The angle argument is ignored, so the query box is always axis-aligned, unlike
            // Unity, which rotates it by angle degrees.
            Vector2 min = point - size * 0.5f, max = point + size * 0.5f;
            int count = 0;
            foreach (var c in Colliders(layerMask))
            {
                if (count == results.Length) break;
                Vector2 cmin = c.Min, cmax = c.Max;
                if (cmin.x <= max.x && cmax.x >= min.x && cmin.y <= max.y && cmax.y >= min.y) results[count++] = c;
            }
            return count;
        }

        // The nearest collider on the ray; with a zero direction, a collider holding the origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D();
            float nearest = float.PositiveInfinity;
            foreach (var c in Colliders(layerMask))
            {
                float enter = 0, exit = distance;
                Vector2 cmin = c.Min, cmax = c.Max;
                if (Slab(origin.x, d.x, cmin.x, cmax.x, ref enter, ref exit) && Slab(origin.y, d.y, cmin.y, cmax.y, ref enter, ref exit) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float d, float min, float max, ref float enter, ref float exit)
        {
            if (Math.Abs(d) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
