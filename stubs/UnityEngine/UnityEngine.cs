// Stand-in for the Unity engine, which no registry serves: the types and members that src/ calls, and the
// player's frame loop (Player.Frame). It leaves out all that renders, plays or reads for real: no graphics,
// sound, physics or editor. Its output stands in for the screen: a line, with the game time, for each call
// whose effect leaves the scene, and one for each frame whose screen differs from the frame before.
using System.Collections;
using System.Text;

namespace UnityEngine;

public class Object {
    public string name;
    bool destroyed;
    public static implicit operator bool(Object o) => o != null && !o.destroyed;
    /// <summary>
    /// This stub destroys at once and drops only the component or the scene entry, whereas Unity
    /// delays destruction until after the current Update loop and destroys a game object together
    /// with its components.
    /// </summary>
    public static void Destroy(Object o) {
        o.destroyed = true;
        if (o is Component c) c.gameObject.components.Remove(c);
        if (o is Component || GameObject.scene.Remove(o as GameObject)) Player.Log("Destroy " + (o.name ?? o.GetType().Name));
    }
}
public class GameObject : Object {
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public GameObject(string name) { this.name = name; scene.Add(this); AddComponent(typeof(Transform)); }
    public static GameObject Find(string name) => scene.Find(o => o.name == name);
    public Component AddComponent(Type type) { var c = (Component)Activator.CreateInstance(type); c.gameObject = this; components.Add(c); return c; }
    public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;
    public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
    public Transform transform => GetComponent<Transform>();
    public GUIText guiText => GetComponent<GUIText>();
    public GUITexture guiTexture => GetComponent<GUITexture>();
    public Renderer renderer => GetComponent<Renderer>();
}
public class Component : Object {
    public GameObject gameObject;
    public Animation animation => gameObject.GetComponent<Animation>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}
