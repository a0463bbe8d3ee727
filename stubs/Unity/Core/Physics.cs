// Stand-in for Unity's physics (no Unity engine here): box bounds only. Physics.Raycast tests active BoxColliders' world bounds;
// Engine's frame checks trigger overlaps and sends OnTriggerEnter(Collider) when a collider's bounds newly meet a trigger's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        // Slab test: the distance along the ray to the box, or -1.
        internal float Hit(Ray r)
        {
            double t0 = 0, t1 = double.MaxValue;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                double a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
                if (t0 > t1) return -1;
            }
            return (float)t0;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Unity's BoxCollider follows the box's rotation, but this stub ignores rotation:
                // the center is scaled but not rotated, and the box stays axis-aligned.
                return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Active() { return Engine.AllActive(typeof(Collider)).Cast<Collider>().Where(c => c.enabled); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in Active())
            {
                // Triggers are always skipped here, while Unity's raycasts hit them by default;
                // layers are not considered either.
                if (c.isTrigger) continue;
                float d = c.bounds.Hit(ray);
                if (d < 0 || d > maxDistance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        // Called once per frame: OnTriggerEnter on both objects for each pair that newly overlaps, one being a trigger.
        internal static void CheckTriggers(HashSet<long> touching)
        {
            List<Collider> all = Active().ToList();
            var now = new HashSet<long>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unlike Unity, neither collider needs a Rigidbody here, and only the enter
                    // message exists, with no OnTriggerStay or OnTriggerExit.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    long key = (long)Math.Min(a.GetInstanceID(), b.GetInstanceID()) << 32 | (uint)Math.Max(a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    Send(a, b); Send(b, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Send(Collider self, Collider other)
        {
            if (self == null || other == null) return;
            foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
            {
                var m = Engine.FindMethod(mb.GetType(), "OnTriggerEnter", new[] { typeof(Collider) });
                // Unity also sends trigger messages to disabled MonoBehaviours, but this stub
                // calls only active and enabled ones.
                if (m != null && mb.isActiveAndEnabled) Engine.Invoke(mb, m, new object[] { other });
            }
        }
    }
}
