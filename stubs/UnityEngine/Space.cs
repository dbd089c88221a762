// Stand-in for the Unity engine: vectors, rotations, colliders, the gaze raycast and trigger
// contacts, kept plain. Boxes are axis-aligned around their object's position; there is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only a zero length is left unscaled; Unity gives the zero vector for any length under
        /// 1e-5.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this / magnitude : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>The rotation whose forward is the given direction, with up kept as near world up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
            if (r.magnitude == 0)
            {
                r = new Vector3(1, 0, 0);
            }
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = MathF.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = MathF.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = MathF.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = MathF.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }

        internal abstract (Vector3 min, Vector3 max) Bounds();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            // The transform's scale is ignored as well; Unity's box scales and turns with its
            // object.
            var middle = transform.position + center;
            return (middle - size / 2, middle + size / 2);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest box of an active object on a layer in the mask that the ray enters.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var ray = new Ray(origin, direction);
            float nearest = maxDistance;
            foreach (var collider in EngineLoop.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                if (Enter(ray, collider.Bounds()) is float distance && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { transform = collider.transform, distance = distance };
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>How far along the ray it enters the box; null when it misses or starts inside.</summary>
        static float? Enter(Ray ray, (Vector3 min, Vector3 max) box)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            var o = new[] { ray.origin.x, ray.origin.y, ray.origin.z };
            var d = new[] { ray.direction.x, ray.direction.y, ray.direction.z };
            var min = new[] { box.min.x, box.min.y, box.min.z };
            var max = new[] { box.max.x, box.max.y, box.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > 0 && near <= far ? near : null;
        }

        /// <summary>Finds the pairs of colliders, one a trigger, that overlap now.</summary>
        internal static void Step()
        {
            var colliders = EngineLoop.Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs are found once per frame; Unity sends trigger messages from its
                    // fixed-timestep physics and also needs a Rigidbody on one of the pair.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a.Bounds(), b.Bounds()))
                    {
                        now.Add((a, b));
                    }
                }
            }
            EngineLoop.Contacts(now);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y
            && a.min.z <= b.max.z && b.min.z <= a.max.z;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        /// <summary>
        /// Settable here; in Unity pixelWidth and pixelHeight are read-only, taken from the screen
        /// or target texture.
        /// </summary>
        public int pixelWidth { get; set; } = 1920;
        public int pixelHeight { get; set; } = 1080;

        /// <summary>The ray from the camera's position through a screen point (pixels, from bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * MathF.PI / 360);
            var local = new Vector3((2 * position.x / pixelWidth - 1) * tan * pixelWidth / pixelHeight,
                (2 * position.y / pixelHeight - 1) * tan, 1);
            // The ray starts at the camera's position; Unity starts it on the camera's near clip
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// Nothing is drawn; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
