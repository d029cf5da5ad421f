// Stand-in for the engine's 2D colliders (not the real engine): axis-aligned boxes that Physics2D casts against and pairs up.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds { get { Vector2 lo, hi; GetBox(out lo, out hi); return new Bounds((lo + hi) / 2f, hi - lo); } }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal abstract void GetBox(out Vector2 lo, out Vector2 hi);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        // World box: position + offset * lossyScale, size * |lossyScale|; rotation is ignored.
        internal override void GetBox(out Vector2 lo, out Vector2 hi)
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            Vector2 c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            Vector2 h = new Vector2(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y)) / 2f;
            lo = c - h; hi = c + h;
        }
    }
}
