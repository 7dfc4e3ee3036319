// Stand-in for Unity's built-in components (UnityEngine): cameras, colliders and raycasts, renderers,
// sprites, animation and audio. Nothing is drawn or heard: what a player would see or hear is printed
// as one line.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, looking along +z; the main camera is the first active one tagged MainCamera.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Engine.All.Select(o => o.GetComponent<Camera>()).Where(c => c != null).ToArray();
        public static int allCamerasCount => allCameras.Length;

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
    }

    public class Collider : Component { }

    /// <summary>A box of size around the object's position, scaled with it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider whose box the ray passes through within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider box in Engine.All.Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null))
            {
                Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f, c = box.transform.position;
                float near = 0, far = best;
                float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0) { if (Math.Abs(o[i]) > h[i]) near = far + 1; continue; }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // With near starting at 0, a box holding the ray's origin is hit at distance 0,
                // where Unity's Raycast skips colliders the ray starts inside.
                if (near <= far && near <= best) { best = near; hit.collider = box; }
            }
            return hit.collider != null;
        }
    }

    public class Material
    {
        readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : default;
        public void SetColor(string name, Color color) { colors[name] = color; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Bounds bounds;

        /// <summary>Size in world units is the rectangle's size in pixels over pixelsPerUnit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            // The pivot is ignored and the bounds stay centred on zero, where Unity shifts a
            // sprite's bounds by its pivot.
            return new Sprite { name = texture.name, texture = texture, bounds = new Bounds { size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0) } };
        }
    }

    public class Animation : Component
    {
        public bool Play()
        {
            Console.WriteLine("[animation] " + name);
            // Always returns true, where Unity returns false when there is no clip to play.
            return true;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Stays true until Stop, even for a clip that is not looped, where Unity clears it when
        /// the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Console.WriteLine("[sound] " + clip.name + (loop ? " (looped)" : ""));
        }

        public void Stop()
        {
            if (isPlaying && clip != null) Console.WriteLine("[sound] " + clip.name + " stopped");
            isPlaying = false;
        }
    }

    public class Canvas : Component
    {
        public bool pixelPerfect;
    }
}
