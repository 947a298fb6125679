using System;
using System.IO;

namespace RalviNix.Class
{
    /// <summary>
    /// Writes the setup's log: one time-stamped line a call, in the temp folder.
    /// </summary>
    public static class LogBL
    {
        public static string LogFile = Path.Combine(Path.GetTempPath(), Vars.setupname + ".log");

        private static readonly object Gate = new object();

        /// <summary>
        /// The install logs from several threads at once, so the writes take turns.
        /// </summary>
        public static void WriteLog(string message)
        {
            lock (Gate)
            {
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
