// A stand-in for the Unity engine: sphere colliders, raycasts, layers, cameras, sound sources and
// line renderers, as far as the scripts in src/ use them.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity physics with sphere colliders only: Raycast tests each SphereCollider on the
    /// mask's layers by ray and sphere geometry and keeps the nearest hit.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>Centred on its object.</summary>
    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct LayerMask
    {
        internal static readonly string[] names = new string[32];

        static LayerMask() => new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.CopyTo(names, 0);

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => Array.IndexOf(names, n) is int i && i >= 0 ? 1 << i : 0);
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest active collider on the mask's layers; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            direction = direction.normalized;
            float nearest = maxDistance;
            foreach (SphereCollider c in Engine.All<SphereCollider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction), r2 = c.radius * c.radius;
                float miss2 = Vector3.Dot(toCentre, toCentre) - along * along;
                if (toCentre.magnitude < c.radius || miss2 > r2)
                {
                    continue;
                }
                float distance = along - MathF.Sqrt(r2 - miss2);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = origin + direction * distance, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A perspective camera.</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>z is the distance in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // The same half extent serves x and y, as for a square screen, where Unity scales x by
            // the camera's aspect.
            float half = MathF.Tan(fieldOfView * MathF.PI / 360) * position.z;
            return transform.position + transform.rotation * new Vector3((position.x * 2 - 1) * half, (position.y * 2 - 1) * half, position.z);
        }
    }

    /// <summary>No sound is made here: Play marks the source playing.</summary>
    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never turns false again here, where Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public sealed class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public bool enabled = true;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }
}
