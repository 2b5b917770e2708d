// Stand-in for the rest of UnityEngine the scripts touch: Debug, Input, audio, materials and renderers, textures,
// IMGUI, settings and the few UnityEngine.UI / UnityEngine.Events types. They keep what is set on them and answer from it.
// IMGUI buttons report a click only after GUI.Press(text) (stand-in-only; a button with no text goes by its tooltip);
// the press holds for the OnGUI pass of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Log = 3 }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
            lock (EngineHost.Errors) EngineHost.Errors.Add(message?.ToString() ?? "Null");
        }
        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
            lock (EngineHost.Errors) EngineHost.Errors.Add(exception.ToString());
        }
        /// <summary>
        /// Draws nothing; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseDown[button];
        public static bool GetMouseButtonUp(int button) => mouseUp[button];

        // Stand-in-only: the host presses and releases keys and buttons; Down/Up hold for the frame that follows.
        static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }
        public static void SetKeyDown(KeyCode key) { SetKey(key, true); tapped.Add(key); }
        public static void SetMouseButton(int button, bool pressed)
        {
            if (mouseHeld[button] == pressed) return;
            mouseHeld[button] = pressed;
            (pressed ? mouseDown : mouseUp)[button] = true;
        }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        internal static void EndFrame()
        {
            down.Clear();
            Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
            foreach (KeyCode k in tapped) SetKey(k, false);
            tapped.Clear();
        }
        internal static void Clear()
        {
            held.Clear(); tapped.Clear(); EndFrame(); Array.Clear(mouseHeld, 0, 3); mousePosition = Vector3.zero;
        }
    }

    public class ScriptableObject : Object { }
    public class UnityException : Exception { }
    public class AndroidJavaObject { }
    public interface ICanvasRaycastFilter { }
    public static class QualitySettings { public static int vSyncCount { get; set; } }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1;
        [field: SerializeField] public float spatialBlend { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        /// <summary>
        /// Stays true until Stop, even for a clip that would have ended; in Unity it turns false
        /// once a non-looping clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored and playback counts as started at once; in Unity it is a delay in
        /// samples.
        /// </summary>
        public void Play(ulong delay) { isPlaying = true; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; renderQueue = source.renderQueue; }
        public int renderQueue { get; set; } = -1;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => Get<Texture>("_MainTex", null); set => props["_MainTex"] = value; }
        T Get<T>(string key, T fallback) => props.TryGetValue(key, out object v) ? (T)v : fallback;
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => Get(name, name == "_TintColor" ? new Color(0.5f, 0.5f, 0.5f, 0.5f) : Color.white);
        public void SetTextureOffset(string name, Vector2 value) => props[name + "_ST.offset"] = value;
        public Vector2 GetTextureOffset(string name) => Get(name + "_ST.offset", Vector2.zero);
        public void SetTextureScale(string name, Vector2 value) => props[name + "_ST.scale"] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        readonly HashSet<Material> own = new HashSet<Material>(ReferenceEqualityComparer.Instance);
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set => sharedMaterials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = (Material[])value.Clone(); own.Clear(); } }
        public Material material { get => materials.Length > 0 ? materials[0] : null; set => sharedMaterial = value; }
        // Each renderer gets its own copies on first access, as in Unity; a renderer without one gets a new material.
        public Material[] materials
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
                for (int i = 0; i < m_Materials.Length; i++)
                    if (!own.Contains(m_Materials[i]))
                    {
                        Material src = m_Materials[i] ?? new Material();
                        m_Materials[i] = new Material(src) { name = src.name + " (Instance)" };
                        own.Add(m_Materials[i]);
                    }
                return (Material[])m_Materials.Clone();
            }
            set => sharedMaterials = value;
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Stores nothing, whereas Unity keeps the position for the line's vertex at that index.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        Color[] Pixels => pixels ??= new Color[width * height];
        /// <summary>
        /// Picks the single nearest pixel after clamping u and v to the edges, with no blending of
        /// neighbours as Unity's bilinear sampling does; a texture with no pixels gives transparent
        /// black.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) =>
            Pixels.Length == 0 ? new Color(0, 0, 0, 0) : Pixels[Mathf.Clamp(Mathf.FloorToInt(v * height), 0, height - 1) * width + Mathf.Clamp(Mathf.FloorToInt(u * width), 0, width - 1)];
        /// <summary>
        /// Returns default-valued entries, one per pixel, not the texture's colours as Unity does.
        /// </summary>
        public Color32[] GetPixels32() => new Color32[Pixels.Length];
        public void SetPixel(int x, int y, Color color) => Pixels[y * width + x] = color;
    }
    public class Sprite : Object
    {
        public Rect rect { get; set; }
        public Texture2D texture { get; set; }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get; set; }
        // Bundles are art here: the main asset of one made from bytes is a TextAsset of those bytes.
        public static AssetBundle LoadFromMemory(byte[] binary) => new AssetBundle { mainAsset = new TextAsset(binary) };
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class GUISkin : ScriptableObject { }
    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }
    public static class GUI
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        public static GUISkin skin { get; set; }
        public static string tooltip { get; set; } = "";
        public static void Press(string label) => pressed.Add(label);
        public static bool Button(Rect position, GUIContent content) => pressed.Contains(content.text == "" ? content.tooltip : content.text);
        public static void Label(Rect position, string text) { }
    }
    public static class GUILayout
    {
        public static bool Button(string text) => GUI.pressed.Contains(text);
        public static void Label(string text) { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = screenPoint;
            if (cam != null)
            {
                Ray r = cam.ScreenPointToRay(screenPoint);
                Vector3 n = rect.forward;
                float den = Vector3.Dot(r.direction, n);
                if (Mathf.Abs(den) < 1e-6f) return false;
                world = r.GetPoint(Vector3.Dot(rect.position - r.origin, n) / den);
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
