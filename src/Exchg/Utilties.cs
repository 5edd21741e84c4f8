/*
 * Appends one line per call to Log/WebService.log under the application base directory, prefixed
 * with the local time in sortable format.
 */
namespace Exchg.Utilties
{
    using System;
    using System.IO;

    /// <summary>
    /// 日志
    /// </summary>
    public class Log
    {
        private static readonly object sync = new object();

        public static void WbeService(string str)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // The lock keeps concurrent callers in this process from writing the file at once.
            // CreateDirectory does nothing when the folder already exists.
            lock (sync)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "WebService.log"), DateTime.Now.ToString("s") + " " + str + Environment.NewLine);
            }
        }
    }
}
