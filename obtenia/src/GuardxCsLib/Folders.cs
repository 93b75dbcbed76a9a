using System;

namespace GuardxCsLib
{
    public static class Folders
    {
        /// <summary>
        /// The programs, the service and their tools are installed in one folder.
        /// </summary>
        public static string GetBinDir()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
