// A plain stand-in for the Unity engine, not Unity: time, input, screen, application, preferences
// and the log. The host part sets the touches, the axes, the resolution and isEditor/platform.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float smoothDeltaTime;
        public static float timeSinceLevelLoad;
        public static float timeScale = 1;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>position and deltaPosition in pixels from the bottom left.</summary>
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool multiTouchEnabled;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount { get { return touches.Length; } }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer
    }

    public enum SystemLanguage
    {
        English,
        Korean,
        Unknown
    }

    public static class Application
    {
        public static bool isEditor;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static int loadedLevel { get; internal set; }

        /// <summary>The language of the machine's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>The stand-in has no Pro licence, and nothing changes that.</summary>
        public static bool HasProLicense()
        {
            return false;
        }

        /// <summary>No scenes are written, so only the level index and the level time change.</summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
        }

        public static void LoadLevelAsync(int index)
        {
            LoadLevel(index);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
