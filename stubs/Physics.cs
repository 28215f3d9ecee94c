// Stand-in for Unity's physics queries and trigger events (UnityEngine.Physics), on box
// colliders: raycasts with a layer mask, sphere overlaps, and OnTriggerEnter sent to both sides
// when a trigger starts to overlap another collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 Half => size * 0.5f;
        Vector3 Local(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position) - center;

        /// <summary>Half extents of the world-aligned box around this one.</summary>
        Vector3 Bounds()
        {
            Quaternion r = transform.rotation;
            Vector3 a = r * new Vector3(Half.x, 0, 0), b = r * new Vector3(0, Half.y, 0), c = r * new Vector3(0, 0, Half.z);
            return new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = (transform.position + transform.rotation * center) - (other.transform.position + other.transform.rotation * other.center);
            // Compares world-aligned boxes around each collider, so two rotated boxes can count as
            // overlapping where they don't touch; Unity tests the boxes themselves.
            Vector3 e = Bounds() + other.Bounds();
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }

        /// <summary>Distance along the ray to where it enters the box; a ray that starts inside misses.</summary>
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            Vector3 o = Local(origin), d = Quaternion.Inverse(transform.rotation) * direction;
            float near = 0, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { Half.x, Half.y, Half.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-6f) { if (Math.Abs(os[i]) > hs[i]) return -1; continue; }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near <= far ? near : -1;
        }

        internal bool Within(Vector3 point, float radius)
        {
            Vector3 p = Local(point);
            Vector3 q = new Vector3(Mathf.Clamp(p.x, -Half.x, Half.x), Mathf.Clamp(p.y, -Half.y, Half.y), Mathf.Clamp(p.z, -Half.z, Half.z));
            return (p - q).magnitude <= radius;
        }
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live() => Engine.Components().OfType<Collider>().Where(c => c.Live).ToList();

        /// <summary>The nearest collider on the mask's layers that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Live())
            {
                float t = (layerMask & (1 << c.gameObject.layer)) == 0 ? -1 : c.Enter(origin, d);
                if (t >= 0 && t <= maxDistance && (hit.collider == null || t < hit.distance))
                    hit = new RaycastHit { collider = c, point = origin + d * t, distance = t };
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Live().Where(c => c.Within(position, radius)).ToArray();

        internal static void Triggers()
        {
            List<Collider> live = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Any pair with a trigger side counts, with no Rigidbody needed, whereas Unity
                    // sends trigger messages only when one of the two has a Rigidbody.
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Tell(a, b);
                    Tell(b, a);
                }
            // Pairs that stop overlapping just drop out of the set: no OnTriggerExit or
            // OnTriggerStay is sent, unlike Unity.
            touching = now;
        }

        static void Tell(Collider self, Collider other)
        {
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) c.Send("OnTriggerEnter", other);
        }
    }
}
