/*
 * Appends one time-stamped line per call to a log file under the roaming application-data folder.
 * Both AddLine overloads pass a tag (the caller member or the module code) and the text to Write.
 */
using System;
using System.IO;

namespace JALRANIX.DALTATRO.Common.API.Logger
{
    /// <summary>
    /// Appends time-stamped lines to DALTATRO.log beside the settings file.
    /// </summary>
    public class FileLogger : ILogger
    {
        /// <summary>
        /// Static, so every instance in the process shares one lock and concurrent lines do not
        /// interleave.
        /// </summary>
        private static readonly object _lock = new object();
        private readonly string _logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "DALTATRO", "DALTATRO.log");

        public void AddLine(string txt, bool flush = true, string callerMember = "")
        {
            Write(callerMember, txt);
        }

        public void AddLine(string txt, string moduleCode, bool flush = true)
        {
            Write(moduleCode, txt);
        }

        private void Write(string tag, string txt)
        {
            try
            {
                lock (_lock)
                {
                    // AppendAllText creates the file but not missing folders. Each line reads
                    // "yyyy-MM-dd HH:mm:ss [tag] text" in local time.
                    Directory.CreateDirectory(Path.GetDirectoryName(_logPath));
                    File.AppendAllText(_logPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{tag}] {txt}{Environment.NewLine}");
                }
            }
            catch (IOException)
            {
                // logging must never break the tool
            }
        }
    }
}
