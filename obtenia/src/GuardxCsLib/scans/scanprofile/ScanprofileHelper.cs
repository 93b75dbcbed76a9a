/*
 * Converts scan profile values between the protocol's enums and the library's, and builds a
 * library Schedule from a protocol profile. The type mappings are one-to-one for Quick, Standard,
 * Full, Removable and Temporary and send every other value to Custom. A round trip therefore keeps
 * those five and turns unknown types into Custom. Profile names and day names come from Lang.
 */
using System;
using ProfileType = core.ScanProfile.Types.ProfileType;
using ProtoDayOfWeek = core.ScanProfile.Types.Schedule.Types.DayOfWeek;
using ProtoState = core.ScanProfile.Types.State;

namespace GuardxCsLib.scans.scanprofile
{
    /// <summary>
    /// Maps the protocol's scan profile values to the library's and back.
    /// </summary>
    public static class ScanprofileHelper
    {
        /// <summary>
        /// The default profiles are named in the user's language; the user's own keep their name.
        /// </summary>
        public static string GetLanguageSpecificProfileName(ProfileType type, string profileName)
        {
            switch (type)
            {
                // Lang.Get looks the names up by these keys; Temporary uses MainScanUserDefined.
                case ProfileType.Quick: return Lang.Get("ScanProfileQuick");
                case ProfileType.Standard: return Lang.Get("ScanProfileStandard");
                case ProfileType.Full: return Lang.Get("ScanProfileFull");
                case ProfileType.Removable: return Lang.Get("ScanProfileRemovable");
                case ProfileType.Temporary: return Lang.Get("MainScanUserDefined");
                // Custom and any unknown type keep the stored name.
                default: return profileName;
            }
        }

        public static bool IsTypeDefaultProfile(ProfileType type)
        {
            // Temporary and Custom are not default profiles.
            return type == ProfileType.Quick || type == ProfileType.Standard || type == ProfileType.Full || type == ProfileType.Removable;
        }

        public static ScanProfileType ProtoTypeToType(ProfileType type)
        {
            switch (type)
            {
                case ProfileType.Quick: return ScanProfileType.Quick;
                case ProfileType.Standard: return ScanProfileType.Standard;
                case ProfileType.Full: return ScanProfileType.Full;
                case ProfileType.Removable: return ScanProfileType.Removable;
                case ProfileType.Temporary: return ScanProfileType.Temporary;
                default: return ScanProfileType.Custom;
            }
        }

        public static ProfileType TypeToProtoType(ScanProfileType type)
        {
            switch (type)
            {
                case ScanProfileType.Quick: return ProfileType.Quick;
                case ScanProfileType.Standard: return ProfileType.Standard;
                case ScanProfileType.Full: return ProfileType.Full;
                case ScanProfileType.Removable: return ProfileType.Removable;
                case ScanProfileType.Temporary: return ProfileType.Temporary;
                default: return ProfileType.Custom;
            }
        }

        public static State ProtoStateToState(ProtoState state)
        {
            switch (state)
            {
                case ProtoState.Running: return State.Running;
                case ProtoState.Paused: return State.Paused;
                case ProtoState.Finished: return State.Finished;
                case ProtoState.Aborted: return State.Aborted;
                // Any other state, including values this code does not know, maps to NotRunning.
                default: return State.NotRunning;
            }
        }

        /// <summary>
        /// The protocol counts the days from Sunday = 1.
        /// </summary>
        public static ProtoDayOfWeek DayOfWeekToProtoDayOfWeek(DayOfWeek dayOfWeek)
        {
            // System.DayOfWeek runs from Sunday = 0 to Saturday = 6, so adding 1 gives 1 to 7. For
            // example, Wednesday (3) becomes 4.
            return (ProtoDayOfWeek)((int)dayOfWeek + 1);
        }

        /// <summary>
        /// Never null; Never when the profile has no schedule switched on.
        /// </summary>
        public static Schedule GetScheduleFromProtoScanProfile(core.ScanProfile scanProfile)
        {
            Schedule schedule = new Schedule();
            core.ScanProfile.Types.Schedule protoSchedule = scanProfile.Schedule;
            // A schedule is read only when ScheduledScan is explicitly OptTrue and a Schedule
            // message exists; otherwise the new Schedule is returned untouched.
            if (scanProfile.ScheduledScan != common.OptionalBool.OptTrue || protoSchedule == null)
            {
                return schedule;
            }

            // When more than one is set, Daily wins over a weekday and a weekday wins over a day
            // of month. If none is set, the occurrence keeps its initial value.
            if (protoSchedule.Daily)
            {
                schedule.ScheduleOccurrence = Schedule.Occurrence.Daily;
            }
            else if (protoSchedule.DayOfWeek != ProtoDayOfWeek.UnknownDayOfWeek)
            {
                schedule.ScheduleOccurrence = Schedule.Occurrence.Weekly;
                // Reverses the +1 of DayOfWeekToProtoDayOfWeek; for example, protocol value 4
                // gives Wednesday.
                schedule.DayOfWeek = (DayOfWeek)((int)protoSchedule.DayOfWeek - 1);
            }
            else if (protoSchedule.DayOfMonth > 0)
            {
                schedule.ScheduleOccurrence = Schedule.Occurrence.Monthly;
                schedule.DayOfMonth = protoSchedule.DayOfMonth;
            }
            if (protoSchedule.TimeOfDay != null)
            {
                // Only hours and minutes are used, and the date part is the day this runs. For
                // example, 14 h 30 min gives today at 14:30.
                schedule.Time = DateTime.Today.AddHours(protoSchedule.TimeOfDay.Hours).AddMinutes(protoSchedule.TimeOfDay.Minutes);
            }
            // Copied whenever a schedule exists, even when no occurrence was recognised.
            schedule.ScanIfMissed = protoSchedule.ScanIfMissed;
            schedule.ShutdownAfterScan = protoSchedule.ShutdownOnComplete;
            return schedule;
        }

        public static string GetWeekdaysName(DayOfWeek dayOfWeek)
        {
            // Returns the full day name in the date format of Lang.Culture.
            return Lang.Culture.DateTimeFormat.GetDayName(dayOfWeek);
        }
    }
}
