// Stand-in for UnityEngine's 2D physics: a Rigidbody2D moves its object by its velocity each
// frame, and the ground's friction slows one with gravity; colliders are boxes around their
// transform, and each frame two enabled colliders of different bodies, one of them a trigger,
// that start to overlap send OnTriggerEnter2D to both objects (Engine runs it).
// Linecast finds a collider of the masked layers crossing a segment; layers are named by Host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public static class LayerMask
    {
        internal static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the collider is filled; Unity's hit also gives point, normal, distance and
        /// fraction.
        /// </summary>
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D nearest = null;
            float nearestAt = float.MaxValue;
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                    foreach (Component c in go.components)
                        if (c is Collider2D collider && collider.enabled && collider.Crosses(start, end, out float at) && at < nearestAt)
                        {
                            nearest = collider;
                            nearestAt = at;
                        }
            return new RaycastHit2D { collider = nearest };
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

        internal virtual Vector2 Offset { get { return Vector2.zero; } }

        // The body the collider moves with: its own object's or the nearest above it.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = Min(), b = other.Min();
            Vector3 aSize = Extent(), bSize = other.Extent();
            return a.x < b.x + bSize.x && b.x < a.x + aSize.x && a.y < b.y + bSize.y && b.y < a.y + aSize.y;
        }

        // Whether the segment crosses the box, and where along it (0 at start, 1 at end).
        internal bool Crosses(Vector2 start, Vector2 end, out float at)
        {
            Vector3 min = Min(), max = Min() + Extent();
            float from = 0, to = 1;
            float[] origin = { start.x, start.y }, delta = { end.x - start.x, end.y - start.y };
            float[] low = { min.x, min.y }, high = { max.x, max.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (delta[axis] == 0)
                {
                    if (origin[axis] < low[axis] || origin[axis] > high[axis]) from = 2;
                    continue;
                }
                float t1 = (low[axis] - origin[axis]) / delta[axis], t2 = (high[axis] - origin[axis]) / delta[axis];
                from = System.Math.Max(from, System.Math.Min(t1, t2));
                to = System.Math.Min(to, System.Math.Max(t1, t2));
            }
            at = from;
            return from <= to;
        }

        Vector3 Extent()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector3(System.Math.Abs(Size.x * scale.x), System.Math.Abs(Size.y * scale.y), 0);
        }

        Vector3 Min()
        {
            return transform.position + Vector3.Scale(Offset, transform.lossyScale) - Extent() * 0.5f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 Size { get { return size; } }

        internal override Vector2 Offset { get { return offset; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public Vector2 offset;

        /// <summary>
        /// A circle counts as its bounding square here, so its corners hit; Unity tests the circle
        /// itself.
        /// </summary>
        internal override Vector2 Size { get { return new Vector2(radius * 2, radius * 2); } }

        internal override Vector2 Offset { get { return offset; } }
    }

    // Its box is the polygon's bounds: `size` around `offset`.
    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] internal Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 Size { get { return size; } }

        internal override Vector2 Offset { get { return offset; } }
    }
}
