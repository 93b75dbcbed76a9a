/*
 * Holds one scan profile and formats its last-scan time and its schedule as localized display
 * text. Both methods fetch their text through GuardxCsLib.Lang.Get and fill in placeholders by
 * plain string replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace velletec
{
    public class ScanProfile
    {
        public struct ColumnName
        {
            public const string Title = "Title";
            public const string Duration = "Duration";
            public const string ScheduleData = "ScheduleData";
            public const string Edit = "Edit";
            public const string Delete = "Delete";
        }

        [Browsable(false)]
        public string ID { get; set; }
        public string Title { get; set; }
        public ulong Duration { get; set; }
        [Browsable(false)]
        public bool ScheduledScanEnabled { get; set; }
        public GuardxCsLib.scans.scanprofile.Schedule ScheduleData { get; set; }
        [Browsable(false)]
        public GuardxCsLib.scans.scanprofile.State ScanState { get; set; }
        [Browsable(false)]
        public List<string> Paths = new List<string>();
        [Browsable(false)]
        public bool IsDefaultProfile = false;
        /// <summary>
        /// A new DateTime equals DateTime.MinValue, so a profile whose LastScan was never set is
        /// shown as never scanned.
        /// </summary>
        [Browsable(false)]
        public DateTime LastScan = new DateTime();
        [Browsable(false)]
        public DateTime NextScan = new DateTime();
        [Browsable(false)]
        public int Position { get; set; }
        [Browsable(false)]
        public GuardxCsLib.scans.scanprofile.ScanProfileType Type { get; set; }

        public string GetLastScanString()
        {
            if (LastScan == DateTime.MinValue)
                return GuardxCsLib.Lang.Get("MainScanKeinScanDurchgefuehrt");

            // The format puts two spaces after the ten-character date. Inserting at index 11
            // places the localized "Um" text between them, giving date, space, text, space, time.
            return LastScan.ToLocalTime().ToString("dd.MM.yyyy  HH:mm").Insert(11, GuardxCsLib.Lang.Get("Um"));
        }

        public string GetScheduleString()
        {
            // Stays empty when scheduled scans are off.
            string scheduleText = "";
            if (ScheduledScanEnabled)
            {
                // The trailing space in "HH:mm " becomes part of every time that is filled in.
                string time = ScheduleData.Time.ToString("HH:mm ");
                // The daily text uses the "%s" placeholder, while the weekly and monthly texts use
                // "%s1" and "%s2". Any other occurrence leaves the first line empty.
                if (ScheduleData.ScheduleOccurrence == GuardxCsLib.scans.scanprofile.Schedule.Occurrence.Daily)
                    scheduleText = GuardxCsLib.Lang.Get("MainScanTaeglich").Replace("%s", time);
                else if (ScheduleData.ScheduleOccurrence == GuardxCsLib.scans.scanprofile.Schedule.Occurrence.Weekly)
                    scheduleText = GuardxCsLib.Lang.Get("MainScanWoechentlich").Replace("%s1", GuardxCsLib.scans.scanprofile.ScanprofileHelper.GetWeekdaysName(ScheduleData.DayOfWeek)).Replace("%s2", time);
                else if (ScheduleData.ScheduleOccurrence == GuardxCsLib.scans.scanprofile.Schedule.Occurrence.Monthly)
                    scheduleText = GuardxCsLib.Lang.Get("MainScanMonatlich").Replace("%s1", ScheduleData.DayOfMonth.ToString()).Replace("%s2", time);

                // The next-scan line takes its date from NextScan but its time from
                // ScheduleData.Time. It starts with a line break even when the first line is
                // empty.
                scheduleText += Environment.NewLine + GuardxCsLib.Lang.Get("MainScanNaechsterScan").Replace("%s1", NextScan.ToLocalTime().ToString("dd.MM.yyyy")).Replace("%s2", time);
            }
            return scheduleText;
        }
    }
}
