// Stand-in for the game engine's rendering, camera, audio, particles and animation components.
// Nothing is drawn or heard: each keeps the values set on it; Texture2D keeps real pixels, the
// camera converts between screen and world, an AudioSource plays for its clip's length.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
            name = "";
        }
        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[Index(x, y)] = c; }
        public void SetPixels(Color[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, whose Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; mainTextureOffset = source.mainTextureOffset; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        /// <summary>
        /// The property name is ignored, so every property shares the one main texture offset,
        /// whereas Unity keeps an offset for each texture property.
        /// </summary>
        public void SetTextureOffset(string property, Vector2 offset) => mainTextureOffset = offset;
        public Vector2 GetTextureOffset(string property) => mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material shared, own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => own ?? shared; set { shared = value; own = null; } }
        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get => own ??= new Material(shared ?? new Material((Shader)null));
            set { own = value; }
        }
        /// <summary>
        /// Bounds come from the transform alone, centered on its position and sized by its world
        /// scale, not from the sprite or mesh being drawn as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; private set; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (var v in vertices)
            {
                min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
                max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    }
    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float depth { get; set; }
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// This always uses orthographic math for an unrotated camera, whatever orthographic is set
        /// to, whereas Unity projects in perspective when orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float x = (p.x / Screen.width * 2 - 1) * orthographicSize * aspect;
            float y = (p.y / Screen.height * 2 - 1) * orthographicSize;
            return new Vector3(c.x + x, c.y + y, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float x = ((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width;
            float y = ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height;
            return new Vector3(x, y, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length / Math.Max(pitch, 1e-3f));
        public float time
        {
            get => isPlaying ? (Time.time - startedAt) * pitch % Math.Max(clip.length, 1e-3f) : 0;
            set => startedAt = Time.time - value / Math.Max(pitch, 1e-3f);
        }
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1;
        /// <summary>
        /// Pause drops the playback position just as Stop does, unlike Unity, which keeps the
        /// position so UnPause can resume from it.
        /// </summary>
        public void Pause() => startedAt = -1;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public bool loop { get; set; } = true;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void Clear() { }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public string state { get; private set; }
        public void Play(string name) => state = name;
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

}
