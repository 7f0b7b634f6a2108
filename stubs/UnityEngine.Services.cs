// Stand-in for Unity's engine (UnityEngine): its services. Time advanced by the frames, Debug.Log
// into the engine's log, Application, PlayerPrefs kept in a file (path: the UNITY_PLAYERPREFS
// variable), Resources giving what was put under a path or else a blank placeholder, Screen and
// Input as plain state, and WWW handed on to HttpClient (UNITY_WWW_SERVER, when set, is the
// server on this machine that gets every request in place of the host the code names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>The frame's step before timeScale, which NGUI's tweens run on.</summary>
        public static float realDeltaTime { get; private set; }

        internal static void Advance(float step)
        {
            realDeltaTime = step;
            deltaTime = step * timeScale;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            realtimeSinceStartup = 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.LogMessage(message?.ToString() ?? "Null"); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string openedURL;

        public static void OpenURL(string url) { openedURL = url; EngineLoop.LogMessage("OpenURL " + url); }
        public static void Quit() { EngineLoop.Quit(); }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store _store;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (_store == null)
                    _store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return _store;
            }
        }

        /// <summary>Drops what is not saved, so the next use reads the file again, as a new run does.</summary>
        internal static void Reload() { _store = null; }

        public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.Strings.Remove(key); Data.Ints[key] = value; }
        public static void SetString(string key, string value) { Data.Ints.Remove(key); Data.Strings[key] = value; }
        public static void DeleteKey(string key) { Data.Ints.Remove(key); Data.Strings.Remove(key); }
        public static void DeleteAll() { Data.Ints.Clear(); Data.Strings.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Puts an asset under a path, as the project's Resources folder would hold it.
        /// The object is kept inactive, out of the scene, as a prefab is.</summary>
        public static void Put(string path, GameObject asset)
        {
            asset.SetActive(false);
            asset.keepOnLoad = true;
            EngineLoop.objects.Remove(asset);
            foreach (var t in asset.transform.Walk(true)) EngineLoop.objects.Remove(t.gameObject);
            asset.SetActiveSilently(true);
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            var placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            Put(path, placeholder);
            return placeholder;
        }
    }

    public enum SleepTimeout { NeverSleep = -1 }
    public enum TextAnchor { UpperRight }

    public static class Screen
    {
        public static SleepTimeout sleepTimeout;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) { return EngineLoop.keysDown.Contains(key); }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task _request;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Waits for the answer: a request here takes no frames.</summary>
        public bool isDone { get { Wait(); return true; } }

        public WWW(string url) { _request = Get(url); }

        private static string Target(string url)
        {
            string server = Environment.GetEnvironmentVariable("UNITY_WWW_SERVER");
            if (string.IsNullOrEmpty(server)) return url;
            var uri = new Uri(url);
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        private async Task Get(string url)
        {
            try
            {
                using var response = await Client.GetAsync(Target(url)).ConfigureAwait(false);
                foreach (var h in response.Headers.Concat(response.Content.Headers))
                    responseHeaders[h.Key] = string.Join(", ", h.Value);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal void Wait() { _request.Wait(); }
    }
}
