using System;
using System.IO;

namespace mguardxlib
{
    /// <summary>
    /// Appends log lines to one file, for runs in which the service log cannot be reached.
    /// </summary>
    public class CMMyFileLog
    {
        private readonly string path;

        public CMMyFileLog(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// level is a common.LogLevel.
        /// </summary>
        public void Write(uint level, string msg)
        {
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + (common.LogLevel)level + "] " + msg + Environment.NewLine);
        }
    }
}
