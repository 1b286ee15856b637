// Stand-in for the Unity engine (UnityEngine): Debug, the console log. Writes each message to
// Console.Error with a level prefix ("[Log] ", "[Warning] ", "[Error] ", "[Exception] ") and
// passes it to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, null);
        /// <summary>
        /// The context object is ignored here, unlike Unity, which uses it to link the console
        /// entry to that object.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message, null);

        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, null);

        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, null);

        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
        {
            if (exception == null) return;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + type + "] " + text);
            if (stackTrace != null) Console.Error.WriteLine(stackTrace);
            Application.RaiseLogMessage(text, stackTrace ?? "", type);
        }
    }
}
