// Stand-in for the Unity engine (Time, Input, Application, Debug, PlayerPrefs, WWW, Resources, Physics, Screen, settings): written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 1f / 30f;
        internal static bool inFixedUpdate;
        internal static float levelLoadTime;
        static readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Unity's deltaTime is the measured duration of the last frame; here it is always 1/30 s
        /// times timeScale, or fixedDeltaTime inside FixedUpdate.
        /// </summary>
        public static float deltaTime => inFixedUpdate ? fixedDeltaTime : FrameTime * timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float realtimeSinceStartup => (float)watch.Elapsed.TotalSeconds;
    }


    public static class Input
    {
        internal static int mouseDownFrame = -1;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can ever report a press here, and other buttons always give false; Unity
        /// reads the real device.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == mouseDownFrame;
        /// <summary>
        /// Unity's GetMouseButton is true on every frame the button is held; this stub returns the
        /// same as GetMouseButtonDown, so it is true only on the single frame after Player.Tap.
        /// </summary>
        public static bool GetMouseButton(int button) => GetMouseButtonDown(button);
        internal static void Reset() { mouseDownFrame = -1; mousePosition = Vector3.zero; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
    }

    public static class Application
    {
        internal static int? pendingLevel;
        public static int loadedLevel { get; internal set; } = -1;
        public static int targetFrameRate { get; set; } = -1;
        public static void LoadLevel(int index) => pendingLevel = index;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Player.Log("OpenURL: " + url);
        /// <summary>
        /// Sends OnApplicationQuit once and sets a flag but does not end the process, unlike
        /// Unity's player, which closes the application.
        /// </summary>
        public static void Quit()
        {
            if (Player.QuitRequested) return;
            foreach (var c in Engine.FindObjects(typeof(MonoBehaviour)).Cast<Component>().ToArray()) Engine.Call(c, "OnApplicationQuit");
            Player.QuitRequested = true;
        }
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.Name.StartsWith("zh")) return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                // Only the listed languages are mapped, and any other culture gives Unknown, where
                // Unity reports the matching language.
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "en": case "iv": return SystemLanguage.English;
                    case "pl": return SystemLanguage.Polish;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "cs": return SystemLanguage.Czech;
                    case "nl": return SystemLanguage.Dutch;
                    case "ja": return SystemLanguage.Japanese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Log(message == null ? "Null" : message.ToString());
        public static void Log(object message, Object context) => Log(message);
        /// <summary>
        /// Warnings and errors go out exactly like Log, with no type marker, and the context object
        /// is ignored; Unity keeps these log types apart.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogWarning(object message, Object context) => Log(message);
        public static void LogError(object message) => Log(message);
        public static void LogError(object message, Object context) => Log(message);
        public static void LogException(Exception e)
        {
            var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Player.Log("Exception: " + e.GetType().Name + ": " + e.Message + (frame != null ? " (" + frame + ")" : ""));
        }
        /// <summary>
        /// All DrawLine overloads do nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class PlayerPrefs
    {
        // key -> (type letter i/f/s, value in invariant text)
        static Dictionary<string, (char type, string value)> prefs = new Dictionary<string, (char, string)>();
        internal static string file;

        internal static void Load(string path)
        {
            file = path;
            prefs = new Dictionary<string, (char, string)>();
            if (path == null || !File.Exists(path)) return;
            var data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>();
            foreach (var kv in data) prefs[kv.Key] = (kv.Value[0][0], kv.Value[1]);
        }
        public static void Save()
        {
            if (file == null) return;
            var data = prefs.ToDictionary(kv => kv.Key, kv => new[] { kv.Value.type.ToString(), kv.Value.value });
            File.WriteAllText(file, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }
        /// <summary>
        /// Every Set writes the whole file at once; Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { prefs[key] = (type, value); Save(); }
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            prefs.TryGetValue(key, out var v) && v.type == 'i' ? int.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            prefs.TryGetValue(key, out var v) && v.type == 'f' ? float.Parse(v.value, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            prefs.TryGetValue(key, out var v) && v.type == 's' ? v.value : defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() { prefs.Clear(); Save(); }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>An HTTP request run on a worker thread; coroutines wait on it with `yield return www`.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static int pending;
        internal static bool AnyPending => Volatile.Read(ref pending) > 0;
        volatile bool done;
        string text_ = "", error_;

        public string url { get; }
        public bool isDone => done;
        public string text => done ? text_ : "";
        public string error => done ? error_ : null;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpRequestMessage request;
            try
            {
                request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
            }
            catch (Exception e) { error_ = e.Message; done = true; return; }
            Interlocked.Increment(ref pending);
            client.SendAsync(request).ContinueWith(async t =>
            {
                try
                {
                    var response = await t;
                    text_ = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error_ = (e.InnerException ?? e).Message; }
                finally { done = true; Interlocked.Decrement(ref pending); }
            });
        }
    }

    public static class Resources
    {
        static readonly string[] imageExt = { ".png", ".jpg" }, textExt = { ".txt", ".xml", ".bytes", ".json" };
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Reads loose files from Player.ResourcesFolder by trying the listed extensions, and only
        /// images and text assets; Unity loads from assets built into the player, and any other
        /// type gives null here.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            var folder = Player.ResourcesFolder;
            if (folder == null || string.IsNullOrEmpty(path)) return null;
            var baseName = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite) || type == typeof(Texture))
                foreach (var ext in imageExt)
                {
                    var f = Path.Combine(folder, path + ext);
                    if (!File.Exists(f)) continue;
                    var tex = Texture2D.FromFile(f, baseName);
                    return type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
                }
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in textExt)
                {
                    var f = Path.Combine(folder, path + ext);
                    if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = baseName };
                }
            return null;
        }
    }

    public class TextAsset : Object
    {
        [SerializeField] string m_Text = "";
        public TextAsset() { }
        public TextAsset(string text) { m_Text = text ?? ""; }
        public string text => m_Text;
        public override string ToString() => m_Text;
    }

    public static class Physics
    {
        /// <summary>The only surface is the water plane y = 0; its transform is the active object tagged (or named) "Water".</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            var d = ray.direction;
            if (Math.Abs(d.y) < 1e-6f) return false;
            float t = -ray.origin.y / d.y;
            if (t < 0 || t > maxDistance) return false;
            var water = GameObject.FindWithTag("Water") ?? GameObject.Find("Water");
            hitInfo.point = ray.GetPoint(t);
            hitInfo.normal = Vector3.up;
            hitInfo.distance = t;
            hitInfo.transform_ = water != null ? water.transform : null;
            hitInfo.collider_ = water != null ? water.GetComponent<Collider>() : null;
            return true;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity) => Raycast(ray, out _, maxDistance);
        /// <summary>
        /// Both ignore calls do nothing here; in Unity they stop physics collisions between the
        /// given colliders or layers.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public static class Screen
    {
        /// <summary>
        /// Screen size and dpi are fixed values here; Unity reports the real display.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi => 160f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        /// <summary>
        /// Quality levels are not applied in this stub; Unity switches its quality settings.
        /// </summary>
        public static void SetQualityLevel(int index) { }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
    }
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogDensity { get; set; } = 0.01f;
    }
}
