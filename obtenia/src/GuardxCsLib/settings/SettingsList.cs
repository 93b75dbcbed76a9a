/*
 * Holds a plain snapshot of settings values in public fields and has no behavior. The empty
 * constructor leaves every field at its default: null for the lists and strings, false for the
 * flags and 0 for the numbers. Callers must therefore create the lists before adding to them.
 */
using System.Collections.Generic;

namespace GuardxCsLib.settings
{
    public class SettingsList
    {
        public List<string> FileExclusions;
        public List<string> ProcessExclusions;
        public string AdminPassword;
        public bool LogLiveScan;
        public bool ScanLog;
        public bool ScanLogAll;
        public bool ScanLogOverride;
        public bool OnAccess;
        public bool OnAccessPua;
        public bool LiveScanOnStartup;
        public bool UseDefaultFileSize;
        /// <summary>
        /// Plain int with no range checks; SetFileSize in ScanSettings passes such a value to the
        /// service unchanged.
        /// </summary>
        public int FileSize;
        public bool SigQaEnabled;
        public bool AutoStartUsbScan;
        public bool WscStatus;
        public bool AutoUpdate;
        public bool UseProxy;
        public bool UseDefaultProxy;
        public string ProxyServer;
        public int ProxyPort;
        public string ProxyUser;
        public string ProxyPassword;
        public string UpdateServer;

        public SettingsList()
        {
        }
    }

}
