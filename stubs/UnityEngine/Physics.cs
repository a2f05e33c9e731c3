// Stand-in for Unity's physics: a rigidbody's velocity change, and box colliders found by a sphere.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>A velocity change adds the force to the velocity whatever the mass.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => velocity += force;
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> s_live = new List<Collider>();

        public bool isTrigger { get; set; }

        private void Awake() => s_live.Add(this);

        private void OnDestroy() => s_live.Remove(this);

        internal virtual bool Meets(Vector3 center, float radius) => false;
    }

    /// <summary>An axis-aligned box of the given size around the object's position plus center.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override bool Meets(Vector3 point, float radius)
        {
            Vector3 c = transform.position + center;
            var closest = new Vector3(Clamp(point.x, c.x, size.x), Clamp(point.y, c.y, size.y), Clamp(point.z, c.z, size.z));
            return Vector3.Distance(point, closest) <= radius;
        }

        private static float Clamp(float value, float middle, float extent) =>
            Math.Max(middle - extent / 2f, Math.Min(middle + extent / 2f, value));
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Collider.s_live.Where(c => c.Meets(position, radius)).ToArray();
    }
}
