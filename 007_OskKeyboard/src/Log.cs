using System;
using System.IO;

namespace OskKeyboard
{
    /// <summary>
    /// The program's log: one line a message, appended to OskKeyboard.log beside the program.
    /// </summary>
    internal static class Log
    {
        internal static void LogInfo(string message)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OskKeyboard.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " INFO " + message + Environment.NewLine);
        }
    }
}
