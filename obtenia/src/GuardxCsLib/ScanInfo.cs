using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GuardxCsLib
{
    /// <summary>
    /// What a "-scan" switch asks for: the words after it are a profile name ("quick", "full", …)
    /// or paths to scan, for example from the file manager's context menu.
    /// </summary>
    public class ScanInfo
    {
        public string ProfileName { get; private set; }
        public List<string> PathList { get; private set; }

        /// <summary>
        /// argv is the switch list with "SCAN" first. Throws InvalidOperationException when nothing
        /// is named, when a path does not exist or when more than one profile is named.
        /// </summary>
        public ScanInfo(IEnumerable<string> argv)
        {
            ProfileName = string.Empty;
            PathList = new List<string>();
            foreach (string argument in argv.Skip(1).Where(a => a.Length > 0))
            {
                if (argument.IndexOfAny(new[] { '\\', '/', ':' }) < 0)
                {
                    if (ProfileName.Length > 0)
                    {
                        throw new InvalidOperationException("More than one scan profile given: " + argument);
                    }
                    ProfileName = argument;
                }
                else if (File.Exists(argument) || Directory.Exists(argument))
                {
                    PathList.Add(argument);
                }
                else
                {
                    throw new InvalidOperationException("Path to scan not found: " + argument);
                }
            }
            if (ProfileName.Length == 0 && PathList.Count == 0)
            {
                throw new InvalidOperationException("Nothing to scan given.");
            }
        }
    }
}
