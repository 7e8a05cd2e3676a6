/*
 * Both WriteLog overloads write at ERROR level and WriteInfo at INFO, and all of them go through
 * Write, which builds one line and appends it to the file for the current day.
 */
using System;
using System.IO;

namespace MisayaLog
{
    /// <summary>
    /// Plain file logger: appends to Logs/yyyy-MM-dd.log beside the program.
    /// </summary>
    public static class LogHelper
    {
        private static readonly object sync = new object();

        public static void WriteLog(Type t, string message)
        {
            Write("ERROR", t, message);
        }

        public static void WriteLog(Type t, Exception ex)
        {
            Write("ERROR", t, ex == null ? "" : ex.ToString());
        }

        public static void WriteInfo(Type t, string message)
        {
            Write("INFO", t, message);
        }

        private static void Write(string level, Type t, string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                // The lock serializes appends from threads within this process, so lines do not
                // interleave; it has no effect across processes.
                lock (sync)
                {
                    Directory.CreateDirectory(dir);
                    // DateTime.Now is read once for the file name and again for the line, so a
                    // line written right at midnight can land in one day's file with the next
                    // day's time. A null type leaves the name empty, giving "... [INFO]  -
                    // message".
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + (t == null ? "" : t.FullName) + " - " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // logging never breaks the caller
            }
        }
    }
}
