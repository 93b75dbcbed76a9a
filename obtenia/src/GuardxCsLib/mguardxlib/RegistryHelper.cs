using System;
using Microsoft.Win32;

namespace mguardxlib
{
    public static class RegistryHelper
    {
        private const string GUARDX_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Raltano\guardx";
        private const string LICENSE_TYPE = "LicenseType";

        /// <summary>
        /// Stores the product found at setup (a Globals.LicenseType) for the machine. A failure is
        /// logged, not thrown.
        /// </summary>
        public static void WriteLicenseTypeToRegistry(int licenseType, Action<string, common.LogLevel> log)
        {
            try
            {
                Registry.SetValue(GUARDX_KEY, LICENSE_TYPE, licenseType, RegistryValueKind.DWord);
                log("License type " + licenseType + " written to the registry.", common.LogLevel.Info);
            }
            catch (Exception ex)
            {
                log("License type could not be written to the registry: " + ex.Message, common.LogLevel.Alert);
            }
        }
    }
}
