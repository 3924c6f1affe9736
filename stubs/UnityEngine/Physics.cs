// Stand-in for the Unity engine: a plain physics of boxes in the x-y plane. Bodies move by their
// velocity, a move into a solid box is undone, and overlapping pairs get the trigger and collision
// messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8 }

    /// <summary>
    /// Has no mass, gravity or drag, so a body keeps whatever velocity scripts give it, unlike
    /// Unity, where gravity is on by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// Force mode adds force times 0.02 and never divides by mass, which matches Unity only for
        /// a body of mass 1.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Box() => (transform.position, transform.position);

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t is not null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector3 s = transform.localScale, p = transform.position;
            var c = new Vector2(p.x + center.x * s.x, p.y + center.y * s.y);
            var h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - h, c + h);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignoredPairs = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static Dictionary<(int, int), (Collider a, Collider b)> contacts = new Dictionary<(int, int), (Collider, Collider)>();

        static (int, int) Key(int a, int b) => a < b ? (a, b) : (b, a);

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) ignoredPairs.Add(Key(a.id, b.id)); else ignoredPairs.Remove(Key(a.id, b.id));
        }

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) ignoredLayers.Add(Key(a, b)); else ignoredLayers.Remove(Key(a, b));
        }

        static bool Ignored(Collider a, Collider b) =>
            ignoredPairs.Contains(Key(a.id, b.id)) || ignoredLayers.Contains(Key(a.gameObject.layer, b.gameObject.layer));

        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x < b.max.x - 1e-4f && b.min.x < a.max.x - 1e-4f && a.min.y < b.max.y - 1e-4f && b.min.y < a.max.y - 1e-4f;

        static Collider[] Colliders() =>
            Host.Found().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToArray();

        /// <summary>
        /// Tests only the x-y rectangles and ignores z, unlike Unity's raycast through 3D shapes.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (var c in Colliders())
            {
                var (min, max) = c.Box();
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
                float near = 0, far = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)) continue;
                if (near <= far && near <= maxDistance && near < hit.distance) hit = new RaycastHit { distance = near, collider = c };
            }
            return hit.collider is not null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return true;
        }

        internal static void Reset()
        {
            ignoredPairs.Clear();
            ignoredLayers.Clear();
            contacts.Clear();
        }

        /// <summary>
        /// A move that would newly overlap a solid box is undone whole and the velocity is kept,
        /// unlike Unity's solver, which pushes bodies apart and changes their velocity.
        /// </summary>
        internal static void Step()
        {
            var all = Colliders();
            var blocked = new HashSet<(int, int)>();
            foreach (var rb in Host.Found().Select(g => g.GetComponent<Rigidbody>()).Where(r => r is not null).ToArray())
            {
                if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) rb.velocity.z = 0;
                if (rb.velocity == Vector3.zero) continue;
                var own = all.Where(c => !c.isTrigger && c.attachedRigidbody == rb).ToArray();
                var before = own.Select(c => c.Box()).ToArray();
                Vector3 old = rb.transform.position;
                rb.transform.position = old + rb.velocity * Time.deltaTime;
                bool stop = false;
                for (int i = 0; i < own.Length; i++)
                    foreach (var o in all)
                        if (!o.isTrigger && o.attachedRigidbody != rb && !Ignored(own[i], o) && Overlap(own[i].Box(), o.Box()) && !Overlap(before[i], o.Box()))
                        {
                            stop = true;
                            blocked.Add(Key(own[i].id, o.id));
                        }
                if (stop) rb.transform.position = old;
            }

            var now = new Dictionary<(int, int), (Collider a, Collider b)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra is null && rb is null) || ra == rb || Ignored(a, b)) continue;
                    var k = Key(a.id, b.id);
                    if (blocked.Contains(k) || Overlap(a.Box(), b.Box())) now[k] = (a, b);
                }
            var was = contacts;
            contacts = now;
            foreach (var (k, p) in now) Send(p.a, p.b, was.ContainsKey(k) ? "Stay" : "Enter");
            foreach (var (k, p) in was)
                if (!now.ContainsKey(k) && Host.Live(p.a.gameObject) && Host.Live(p.b.gameObject)) Send(p.a, p.b, "Exit");
        }

        static void Send(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (to, other) in new[] { (a, b), (b, a) })
            {
                if (!Host.Live(to.gameObject)) continue;
                object arg = trigger ? other : new Collision { gameObject = other.gameObject };
                foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awake && !mb.destroyed) Host.Call(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
            }
        }
    }
}
