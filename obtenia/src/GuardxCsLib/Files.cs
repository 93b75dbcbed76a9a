/*
 * Builds the full paths of three executables by joining fixed file names onto Folders.GetBinDir();
 * nothing checks that the files exist.
 */
using System.IO;

namespace GuardxCsLib
{
    public static class Files
    {
        public static string GetSoapclientExePath()
        {
            return Path.Combine(Folders.GetBinDir(), "obtenia.exe");
        }

        public static string GetGuardxserviceExePath()
        {
            return Path.Combine(Folders.GetBinDir(), "guardxservice.exe");
        }

        public static string GetGuardxUpExeFilename()
        {
            return Path.Combine(Folders.GetBinDir(), "GUARDX_FILEUPDATE.EXE");
        }
    }
}
