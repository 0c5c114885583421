// Stand-in for the Unity engine (not Unity's code): time, randomness, logging, input, the device,
// saved preferences and the assets under Resources/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameStep; }
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // A seed gives System.Random's sequence, not the numbers Unity produces for the same
            // seed.
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so the result reaches max only through float rounding.
            // Unity's float Range can return max itself.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.Print("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Print("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.exceptions.Add(exception);
            Engine.Print("Exception: " + exception);
        }
    }

    /// <summary>
    /// The pointer that the host moves and presses; a press or release is seen for one frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Engine.pointer; }
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is ever pressed here. For the right or middle button (1 or 2), all
            // three methods give false, unlike Unity.
            return button == 0 && Engine.pointerDown;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.pointerDown && !Engine.wasPointerDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !Engine.pointerDown && Engine.wasPointerDown;
        }
    }

    /// <summary>
    /// A phone held sideways, in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
    }

    public enum SystemLanguage
    {
        Arabic,
        ChineseSimplified,
        ChineseTraditional,
        Dutch,
        English,
        French,
        German,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Unknown,
    }

    public static class Application
    {
        /// <summary>
        /// The phone that this player stands in for.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        /// <summary>
        /// The machine's UI language, e.g. LANG=fr_FR.UTF-8 gives French.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    bool traditional = culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") || culture.Name.EndsWith("MO");
                    return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                while (!culture.IsNeutralCulture && culture.Parent != culture && !culture.Parent.Equals(CultureInfo.InvariantCulture))
                {
                    culture = culture.Parent;
                }
                SystemLanguage language;
                return Enum.TryParse(culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    /// <summary>
    /// Saved settings, written to a file at every change so they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>
        /// Host only: the file that keeps the settings; its saved values are read now.
        /// </summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            return values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        /// <summary>
        /// Unity writes its preferences to disk only on PlayerPrefs.Save or on quit. Here each
        /// change rewrites the whole file, and before UseFile nothing is written at all.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in values)
                {
                    lines.Add(pair.Key + "\t" + pair.Value);
                }
                File.WriteAllLines(file, lines);
            }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        internal Vector2 size;
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prefabs that the host registered, else files under Resources/ next to the program. A
    /// missing asset gives null and is logged once for its path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly HashSet<string> missing = new HashSet<string>();
        static readonly Dictionary<Type, string[]> extensions = new Dictionary<Type, string[]>
        {
            { typeof(TextAsset), new[] { ".json", ".txt" } },
            { typeof(Sprite), new[] { ".png" } },
            { typeof(AudioClip), new[] { ".wav", ".ogg", ".mp3" } },
            { typeof(Font), new[] { ".ttf" } },
        };

        /// <summary>
        /// Host only: every path asked for, in order, so a test can see what the game asked.
        /// </summary>
        public static readonly List<string> requests = new List<string>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// This does nothing here. Unity's version returns an AsyncOperation and frees assets that
        /// nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void Forget()
        {
            missing.Clear();
            requests.Clear();
        }

        static Object Load(string path, Type type)
        {
            requests.Add(path);
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject prefab = Engine.LoadPrefab(path);
                if (prefab != null)
                {
                    return prefab;
                }
            }
            foreach (KeyValuePair<Type, string[]> kind in extensions)
            {
                if (!type.IsAssignableFrom(kind.Key))
                {
                    continue;
                }
                foreach (string extension in kind.Value)
                {
                    Object asset = LoadFile(path + extension, kind.Key);
                    if (asset != null)
                    {
                        return asset;
                    }
                }
            }
            // Unity's Resources.Load returns null without logging. This warning is the stub's own,
            // given once per path until Forget clears the set.
            if (missing.Add(path))
            {
                Debug.LogWarning("Resources: no " + type.Name + " at '" + path + "'");
            }
            return null;
        }

        static Object LoadFile(string relativePath, Type type)
        {
            Object asset;
            if (loaded.TryGetValue(relativePath, out asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", relativePath);
            if (!File.Exists(file))
            {
                return null;
            }
            if (type == typeof(TextAsset))
            {
                asset = new TextAsset { text = File.ReadAllText(file) };
            }
            else if (type == typeof(Sprite))
            {
                // A PNG's width and height are the big-endian words at bytes 16 and 20.
                byte[] png = File.ReadAllBytes(file);
                asset = new Sprite { size = new Vector2(BigEndian(png, 16), BigEndian(png, 20)) };
            }
            else
            {
                // Audio clips and fonts come out empty apart from their name, without the sound or
                // glyph data that Unity loads.
                asset = (Object)Activator.CreateInstance(type);
            }
            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[relativePath] = asset;
            return asset;
        }

        static int BigEndian(byte[] bytes, int at)
        {
            return bytes.Length < at + 4 ? 0 : bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }
    }
}
