// Stand-in for UnityEngine's Debug and Application.logMessageReceived: log lines to Console.Out and raise the log event.
using System;

namespace UnityEngine
{
    /// <summary>
    /// This stub defines only three of Unity's five log types. Their numbers match Unity's, which
    /// also has Assert and Warning.
    /// </summary>
    public enum LogType
    {
        Error = 0,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            Console.Out.WriteLine(type == LogType.Exception ? $"[{type}] {condition}\n{stackTrace}" : $"[{type}] {condition}");
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Raise(message?.ToString() ?? "Null", Environment.StackTrace, LogType.Log);

        public static void LogError(object message) => Application.Raise(message?.ToString() ?? "Null", Environment.StackTrace, LogType.Error);

        public static void LogException(Exception exception) => Application.Raise($"{exception.GetType().Name}: {exception.Message}", exception.StackTrace ?? "", LogType.Exception);
    }
}
