// A stand-in for the Unity engine: UI, events, sound, sprites, tilemaps, prefs, JSON, the application
// and scene loads, as src/ calls them. SceneManager.sceneLoaded lets the host make a loaded scene's objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine {
    public class Animator : Behaviour {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            values[name] = value;
        }

        public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
    }

    public class AudioSource : Behaviour {
        public bool mute, isPlaying;

        /// <summary>
        /// This sets isPlaying and plays nothing. isPlaying then stays true, whereas in Unity it
        /// turns false when the clip ends.
        /// </summary>
        public void Play() {
            isPlaying = true;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
    }

    /// <summary>
    /// Prefs kept in one file, prefs.json, under Application.persistentDataPath.
    /// </summary>
    public static class PlayerPrefs {
        static string file;
        static Dictionary<string, float> values;

        static Dictionary<string, float> Values() {
            string path = Path.Combine(Application.persistentDataPath, "prefs.json");
            if(path != file) {
                file = path;
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(path)) : new Dictionary<string, float>();
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out float v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values().TryGetValue(key, out float v) ? v : defaultValue;

        public static void SetInt(string key, int value) {
            SetFloat(key, value);
        }

        public static void SetFloat(string key, float value) {
            Values()[key] = value;
            // Every set writes the file at once, whereas Unity keeps changes in memory until Save
            // or quit.
            Save();
        }

        public static void Save() {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "prefs.json"), JsonSerializer.Serialize(Values()));
        }
    }

    public static class JsonUtility {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) {
            try {
                return JsonSerializer.Deserialize<T>(json, options);
            } catch(JsonException e) {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public static class Application {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Gra");
        public static event Action quitting;

        /// <summary>
        /// Made when missing. A host may point it elsewhere.
        /// </summary>
        public static string persistentDataPath {
            get {
                Directory.CreateDirectory(path);
                return path;
            }
            set => path = value;
        }

        public static void Quit() {
            // This only raises quitting and the program goes on running, whereas Unity closes the
            // player.
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        Action listeners;

        public void AddListener(Action call) {
            listeners += call;
        }

        public void Invoke() {
            listeners?.Invoke();
        }
    }

    public class UnityEvent<T> {
        Action<T> listeners;

        public void AddListener(Action<T> call) {
            listeners += call;
        }

        public void Invoke(T value) {
            listeners?.Invoke(value);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour {
        float v;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value {
            get => v;
            // Unity's Slider clamps value to its minValue and maxValue, 0 to 1 by default. This
            // one keeps any number it is given.
            set {
                if(v != value) {
                    v = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Tilemaps {
    public class Tilemap : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static string active = "";
        internal static string next;
        public static event Action<Scene> sceneLoaded;

        /// <summary>
        /// Asks for the load; it happens at the end of the frame.
        /// </summary>
        public static void LoadScene(string name) {
            next = name;
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Loaded() {
            active = next;
            next = null;
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
