// Stand-in for Unity's physics (not Unity): sphere colliders on layers, ray casts against them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A shape other colliders and rays can touch.
    /// </summary>
    public abstract class Collider : Component
    {
        internal abstract float Radius { get; }
    }

    /// <summary>
    /// A sphere of the given radius around its object's position.
    /// </summary>
    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get { return radius; }
        }
    }

    /// <summary>
    /// Where a ray met a collider.
    /// </summary>
    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// A ray against every layer, without end.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, ~0);
        }

        /// <summary>
        /// The nearest active collider on a layer of the mask along the ray within the distance;
        /// a collider that holds the ray's start is passed over.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 ray = direction.normalized;
            float nearest = float.PositiveInfinity;
            foreach (Collider collider in ActiveColliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 toCentre = collider.transform.position - origin;
                float radius = collider.Radius;
                float along = Vector3.Dot(toCentre, ray);
                float squareMiss = toCentre.magnitude * toCentre.magnitude - along * along;
                if (toCentre.magnitude <= radius || along < 0 || squareMiss > radius * radius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(radius * radius - squareMiss);
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                    hitInfo.point = origin + ray * distance;
                }
            }
            return hitInfo.transform != null;
        }

        internal static IEnumerable<Collider> ActiveColliders()
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>());
        }
    }
}
