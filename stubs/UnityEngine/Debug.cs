// Stands in for the engine's console log (Debug): each line goes to Debug.Output (standard output
// by default) and is kept in Debug.History.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static TextWriter Output = Console.Out;
        public static List<string> History = new List<string>();

        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Output.WriteLine(line);
            History.Add(line);
        }

        // How the engine prints an exception thrown by game code: type, message, then the stack.
        public static void LogException(Exception e)
        {
            string line = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
            Output.WriteLine(line);
            History.Add(line);
        }
    }
}
