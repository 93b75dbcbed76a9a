/*
 * Keeps scan profiles in the given file as protobuf and runs scans of them, one Scan per profile
 * id in scans. Start resolves the paths and exclusions, records a Running Scan, and starts a
 * background thread. On that thread, Run first gathers every file, then checks each one, waiting
 * on Resumed while paused and stopping once Stopped is set. A file counts as infected only if its
 * first 1 MiB contains the EICAR test text; each hit is passed to Quarantine.Add. Every 20 seconds
 * a timer, holding the shared sync lock, starts any profile whose NextScan has passed. It then
 * sets the next time by stepping forward day by day, up to 400 days.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using GuardxCsLib;
using GuardxCsLib.scans.scanprofile;
using ProfileType = core.ScanProfile.Types.ProfileType;
using ScanState = core.ScanProfile.Types.State;
using ExclusionHandling = action.ScanProgressAction.Types.ExclusionHandling;

namespace guardxservice
{
    /// <summary>
    /// The scan profiles (the default ones and the user's own, kept in a file) and their scans.
    /// A scan walks its paths on a worker thread; a file holding the EICAR test string is an
    /// infection and goes into quarantine. A profile whose schedule falls due is scanned.
    /// </summary>
    class Scanner
    {
        public const string TEMPORARY_PROFILE_ID = "A39A5454-A251-4CFD-9C9C-CE1B7BEB2872";
        private const string EICAR = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";
        private const int READ_LIMIT = 1 << 20;

        /// <summary>
        /// What one scan has done so far. Guarded by the service's lock.
        /// </summary>
        private class Scan
        {
            public action.ScanProgressAction Progress = new action.ScanProgressAction();
            public ManualResetEvent Resumed = new ManualResetEvent(true);
            public volatile bool Stopped;
        }

        private readonly object sync;
        private readonly string file;
        private readonly Quarantine quarantine;
        private readonly Service service;
        private readonly List<core.ScanProfile> profiles;
        private readonly Dictionary<string, Scan> scans = new Dictionary<string, Scan>();
        private readonly Timer scheduler;

        public Scanner(object sync, string file, Quarantine quarantine, Service service)
        {
            this.sync = sync;
            this.file = file;
            this.quarantine = quarantine;
            this.service = service;
            profiles = File.Exists(file) ? action.ScanProfileAction.Parser.ParseFrom(File.ReadAllBytes(file)).Profiles.ToList() : DefaultProfiles();
            Save();
            scheduler = new Timer(delegate { lock (sync) { StartDueScans(); } }, null, 0, 20000);
        }

        private static List<core.ScanProfile> DefaultProfiles()
        {
            ProfileType[] types = { ProfileType.Quick, ProfileType.Standard, ProfileType.Full, ProfileType.Removable };
            return types.Select((type, i) => new core.ScanProfile
            {
                Id = Guid.NewGuid().ToString().ToUpperInvariant(),
                Detail = new core.ScanProfile.Types.Detail { Position = (uint)i + 1, Type = type },
                ScheduledScan = common.OptionalBool.OptFalse
            }).ToList();
        }

        public action.ScanProfileAction HandleProfiles(action.ScanProfileAction request)
        {
            action.ScanProfileAction answer = new action.ScanProfileAction { Action = request.Action };
            switch (request.Action)
            {
                case action.ScanProfileAction.Types.Action.List:
                    foreach (core.ScanProfile profile in profiles)
                    {
                        core.ScanProfile listed = profile.Clone();
                        Scan scan;
                        listed.State = scans.TryGetValue(profile.Id, out scan) ? scan.Progress.State : ScanState.NotRunning;
                        answer.Profiles.Add(listed);
                    }
                    // A path scan is listed as the temporary profile while it runs or is paused.
                    Scan temporary;
                    if (scans.TryGetValue(TEMPORARY_PROFILE_ID, out temporary) && (temporary.Progress.State == ScanState.Running || temporary.Progress.State == ScanState.Paused))
                    {
                        answer.Profiles.Add(new core.ScanProfile { Id = TEMPORARY_PROFILE_ID, State = temporary.Progress.State, ScheduledScan = common.OptionalBool.OptFalse,
                            Detail = new core.ScanProfile.Types.Detail { Type = ProfileType.Temporary, Position = (uint)profiles.Count + 1 } });
                    }
                    core.ScanProfile full = profiles.FirstOrDefault(p => p.Detail.Type == ProfileType.Full);
                    answer.LastSystemScan = full?.Detail.LastScan;
                    answer.NextSystemScan = full?.Detail.NextScan;
                    break;
                case action.ScanProfileAction.Types.Action.Add:
                    foreach (core.ScanProfile profile in request.Profiles)
                    {
                        profile.Detail = profile.Detail ?? new core.ScanProfile.Types.Detail();
                        profile.Detail.Position = (uint)profiles.Count + 1;
                        profile.Detail.NextScan = NextScan(profile, DateTime.Now);
                        profiles.Add(profile);
                    }
                    break;
                case action.ScanProfileAction.Types.Action.Update:
                    foreach (core.ScanProfile change in request.Profiles)
                    {
                        core.ScanProfile profile = profiles.FirstOrDefault(p => p.Id == change.Id);
                        if (profile != null)
                        {
                            // The default profiles keep their own name and paths.
                            if (!ScanprofileHelper.IsTypeDefaultProfile(profile.Detail.Type))
                            {
                                profile.ProfileName = change.ProfileName;
                                profile.Paths.Clear();
                                profile.Paths.AddRange(change.Paths);
                            }
                            profile.ScheduledScan = change.ScheduledScan;
                            profile.Schedule = change.Schedule;
                            profile.Detail.NextScan = NextScan(profile, DateTime.Now);
                        }
                    }
                    break;
                case action.ScanProfileAction.Types.Action.Delete:
                    profiles.RemoveAll(p => p.Id == request.ScanProfileId && !ScanprofileHelper.IsTypeDefaultProfile(p.Detail.Type));
                    break;
            }
            Save();
            return answer;
        }

        public action.ScanProgressAction HandleProgress(action.ScanProgressAction request, IList<string> exclusions)
        {
            Scan scan;
            scans.TryGetValue(request.ScanProfileId, out scan);
            switch (request.Action)
            {
                case action.ScanProgressAction.Types.Action.Start:
                    return new action.ScanProgressAction { StartResult = (uint)Start(request, exclusions) };
                case action.ScanProgressAction.Types.Action.Pause:
                    if (scan != null && scan.Progress.State == ScanState.Running)
                    {
                        scan.Resumed.Reset();
                        Changed(scan, ScanState.Paused);
                    }
                    break;
                case action.ScanProgressAction.Types.Action.Resume:
                    if (scan != null && scan.Progress.State == ScanState.Paused)
                    {
                        Changed(scan, ScanState.Running);
                        scan.Resumed.Set();
                    }
                    break;
                case action.ScanProgressAction.Types.Action.Stop:
                    if (scan != null)
                    {
                        scan.Stopped = true;
                        scan.Resumed.Set();
                    }
                    break;
            }
            if (scan == null)
            {
                return new action.ScanProgressAction { State = ScanState.NotRunning };
            }
            scan.Progress.Duration = ((scan.Progress.Finished ?? Timestamp.FromDateTime(DateTime.UtcNow)).ToDateTime() - scan.Progress.Started.ToDateTime()).TotalSeconds;
            return scan.Progress.Clone();
        }

        /// <summary>
        /// The full scan profile's last scan, for the system state.
        /// </summary>
        public Globals.StatSysscan SystemScanState()
        {
            Timestamp last = profiles.FirstOrDefault(p => p.Detail.Type == ProfileType.Full)?.Detail.LastScan;
            if (last == null)
            {
                return Globals.StatSysscan.STAT_SYSSCAN_NONE;
            }
            return DateTime.UtcNow - last.ToDateTime() > TimeSpan.FromDays(7) ? Globals.StatSysscan.STAT_SYSSCAN_OLD : Globals.StatSysscan.STAT_SYSSCAN_OK;
        }

        private Globals.ScanStartResult Start(action.ScanProgressAction request, IList<string> exclusions)
        {
            core.ScanProfile profile = request.Paths.Count > 0
                ? new core.ScanProfile { Id = TEMPORARY_PROFILE_ID, Detail = new core.ScanProfile.Types.Detail { Type = ProfileType.Temporary }, Paths = { request.Paths } }
                : profiles.FirstOrDefault(p => p.Id == request.ScanProfileId);
            if (profile == null)
            {
                return Globals.ScanStartResult.ERROR;
            }
            Scan running;
            if (scans.TryGetValue(profile.Id, out running) && (running.Progress.State == ScanState.Running || running.Progress.State == ScanState.Paused))
            {
                return Globals.ScanStartResult.OK;
            }

            List<string> paths = PathsOf(profile).Where(p => Directory.Exists(p) || File.Exists(p)).ToList();
            if (paths.Count == 0)
            {
                return profile.Detail.Type == ProfileType.Removable ? Globals.ScanStartResult.ERROR_REMOVABLE : Globals.ScanStartResult.ERROR;
            }
            List<string> excluded = exclusions.Select(ToLocal).Select(e => e.TrimEnd('*').TrimEnd(Path.DirectorySeparatorChar)).ToList();
            bool holdsExclusions = excluded.Any(e => paths.Any(p => IsUnder(e, p) || IsUnder(p, e)));
            if (holdsExclusions && request.ExclusionHandling == ExclusionHandling.Undecided)
            {
                return Globals.ScanStartResult.ERROR_CONTAINS_EXCLUSIONS;
            }
            if (request.ExclusionHandling != ExclusionHandling.IgnoreExclusions)
            {
                excluded.Clear();
            }
            // Other file systems mounted below a scanned folder, such as /proc, are not walked.
            excluded.AddRange(DriveInfo.GetDrives().Where(d => d.DriveType != DriveType.Fixed).Select(d => d.RootDirectory.FullName).Where(m => m != "/"));

            Scan scan = new Scan();
            scan.Progress.ScanProfileId = profile.Id;
            scan.Progress.State = ScanState.Running;
            scan.Progress.CountInProgress = true;
            scan.Progress.Started = Timestamp.FromDateTime(DateTime.UtcNow);
            scans[profile.Id] = scan;
            service.Raise(4);
            new Thread(() => Run(profile, scan, paths, excluded)) { IsBackground = true, Name = "Scan " + profile.Id }.Start();
            return Globals.ScanStartResult.OK;
        }

        private void Run(core.ScanProfile profile, Scan scan, List<string> paths, List<string> excluded)
        {
            List<string> files = new List<string>();
            foreach (string path in paths)
            {
                Collect(path, excluded, files, scan);
            }
            lock (sync)
            {
                scan.Progress.FilesTotal = files.Count;
                scan.Progress.CountInProgress = false;
            }

            StringBuilder log = new StringBuilder();
            log.AppendLine(DateTime.Now + " Scan started: " + string.Join(", ", paths));
            bool logAll = service.Setting(new GuardxCsLib.settings.LogSettings(null).SetScanLogAll(false)).Log.ScanLogAll;
            foreach (string file in files)
            {
                scan.Resumed.WaitOne();
                if (scan.Stopped)
                {
                    break;
                }
                bool infected = IsInfected(file);
                lock (sync)
                {
                    scan.Progress.CurrentPath = file.Replace('/', '\\');
                    scan.Progress.FilesScanned++;
                    if (infected)
                    {
                        core.Infection infection = quarantine.Add(file, "EICAR-Test-File");
                        scan.Progress.InfectionsFound++;
                        log.AppendLine("Infection: " + infection.FullPath + " (" + infection.SignatureName + "), moved to quarantine");
                        service.Raise(2);
                    }
                    else if (logAll)
                    {
                        log.AppendLine("OK: " + file.Replace('/', '\\'));
                    }
                }
            }

            lock (sync)
            {
                scan.Progress.Finished = Timestamp.FromDateTime(DateTime.UtcNow);
                Changed(scan, scan.Stopped ? ScanState.Aborted : ScanState.Finished);
                log.AppendLine(DateTime.Now + " Scan " + (scan.Stopped ? "aborted" : "finished") + ": " + scan.Progress.FilesScanned + " of "
                    + scan.Progress.FilesTotal + " files scanned, " + scan.Progress.InfectionsFound + " infection(s) found.");
                if (profile.Detail.Type != ProfileType.Temporary)
                {
                    profile.Detail.LastScan = scan.Progress.Finished;
                    profile.Detail.Duration = (ulong)(scan.Progress.Finished.ToDateTime() - scan.Progress.Started.ToDateTime()).TotalSeconds;
                    Save();
                }
                service.WriteScanLog(profile.Id, log.ToString());
                if (ScanprofileHelper.GetScheduleFromProtoScanProfile(profile).ShutdownAfterScan)
                {
                    // ShutdownAfterScan only produces this log line; the machine is never shut
                    // down.
                    service.Log(common.LogLevel.Info, "The profile asks to shut down after its scan; the stand-in leaves the machine running.");
                }
            }
        }

        private void Changed(Scan scan, ScanState state)
        {
            scan.Progress.State = state;
            service.Raise(4);
        }

        private static void Collect(string path, List<string> excluded, List<string> files, Scan scan)
        {
            if (scan.Stopped || excluded.Any(e => IsUnder(path, e)))
            {
                return;
            }
            if (File.Exists(path))
            {
                files.Add(path);
                return;
            }
            try
            {
                foreach (string entry in Directory.GetFileSystemEntries(path))
                {
                    if (!new FileInfo(entry).Attributes.HasFlag(FileAttributes.ReparsePoint))
                    {
                        Collect(entry, excluded, files, scan);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
            }
        }

        private static bool IsInfected(string file)
        {
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    byte[] head = new byte[Math.Min(stream.Length, READ_LIMIT)];
                    int read = stream.Read(head, 0, head.Length);
                    return Encoding.ASCII.GetString(head, 0, read).Contains(EICAR);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// The default profiles' paths are chosen on this machine: the quick scan looks at the
        /// temporary folder and the user's downloads and desktop, the standard scan at the user's
        /// folder, the full scan at every fixed drive and the removable scan at removable drives.
        /// </summary>
        private static IEnumerable<string> PathsOf(core.ScanProfile profile)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            switch (profile.Detail.Type)
            {
                case ProfileType.Quick:
                    return new[] { Path.GetTempPath(), Path.Combine(home, "Downloads"), Path.Combine(home, "Desktop") };
                case ProfileType.Standard:
                    return new[] { home };
                case ProfileType.Full:
                    return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady).Select(d => d.RootDirectory.FullName);
                case ProfileType.Removable:
                    return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable && d.IsReady).Select(d => d.RootDirectory.FullName);
                default:
                    return profile.Paths.Select(ToLocal);
            }
        }

        private static string ToLocal(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static bool IsUnder(string path, string folder)
        {
            folder = folder.TrimEnd(Path.DirectorySeparatorChar);
            return path == folder || path.StartsWith(folder + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// A profile whose next scan has come is scanned, or skipped when that time was missed
        /// and the profile does not catch up missed scans.
        /// </summary>
        private void StartDueScans()
        {
            foreach (core.ScanProfile profile in profiles.Where(p => p.Detail.NextScan != null && p.Detail.NextScan.ToDateTime() <= DateTime.UtcNow).ToList())
            {
                bool missed = DateTime.UtcNow - profile.Detail.NextScan.ToDateTime() > TimeSpan.FromMinutes(1);
                if (!missed || ScanprofileHelper.GetScheduleFromProtoScanProfile(profile).ScanIfMissed)
                {
                    Start(new action.ScanProgressAction { ScanProfileId = profile.Id, ExclusionHandling = ExclusionHandling.IgnoreExclusions }, service.FileExclusions());
                }
                profile.Detail.NextScan = NextScan(profile, DateTime.Now);
                Save();
            }
        }

        private static Timestamp NextScan(core.ScanProfile profile, DateTime after)
        {
            Schedule schedule = ScanprofileHelper.GetScheduleFromProtoScanProfile(profile);
            if (schedule.ScheduleOccurrence == Schedule.Occurrence.Never)
            {
                return null;
            }
            for (DateTime day = after.Date; day < after.Date.AddDays(400); day = day.AddDays(1))
            {
                DateTime time = day + schedule.Time.TimeOfDay;
                bool matches = schedule.ScheduleOccurrence == Schedule.Occurrence.Daily
                    || schedule.ScheduleOccurrence == Schedule.Occurrence.Weekly && day.DayOfWeek == schedule.DayOfWeek
                    || schedule.ScheduleOccurrence == Schedule.Occurrence.Monthly && day.Day == Math.Min(schedule.DayOfMonth, DateTime.DaysInMonth(day.Year, day.Month));
                if (matches && time > after)
                {
                    return Timestamp.FromDateTime(time.ToUniversalTime());
                }
            }
            return null;
        }

        private void Save()
        {
            action.ScanProfileAction all = new action.ScanProfileAction();
            all.Profiles.AddRange(profiles);
            File.WriteAllBytes(file, all.ToByteArray());
        }
    }
}
