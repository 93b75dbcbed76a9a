using System;
using GuardxCsLib.scans.scanprofile;

namespace GuardxCsLib.scans
{
    /// <summary>
    /// The progress of one scan as the service last reported it.
    /// </summary>
    public class ScanDetails
    {
        public State state;
        public int filesScanned;
        public int filesTotal;
        public int infectionsFound;
        public bool countInProgress;
        public string currentPath;
        public double duration;
        public DateTime started;
        public DateTime finished;
    }
}
