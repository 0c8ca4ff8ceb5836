// Stand-in for UnityEngine's 2D physics: a Rigidbody2D moves its object by its velocity each
// frame (Engine runs it); colliders are boxes around their transform.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }
}
