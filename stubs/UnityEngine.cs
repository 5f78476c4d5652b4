// Stand-in for the Unity engine: plain state that the host sets and the plug-in reads and writes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isFocused = true;
        public static int targetFrameRate = -1;
    }

    public static class Time
    {
        public static float unscaledTime;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Ints = new();

        public static bool HasKey(string key) => Ints.ContainsKey(key);
        public static int GetInt(string key) => Ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => Ints[key] = value;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, unlike Unity, which sends messages to its own console and
        /// log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }
}