public class Transform : Component { public Vector3 position, localScale; }
public class Renderer : Component { public Material material = new(); }
public class Behaviour : Component {
    bool on = true;
    internal bool started;
    public bool enabled { get => on; set => Player.Log(GetType().Name + " enabled " + (on = value)); }
}
public class MonoBehaviour : Behaviour { public void StartCoroutine_Auto(IEnumerator routine) => Player.Step(routine); }
public class GlowThresholdEffect : Behaviour { } // the camera's glow image effect
public class AudioListener : Behaviour { }
public class AudioSource : Behaviour {
    float music = 1;
    public float volume { get => music; set => Player.Log("volume " + (music = value)); }
}
public class GUIText : Behaviour {
    public TextAnchor anchor;
    public TextAlignment alignment;
    public Font font;
    public Material material;
    public string text;
    public void OnGUI() => Player.Draw($"{gameObject.name} ({gameObject.transform.position.x},{gameObject.transform.position.y}) {text}");
}
public class GUITexture : Behaviour {
    public Rect pixelInset;
    public Texture2D texture;
    public Color color;
    public void OnGUI() => Player.Draw($"{gameObject.name} {pixelInset} alpha {color.a:0.00}");
}
public class AnimationClip : Object { public float length; }
public class AnimationState : Object {
    public float time, length;
    internal bool playing;
    float rate = 1;
    public float speed { get => rate; set => Player.Log($"{name} speed {rate = value}"); }
}
public class Animation : Behaviour {
    public AnimationClip clip;
    List<AnimationState> states = new();
    public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, length = clip.length });
    public int GetClipCount() => states.Count;
    public AnimationState this[string name] => states.Find(s => s.name == name);
    /// <summary>
    /// The mode is ignored and every other state is stopped and rewound; Unity stops only the same
    /// layer for StopSameLayer and returns false when the clip cannot be played.
    /// </summary>
    public bool Play(string animation, PlayMode mode) {
        foreach (var s in states) if (!(s.playing = s.name == animation)) s.time = 0;
        Player.Log("Play " + animation);
        return true;
    }
    public void Start() { if (clip) Play(clip.name, PlayMode.StopSameLayer); }
    public void Update() { foreach (var s in states) if (s.playing) s.time += Time.deltaTime * s.speed; }
}
public class Font : Object { }
public class Material : Object { public Texture2D mainTexture; }
public class Texture2D : Object {
    public int width, height;
    /// <summary>
    /// The format and mipmap arguments are ignored and no pixel data is kept.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = true) { this.width = width; this.height = height; }
    public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { if (!Player.drawn) Player.Log("error: ReadPixels outside the drawn frame"); }
    public void Apply() { }
}
public class WaitForEndOfFrame { }
public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public class WWW {
    public bool isDone = true;
    public string error;
    public Texture2D texture;
    public WWW(string url) {
        try {
            using var file = File.OpenRead(url.Substring("file:///".Length));
            var image = StbImageSharp.ImageInfo.FromStream(file).Value;
            texture = new Texture2D(image.Width, image.Height) { name = url };
        } catch (Exception e) { error = e.Message; }
    }
}
public enum TextureFormat { RGB24 }
public enum TextAnchor { MiddleRight }
public enum TextAlignment { Right }
public enum PlayMode { StopSameLayer, StopAll }
public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
public enum KeyCode { Space, LeftArrow, RightArrow, PageUp, PageDown }
public struct Color { public float a; }
public struct Resolution { public int width, height; }
public record struct Vector3(float x, float y, float z) { public static Vector3 zero => new(); }
public record struct Rect(float x, float y, float width, float height) { public override string ToString() => $"[{x},{y} {width}x{height}]"; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public static class Mathf { public static float Ceil(float f) => MathF.Ceiling(f); }
/// <summary>
/// deltaTime is a fixed 1/60 second, where Unity measures each frame.
/// </summary>
public static class Time { public static float time, deltaTime = 1 / 60f; }
public static class GUI {
    public static void Label(Rect position, string text) => Player.Draw($"{position} {text}");
    public static void DrawTexture(Rect position, Texture2D image) => Player.Draw($"{position} {image.name}");
}
public static class Screen {
    static bool full = true, cursor = true;
    public static int width = 1024, height = 768;
    public static Resolution currentResolution = new() { width = 1920, height = 1080 };
    public static bool fullScreen { get => full; set => Player.Log("fullScreen " + (full = value)); }
    public static bool showCursor { get => cursor; set => Player.Log("showCursor " + (cursor = value)); }
    public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
        Player.Log($"SetResolution {Screen.width = width}x{Screen.height = height}");
        fullScreen = fullscreen;
    }
}
public static class Application {
    public static bool isEditor => false;
    public static void OpenURL(string url) => Player.Log("OpenURL " + url);
    public static void Quit() { Player.quit = true; Player.Log("Quit"); }
}
public static class QualitySettings {
    static QualityLevel level = QualityLevel.Good;
    public static QualityLevel currentLevel { get => level; set => Player.Log("quality " + (level = value)); }
    public static void IncreaseLevel() => currentLevel = (QualityLevel)Math.Min((int)level + 1, (int)QualityLevel.Fantastic);
    public static void DecreaseLevel() => currentLevel = (QualityLevel)Math.Max((int)level - 1, 0);
}
public static class PlayerPrefs {
    public static Dictionary<string, string> values = new(); // what the host hands over
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
    public static string GetString(string key) => values.GetValueOrDefault(key, "");
}
public static class Input {
    public static List<string> pressed = new(); // for one frame, set by the host: KeyCode names, Mouse0 to Mouse2, "Mouse X", "Mouse Y"
    /// <summary>
    /// GetKeyDown is the same as GetKey here; in Unity, GetKey stays true while a key is held.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => GetKey(key);
    public static bool GetKey(KeyCode key) => pressed.Contains(key.ToString());
    public static bool GetMouseButton(int button) => pressed.Contains("Mouse" + button);
    /// <summary>
    /// This returns 1 while the named axis is listed, where Unity returns mouse movement or
    /// smoothed axis values.
    /// </summary>
    public static float GetAxis(string axisName) => pressed.Contains(axisName) ? 1 : 0;
    public static bool anyKey => pressed.Exists(p => !p.StartsWith("Mouse "));
}
public static class Player {
    public static bool quit;
    internal static bool drawn;
    static int frames;
    static string last;
    static StringBuilder screen = new();
    static List<(IEnumerator routine, float due)> routines = new();
    internal static void Log(string line) => Console.WriteLine($"{Time.time:0.00} {line}");
    internal static void Draw(string what) => screen.Append(" " + what);
    internal static void Step(IEnumerator routine) { if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0))); }
    public static void Load() { GameObject.scene.Clear(); routines.Clear(); Time.time = frames = 0; quit = false; last = null; }
    public static void Frame() {
        var pending = routines;
        routines = new();
        foreach (var b in Behaviours()) if (b.enabled && !b.started && (b.started = true) && Call(b, "Start") is IEnumerator routine) Step(routine);
        foreach (var b in Behaviours()) Call(b, "Update");
        foreach (var c in pending) if (c.due <= Time.time) Step(c.routine); else routines.Add(c);
        foreach (var b in Behaviours()) Call(b, "OnGUI");
        string shown = screen.ToString();
        if (shown != last) Log("screen:" + (last = shown));
        screen.Clear();
        drawn = true;
        foreach (var c in routines.FindAll(c => c.routine.Current is WaitForEndOfFrame)) { routines.Remove(c); Step(c.routine); }
        drawn = false;
        Time.time = ++frames / 60f;
    }
    static Behaviour[] Behaviours() => GameObject.scene.SelectMany(o => o.components).OfType<Behaviour>().ToArray();
    static object Call(Behaviour b, string method) => b.enabled ? b.GetType().GetMethod(method)?.Invoke(b, null) : null;
}
