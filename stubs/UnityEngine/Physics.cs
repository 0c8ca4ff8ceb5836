// Stand-in for UnityEngine's 2D physics: a Rigidbody2D moves its object by its velocity each
// frame; colliders are boxes around their transform, and each frame two enabled colliders of
// different bodies that start to overlap send OnTriggerEnter2D to both objects (Engine runs it).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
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

        Vector3 Extent()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector3(System.Math.Abs(Size.x * scale.x), System.Math.Abs(Size.y * scale.y), 0);
        }

        Vector3 Min()
        {
            Vector3 scale = transform.lossyScale;
            return transform.position + Vector3.Scale((Vector3)Offset, scale) - Extent() * 0.5f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 Size { get { return size; } }

        internal override Vector2 Offset { get { return offset; } }
    }
}
