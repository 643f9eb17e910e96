// A stand-in for the Unity engine: sphere colliders and the ray cast that the turret uses.
using N = System.Numerics;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // A sphere of radius around its object.
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest collider within maxDistance, of an active object whose layer is in layerMask;
        // one that the ray starts inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            N.Vector3 ray = N.Vector3.Normalize(direction.numerics);
            foreach (Collider collider in SceneManager.Colliders())
            {
                N.Vector3 toCentre = (collider.transform.position - origin).numerics;
                float along = N.Vector3.Dot(toCentre, ray);
                float radius2 = collider.radius * collider.radius;
                float miss2 = toCentre.LengthSquared() - along * along;
                if ((layerMask & (1 << collider.gameObject.layer)) == 0 || toCentre.LengthSquared() <= radius2 || miss2 > radius2)
                {
                    continue;
                }
                float enter = along - System.MathF.Sqrt(radius2 - miss2);
                if (enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
