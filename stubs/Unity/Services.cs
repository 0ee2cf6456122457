// Stand-in of the Unity engine: input, camera, 2D point test, saved settings, JSON, resources,
// the application, web requests, sprites, audio and the other components the scripts touch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
    public enum KeyCode { None, A, B, C, D, E, F }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input {
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touches.Count; } }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>
        /// Any button but 0 always reads as not pressed here, unlike Unity, which tracks each mouse
        /// button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Clear() {
            keys.Clear();
            touches.Clear();
            mouseDown = false;
        }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                foreach (GameObject root in Engine.roots) {
                    Camera c = FindIn(root.transform);
                    if (c != null) return c;
                }
                return null;
            }
        }

        static Camera FindIn(Transform t) {
            Camera c = t.GetComponent<Camera>();
            if (c != null && t.CompareTag("MainCamera") && t.gameObject.activeInHierarchy) return c;
            for (int i = 0; i < t.childCount; i++) {
                c = FindIn(t.GetChild(i));
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// Returns the point unchanged, unlike Unity, which maps screen pixels through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider2D : Behaviour {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D {
        public Collider2D collider;

        public Transform transform { get { return collider?.transform; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D {
        /// <summary>The top-most (last drawn) enabled collider in the mask whose box holds the start point.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
            // The end point is ignored and only the start is tested against each box, unlike
            // Unity, which reports the first collider along the segment from start to end.
            var drawn = new List<Transform>();
            foreach (GameObject root in Engine.roots) Collect(root.transform, drawn);
            for (int i = drawn.Count - 1; i >= 0; i--) {
                Collider2D c = drawn[i].GetComponent<Collider2D>();
                Vector3 p = drawn[i].position;
                if (c != null && c.enabled && (layerMask & (1 << drawn[i].gameObject.layer)) != 0
                    && Math.Abs(start.x - p.x) <= c.size.x / 2 && Math.Abs(start.y - p.y) <= c.size.y / 2) {
                    return new RaycastHit2D { collider = c };
                }
            }
            return new RaycastHit2D();
        }

        static void Collect(Transform t, List<Transform> drawn) {
            if (!t.gameObject.activeInHierarchy) return;
            drawn.Add(t);
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), drawn);
        }
    }

    public static class LayerMask {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string name) {
            // A name not yet seen gets the next layer number from 8 up, where Unity gives -1 for a
            // name not defined in its settings.
            if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = 8 + layers.Count;
            return layer;
        }
    }

    public class TrailRenderer : Behaviour { }

    public class ParticleSystem : Component {
        public int particleCount { get; private set; }

        public void Emit(int count) { particleCount += count; }
    }

    public static class PlayerPrefs {
        /// <summary>
        /// Values live in memory only, unlike Unity, which saves them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class JsonUtility {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

        public static string ToJson(object o) { return JsonSerializer.Serialize(o, o.GetType(), options); }
    }

    public static class Resources {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A prefab file has a line an object: its path from the root ("." for the root) and its components.</summary>
        public static T Load<T>(string path) where T : Object {
            string file = Path.Combine(folder, path);
            if (typeof(T) == typeof(AudioClip)) {
                return File.Exists(file + ".wav") ? new AudioClip { name = Path.GetFileName(path) } as T : null;
            }
            if (typeof(T) != typeof(GameObject) || !File.Exists(file + ".prefab")) return null;
            var root = new GameObject(Path.GetFileName(path), false);
            foreach (string line in File.ReadAllLines(file + ".prefab")) {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Transform t = root.transform;
                if (words[0] != ".") {
                    foreach (string part in words[0].Split('/')) {
                        Transform child = t.Find(part);
                        if (child == null) {
                            child = new GameObject(part, false).transform;
                            child.SetParentRaw(t);
                        }
                        t = child;
                    }
                }
                foreach (string typeName in words.Skip(1)) t.gameObject.Add((Component)Activator.CreateInstance(ComponentType(typeName)));
            }
            return root as T;
        }

        static Type ComponentType(string name) {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Unknown }

    public static class Application {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static SystemLanguage systemLanguage {
            get {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName) {
                    case "zh":
                        if (c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK")) return SystemLanguage.ChineseTraditional;
                        return c.Name == "zh" ? SystemLanguage.Chinese : SystemLanguage.ChineseSimplified;
                    case "ja": return SystemLanguage.Japanese;
                    case "en":
                    case "iv": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Only prints the address, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    /// <summary>http(s) through HttpClient, which honours the http_proxy setting; any other address is read as a file.</summary>
    public class WWW {
        readonly Task task;
        byte[] bytes = new byte[0];

        public string error { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D(bytes); } }

        public WWW(string url) {
            if (url.StartsWith("http://") || url.StartsWith("https://")) {
                task = Fetch(url);
            } else {
                try {
                    bytes = File.ReadAllBytes(url);
                } catch (Exception e) {
                    error = e.Message;
                }
                task = Task.CompletedTask;
            }
        }

        async Task Fetch(string url) {
            try {
                using (var client = new HttpClient()) {
                    HttpResponseMessage response = await client.GetAsync(url);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            } catch (Exception e) {
                error = e.Message;
            }
        }
    }

    public class Texture2D : Object {
        public int width { get; }
        public int height { get; }

        /// <summary>Width and height from a PNG header.</summary>
        internal Texture2D(byte[] png) {
            // Only the size is read from the PNG header and no pixels are decoded, unlike Unity,
            // whose texture holds the image.
            if (png.Length >= 24) {
                width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
                height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            }
        }
    }

    public class Sprite : Object {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            // Rect and pivot are ignored, unlike Unity, which cuts the sprite from the texture by
            // them.
            return new Sprite { texture = texture };
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogException(Exception e) { Console.WriteLine(e); }
    }

    public class AudioClip : Object { }

    /// <summary>Writes a line to the console for each sound it plays.</summary>
    public class AudioSource : MonoBehaviour {
        double startAt = -1;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public void Play() {
            startAt = -1;
            isPlaying = true;
            Console.WriteLine("play: " + clip?.name);
        }

        public void PlayDelayed(float delay) { startAt = Time.now + delay; }

        public void Pause() {
            startAt = -1;
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot?.name); }

        /// <summary>
        /// The volume is ignored, unlike Unity, which scales the sound by it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volume) { PlayOneShot(oneShot); }

        void Update() {
            if (startAt >= 0 && Time.now >= startAt - 1e-6) Play();
        }
    }
}
