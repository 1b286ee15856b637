// Stand-in for the Unity engine (UnityEngine): Application, facts about the running player.
// dataPath and persistentDataPath are settable by the start program (default: "Data" and
// "PersistentData" under the working directory). Quit sets PlayerLoopStandIn.QuitRequested.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_DataPath = Path.Combine(Environment.CurrentDirectory, "Data").Replace('\\', '/');
        static string s_PersistentDataPath = Path.Combine(Environment.CurrentDirectory, "PersistentData").Replace('\\', '/');

        /// <summary>Receives every Debug message (condition, stack trace, level).</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>The game's data folder; set it from the start program (no trailing slash).</summary>
        public static string dataPath
        {
            get => s_DataPath;
            set => s_DataPath = (value ?? "").Replace('\\', '/').TrimEnd('/');
        }

        public static string persistentDataPath
        {
            get => s_PersistentDataPath;
            set => s_PersistentDataPath = (value ?? "").Replace('\\', '/').TrimEnd('/');
        }

        public static bool isPlaying => true;

        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            PlayerLoopStandIn.ExitCode = exitCode;
            PlayerLoopStandIn.QuitRequested = true;
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
