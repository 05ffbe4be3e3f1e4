using System;
using System.Diagnostics;
using System.IO;

namespace solsarix.Addin.Common.Utils
{
    /// <summary>
    /// A simple helpler class to help write debug statements to a disk somewhere,
    /// so that if anything goes wrong, support can grab it from your machine. 
    /// </summary>
    public static class DebugLog
    {
        /// <summary>
        /// Cached on first read of DebugFilePath. Null or empty means the default path in the temp
        /// directory is recomputed on the next read.
        /// </summary>
        private static string _debugFilePath;
        private static bool isEnabled;

        static DebugLog()
        {
            isEnabled = false;

            //set it with an env variable SOLSARIX_DEBUG
            string enabled = Environment.GetEnvironmentVariable("SOLSARIX_DEBUG");
            if (!string.IsNullOrEmpty(enabled) && enabled == "1")
                isEnabled = true; 

            DebugFileName = "solsarixdebug.log";

        }

        /// <summary>
        /// If you want, you can set this to something else.
        /// It defaults to solsarixdebug.log
        /// </summary>
        public static string DebugFileName
        {
            get;
            set;
        }

        /// <summary>
        /// The full path of the log file. Defaults to the temp directory.
        /// </summary>
        public static string DebugFilePath
        {
            get
            {
                // DebugFileName only counts until this first read. Changing it later has no effect
                // until DebugFilePath is set back to null or empty.
                if (string.IsNullOrEmpty(_debugFilePath))
                    _debugFilePath = Path.Combine(Path.GetTempPath(), DebugFileName);

                return _debugFilePath;
            }
            set
            {
                _debugFilePath = value;
            }
        }

        /// <summary>
        /// Serializes writers on all threads so entries from concurrent calls don't interleave in
        /// the file.
        /// </summary>
        static readonly object loglock = new object();

        /// <summary>
        /// Writes a debug message to the log file.
        /// </summary>
        /// <param name="message"></param>
        public static void Write(string message)
        {
            // The message goes in as an argument, not as the format, so braces in it are written
            // literally rather than parsed as format items.
            if (isEnabled)
                Write("{0}", message); 
        }

        /// <summary>
        /// Writes a debug message to the log file with a parameterized message.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="values"></param>
        public static void Write(string format, params object[] values)
        {
            if (isEnabled)
            {
                lock (loglock)
                {
                    string message = string.Format(format, values);
                    // AppendAllText creates the file if it is missing. No line break is added
                    // here, so consecutive Write calls run together; the WriteLn overloads append
                    // "\r\n".
                    File.AppendAllText(DebugFilePath, string.Format("[{0}] {1}", DateTime.Now, message));
                    Trace.WriteLine(string.Format("[{0}] {1}", DateTime.Now, message));
                }
            }
        }

        /// <summary>
        /// Writes a debug message to the log file, and adds a newline char to it.
        /// </summary>
        /// <param name="message"></param>
        public static void WriteLn(string message)
        {
            if (isEnabled)
                Write("{0}\r\n", message);
        }

        /// <summary>
        /// Writes a debug message to the log file with a parameterized message.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="values"></param>
        public static void WriteLn(string format, params object[] values)
        {
            // The line break is added to the format, so it lands after the formatted values.
            if (isEnabled)
                Write(format + "\r\n", values);
        }
    }
}
