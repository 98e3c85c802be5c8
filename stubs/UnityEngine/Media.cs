// Stand-in for the Unity 4 engine's art, sound and GUI elements (UnityEngine): blank textures, materials and
// fonts, audio clips and sources that keep their play state, and GUITexture/GUIText with their screen rects.
// Nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; } = 1;
        public int height { get; protected set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] pixels = new Color[1];
        internal Texture2D() { }
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        /// <summary>
        /// Coordinates outside the texture throw here or land on another row; Unity clamps or
        /// repeats them by the wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Shader shader = new Shader { name = "Diffuse" };
        /// Only the main colour ("_Color") and main texture ("_MainTex") properties are kept.
        public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : default(Color); }
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; }
    }

    public class Shader : Object { }

    public class Font : Object { }

    public class AudioClip : Object
    {
        /// Seconds; a placeholder clip lasts one second.
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// Plays for its clip's length (forever when looping), in real time; records what it played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public int priority = 128;
        public bool playOnAwake = true;
        public bool bypassEffects;
        AudioClip playing;
        float startedAt, delay;
        bool looping;

        public bool isPlaying
        {
            get
            {
                if (playing == null) return false;
                float t = Time.realtimeSinceStartup - startedAt - delay;
                return looping || t < playing.length;
            }
        }

        public void Play() { Play(0UL); }
        public void Play(ulong delaySamples) { StartPlaying(clip, loop, delaySamples / 44100f); }
        /// <summary>
        /// Both overloads replace what the source is playing; in Unity a one-shot plays alongside
        /// it. volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { StartPlaying(oneShot, false, 0); }
        public void PlayOneShot(AudioClip oneShot) { StartPlaying(oneShot, false, 0); }
        public void Stop() { playing = null; }
        /// <summary>
        /// This forgets the clip as Stop does; Unity keeps the playback position.
        /// </summary>
        public void Pause() { playing = null; }
        /// As Unity does: a new object "One shot audio" plays the clip and is destroyed after its length.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject g = new GameObject("One shot audio");
            g.transform.position = position;
            AudioSource source = g.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(g, clip.length);
        }
        void StartPlaying(AudioClip c, bool loopIt, float wait)
        {
            if (c == null) return;
            playing = c;
            looping = loopIt;
            delay = wait;
            startedAt = Time.realtimeSinceStartup;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// Screen rect in pixels, origin bottom-left: (position.x * 960 + pixelInset.x, position.y * 640 + pixelInset.y,
    /// pixelInset.width, pixelInset.height); a GUIText's rect is estimated from its text and font size.
    public class GUIElement : Behaviour
    {
        public virtual Rect GetScreenRect() { return new Rect(); }
        public Rect GetScreenRect(Camera camera) { return GetScreenRect(); }
        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
        public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
        internal Vector2 Origin { get { Vector3 p = transform.position; return new Vector2(p.x * Screen.width, p.y * Screen.height); } }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public override Rect GetScreenRect()
        {
            Vector2 o = Origin;
            return new Rect(o.x + pixelInset.x, o.y + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public TextAnchor anchor;
        public Vector2 pixelOffset;
        public Color color = Color.white;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material { name = "Font Material" }); } set { mat = value; } }
        public override Rect GetScreenRect()
        {
            string[] lines = (text ?? "").Split('\n');
            float size = fontSize > 0 ? fontSize : 16;
            float w = 0;
            foreach (string l in lines) w = Math.Max(w, l.Length * size * 0.5f);
            float h = lines.Length * size;
            Vector2 o = Origin + pixelOffset;
            int col = (int)anchor % 3, row = (int)anchor / 3;
            return new Rect(o.x - w * col / 2f, o.y - h * (2 - row) / 2f, w, h);
        }
    }

    /// A plain perspective camera at its transform, looking along its forward (z) axis, up along its y axis.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        /// Vertical field of view in degrees.
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        /// Where it draws on the screen, in pixels; the whole screen unless the scene gives a rect.
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);

        Vector2 Half
        {
            get
            {
                float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
                return new Vector2(tan * pixelRect.width / pixelRect.height, tan);
            }
        }
        /// x, y in pixels; z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 h = Half;
            float z = p.z == 0 ? 1e-6f : p.z;
            return new Vector3(pixelRect.x + (p.x / (z * h.x) + 1) / 2 * pixelRect.width, pixelRect.y + (p.y / (z * h.y) + 1) / 2 * pixelRect.height, p.z);
        }
        /// x, y in pixels; z the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 h = Half;
            float nx = (position.x - pixelRect.x) / pixelRect.width * 2 - 1, ny = (position.y - pixelRect.y) / pixelRect.height * 2 - 1;
            return transform.position + transform.rotation * new Vector3(nx * h.x * position.z, ny * h.y * position.z, position.z);
        }
        /// From the near plane, through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
        /// The enabled camera of the object tagged "MainCamera".
        public static Camera main
        {
            get { return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }
}
