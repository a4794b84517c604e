// Stand-in for the Unity engine: time, input, prefs, resources, scenes, the web (WWW) and the device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Static service classes hold plain state that Host sets and resets. WWW answers at once from
    /// a function registered per host name, passing it the form's fields or else the parsed
    /// query-string values.
    /// </summary>
    public static class Time
    {
        public static float time, deltaTime, unscaledTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount;

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory and lost when the process ends; Unity writes prefs to persistent
        /// storage, and Save here does nothing.
        /// </summary>
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save()
        {
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Host.resources.TryGetValue(path, out Object asset)) return asset;
            // An unregistered path requested as a Sprite yields a new Sprite named after its last
            // path segment, where Unity returns null.
            return systemTypeInstance == typeof(Sprite) ? new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) } : null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => Host.openedURL = url;
    }

    public static class Screen
    {
        public static int width = 320, height = 180;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "a1b2c3d4-0007-4e5f-8a9b-0c1d2e3f4a5b";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WWWForm
    {
        public Dictionary<string, string> fields = new Dictionary<string, string>();
        public Dictionary<string, byte[]> binary = new Dictionary<string, byte[]>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public void AddField(string fieldName, int i) => fields[fieldName] = i.ToString();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => binary[fieldName] = contents;
    }

    /// <summary>A web request, answered at once by the stand-in server that the host registered for the URL's host name.</summary>
    public class WWW
    {
        public string text = "";
        public string error;
        public Texture2D texture = new Texture2D(128, 128);

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            var uri = new Uri(url);
            if (Host.servers.TryGetValue(uri.Host, out var answer))
            {
                var fields = form?.fields ?? uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p.Length > 1 ? p[1] : ""));
                text = answer(uri.AbsolutePath, fields);
                if (text == null)
                {
                    text = "";
                    error = "404 Not Found";
                }
            }
            else
            {
                error = "Cannot resolve destination host: " + uri.Host;
            }
        }

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene("", -1);
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}
