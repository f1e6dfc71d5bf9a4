// Stand-in for Unity's engine services: time, settings kept in memory, the application, screen,
// GUI and input. There is no renderer, sound device or browser: what they would do is written
// through Host.Log or kept for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Host.clock; } }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string identifier = "com.example.zombieshooter";
        public static int targetFrameRate;
        public static int loadedLevel { get; internal set; }

        /// <summary>Ends the scene and has the host build the level, at the start of the next frame.</summary>
        public static void LoadLevel(int index) { Host.pendingLevel = index; }

        public static void OpenURL(string url) { Host.Log("open URL: " + url); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Material skybox;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class GUI
    {
        /// <summary>Kept in Host.boxes until the next frame's OnGUI.</summary>
        public static void Box(Rect position, string text) { Host.boxes.Add(position); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches { get { return Host.touches; } }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && Host.mouseHeld; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
