using System;
using System.IO;

namespace LogFileHelper
{
    /// <summary>
    /// 日志：每条一行（时间、级别、内容、异常），写入程序目录 Log 下当天的文件
    /// </summary>
    public static class LoggerManagerHelp
    {
        private static readonly object fileLock = new object();

        private static readonly string LogDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void AddInfo(string message) { Write("INFO", message, null); }

        public static void AddInfo(string message, Exception ex) { Write("INFO", message, ex); }

        public static void AddWarn(string message) { Write("WARN", message, null); }

        public static void AddWarn(string message, Exception ex) { Write("WARN", message, ex); }

        public static void AddError(string message, Exception ex) { Write("ERROR", message, ex); }

        public static void AddFatal(string message) { Write("FATAL", message, null); }

        public static void AddFatal(string message, Exception ex) { Write("FATAL", message, ex); }

        internal static void Write(string level, string message, Exception ex)
        {
            DateTime now = DateTime.Now;
            string line = now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + message + (ex == null ? "" : " " + ex) + Environment.NewLine;
            // 写日志失败不影响调用方
            try
            {
                lock (fileLock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(Path.Combine(LogDirectory, now.ToString("yyyy-MM-dd") + ".log"), line);
                }
            }
            catch
            {
            }
        }
    }
}
