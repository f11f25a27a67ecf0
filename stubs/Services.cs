// Stand-in for the engine's services: PlayerPrefs (in a JSON file whose path the start sets, in
// memory when none is set), Debug.Log (to standard error), JsonUtility (System.Text.Json),
// coroutine yields, and Social, the sign-in and leaderboard service, which is not on this
// machine: sign-in answers false, and reports are logged and answer false.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        /// <summary>Where Save writes; setting it loads what the file holds.</summary>
        public static string FilePath
        {
            get => file;
            set
            {
                file = value;
                prefs.Clear();
                if (File.Exists(file))
                    foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                        prefs[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : (object)kv.Value.GetString();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static List<string> reports = new List<string>();
        public static void ReportScore(long score, string board, Action<bool> callback) => Report("score " + score + " on " + board, callback);
        public static void ReportProgress(string id, double progress, Action<bool> callback) => Report(id + " at " + progress + " %", callback);

        static void Report(string what, Action<bool> callback)
        {
            reports.Add(what);
            Debug.Log("Social (no service here): " + what);
            callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        /// <summary>No account on this machine: always answers false.</summary>
        public void Authenticate(Action<bool> callback) => callback(false);
    }
}
