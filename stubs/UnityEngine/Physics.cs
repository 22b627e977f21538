// Stand-in for the game engine's 2D and 3D physics: colliders are hit-tested at a point (the
// front-most first); rigidbodies and joints keep their values; nothing is simulated.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        internal virtual bool ContainsLocal(Vector2 p) => false;
        internal bool OverlapPoint(Vector2 world)
        {
            // A collider scaled to nothing has no area.
            if (transform.lossyScale.x == 0 || transform.lossyScale.y == 0) return false;
            Vector3 local = transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z));
            return ContainsLocal(new Vector2(local.x - offset.x, local.y - offset.y));
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override bool ContainsLocal(Vector2 p) => Mathf.Abs(p.x) <= size.x / 2 && Mathf.Abs(p.y) <= size.y / 2;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override bool ContainsLocal(Vector2 p) => p.sqrMagnitude <= radius * radius;
    }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        internal override bool ContainsLocal(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
                if ((points[i].y > p.y) != (points[j].y > p.y) &&
                    p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
                    inside = !inside;
            return inside;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        bool sleeping;
        public void Sleep() => sleeping = true;
        public void WakeUp() => sleeping = false;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
    }
    public class HingeJoint2D : Joint2D
    {
    }
    public class SpringJoint2D : Joint2D
    {
        public float distance { get; set; } = 1f;
    }
    public class DistanceJoint2D : Joint2D
    {
        public float distance { get; set; } = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only these three names are known to this stub, and any other name gives -1, whereas
        /// Unity also defines built-in layers such as TransparentFX (1) and Water (4).
        /// </summary>
        public static int NameToLayer(string name) => name switch { "Default" => 0, "Ignore Raycast" => 2, "UI" => 5, _ => -1 };
    }

    public static class Physics2D
    {
        // Colliders of active objects under the point, the one nearest the camera (lowest z) first.
        internal static IEnumerable<Collider2D> At(Vector2 point) =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
                .Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => c.transform.position.z);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, Mathf.Infinity);
        /// <summary>
        /// Direction and distance are ignored here: the hit is the front-most enabled collider at
        /// the origin, with the origin as its point, whereas Unity casts along the direction up to
        /// the distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var c = At(origin).FirstOrDefault();
            return new RaycastHit2D { collider = c, point = origin };
        }
    }

    public class Collider : Behaviour
    {
        internal virtual bool Hit(Ray ray, out RaycastHit hit) { hit = default; return false; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        /// <summary>
        /// Only the box's local x/y face through its center is tested, not all six faces as in
        /// Unity, and textureCoord is filled in, where Unity gives zero for any collider but a
        /// MeshCollider.
        /// </summary>
        internal override bool Hit(Ray ray, out RaycastHit hit) => Quad.Hit(this, ray, size, center, out hit);
    }

    // Hit test against the collider's local x/y face ahead of the ray; the texture coordinate is the quad's uv.
    static class Quad
    {
        internal static bool Hit(Collider c, Ray ray, Vector3 size, Vector3 center, out RaycastHit hit)
        {
            hit = default;
            Vector3 o = c.transform.InverseTransformPoint(ray.origin) - center;
            Vector3 d = Quaternion.Inverse(c.transform.rotation) * ray.direction;
            float t = Mathf.Abs(d.z) < 1e-6f ? 0 : -o.z / d.z;
            Vector3 p = o + d * t;
            if (t < 0 || Mathf.Abs(p.x) > size.x / 2 || Mathf.Abs(p.y) > size.y / 2) return false;
            hit = new RaycastHit
            {
                collider = c,
                point = c.transform.TransformPoint(p + center),
                distance = t,
                textureCoord = new Vector2(p.x / size.x + 0.5f, p.y / size.y + 0.5f),
            };
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Vector2 textureCoord { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(new Ray(origin, direction), out _);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(new Ray(origin, direction), out hit);
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            bool found = false;
            foreach (var c in Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled))
                if (c.Hit(ray, out var h) && h.distance <= distance && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            return found;
        }
    }
}
