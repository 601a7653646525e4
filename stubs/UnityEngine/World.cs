// Stand-in for the Unity engine: sprites, textures, materials, renderers, the camera, sound,
// the animator, 2D colliders and casts, and the navigation agent. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
        /// <summary>
        /// An x at or past the width reads into the next row, and other coordinates outside the
        /// texture index out of the array and throw. Unity clamps or repeats them by wrapMode.
        /// </summary>
        public Color GetPixel(int x, int y) => m_Pixels[y * width + x];
        /// <summary>
        /// Takes an array of any length as the new pixels. Unity requires width times height
        /// colours.
        /// </summary>
        public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }
        // Local bounds in units, around the pivot.
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
                Vector3 centre = new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0);
                return new Bounds(centre, size);
            }
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name and never null. Unity returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : string.Empty; }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
        }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial = new Material((Shader)null);
        [NonSerialized] bool m_OwnMaterial;
        // As in Unity, the first read gives this renderer its own copy; sharedMaterial stays shared.
        public Material material
        {
            get
            {
                if (!m_OwnMaterial) { sharedMaterial = new Material(sharedMaterial); m_OwnMaterial = true; }
                return sharedMaterial;
            }
        }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        // Inside the main camera's view.
        public bool isVisible
        {
            get
            {
                // Only the main camera counts here. Unity's flag is true when any camera, the
                // scene view included, renders the object.
                Camera cam = Camera.main;
                if (cam == null || !enabled || !gameObject.activeInHierarchy) return false;
                Bounds b = bounds;
                Vector3 a = cam.WorldToViewportPoint(b.min), c = cam.WorldToViewportPoint(b.max);
                return Mathf.Max(a.x, c.x) >= 0 && Mathf.Min(a.x, c.x) <= 1 && Mathf.Max(a.y, c.y) >= 0 && Mathf.Min(a.y, c.y) <= 1;
            }
        }
    }

    public enum SpriteDrawMode { Simple, Sliced }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public SpriteDrawMode drawMode;
        [SerializeField] internal Vector2 m_Size = Vector2.one;
        public Vector2 size
        {
            get { return drawMode == SpriteDrawMode.Simple && sprite != null ? (Vector2)sprite.bounds.size : m_Size; }
            set { m_Size = value; }
        }
        public override Bounds bounds
        {
            get
            {
                Bounds local = drawMode == SpriteDrawMode.Simple && sprite != null ? sprite.bounds : new Bounds(Vector3.zero, size);
                if (drawMode == SpriteDrawMode.Simple && sprite == null) local = new Bounds(Vector3.zero, Vector3.zero);
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + transform.rotation * Vector3.Scale(local.center, s);
                // Only the centre follows the rotation and the size is not widened. Unity's bounds
                // enclose the rotated sprite.
                return new Bounds(c, new Vector3(Mathf.Abs(local.size.x * s.x), Mathf.Abs(local.size.y * s.y), 0));
            }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic)
                return new Vector3(l.x / (orthographicSize * aspect * 2) + 0.5f, l.y / (orthographicSize * 2) + 0.5f, l.z);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
            return new Vector3(l.x / (t * aspect) * 0.5f + 0.5f, l.y / t * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 l;
            if (orthographic)
                l = new Vector3((v.x - 0.5f) * orthographicSize * aspect * 2, (v.y - 0.5f) * orthographicSize * 2, v.z);
            else
            {
                float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
                l = new Vector3((v.x - 0.5f) * 2 * t * aspect, (v.y - 0.5f) * 2 * t, v.z);
            }
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
    }

    public class AnimationClip : Object { }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1, pitch = 1;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_EndTime;
        [NonSerialized] public AudioClip lastOneShot;
        public bool isPlaying => m_Playing && (loop || Time.unscaledTime < m_EndTime);
        public void Play()
        {
            m_Playing = clip != null;
            // The end time ignores pitch. In Unity a higher pitch ends the clip sooner.
            m_EndTime = Time.unscaledTime + (clip != null ? clip.length : 0);
        }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { lastOneShot = c; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
        internal string m_Name;
    }

    // Plays named states; each lasts its length (1 s unless the host sets one) at speed.
    public class Animator : Behaviour
    {
        public float speed = 1;
        public Dictionary<string, float> m_StateLength = new Dictionary<string, float>();
        [NonSerialized] string m_State = string.Empty;
        [NonSerialized] float m_Time;
        public void Play(string state, int layer = -1, float normalizedTime = 0)
        {
            m_State = state;
            m_Time = normalizedTime * Length();
        }
        float Length() => m_StateLength.TryGetValue(m_State, out float l) ? l : 1f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { normalizedTime = m_Time / Length(), length = Length(), m_Name = m_State };
        internal override void EngineUpdate() { m_Time += Time.deltaTime * speed; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // As with sprites, rotation leaves the box size unchanged. Unity's bounds enclose
                // the rotated box.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;
        public float fraction;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    // Casts against the bounds of enabled colliders on active objects in the mask's layers.
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = -5;

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, Vector2.zero, direction, distance, layerMask);
        /// <summary>
        /// The angle is ignored, so the box is always cast unrotated. Unity turns the box by that
        /// angle.
        /// </summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, size * 0.5f, direction, distance, layerMask);
        /// <summary>
        /// The circle is cast as a square whose half side is the radius. It can therefore hit at
        /// its corners where Unity's circle would miss.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, new Vector2(radius, radius), direction, distance, layerMask);

        // A slab test of the ray against each collider's bounds grown by the cast shape's half size.
        static RaycastHit2D[] Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (var col in Object.FindObjectsOfType<Collider2D>())
            {
                if (!col.enabled || (layerMask & (1 << col.gameObject.layer)) == 0) continue;
                Bounds b = col.bounds;
                Vector2 min = (Vector2)b.min - half, max = (Vector2)b.max + half;
                float tmin = 0, tmax = distance;
                Vector2 normal = -dir;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) miss = true; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    float n = -1;
                    if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; n = 1; }
                    if (t1 > tmin) { tmin = t1; normal = axis == 0 ? new Vector2(n, 0) : new Vector2(0, n); }
                    tmax = Mathf.Min(tmax, t2);
                    if (tmin > tmax) miss = true;
                }
                if (miss) continue;
                hits.Add(new RaycastHit2D { collider = col, distance = tmin, point = origin + dir * tmin, normal = normal, fraction = float.IsInfinity(distance) ? 0 : tmin / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination at its speed.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        [NonSerialized] Vector3 m_Destination;
        [NonSerialized] bool m_HasPath;
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }
        /// <summary>
        /// Always returns true, with no navmesh behind it. Unity returns false when the request
        /// fails, such as off a navmesh.
        /// </summary>
        public bool SetDestination(Vector3 target) { m_Destination = target; m_HasPath = true; return true; }
        internal override void EngineUpdate()
        {
            if (!m_HasPath || isStopped) { velocity = Vector3.zero; return; }
            Vector3 to = m_Destination - transform.position;
            if (to.magnitude <= Mathf.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; return; }
            Vector3 step = Vector3.MoveTowards(transform.position, m_Destination, speed * Time.deltaTime) - transform.position;
            velocity = Time.deltaTime > 0 ? step / Time.deltaTime : Vector3.zero;
            // Only the position moves, at constant speed in a straight line. Unity's agent
            // accelerates, follows the navmesh and by default turns the transform toward its
            // heading.
            transform.position += step;
        }
    }
}
