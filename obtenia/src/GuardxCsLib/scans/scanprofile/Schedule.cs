/*
 * Plain settings for a recurring scan: how often it runs, at what time of day, on which weekday or
 * month day, and what happens around it.
 */
using System;

namespace GuardxCsLib.scans.scanprofile
{
    public class Schedule
    {
        public enum Occurrence { Never, Daily, Weekly, Monthly }

        public Occurrence ScheduleOccurrence { get; set; }
        /// <summary>Only the time of day counts.</summary>
        public DateTime Time { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        /// <summary>1 to 31.</summary>
        public int DayOfMonth { get; set; }
        public bool ScanIfMissed { get; set; }
        public bool ShutdownAfterScan { get; set; }
    }
}
