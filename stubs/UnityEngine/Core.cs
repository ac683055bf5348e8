// Stand-in for Unity's static services: Time, Input, Screen, Application, SystemInfo, QualitySettings, PlayerPrefs, Debug, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledTime, s_TimeScale = 1f;
        static int s_FrameCount;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static int frameCount { get { return s_FrameCount; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Mathf.Max(0f, value); }
        }

        internal static void Advance()
        {
            s_FrameCount++;
            s_DeltaTime = EngineHost.FrameTime * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += EngineHost.FrameTime;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = 0f;
            s_TimeScale = 1f;
            s_FrameCount = 0;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        Escape = 27,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56
    }

    // Fed by the host: touches, mouse and keys for the next frame.
    public static class Input
    {
        static readonly List<Touch> s_Touches = new List<Touch>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PendingUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch[] touches { get { return s_Touches.ToArray(); } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        // Host side: the touches of the coming frames (empty when the finger is lifted).
        public static void SetTouches(params Touch[] p_Touches)
        {
            s_Touches.Clear();
            s_Touches.AddRange(p_Touches);
        }

        public static void PressKey(KeyCode p_Key) { s_PendingDown.Add(p_Key); }
        public static void ReleaseKey(KeyCode p_Key) { s_PendingUp.Add(p_Key); }

        internal static void BeginFrame()
        {
            foreach (KeyCode k in s_PendingDown) { s_Down.Add(k); s_Held.Add(k); }
            foreach (KeyCode k in s_PendingUp) s_Held.Remove(k);
            s_PendingDown.Clear();
            s_PendingUp.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            s_Touches.Clear();
            s_Held.Clear();
            s_PendingDown.Clear();
            s_PendingUp.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    // A portrait phone screen, as the game shipped on.
    public static class Screen
    {
        public const int DefaultWidth = 720;
        public const int DefaultHeight = 1280;

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static Resolution[] resolutions
        {
            get { return new Resolution[] { new Resolution { width = width, height = height, refreshRate = 60 } }; }
        }

        public static void SetResolution(int p_Width, int p_Height, bool p_FullScreen)
        {
            width = p_Width;
            height = p_Height;
            fullScreen = p_FullScreen;
        }

        internal static void Reset() { SetResolution(DefaultWidth, DefaultHeight, true); }

        static Screen() { Reset(); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        WP8Player = 20,
        TizenPlayer = 23
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        // The editor sets these two: not playing, and the project's Assets folder.
        public static bool isPlaying { get; set; } = true;
        public static int targetFrameRate { get; set; }
        public static string version { get { return "1.0.0"; } }
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name == "zh-TW" || culture.Name == "zh-HK" || culture.Name.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
                if (culture.TwoLetterISOLanguageName == "zh") return SystemLanguage.ChineseSimplified;
                string english = culture.TwoLetterISOLanguageName == "iv" ? "English" : new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
                SystemLanguage language;
                return Enum.TryParse(english, out language) ? language : SystemLanguage.English;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            EngineHost.OpenedURL = url;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        // Stable for a machine.
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
                }
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    // Kept on the device between runs, as Unity's player keeps them: in the file the host names, read then and written at
    // each change; in memory only while no file is named.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;

        // Host side: the file of this device's values.
        public static void KeepIn(string p_File)
        {
            s_File = p_File;
            s_Values.Clear();
            if (!System.IO.File.Exists(p_File)) return;
            foreach (KeyValuePair<string, JToken> pair in JObject.Parse(System.IO.File.ReadAllText(p_File)))
            {
                JToken v = pair.Value;
                s_Values[pair.Key] = v.Type == JTokenType.Integer ? (int)v : v.Type == JTokenType.Float ? (float)v : (object)(string)v;
            }
        }

        static void Write()
        {
            if (s_File == null) return;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(s_File)));
            System.IO.File.WriteAllText(s_File, JObject.FromObject(s_Values).ToString());
        }

        public static void SetInt(string key, int value) { s_Values[key] = value; Write(); }
        public static void SetFloat(string key, float value) { s_Values[key] = value; Write(); }
        public static void SetString(string key, string value) { s_Values[key] = value; Write(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { object v; return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void DeleteKey(string key) { s_Values.Remove(key); Write(); }
        public static void DeleteAll() { s_Values.Clear(); Write(); }
    }

    // The log is how a run shows what the game did: everything goes to standard output.
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        // The exception and the first frames of the game's code it went through.
        public static void LogException(Exception exception)
        {
            string[] frames = (exception.StackTrace ?? string.Empty).Split('\n');
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
            int shown = 0;
            foreach (string frame in frames)
            {
                if (shown < 2 && frame.Contains(" in ")) { Console.WriteLine(frame.TrimEnd()); shown++; }
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}
