// Stand-in for the Unity engine API used by src: Debug. Not the engine: messages go to
// Console.Out (warnings and errors prefixed) and to Application.logMessageReceived; lines are not
// drawn.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            string condition = exception.GetType().Name + ": " + exception.Message;
            Console.Out.WriteLine("[Exception] " + exception);
            Application.CallLogHandlers(condition, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            switch (type)
            {
                case LogType.Warning: Console.Out.WriteLine("[Warning] " + text); break;
                case LogType.Error: Console.Out.WriteLine("[Error] " + text); break;
                default: Console.Out.WriteLine(text); break;
            }
            if (!Application.HasLogHandlers) return;
            // The caller's stack, without the frames of this class.
            string stack = new StackTrace(2, false).ToString();
            Application.CallLogHandlers(text, stack, type);
        }
    }
}
