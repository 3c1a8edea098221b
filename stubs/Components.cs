// Stand-in for the Unity engine (UnityEngine): Camera, GUI elements, assets (Texture, Material, Font, AudioClip,
// Mesh), renderers, colliders, and the Rigidbody/Animation/AudioSource/ParticleEmitter components.
// Nothing is drawn, heard, simulated or animated: these components only keep the state they are given.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        internal float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Engine.FindObjectsOfType(typeof(Camera)))
                {
                    if (!c.enabled) continue;
                    if (c.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }
        public static Camera mainCamera { get { return main; } }

        // Pixels, origin bottom-left; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), p - transform.position);
            float f = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float nx = v.x * f / aspect / v.z, ny = v.y * f / v.z;
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var dir = new Vector3((2 * s.x / Screen.width - 1) * aspect * t, (2 * s.y / Screen.height - 1) * t, 1);
            return new Ray(transform.position, Quaternion.Rotate(transform.rotation, dir));
        }
    }

    public class GUIElement : Behaviour
    {
        // The element's rectangle in screen pixels (origin bottom-left).
        public virtual Rect GetScreenRect() { return new Rect(); }
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public sealed class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Rect pixelInset { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f) { a = 0.5f };

        // Position in viewport units times the screen size, plus pixelInset.
        public override Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            Rect r = pixelInset;
            return new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height);
        }
    }

    public sealed class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Vector2 pixelOffset { get; set; }
        public Font font { get; set; }
        public Material material { get; set; }

        // No font metrics here: a nominal 12x24 pixels per character, anchored at the upper left.
        public override Rect GetScreenRect()
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            Vector3 p = transform.position;
            float h = 24f * lines.Length;
            return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, 12f * longest, h);
        }
    }

    // Placeholder art has no pixels: every texture counts as 64x64.
    public class Texture : Object
    {
        public int width { get { return 64; } }
        public int height { get { return 64; } }
    }

    public sealed class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        internal Material Copy(string suffix)
        {
            var m = (Material)ShallowCopy();
            m.name = name + suffix;
            return m;
        }
    }

    public sealed class Font : Object { }
    public sealed class AudioClip : Object { }

    public sealed class Mesh : Object
    {
        Vector2[] uvs = new Vector2[0];
        public Vector3[] vertices { get; set; } = new Vector3[0];
        // Returns a copy; assigning stores a copy.
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])(value ?? new Vector2[0]).Clone(); } }
        internal Mesh Copy()
        {
            var m = (Mesh)ShallowCopy();
            m.name = name + " Instance";
            m.vertices = (Vector3[])vertices.Clone();
            return m;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh own, shared;
        public Mesh sharedMesh { get { return shared; } set { shared = value; own = null; } }
        // The object's own copy, made from sharedMesh on first use.
        public Mesh mesh
        {
            get
            {
                if (own == null && shared != null) { own = shared.Copy(); shared = own; }
                return own;
            }
        }
        internal override void OnCloned() { own = null; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool[] own = new bool[0];

        public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } }

        // The renderer's own copy ("X (Instance)"), made from the shared material on first get.
        public Material material
        {
            get { return Instance(0); }
            set { SetSlot(0, value, false); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++) Instance(i);
                return (Material[])mats.Clone();
            }
            set
            {
                mats = (Material[])(value ?? new Material[0]).Clone();
                own = new bool[mats.Length];
            }
        }

        void SetSlot(int i, Material m, bool isOwn)
        {
            if (mats.Length <= i) { Array.Resize(ref mats, i + 1); Array.Resize(ref own, i + 1); }
            mats[i] = m; own[i] = isOwn;
        }

        Material Instance(int i)
        {
            if (i >= mats.Length || mats[i] == null) return null;
            if (!own[i]) SetSlot(i, mats[i].Copy(" (Instance)"), true);
            return mats[i];
        }

        internal override void OnCloned()
        {
            mats = (Material[])mats.Clone();
            own = new bool[mats.Length];
        }
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Collider : Component { }

    // An axis-aligned box in the object's local space.
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        // Distance along the ray to the entry point, or -1.
        internal float Intersect(Ray ray, out Vector3 worldPoint)
        {
            worldPoint = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = size / -2, max = size / 2;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmax < 0) return -1;
            float t = Math.Max(tmin, 0);
            worldPoint = transform.TransformPoint(o + d * t);
            return Vector3.Distance(ray.origin, worldPoint);
        }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public void AddForce(Vector3 f) { }   // nothing is simulated
    }

    public enum WrapMode { Once = 1, Loop = 2, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public sealed class Animation : Behaviour
    {
        internal string clip;   // the clip last played
        double playedAt;
        public WrapMode wrapMode { get; set; } = WrapMode.Once;

        // Nothing is played: a Once clip counts as playing for one second of game time, others for ever.
        public bool isPlaying { get { return clip != null && (wrapMode != WrapMode.Once || !Time.Reached(playedAt + 1)); } }

        public void Play(string animation) { clip = animation; playedAt = Time.now; }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFadeQueued(string animation, float fadeLength, QueueMode mode) { }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        double endsAt;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        // Nothing is heard: a clip counts as playing for one second of real (unscaled) time, unless looping.
        public bool isPlaying { get { return playing && (loop || Time.realTime + 1e-6 < endsAt); } }

        public void Play() { playing = clip != null; endsAt = Time.realTime + 1; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip c) { }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
    }
}
