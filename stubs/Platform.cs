// Stand-in for UnityEngine's platform services: Time, Input (fed by the host), KeyCode, PlayerPrefs
// (kept in prefs.json), Application, JsonUtility, Debug, Handheld and Social (not signed in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode { R }

    // The host sets a key name, or a press or release of the mouse button, for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static string key;
        public static bool buttonPressed, buttonReleased;

        public static bool GetKeyDown(string name) => key == name;

        public static bool GetKeyDown(KeyCode code) => key == code.ToString().ToLowerInvariant();

        /// <summary>
        /// Only button 0 ever reports here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonPressed;

        public static bool GetMouseButtonUp(int button) => button == 0 && buttonReleased;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
            public SortedDictionary<string, float> floats = new SortedDictionary<string, float>();
            public SortedDictionary<string, string> strings = new SortedDictionary<string, string>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static Store store;
        static string loadedFrom;

        static string FilePath => Application.persistentDataPath + "/prefs.json";

        static Store Data
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) : new Store();
                }
                return store;
            }
        }

        static void Set<T>(SortedDictionary<string, T> into, string key, T value)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
            into[key] = value;
            // Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
            // or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, options));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);

        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);

        public static void SetString(string key, string value) => Set(Data.strings, key, value);

        public static void DeleteAll()
        {
            Data.ints.Clear();
            store.floats.Clear();
            store.strings.Clear();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, options));
        }

        // Every key with its value, sorted by key, as the host's prefs command lists them.
        public static SortedDictionary<string, string> All()
        {
            SortedDictionary<string, string> all = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, int> p in Data.ints) all[p.Key] = p.Value.ToString();
            foreach (KeyValuePair<string, float> p in Data.floats) all[p.Key] = p.Value.ToString();
            foreach (KeyValuePair<string, string> p in Data.strings) all[p.Key] = p.Value;
            return all;
        }
    }

    public static class Application
    {
        public static string identifier = "com.DefaultCompany.Archery";

        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME") + "/.config/unity3d/Archery").FullName;

        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit() => Engine.quitRequested = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);

        /// <summary>
        /// Warnings and errors print as plain log lines, without the separate severity Unity gives
        /// them.
        /// </summary>
        public static void LogWarning(object message) => Log(message);

        public static void LogError(object message) => Log(message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Print("vibrate");
    }

    public class LocalUser
    {
        public bool authenticated;
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
    }
}
