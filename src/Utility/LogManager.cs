/*
 * Hands out loggers by name: each Error call formats its message, creates data\log one level above
 * the base directory if needed and appends one timestamped ERROR line.
 */
using System;
using System.IO;

namespace CMT.Utility
{
    /// <summary>
    /// Hands out loggers that append to data\log\NAME.log.
    /// </summary>
    public static class LogManager
    {
        private static readonly string LOGFOLDER = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "data", "log");

        public static Logger GetLogger(string name)
        {
            return new Logger(Path.Combine(LOGFOLDER, name + ".log"));
        }
    }

    public class Logger
    {
        private readonly string file;

        internal Logger(string file)
        {
            this.file = file;
        }

        public void Error(string format, params object[] args)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The args go through string.Format, so literal braces in the format must be doubled
            // or the call throws FormatException.
            File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + string.Format(format, args) + Environment.NewLine);
        }
    }
}
