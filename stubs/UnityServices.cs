// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): time, input, cameras, 2D physics, state-only rendering, audio, UI and
// the platform calls. What a player would see or hear is printed to standard output, one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float delta)
        {
            unscaledDeltaTime = delta;
            deltaTime = delta * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
    }

    public enum KeyCode { Escape, F12, UpArrow, DownArrow }

    /// <summary>The host sets the pointer and the keys; a key press lasts one frame.</summary>
    public static class Input
    {
        static bool pressed, wasPressed;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The button argument is ignored, so every button reads the one pointer state set by
        /// SetPointer. Unity tracks buttons 0, 1 and 2 separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return pressed && !wasPressed; }
        public static bool GetMouseButton(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return !pressed && wasPressed; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static void SetPointer(Vector3 screenPosition, bool down)
        {
            mousePosition = screenPosition;
            pressed = down;
        }

        public static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            wasPressed = pressed;
            keys.Clear();
        }

        internal static void Reset()
        {
            pressed = wasPressed = false;
            keys.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, whereas Unity reports the current screen
        /// or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    /// <summary>Orthographic, over Screen.width by Screen.height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera[] allCameras { get { return Engine.behaviours.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); } }
        public static int allCamerasCount { get { return allCameras.Length; } }
        public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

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
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return isActiveAndEnabled && point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    /// <summary>Scaled by the transform; rotation is not applied.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        static IEnumerable<Collider2D> Live { get { return Engine.behaviours.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToArray(); } }

        /// <summary>The enabled collider on top: highest sorting order, then nearest z.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            // Sorting order from a SpriteRenderer on the collider's object is ranked first here.
            // Unity's Physics2D.OverlapPoint does not consult rendering order; among overlapping
            // colliders it returns the one with the lowest z.
            return Live.Where(c => c.OverlapPoint(point)).OrderByDescending(SortingOrder).ThenBy(c => c.transform.position.z).FirstOrDefault();
        }

        static int SortingOrder(Collider2D c)
        {
            SpriteRenderer r = c.GetComponent<SpriteRenderer>();
            return r ? r.sortingOrder : 0;
        }

        /// <summary>The nearest enabled collider that the segment crosses.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            Vector2 d = end - start;
            RaycastHit2D hit = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D c in Live)
            {
                Bounds b = c.bounds;
                float enter = 0, exit = 1;
                if (!Clip(start.x, d.x, b.min.x, b.max.x, ref enter, ref exit) || !Clip(start.y, d.y, b.min.y, b.max.y, ref enter, ref exit)) continue;
                if (enter * d.magnitude < hit.distance) hit = new RaycastHit2D { collider = c, distance = enter * d.magnitude, point = start + d * enter };
            }
            return hit;
        }

        static bool Clip(float s, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    /// <summary>Blank placeholder art of a given size in world units.</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; }
        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, new Vector3(width, height));
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Dictionary<string, object> block = new Dictionary<string, object>();

        public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.values = new Dictionary<string, object>(block); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new Dictionary<string, object>(properties.values); }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int maxParticles = 1000;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool paused;
        public bool isPlaying { get; private set; }

        public void Play() { Say("play"); isPlaying = true; paused = false; }
        public void PlayOneShot(AudioClip sound) { Console.WriteLine("audio once " + sound.name); }

        public void Stop()
        {
            if (isPlaying || paused) Say("stop");
            isPlaying = paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            Say("pause");
            isPlaying = false;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            Say("unpause");
            isPlaying = true;
            paused = false;
        }

        void Say(string what) { Console.WriteLine("audio " + what + " " + (clip ? clip.name : "") + (loop && what == "play" ? " (loop)" : "")); }
    }

    /// <summary>
    /// Load never gives null here: any path yields a new blank asset. Unity returns null when no
    /// resource exists at the path.
    /// </summary>
    public static class Resources
    {
        /// <summary>A blank placeholder asset named after the path.</summary>
        public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
    }

    /// <summary>
    /// Only integers are kept, and only in memory for the life of the process. Unlike Unity,
    /// nothing is saved between runs, and DeleteAll just empties the dictionary.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log " + message); }
    }

    public static class Application
    {
        public static string bundleIdentifier { get { return "com.example.game"; } }
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        public static void Quit() { Console.WriteLine("quit"); }
        public static void CaptureScreenshot(string filename, int superSize) { Console.WriteLine("screenshot " + filename + " x" + superSize); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// These attributes only take their arguments. RequireComponent adds no component here, unlike
    /// Unity, which adds the required component along with the script.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's hook: builds the named scene's objects.</summary>
        public static Action<string> sceneBuilder;
        internal static string pending;

        /// <summary>At the end of the frame, after every object not kept with DontDestroyOnLoad is gone.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class GraphicRaycaster : Behaviour { }

    public class Toggle : Behaviour
    {
        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();
            public void AddListener(Action<bool> listener) { listeners.Add(listener); }
            internal void Invoke(bool value) { foreach (Action<bool> l in listeners.ToArray()) l(value); }
        }

        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A new value invokes onValueChanged.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
