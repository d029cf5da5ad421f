// Stand-in for the engine's Physics2D (not the real engine): casts and overlaps against boxes, and a fixed step that moves
// bodies under gravity, stops them on the level's solid boxes and sends contact messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance, fraction;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
        // As the engine: the other body's object when it has a Rigidbody2D, else the collider's.
        public GameObject gameObject { get { Rigidbody2D rb = rigidbody; return rb != null ? rb.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    public static class Physics2D
    {
        const int DefaultRaycastLayers = ~(1 << 2);
        // The default material's friction; a pushed-out body rests this far from a box (the contact offset), and boxes
        // within twice that count as touching.
        const float Friction = 0.4f, Offset = 0.01f, Skin = 2f * Offset;
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default(RaycastHit2D);
        }

        // Hits sorted by distance; a ray starting inside a box hits it at distance 0 (normal against the ray).
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Live(layerMask))
            {
                Vector2 lo, hi;
                c.GetBox(out lo, out hi);
                float t0 = 0f, t1 = distance;
                int axis = -1;
                for (int k = 0; k < 2 && t0 <= t1; k++)
                {
                    if (Mathf.Abs(d[k]) < 1e-9f) { if (origin[k] < lo[k] || origin[k] > hi[k]) t1 = -1f; continue; }
                    float a = (lo[k] - origin[k]) / d[k], b = (hi[k] - origin[k]) / d[k];
                    if (a > b) { float s = a; a = b; b = s; }
                    if (a > t0) { t0 = a; axis = k; }
                    if (b < t1) t1 = b;
                }
                if (t0 > t1) continue;
                Vector2 n = -d;
                if (axis >= 0) { n = Vector2.zero; n[axis] = -Mathf.Sign(d[axis]); }
                hits.Add(new RaycastHit2D { collider = c, point = origin + d * t0, normal = n, distance = t0, fraction = distance > 0f ? t0 / distance : 0f });
            }
            return hits.OrderBy(x => x.distance).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in Live(layerMask))
            {
                Vector2 lo, hi;
                c.GetBox(out lo, out hi);
                Vector2 q = new Vector2(Mathf.Clamp(point.x, lo.x, hi.x), Mathf.Clamp(point.y, lo.y, hi.y));
                if ((q - point).sqrMagnitude <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) ignored.Add((collider1, collider2));
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        static IEnumerable<Collider2D> Live(int layerMask)
        {
            foreach (Collider2D c in EngineHost.AllComponents<Collider2D>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
        }

        // One fixed step: bodies gain gravity and move by velocity (frozen axes stay) and are pushed out of the solid boxes
        // that have no body, then box pairs with a body on at least one side (not the same body) get OnTrigger*2D or
        // OnCollisionEnter2D as they begin, keep or stop overlapping.
        internal static void Simulate(float dt)
        {
            ignored.RemoveWhere(p => p.Item1 == null || p.Item2 == null);
            var cs = new List<Collider2D>();
            foreach (Collider2D c in EngineHost.AllComponents<Collider2D>()) if (c.enabled) cs.Add(c);
            int n = cs.Count;
            var rbs = new Rigidbody2D[n];
            for (int i = 0; i < n; i++) rbs[i] = cs[i].attachedRigidbody;
            List<Collider2D> level = cs.Where((c, i) => !c.isTrigger && rbs[i] == null).ToList();
            ILookup<Rigidbody2D, Collider2D> own = Enumerable.Range(0, n).Where(i => !cs[i].isTrigger && rbs[i] != null).ToLookup(i => rbs[i], i => cs[i]);
            foreach (Rigidbody2D rb in new List<Rigidbody2D>(EngineHost.AllComponents<Rigidbody2D>()))
            {
                rb.velocity += gravity * rb.gravityScale * dt;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0f;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0f;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                foreach (Collider2D c in own[rb])
                    foreach (Collider2D s in level)
                        if (!Ignored(c, s)) PushOut(rb, c, s, dt);
            }
            var lo = new Vector2[n];
            var hi = new Vector2[n];
            for (int i = 0; i < n; i++) cs[i].GetBox(out lo[i], out hi[i]);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    if (rbs[i] == rbs[j] || lo[i].x > hi[j].x + Skin || lo[j].x > hi[i].x + Skin || lo[i].y > hi[j].y + Skin || lo[j].y > hi[i].y + Skin) continue;
                    Collider2D a = cs[i], b = cs[j];
                    if (Ignored(a, b)) continue;
                    bool was = touching.Remove((a, b)) || touching.Remove((b, a));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        string m = was ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        Send(a, m, b); Send(b, m, a);
                    }
                    else if (!was)
                    {
                        Vector2 l = Vector2.Max(lo[i], lo[j]), h = Vector2.Min(hi[i], hi[j]), p = (l + h) / 2f;
                        Vector2 ca = (lo[i] + hi[i]) / 2f, cb = (lo[j] + hi[j]) / 2f;
                        Vector2 nrm = h.x - l.x < h.y - l.y ? new Vector2(Mathf.Sign(ca.x - cb.x), 0f) : new Vector2(0f, Mathf.Sign(ca.y - cb.y));
                        Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { point = p, normal = nrm } } });
                        Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { point = p, normal = -nrm } } });
                    }
                }
            var ended = touching;
            touching = now;
            foreach (var p in ended)
                if (p.Item1 != null && p.Item2 != null && (p.Item1.isTrigger || p.Item2.isTrigger))
                { Send(p.Item1, "OnTriggerExit2D", p.Item2); Send(p.Item2, "OnTriggerExit2D", p.Item1); }
        }

        static bool Ignored(Collider2D a, Collider2D b) { return ignored.Contains((a, b)) || ignored.Contains((b, a)); }

        // Moves the body out of a solid box by the shortest way, along one axis, to the contact offset, and stops it on
        // that axis; standing on the box, friction slows its sideways slide.
        static void PushOut(Rigidbody2D rb, Collider2D c, Collider2D s, float dt)
        {
            Vector2 lo, hi, slo, shi;
            c.GetBox(out lo, out hi);
            s.GetBox(out slo, out shi);
            Vector2 up = shi - lo, down = hi - slo;   // the push that clears the box towards + and towards -
            if (up.x <= 0f || up.y <= 0f || down.x <= 0f || down.y <= 0f) return;
            Vector2 push = new Vector2(up.x < down.x ? up.x : -down.x, up.y < down.y ? up.y : -down.y);
            int k = Mathf.Abs(push.x) < Mathf.Abs(push.y) ? 0 : 1;
            Vector3 p = rb.transform.position;
            p[k] += push[k] + Mathf.Sign(push[k]) * Offset;
            rb.transform.position = p;
            rb.velocity[k] = 0f;
            if (k == 1 && push.y > 0f) rb.velocity.x -= Mathf.Sign(rb.velocity.x) * Mathf.Min(Mathf.Abs(rb.velocity.x), Friction * -gravity.y * rb.gravityScale * dt);
        }

        // To the collider's object, and to its body's object when that is another one.
        static void Send(Collider2D c, string message, object arg)
        {
            if (c == null) return;
            c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
