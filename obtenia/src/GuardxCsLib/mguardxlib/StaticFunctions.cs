using System.Diagnostics;

namespace mguardxlib
{
    public static class StaticFunctions
    {
        /// <summary>
        /// Runs the service's exe to import the licence key in licenseFilePath and returns its exit
        /// code: 0 when the key was installed.
        /// </summary>
        public static int CallGuardxserviceImportLicense(string licenseFilePath, string serviceExePath)
        {
            ProcessStartInfo start = new ProcessStartInfo(serviceExePath, "--import-license \"" + licenseFilePath + "\"");
            start.UseShellExecute = false;
            start.CreateNoWindow = true;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
