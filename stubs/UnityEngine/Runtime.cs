// Stand-in for Unity's runtime services: Debug, Time, Screen, Input, Application, PlayerPrefs (kept
// in a file), assets and asset bundles (blank placeholders), WWW (real HTTP GET), audio state,
// camera, animation state and 2D physics types. Nothing is heard or simulated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// In Unity this draws a line in the Scene view. The stub's body is empty, so nothing is
        /// drawn.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Time
    {
        const float FrameTime = 1f / 30f;
        static float s_TimeScale = 1f;
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
        /// <summary>
        /// Unity measures the real time of each frame. Here every frame counts as 1/30 s times
        /// timeScale. For example, at timeScale 0.5 each frame is about 0.0167 s.
        /// </summary>
        public static float deltaTime { get { return FrameTime * s_TimeScale; } }
        /// <summary>
        /// Unity's clock runs by itself. This value only grows when EngineHost.Step calls Advance.
        /// </summary>
        public static float time { get; private set; }
        internal static void Advance() { time += deltaTime; }
        internal static void Reset() { time = 0; s_TimeScale = 1f; }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real screen size. This stub always reports 640 by 1136.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public static class Input
    {
        /// <summary>
        /// Unity gives the pointer's position. This stub always returns zero.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public enum ThreadPriority { Normal, High }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Japanese, Korean, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate;
        public static ThreadPriority backgroundLoadingPriority;
        public static bool runInBackground;
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath { get; internal set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PuzzleGameSave");

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "zh": return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "ru": return SystemLanguage.Russian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>There is no browser: the address is printed.</summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    s_Values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
        }

        static Dictionary<string, object> Values { get { if (s_Values == null) Load(); return s_Values; } }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        /// <summary>
        /// Unity keeps prefs in memory and writes them when the player quits or when
        /// PlayerPrefs.Save is called. Here every set rewrites the JSON file at once.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity gives the sprite's real rectangle on its texture. This stub always returns 100 by
        /// 100 at the origin.
        /// </summary>
        public Rect textureRect { get { return new Rect(0, 0, 100, 100); } }
    }

    public class AudioClip : Object { }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    /// <summary>
    /// A bundle is a folder: TextAssets are its name.json files; sprites, clips and prefabs are blank
    /// placeholders, the same object for the same name every time.
    /// </summary>
    public class AssetBundle : Object
    {
        string m_Folder;
        readonly Dictionary<(string, Type), Object> m_Assets = new Dictionary<(string, Type), Object>();

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundleCreateRequest request = new AssetBundleCreateRequest { assetBundle = new AssetBundle { m_Folder = path, name = Path.GetFileName(path) } };
            EngineHost.s_Operations.Add(request);
            return request;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!m_Assets.TryGetValue((name, typeof(T)), out Object asset))
            {
                asset = Create(typeof(T), name);
                m_Assets[(name, typeof(T))] = asset;
            }
            return (T)asset;
        }

        Object Create(Type type, string name)
        {
            if (type == typeof(TextAsset))
            {
                string file = Path.Combine(m_Folder, name + ".json");
                return File.Exists(file) ? new TextAsset { name = name, text = File.ReadAllText(file) } : null;
            }
            if (type == typeof(GameObject)) return Placeholder.Prefab(name, this, Path.Combine(m_Folder, name + ".json"));
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }
    }

    /// <summary>
    /// Blank prefabs: the game's MonoBehaviour of the prefab's name with its serialized fields as a
    /// new prefab gives them, and a blank child for each engine-object reference. A prefab whose
    /// content ships in the bundle (a window's view) gets it first.
    /// </summary>
    internal static class Placeholder
    {
        internal static GameObject Prefab(string name, AssetBundle bundle, string contentFile)
        {
            GameObject go = new GameObject(name, true);
            Type type = FindType(name, typeof(MonoBehaviour));
            Component behaviour = type == null ? null : go.AddComponent(type);
            if (File.Exists(contentFile))
                using (JsonDocument content = JsonDocument.Parse(File.ReadAllText(contentFile)))
                    Apply(go, behaviour, content.RootElement, bundle);
            if (behaviour != null) Fill(behaviour, go, new List<Type> { type });
            return go;
        }

        static Type FindType(string name, Type baseType)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t) && !t.IsAbstract);
        }

        /// <summary>
        /// A prefab's content as the editor sets it. "Add" lists components the object carries;
        /// any other name is a serialized field of the part: for a GameObject, a string links the
        /// bundle's prefab of that name; for a component, an object is the part's own content;
        /// for an array of references, a number or "Length" gives that many blank parts, and the
        /// other names of the object apply to each; any other value is the serialized value.
        /// </summary>
        static void Apply(GameObject owner, object part, JsonElement content, AssetBundle bundle)
        {
            foreach (JsonProperty p in content.EnumerateObject())
            {
                if (p.Name == "Length") continue;
                if (p.Name == "Add")
                {
                    foreach (JsonElement name in p.Value.EnumerateArray()) owner.AddComponent(FindType(name.GetString(), typeof(Component)));
                    continue;
                }
                FieldInfo f = Serializer.Fields(part.GetType(), part is MonoBehaviour ? typeof(MonoBehaviour) : typeof(object)).First(x => x.Name == p.Name);
                Type type = f.FieldType;
                JsonValueKind kind = p.Value.ValueKind;
                if (kind == JsonValueKind.String && type == typeof(GameObject)) f.SetValue(part, bundle.LoadAsset<GameObject>(p.Value.GetString()));
                else if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()) && kind != JsonValueKind.Array)
                {
                    Array parts = Array.CreateInstance(type.GetElementType(), kind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetProperty("Length").GetInt32());
                    for (int i = 0; i < parts.Length; i++)
                    {
                        object each = Part(type.GetElementType(), f.Name + i, owner, new List<Type>());
                        parts.SetValue(each, i);
                        if (kind == JsonValueKind.Object) Apply(((Component)each).gameObject, each, p.Value, bundle);
                    }
                    f.SetValue(part, parts);
                }
                else if (kind == JsonValueKind.Object && typeof(Component).IsAssignableFrom(type))
                {
                    Component child = (Component)Part(type, f.Name, owner, new List<Type>());
                    f.SetValue(part, child);
                    Apply(child.gameObject, child, p.Value, bundle);
                }
                else f.SetValue(part, JsonUtility.Read(p.Value, type));
            }
        }

        internal static void Fill(object obj, GameObject owner, List<Type> path)
        {
            foreach (FieldInfo f in Serializer.Fields(obj.GetType(), obj is Object ? typeof(MonoBehaviour) : typeof(object)))
            {
                if (f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (Serializer.IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (t == typeof(string)) f.SetValue(obj, "");
                else if (Serializer.IsPlainClass(t) && !path.Contains(t))
                {
                    object value = Serializer.New(t);
                    Fill(value, owner, new List<Type>(path) { t });
                    f.SetValue(obj, value);
                }
                else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(obj, Part(t, f.Name, owner, path));
            }
        }

        /// <summary>A blank part for a reference of type t: a child of the owner carrying t, or a blank asset.</summary>
        static object Part(Type t, string name, GameObject owner, List<Type> path)
        {
            if (t.IsAbstract || path.Contains(t) || t == typeof(TextAsset)) return null;
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t))
            {
                Object placeholder = (Object)Activator.CreateInstance(t, true);
                placeholder.name = name;
                return placeholder;
            }
            GameObject child = new GameObject(name, true);
            child.transform.SetParent(owner.transform, false);
            if (t == typeof(GameObject)) return child;
            if (typeof(Transform).IsAssignableFrom(t)) return child.transform;
            Component c = child.AddComponent(t);
            if (c is MonoBehaviour) Fill(c, child, new List<Type>(path) { t });
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// A real HTTP GET, through the proxy that HTTP_PROXY or HTTPS_PROXY names when it is made; a
    /// coroutine that yields it waits until it is done.
    /// </summary>
    public class WWW
    {
        readonly Task<string> m_Task;
        string m_Error;

        public WWW(string url)
        {
            m_Task = Task.Run(async () =>
            {
                try
                {
                    string proxy = Environment.GetEnvironmentVariable(url.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? "HTTPS_PROXY" : "HTTP_PROXY");
                    HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new System.Net.WebProxy(proxy) };
                    using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                    using (HttpResponseMessage response = await client.GetAsync(url))
                    {
                        string body = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        return body;
                    }
                }
                catch (Exception e) { m_Error = e.Message; return ""; }
            });
        }

        public bool isDone { get { return m_Task.IsCompleted; } }
        public string error { get { return isDone ? m_Error : null; } }
        public string text { get { return isDone ? m_Task.Result : ""; } }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        internal readonly List<AudioClip> m_OneShots = new List<AudioClip>();

        /// <summary>
        /// Unity turns isPlaying back to false once a clip that does not loop ends. Here it stays
        /// true until Pause or Stop is called, and no sound is made.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Unity plays the clip once. This stub only records it in m_OneShots.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { m_OneShots.Add(clip); }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
        /// <summary>
        /// Unity projects the point through the camera. Here the point comes back unchanged.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Unity's version accounts for the camera, the pivot, rotation and scale. Here it only
            // subtracts the rect's position and always returns true.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Animation : Behaviour
    {
        internal bool isPlaying { get; private set; }
        /// <summary>
        /// Unity starts the animation clip. Here only a flag is set, and nothing animates.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class Animator : Behaviour
    {
        internal bool m_Playback;
        public void StartPlayback() { m_Playback = true; }
        public void StopPlayback() { m_Playback = false; }
    }

    public class Rigidbody2D : Component
    {
        public float drag;
    }

    public class Collider2D : Behaviour { }
}
