// Stand-in for the Unity engine's application, device and log services. Settings come from the
// environment: UNITY_OFFLINE=1 makes the network unreachable, UNITY_PLAYERPREFS names the file
// where PlayerPrefs persist (kept in memory when unset).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static event LogCallback logMessageReceived;

        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// A fixed text here, where Unity returns the version set in the project's player settings.
        /// </summary>
        public static string version => "1.2.3";

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>
        /// Only prints the URL, where Unity opens it with the system's default handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? condition : string.Format("{0}: {1}\n{2}", type, condition, stackTrace).TrimEnd());
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(message?.ToString(), string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.Log(message?.ToString(), string.Empty, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The computer's name here, where Unity reports the device's model.
        /// </summary>
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes and density here, where Unity gives those of the current screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 440f;
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _prefs;
        private static string _path;

        /// <summary>
        /// Loaded from the file that UNITY_PLAYERPREFS names, again whenever the setting changes.
        /// </summary>
        private static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                if (null == _prefs || path != _path)
                {
                    _path = path;
                    _prefs = null != path && File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static bool HasKey(string key)
        {
            lock (typeof(PlayerPrefs))
                return Prefs.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            lock (typeof(PlayerPrefs))
                return Prefs.TryGetValue(key, out var value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            lock (typeof(PlayerPrefs))
            {
                Prefs[key] = value;
                // Each change is written to the file at once, where Unity keeps changes in memory
                // and writes them on Save or when the application quits.
                Save();
            }
        }

        public static void DeleteAll()
        {
            lock (typeof(PlayerPrefs))
            {
                Prefs.Clear();
                Save();
            }
        }

        public static void Save()
        {
            if (null != _path)
                File.WriteAllText(_path, JsonSerializer.Serialize(_prefs));
        }
    }
}
