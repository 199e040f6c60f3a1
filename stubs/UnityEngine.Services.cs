// Stand-in for the Unity engine's services and placeholder assets: time, input, screen, saved prefs, JSON, resources, sprites, sound, device and social platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 1600;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        internal static bool _down;
        internal static KeyCode _key;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _down;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && _key == key;
        }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public static string version = "1.0";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>Key-value settings kept in a JSON file, so that a second start sees what the first saved.</summary>
    public static class PlayerPrefs
    {
        static string _path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> _values;

        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                _values = null;
            }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(_path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_path)) : new Dictionary<string, JsonElement>();
                return _values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            JsonElement value;
            return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key)
        {
            JsonElement value;
            return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        /// <summary>
        /// Set calls change only memory until Save; Unity also writes prefs when the application
        /// quits, this stub does not.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(_path, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions _options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        /// <summary>
        /// System.Text.Json also writes public properties and needs no [Serializable], unlike
        /// Unity's JsonUtility, which handles serializable fields only.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), _options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, _options);
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    /// <summary>Loads the files shipped under Resources/ beside the program; the path has no extension.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            // Only text assets load; any other type gives null, where Unity would also load
            // sprites, audio and other assets.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir))
                return null;
            foreach (string found in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
                return (T)(Object)new TextAsset(File.ReadAllText(found)) { name = Path.GetFileNameWithoutExtension(found) };
            return null;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// Does nothing, unlike Unity, where Clear removes the live particles.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (enabled)
                lastPlayed = clip;
        }
    }

    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
    }

    public class TouchScreenKeyboard
    {
        public string text;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            return new TouchScreenKeyboard { text = text };
        }
    }

    public static class Social
    {
        /// <summary>
        /// Null until set, so localUser and the Show calls throw before a platform is activated;
        /// Unity starts with a default local platform.
        /// </summary>
        public static ISocialPlatform Active;

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}
