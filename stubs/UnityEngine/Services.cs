// Stand-in for the Unity engine's services: Debug, Time, Input, Application, SceneManager,
// PlayerPrefs (kept in the file that UNITY_PREFS names), Resources (Resources/ then
// stubs/Resources/), assets, audio that prints what it plays, WWW (a real GET, with the URL map of
// UNITY_URL_MAP), JsonUtility and RectTransformUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Debug
    {
        /// <summary>
        /// Engine services here run on environment variables, local files and the host's log:
        /// nothing is drawn, played or opened, and scene loads wait for World's end of frame.
        /// </summary>
        public static void Log(object message) => Host.Log(message == null ? "Null" : message.ToString());
        public static void LogError(object message) => Host.Log("Error: " + message);
    }

    public static partial class Time
    {
        /// <summary>
        /// Frames advance by the fixed Host.FrameTime step, not by measured time as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; } = Host.FrameTime;
        public static float time { get; internal set; }
    }

    public static partial class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => World.pendingScene == null;
    }

    public static partial class Application
    {
        /// <summary>
        /// Read from UNITY_LANGUAGE by enum name, with English when it is unset or unknown; Unity
        /// asks the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
        public static void OpenURL(string url) => Host.Log("[OpenURL] " + url);
        public static void Quit() { Host.Log("[Quit]"); Host.quitRequested = true; }
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        public static string loadedLevelName => Host.SceneName;
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static Dictionary<string, object> Values => values ??= Read();
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PREFS");

        internal static void Reload() => values = null;
        internal static IEnumerable<KeyValuePair<string, object>> All => Values.OrderBy(p => p.Key, StringComparer.Ordinal);

        static Dictionary<string, object> Read()
        {
            var d = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath)) return d;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                var v = Uri.UnescapeDataString(p[2]);
                d[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
            return d;
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(FilePath)) return;
            File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Each Set rewrites the whole prefs file at once, whereas Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public partial class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public partial class Texture2D : Object
    {
        public int width { get; internal set; } = 1;
        public int height { get; internal set; } = 1;

        internal static Texture2D FromBytes(byte[] data, string name)
        {
            // Only a PNG's size is read; a JPEG or any other data keeps a 1 by 1 size, where Unity
            // decodes the image.
            var t = new Texture2D { name = name };
            // A PNG keeps its size in the IHDR chunk, right after the signature.
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                t.width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                t.height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return t;
        }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
    }

    public partial class AudioClip : Object { }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        /// <summary>
        /// Only logs the clip and volume; no sound plays, unlike Unity.
        /// </summary>
        public void Play()
        {
            Host.Log("[audio] play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "") + " volume " + volume.ToString("0.##"));
        }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale) =>
            Host.Log("[audio] play " + (c == null ? "nothing" : c.name) + " volume " + (volume * volumeScale).ToString("0.##"));
    }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Clear() => cache.Clear();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue(path, out var asset))
            {
                asset = Read(path);
                if (asset != null) cache[path] = asset;
            }
            if (asset is Sprite s && type == typeof(Texture2D)) return s.texture;
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string path)
        {
            foreach (var dir in new[] { "Resources", Path.Combine("stubs", "Resources") })
            {
                var folder = Path.Combine(Host.RootPath, dir, Path.GetDirectoryName(path) ?? "");
                var name = Path.GetFileName(path);
                if (!Directory.Exists(folder)) continue;
                var file = Directory.GetFiles(folder, name + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
                if (file == null) continue;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".txt" when path.StartsWith("Prefabs/"):
                        return Host.LoadPrefab(file);
                    case ".txt":
                    case ".xml":
                    case ".json":
                        return new TextAsset { name = name, text = File.ReadAllText(file) };
                    case ".png":
                    case ".jpg":
                        var tex = Texture2D.FromBytes(File.ReadAllBytes(file), name);
                        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    case ".wav":
                    case ".mp3":
                    case ".ogg":
                        return new AudioClip { name = name };
                }
            }
            return null;
        }
    }

    public partial class WWW : CustomYieldInstruction
    {
        public string url { get; }
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public bool isDone => true;
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture => Texture2D.FromBytes(bytes, Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath));

        /// <summary>
        /// The request blocks in the constructor for up to ten seconds, so isDone is always true;
        /// Unity's WWW downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            var real = Map(url);
            try
            {
                if (real.StartsWith("file://"))
                {
                    var path = Uri.UnescapeDataString(real.Substring(7).Split('?')[0]);
                    if (File.Exists(path)) bytes = File.ReadAllBytes(path);
                    else error = "404 Not Found";
                }
                else
                {
                    using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                    var r = client.GetAsync(real).Result;
                    if (r.IsSuccessStatusCode) bytes = r.Content.ReadAsByteArrayAsync().Result;
                    else error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception ex) { error = ex.GetBaseException().Message; }
            Host.Log("[WWW] " + url + (error == null ? " ok" : " error: " + error));
        }

        /// <summary>
        /// UNITY_URL_MAP holds prefix=replacement pairs split by ';', and the first prefix the URL
        /// starts with is swapped, so the pair ab=xyz turns abc into xyzc.
        /// </summary>
        static string Map(string url)
        {
            var map = Environment.GetEnvironmentVariable("UNITY_URL_MAP") ?? "";
            foreach (var pair in map.Split(';'))
            {
                var i = pair.IndexOf('=');
                if (i > 0 && url.StartsWith(pair.Substring(0, i))) return pair.Substring(i + 1) + url.Substring(i);
            }
            return url;
        }
    }

    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) =>
            JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public partial class Camera : Behaviour { }

    public static partial class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the result is always true, while Unity returns false when the
        /// point misses the rectangle's plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static partial class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string name)
        {
            World.pendingScene = name;
            return new AsyncOperation();
        }
    }
}
