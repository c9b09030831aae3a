/*
 * Debug logger of the driver. While Logging is on, each Log call appends one timestamped line to
 * a daily file per source (panel name, component name, ...) in a "Logging" folder beside the
 * running assembly, which is what the client's logging option tells the user. Logging is off
 * until someone turns it on. Calls from many threads are serialized, and a failing write is
 * swallowed: logging must never break the caller.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public sealed class Logger
    {
        private const string LogFolderName = "Logging";
        private const string DefaultSource = "General";

        private static readonly char[] WindowsInvalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
        private static readonly Encoding Utf8NoBom = new UTF8Encoding(false);
        private static readonly Logger _instance = new Logger();
        private readonly object _writeLock = new object();
        private volatile bool _logging;

        private Logger()
        {
        }

        public static Logger Instance
        {
            get { return _instance; }
        }

        public bool Logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        public void Log(string message, string source)
        {
            if (!_logging)
            {
                return;
            }

            try
            {
                var now = DateTime.Now;
                var folder = GetLogFolder();
                var file = Path.Combine(folder, string.Format("{0}_{1}.log", GetFileSafeSource(source), now.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
                var line = string.Format("{0} {1}{2}", now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture), message, Environment.NewLine);

                lock (_writeLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(file, line, Utf8NoBom);
                }
            }
            catch (Exception)
            {
                // A log line that cannot be written is dropped.
            }
        }

        private static string GetLogFolder()
        {
            string baseFolder = null;
            try
            {
                baseFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception)
            {
                // Location can be unavailable for assemblies loaded from bytes.
            }

            if (string.IsNullOrEmpty(baseFolder))
            {
                baseFolder = AppDomain.CurrentDomain.BaseDirectory;
            }

            return Path.Combine(baseFolder, LogFolderName);
        }

        private static string GetFileSafeSource(string source)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return DefaultSource;
            }

            var invalid = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder(source.Length);
            foreach (var c in source.Trim())
            {
                sb.Append(Array.IndexOf(invalid, c) >= 0 || Array.IndexOf(WindowsInvalidChars, c) >= 0 ? '_' : c);
            }

            return sb.ToString();
        }
    }
}
