// Stand-in for UnityEngine's colliders, Rigidbody and CharacterController: world bounds for the trigger pass, ground-only movement.
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);

        /// <summary>
        /// Bounds are computed here even when the collider is disabled or its GameObject is
        /// inactive, where Unity returns an empty box.
        /// </summary>
        public Bounds bounds => WorldBounds(LocalCenter, LocalExtents);

        internal virtual Vector3 LocalCenter => Vector3.zero;

        internal virtual Vector3 LocalExtents => Vector3.zero;

        private Bounds WorldBounds(Vector3 center, Vector3 extents)
        {
            var s = transform.lossyScale;
            var r = transform.rotation;
            var ax = r * new Vector3(extents.x * s.x, 0f, 0f);
            var ay = r * new Vector3(0f, extents.y * s.y, 0f);
            var az = r * new Vector3(0f, 0f, extents.z * s.z);
            var size = new Vector3(Abs(ax.x) + Abs(ay.x) + Abs(az.x), Abs(ax.y) + Abs(ay.y) + Abs(az.y), Abs(ax.z) + Abs(ay.z) + Abs(az.z)) * 2f;
            return new Bounds(transform.TransformPoint(center), size);
        }

        private static float Abs(float v) => v < 0f ? -v : v;

        internal static float MaxAbs(Vector3 v) => Mathf.Max(Abs(v.x), Mathf.Max(Abs(v.y), Abs(v.z)));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalExtents => size * 0.5f;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalExtents => UniformExtents(radius);

        internal Vector3 UniformExtents(float r)
        {
            var s = transform.lossyScale;
            var k = MaxAbs(s);
            return new Vector3(Div(r * k, s.x), Div(r * k, s.y), Div(r * k, s.z));
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / (b < 0f ? -b : b);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public int direction { get; set; } = 1;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalExtents => CapsuleExtents(radius, height, direction);

        internal static Vector3 CapsuleExtents(float radius, float height, int direction)
        {
            var half = Mathf.Max(height * 0.5f, radius);
            return new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public bool isGrounded { get; private set; }

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalExtents => CapsuleCollider.CapsuleExtents(radius, height, 1);

        /// <summary>
        /// Move treats y = 0 as a flat floor and ignores every other collider, where Unity sweeps
        /// the capsule through the scene and can also report Sides and Above.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = motion.y <= 0f && p.y <= 0f;
            if (p.y < 0f)
            {
                p.y = 0f;
            }
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    /// <summary>
    /// Rigidbody has no members here, so nothing is simulated, unlike Unity's physics body.
    /// </summary>
    public class Rigidbody : Component
    {
    }
}
