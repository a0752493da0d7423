// Stand-in for the engine's 3D trigger colliders (UnityEngine.Collider, BoxCollider): axis-aligned boxes
// that send OnTriggerEnter when a trigger and another box start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool m_IsTrigger;
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Size = Vector3.one;
        public Vector3 size { get => m_Size; set => m_Size = value; }
        public override Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(m_Size.x * Math.Abs(s.x), m_Size.y * Math.Abs(s.y), m_Size.z * Math.Abs(s.z))); }
        }
    }

    internal static class Physics3D
    {
        static HashSet<(int, int)> _overlaps = new HashSet<(int, int)>();
        static Physics3D() => Engine.OnReset += () => _overlaps.Clear();

        /// <summary>Called from Physics2D.Simulate each fixed step.</summary>
        internal static void Step()
        {
            var cols = Engine.FindAll<Collider>().Select(c => (c, b: c.bounds)).ToList();
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, p) = cols[i];
                    var (b, q) = cols[j];
                    // Any pair with a trigger counts, with no Rigidbody needed, unlike Unity, and
                    // only OnTriggerEnter is ever sent, never Stay or Exit.
                    if (!(a.isTrigger || b.isTrigger) || !Overlaps(p, q)) continue;
                    var key = Physics2D.Key(a, b);
                    now.Add(key);
                    if (!_overlaps.Contains(key)) enters.Add((a, b));
                }
            _overlaps = now;
            foreach (var (a, b) in enters) { Send(a, b); Send(b, a); }
        }
        static bool Overlaps(Bounds p, Bounds q) => Math.Abs(p.center.x - q.center.x) < p.extents.x + q.extents.x
            && Math.Abs(p.center.y - q.center.y) < p.extents.y + q.extents.y && Math.Abs(p.center.z - q.center.z) < p.extents.z + q.extents.z;
        static void Send(Collider self, Collider other) { if (self && self.gameObject.activeInHierarchy) Engine.SendMessage(self.gameObject, "OnTriggerEnter", other); }
    }
}
