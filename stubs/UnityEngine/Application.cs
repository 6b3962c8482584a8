// Stand-in for the Unity engine's Application and PlayerPrefs. The player settings are fixed here;
// three environment variables stand for the device: UNITY_PERSISTENT_DATA_PATH (the data folder),
// UNITY_PLATFORM (a RuntimePlatform name, Android when unset) and UNITY_INSTALLER_NAME (the store
// that installed the app). There is no browser or store: OpenURL prints the URL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {

    public enum RuntimePlatform {
        Android,
        IPhonePlayer,
        LinuxPlayer
    }

    public enum SystemLanguage {
        Catalan,
        English,
        French,
        German,
        Hungarian,
        Italian,
        Portuguese,
        Spanish,
        Unknown
    }

    public static class Application {
        public static string identifier { get { return "com.samplestudio.patience"; } }
        public static string productName { get { return "Patience"; } }
        public static string version { get { return "1.0"; } }

        public static string installerName {
            get { return Environment.GetEnvironmentVariable("UNITY_INSTALLER_NAME") ?? "com.android.vending"; }
        }

        public static RuntimePlatform platform {
            get { return Enum.Parse<RuntimePlatform>(Environment.GetEnvironmentVariable("UNITY_PLATFORM") ?? "Android"); }
        }

        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The machine's locale, by its language's English name.
        public static SystemLanguage systemLanguage {
            get {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != culture) {
                    culture = culture.Parent;
                }
                // Only the languages in this short enum are found and any other gives Unknown,
                // whereas Unity's SystemLanguage names many more.
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    // Kept in a file under Application.persistentDataPath, so they last between runs.
    public static class PlayerPrefs {
        private static string loadedFrom;
        private static Dictionary<string, string> prefs;

        private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> values() {
            if (loadedFrom != file) {
                loadedFrom = file;
                prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
            return prefs;
        }

        /// <summary>
        /// Each set rewrites the file at once, whereas Unity keeps changes in memory and writes
        /// them on PlayerPrefs.Save or at quit.
        /// </summary>
        private static void set(string key, string value) {
            values()[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void SetInt(string key, int value) {
            set(key, "i" + value);
        }

        public static int GetInt(string key, int defaultValue = 0) {
            return values().TryGetValue(key, out string v) && v.StartsWith("i") ? int.Parse(v.Substring(1)) : defaultValue;
        }

        public static void SetString(string key, string value) {
            set(key, "s" + value);
        }

        public static string GetString(string key, string defaultValue = "") {
            return values().TryGetValue(key, out string v) && v.StartsWith("s") ? v.Substring(1) : defaultValue;
        }
    }
}
