// Stand-in for the engine's 2D physics (UnityEngine.Physics2D, Rigidbody2D, Collider2D, BoxCollider2D,
// Collision2D, RaycastHit2D, LayerMask): axis-aligned boxes, gravity, forces, push-out and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] bool m_IsKinematic;
        [SerializeField] float m_GravityScale = 1, m_Mass = 1;
        internal Vector2 _force;
        public Vector2 velocity { get; set; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }
        public float mass { get => m_Mass; set => m_Mass = value; }
        public void AddForce(Vector2 force) => _force += force;
        public void AddRelativeForce(Vector2 force) => _force += (Vector2)(transform.rotation * force);
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public abstract Bounds bounds { get; }
        internal bool Live => this && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = Vector2.one;
        public Vector2 size { get => m_Size; set => m_Size = value; }
        public override Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.TransformPoint(offset), new Vector3(m_Size.x * Math.Abs(s.x), m_Size.y * Math.Abs(s.y))); }
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; rigidbody = other.attachedRigidbody; }
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public GameObject gameObject => rigidbody ? rigidbody.gameObject : collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only these three names are known and any other gives -1, as an undefined layer does in
        /// Unity; the real table comes from the project's layer settings.
        /// </summary>
        static readonly Dictionary<string, int> _layers = new Dictionary<string, int> { ["Default"] = 0, ["UI"] = 5, ["GameWorld"] = 8 };
        public static int NameToLayer(string layerName) => _layers.TryGetValue(layerName, out var l) ? l : -1;
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public static class Physics2D
    {
        const float Eps = 1e-4f, Touch = 0.01f;
        static Dictionary<(int, int), (Collider2D a, Collider2D b)> _triggers = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        static HashSet<(int, int)> _touching = new HashSet<(int, int)>();
        static Physics2D() => Engine.OnReset += () => { _triggers.Clear(); _touching.Clear(); gravity = new Vector2(0, -9.81f); };

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        /// <summary>Sweeps a box of the given size from origin along direction against solid colliders on the mask; nearest hit.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle argument is ignored and the box stays axis-aligned, unlike Unity, which
            // rotates the cast box by it.
            var d = direction.normalized;
            var best = new RaycastHit2D();
            foreach (var c in Engine.FindAll<Collider2D>())
            {
                if (!c.enabled || c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                var b = c.bounds;
                float hx = b.extents.x + Math.Abs(size.x) / 2, hy = b.extents.y + Math.Abs(size.y) / 2, t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, b.center.x - hx, b.center.x + hx, ref t0, ref t1) ||
                    !Slab(origin.y, d.y, b.center.y - hy, b.center.y + hy, ref t0, ref t1) || t1 <= 0 || t0 > distance) continue;
                float t = Math.Max(t0, 0);
                if (best && t >= best.distance) continue;
                var p = origin + d * t;
                best = new RaycastHit2D { collider = c, distance = t, point = new Vector2(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y)) };
            }
            return best;
        }
        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-6f) return o > min && o < max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        internal static (int, int) Key(Object a, Object b) => a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
        static Vector2 Overlap(Bounds p, Bounds q) => new Vector2(p.extents.x + q.extents.x - Math.Abs(p.center.x - q.center.x), p.extents.y + q.extents.y - Math.Abs(p.center.y - q.center.y));
        static float Area(Bounds p, Bounds q) { var o = Overlap(p, q); return Math.Max(o.x, 0) * Math.Max(o.y, 0); }

        /// <summary>One fixed step: move dynamic bodies, push them out of solids, then send contact messages.</summary>
        internal static void Simulate(float dt)
        {
            var cols = Engine.FindAll<Collider2D>().Where(c => c.enabled).Select(c => (c, rb: c.attachedRigidbody)).ToList();
            foreach (var rb in Engine.FindAll<Rigidbody2D>())
            {
                var f = rb._force; rb._force = Vector2.zero;
                if (rb.isKinematic) continue;
                rb.velocity += (gravity * rb.gravityScale + f / rb.mass) * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
                foreach (var (a, _) in cols.Where(x => x.rb == rb && !x.c.isTrigger))
                    foreach (var (b, _) in cols.Where(x => x.rb != rb && !x.c.isTrigger).OrderByDescending(x => Area(a.bounds, x.c.bounds)).ToList())
                        PushOut(rb, a.bounds, b.bounds);
            }
            Contacts(cols.Select(x => (x.c, x.rb, b: x.c.bounds)).ToList());
            Physics3D.Step();
        }

        static void PushOut(Rigidbody2D rb, Bounds p, Bounds q)
        {
            var o = Overlap(p, q);
            if (o.x <= Eps || o.y <= Eps) return;
            var v = rb.velocity;
            if (o.x < o.y) { float s = Mathf.Sign(p.center.x - q.center.x); rb.transform.position += new Vector3(s * o.x, 0); if (v.x * s < 0) v.x = 0; }
            else { float s = Mathf.Sign(p.center.y - q.center.y); rb.transform.position += new Vector3(0, s * o.y); if (v.y * s < 0) v.y = 0; }
            rb.velocity = v;
        }

        static void Contacts(List<(Collider2D c, Rigidbody2D rb, Bounds b)> cols)
        {
            var triggers = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            var touching = new HashSet<(int, int)>();
            var enters = new List<((int, int) key, Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ra, pa) = cols[i];
                    var (b, rb, pb) = cols[j];
                    if (ra == rb) continue; // same body, or neither has one
                    var o = Overlap(pa, pb);
                    var key = Key(a, b);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (o.x <= 0 || o.y <= 0) continue;
                        triggers[key] = (a, b);
                        if (!_triggers.ContainsKey(key)) enters.Add((key, a, b, true));
                    }
                    else if (((ra && !ra.isKinematic) || (rb && !rb.isKinematic)) && o.x >= -Touch && o.y >= -Touch)
                    {
                        touching.Add(key);
                        if (!_touching.Contains(key)) enters.Add((key, a, b, false));
                    }
                }
            var exits = _triggers.Where(p => !triggers.ContainsKey(p.Key)).Select(p => p.Value).ToList();
            _triggers = triggers; _touching = touching;
            foreach (var (key, a, b, trigger) in enters)
            {
                if (!a.Live || !b.Live) { _triggers.Remove(key); _touching.Remove(key); continue; }
                if (trigger) { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); }
                else { Send(a, "OnCollisionEnter2D", new Collision2D(b)); Send(b, "OnCollisionEnter2D", new Collision2D(a)); }
            }
            // Only trigger enter and exit and collision enter are sent; Unity also sends
            // OnCollisionStay2D, OnCollisionExit2D and OnTriggerStay2D.
            foreach (var (a, b) in exits) { Send(a, "OnTriggerExit2D", b); Send(b, "OnTriggerExit2D", a); }
        }

        /// <summary>To the collider's object, and to its rigidbody's object when different.</summary>
        static void Send(Collider2D self, string message, object arg)
        {
            if (!self) return;
            var rb = self.attachedRigidbody;
            Msg(self.gameObject, message, arg);
            if (rb && rb.gameObject != self.gameObject) Msg(rb.gameObject, message, arg);
        }
        static void Msg(GameObject go, string message, object arg) { if (go && go.activeInHierarchy) Engine.SendMessage(go, message, arg); }
    }
}
