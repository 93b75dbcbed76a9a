using System;
using System.Configuration;

namespace GuardxCsLib
{
    /// <summary>
    /// Values shared by the programs and the protection service. The web addresses are read from
    /// the program's App.config.
    /// </summary>
    public static class Globals
    {
        public static readonly string SOAPCLIENT_URL_DORLERIA = ConfigurationManager.AppSettings["SOAPCLIENT_URL_DORLERIA"];
        public static readonly string SOAPCLIENT_URL_MSAV = ConfigurationManager.AppSettings["SOAPCLIENT_URL_MSAV"];
        public static readonly string DorleriaWebSettingsLink = ConfigurationManager.AppSettings["DorleriaWebSettingsLink"];
        // Passed to WebBrowser.Navigate as its additional headers, so it is a whole header line.
        public const string DorleriaUserAgent = "User-Agent: DORLERIA-Client\r\n";

        /// <summary>
        /// The date the service reports for "never", for example no update or no scan yet.
        /// </summary>
        public static readonly DateTime MinServiceDateTime = new DateTime(1970, 1, 1);

        public enum WatchState { INACTIVE, ACTIVE, PARTIAL }

        public enum StatSysscan { STAT_SYSSCAN_NONE, STAT_SYSSCAN_OK, STAT_SYSSCAN_OLD }

        public enum ScanStartResult { ERROR, OK, ERROR_REMOVABLE, ERROR_CONTAINS_EXCLUSIONS }

        // ERROR is the zero value, so an answer that never arrived reads as ERROR.
        public enum AddLicenseResult { ERROR, OK, LICENSE_EXISTS, INVALID_LICENSE }

        public enum LicenseType { DORLERIA = 1, MSAV = 2 }
    }
}
