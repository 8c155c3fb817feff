// Stand-in for the Unity engine's physics (UnityEngine): sphere colliders, raycasts and trigger
// entries, checked once a fixed step.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.Objects().SelectMany(g => g.components.OfType<Collider>()).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            N.Vector3 ray = N.Vector3.Normalize(direction);
            foreach (Collider collider in Colliders())
            {
                N.Vector3 toCentre = collider.transform.position - origin;
                float along = N.Vector3.Dot(toCentre, ray);
                float passSquared = toCentre.LengthSquared() - along * along;
                float radiusSquared = collider.radius * collider.radius;
                if (toCentre.LengthSquared() <= radiusSquared || passSquared > radiusSquared)
                {
                    continue;
                }
                float distance = along - System.MathF.Sqrt(radiusSquared - passSquared);
                if (distance >= 0 && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, point = origin + (Vector3)(ray * distance), distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // Any two overlapping colliders get OnTriggerEnter once per new overlap,
                    // without the trigger flag and Rigidbody that Unity requires, and no exit or
                    // stay message is sent.
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            Engine.Send(a.gameObject, "OnTriggerEnter", new object[] { b }, false);
                            Engine.Send(b.gameObject, "OnTriggerEnter", new object[] { a }, false);
                        }
                    }
                }
            }
            touching = now;
        }
    }
}
