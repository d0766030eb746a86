// Stand-in for the Unity engine (UnityEngine): the clock, input, screen, platform, resources, log
// and gizmos. Members marked "stand-in only" are for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }

        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = 0f; }

        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
        }

        internal static void EndFrame() { time += deltaTime; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, LinuxPlayer }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class SystemInfo
    {
        /// <summary>Settable: stand-in only.</summary>
        public static DeviceType deviceType = DeviceType.Handheld;
    }

    public static class Screen
    {
        /// <summary>Settable: stand-in only.</summary>
        public static int width = 768, height = 1024;
    }

    public static class Application
    {
        /// <summary>Settable: stand-in only.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>Settable: stand-in only.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        /// <summary>Settable: stand-in only; the folder the host or a test chooses.</summary>
        public static string persistentDataPath = Path.GetFullPath("save");
        public static string dataPath = AppContext.BaseDirectory;
        public static int targetFrameRate = -1;

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.NotReachable;
            SystemInfo.deviceType = DeviceType.Handheld;
        }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void CaptureScreenshot(string filename) { Console.WriteLine("CaptureScreenshot: " + filename); }
        public static void CaptureScreenshot(string filename, int superSize) { Console.WriteLine("CaptureScreenshot: " + filename + " x" + superSize); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Stand-in only: registers an asset under a path, as the editor's asset database would hold
        /// it. A GameObject registered leaves the scene: its behaviours wake only in its clones. Like
        /// a saved prefab it holds what its builder set: references left unset in it, or in its clones,
        /// stay null (no placeholders).
        /// </summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) go.isAsset = true;
            assets[path] = asset;
        }

        internal static void Reset() { assets.Clear(); }

        static string LastPart(string path) { return path.Substring(path.LastIndexOf('/') + 1); }

        /// <summary>An unregistered path gives a blank inactive GameObject named after the path's last part.</summary>
        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            GameObject blank = new GameObject(LastPart(path));
            blank.SetActive(false);
            return blank;
        }

        /// <summary>An unregistered path gives a blank asset of that type.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            if (assets.TryGetValue(path, out Object asset) && asset is T found) return found;
            return new T { name = LastPart(path) };
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static Touch[] currentTouches = new Touch[0];

        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
        /// <summary>No mouse or keyboard here: the pointer rests at 0, no button is held, no key released.</summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static bool GetButton(string buttonName) { return false; }
        public static bool GetKeyUp(string name) { return false; }

        /// <summary>Stand-in only: the fingers on the screen from now on, in pixels; none lifts them all.</summary>
        public static void SetTouches(params Vector2[] positions)
        {
            currentTouches = Array.ConvertAll(positions, p => new Touch { position = p });
        }

        internal static void Reset()
        {
            currentTouches = new Touch[0];
        }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
