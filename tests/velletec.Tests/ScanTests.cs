/*
 * Integration tests that drive the scan service through ProtoScanProfiles: creating, changing and
 * deleting profiles, running scans over a private temporary folder, pausing, resuming and stopping
 * them, deciding about exclusions, and acting on quarantined files. Each test writes its own files
 * into a fresh folder that the constructor creates and Dispose removes. Scans run asynchronously,
 * so tests poll QueryScanProgress through WaitFor until the scan reaches an expected state.
 * Profile scans report under the profile id, while scans started from a list of paths report under
 * the fixed PATH_SCAN_ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GuardxCsLib;
using GuardxCsLib.scans;
using GuardxCsLib.scans.scanprofile;
using GuardxCsLib.settings;
using ViruslistHelper = GuardxCsLib.Viruslist.ViruslistHelper;
using Xunit;
using ExclusionHandling = action.ScanProgressAction.Types.ExclusionHandling;
using QuarantineActionType = action.QuarantineAction.Types.Action;

namespace velletec.Tests
{
    /// <summary>
    /// xUnit shares one ServiceFixture across all tests in the class but builds a new ScanTests for
    /// every test and disposes it afterwards, so each test gets its own folder and helper.
    /// </summary>
    public class ScanTests : IClassFixture<ServiceFixture>, IDisposable
    {
        /// <summary>
        /// Scans started from path lists rather than a profile report their progress under this id;
        /// Quarantined and the exclusion test wait on it.
        /// </summary>
        private const string PATH_SCAN_ID = "A39A5454-A251-4CFD-9C9C-CE1B7BEB2872";
        /// <summary>
        /// The standard EICAR test string, which scanners flag as infected, so detection and
        /// quarantine can be exercised without real malware; the verbatim literal keeps the
        /// backslash literal.
        /// </summary>
        private const string EICAR = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";

        private readonly ServiceFixture service;
        private readonly ProtoHelper helper;
        private readonly ProtoScanProfiles scans;
        private readonly string folder;

        public ScanTests(ServiceFixture service)
        {
            this.service = service;
            helper = service.NewHelper();
            scans = new ProtoScanProfiles(helper);
            // The "N" format gives 32 hex digits without hyphens, so folders from separate test
            // instances never collide.
            folder = Path.Combine(Path.GetTempPath(), "scan-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Recursive delete also removes subfolders such as the one the exclusion test creates.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds an unscheduled custom profile with a fresh id; it is not known to the service
        /// until passed to AddScanProfile.
        /// </summary>
        private core.ScanProfile CustomProfile(string name, params string[] paths)
        {
            core.ScanProfile profile = new core.ScanProfile { Id = Guid.NewGuid().ToString(), ProfileName = name, ScheduledScan = common.OptionalBool.OptFalse };
            profile.Detail = new core.ScanProfile.Types.Detail { Type = ScanprofileHelper.TypeToProtoType(ScanProfileType.Custom) };
            profile.Paths.AddRange(paths);
            return profile;
        }

        /// <summary>
        /// Returns the profile as the service currently lists it, or null when it is absent, which
        /// is how tests check deletion; the last and next scan times are discarded.
        /// </summary>
        private core.ScanProfile Listed(string id)
        {
            DateTime last, next;
            return scans.GetScanProfiles(out last, out next).FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// Polls every 100 ms for at most 300 rounds, roughly 30 seconds, leaving early once the
        /// state matches; the assertion fails the test on timeout, and the last details are
        /// returned so callers can read counters.
        /// </summary>
        private ScanDetails WaitFor(string id, State state)
        {
            ScanDetails details = scans.QueryScanProgress(id);
            for (int i = 0; i < 300 && details.state != state; i++)
            {
                Thread.Sleep(100);
                details = scans.QueryScanProgress(id);
            }
            Assert.Equal(state, details.state);
            return details;
        }

        /// <summary>
        /// Writes eicar0.com, eicar1.com and so on, returning their paths in creation order.
        /// </summary>
        private List<string> InfectedFiles(int count)
        {
            List<string> files = new List<string>();
            for (int i = 0; i < count; i++)
            {
                string file = Path.Combine(folder, "eicar" + i + ".com");
                File.WriteAllText(file, EICAR);
                files.Add(file);
            }
            return files;
        }

        /// <summary>
        /// Scans the files into quarantine and returns their infection ids.
        /// </summary>
        private List<uint> Quarantined(List<string> files)
        {
            Assert.Equal(Globals.ScanStartResult.OK, scans.StartScan(files, ExclusionHandling.Undecided));
            WaitFor(PATH_SCAN_ID, State.Finished);
            // Keeps only viruslist entries for the given files; the ids come back in viruslist
            // order.
            return new ViruslistHelper(helper).GetViruslist().Where(i => files.Contains(i.FullPath.Replace('\\', '/'))).Select(i => i.InfectionId).ToList();
        }

        [Fact]
        public void AProfileIsAddedChangedAndDeleted()
        {
            core.ScanProfile profile = CustomProfile("Dokumente", folder);
            scans.AddScanProfile(profile);
            Assert.Equal("Dokumente", Listed(profile.Id).ProfileName);
            Assert.Equal(new[] { folder }, Listed(profile.Id).Paths);

            profile.ProfileName = "Bilder";
            profile.ScheduledScan = common.OptionalBool.OptTrue;
            // A daily schedule at 13:00; the check below reads NextScan in local time, so the hour
            // is expected to be interpreted as local.
            profile.Schedule = new core.ScanProfile.Types.Schedule { Daily = true, TimeOfDay = new core.ScanProfile.Types.Schedule.Types.DayTime { Hours = 13 } };
            scans.UpdateScanProfile(profile);
            core.ScanProfile changed = Listed(profile.Id);
            Assert.Equal("Bilder", changed.ProfileName);
            Assert.Equal(Schedule.Occurrence.Daily, ScanprofileHelper.GetScheduleFromProtoScanProfile(changed).ScheduleOccurrence);
            Assert.Equal(13, changed.Detail.NextScan.ToDateTime().ToLocalTime().Hour);

            scans.DeleteProfile(profile.Id);
            Assert.Null(Listed(profile.Id));
        }

        [Fact]
        public void DefaultProfilesCannotBeDeleted()
        {
            DateTime last, next;
            // First throws if no quick profile is listed, failing the test.
            core.ScanProfile quick = scans.GetScanProfiles(out last, out next).First(p => ScanprofileHelper.ProtoTypeToType(p.Detail.Type) == ScanProfileType.Quick);
            // Deleting a default profile is expected not to throw, and the profile must still be
            // listed afterwards.
            scans.DeleteProfile(quick.Id);
            Assert.NotNull(Listed(quick.Id));
        }

        [Fact]
        public void AScanQuarantinesTheInfectedFile()
        {
            // Two clean files plus one infected file give three scanned, three in total and one
            // infection.
            File.WriteAllText(Path.Combine(folder, "a.txt"), "clean");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "also clean");
            string infected = InfectedFiles(1)[0];
            core.ScanProfile profile = CustomProfile("Ordner", folder);
            scans.AddScanProfile(profile);

            Assert.Equal(Globals.ScanStartResult.OK, scans.StartScan(profile.Id, ExclusionHandling.Undecided));
            ScanDetails details = WaitFor(profile.Id, State.Finished);
            Assert.Equal(3, details.filesScanned);
            Assert.Equal(3, details.filesTotal);
            Assert.Equal(1, details.infectionsFound);

            // The infected file has left its place and its viruslist entry must be in the BackedUp
            // state.
            Assert.False(File.Exists(infected));
            core.Infection infection = new ViruslistHelper(helper).GetViruslist().Single(i => i.FullPath.Replace('\\', '/') == infected);
            Assert.Equal(GuardxCsLib.Viruslist.State.BackedUp, new ViruslistHelper(helper).GetState(infection.State));
            Assert.Contains("1 infection(s) found", helper.GetLogfile(profile.Id));
            Assert.NotNull(Listed(profile.Id).Detail.LastScan);
        }

        [Fact]
        public void PauseResumeAndStopChangeTheScanState()
        {
            // Enough files that the scan is still running when the pause request arrives.
            for (int i = 0; i < 3000; i++)
            {
                File.WriteAllText(Path.Combine(folder, i + ".txt"), "clean");
            }
            core.ScanProfile profile = CustomProfile("Viele", folder);
            scans.AddScanProfile(profile);
            Assert.Equal(Globals.ScanStartResult.OK, scans.StartScan(profile.Id, ExclusionHandling.Undecided));
            scans.PauseScan(profile.Id);
            // The count read once paused must not grow over the next 300 ms, proving the scan
            // really halted.
            int scanned = WaitFor(profile.Id, State.Paused).filesScanned;
            Thread.Sleep(300);
            Assert.Equal(scanned, scans.QueryScanProgress(profile.Id).filesScanned);
            scans.ResumeScan(profile.Id);
            // Checked immediately after ResumeScan, without polling.
            Assert.Equal(State.Running, scans.QueryScanProgress(profile.Id).state);
            scans.StopScan(profile.Id);
            // Fewer than 3000 files scanned shows that stopping cut the scan short.
            Assert.True(WaitFor(profile.Id, State.Aborted).filesScanned < 3000);
        }

        [Fact]
        public void APathHoldingAnExclusionNeedsADecision()
        {
            string excluded = Path.Combine(folder, "privat");
            Directory.CreateDirectory(excluded);
            string infected = Path.Combine(excluded, "eicar.com");
            File.WriteAllText(infected, EICAR);
            // The pattern excludes everything below the subfolder, so the scanned folder now
            // contains an exclusion.
            Assert.True(helper.SetSettings(new ExclusionSettings(helper).SetFileExclusions(new List<string> { excluded + "/*" })));
            List<string> paths = new List<string> { folder };

            // With the decision left Undecided the scan is refused; with IgnoreExclusions it runs
            // but leaves excluded files alone, so the infected file stays in place.
            Assert.Equal(Globals.ScanStartResult.ERROR_CONTAINS_EXCLUSIONS, scans.StartScan(paths, ExclusionHandling.Undecided));
            Assert.Equal(Globals.ScanStartResult.OK, scans.StartScan(paths, ExclusionHandling.IgnoreExclusions));
            WaitFor(PATH_SCAN_ID, State.Finished);
            Assert.True(File.Exists(infected));
            // Resets the exclusions to an empty list so later tests using the shared service start
            // without them.
            helper.SetSettings(new ExclusionSettings(helper).SetFileExclusions(new List<string>()));
        }

        [Fact]
        public void QuarantineActionsActOnTheFiles()
        {
            ViruslistHelper viruslist = new ViruslistHelper(helper);
            List<string> files = InfectedFiles(3);
            List<uint> ids = Quarantined(files);
            Assert.Equal(3, ids.Count);

            // Restore brings the first file back; DeleteNoBackup on the first two ids then removes
            // it again and marks the second entry Deleted.
            Assert.True(viruslist.performQuarantineAction(QuarantineActionType.Restore, new List<uint> { ids[0] }));
            Assert.True(File.Exists(files[0]));
            Assert.True(viruslist.performQuarantineAction(QuarantineActionType.DeleteNoBackup, new List<uint> { ids[0], ids[1] }));
            Assert.False(File.Exists(files[0]));
            Assert.Equal(GuardxCsLib.Viruslist.State.Deleted, viruslist.GetState(viruslist.GetViruslist().Single(i => i.InfectionId == ids[1]).State));

            // A first upload succeeds; uploading the same id again throws AllItemsSentException.
            Assert.True(viruslist.uploadVirus(new List<uint> { ids[2] }, "kunde@example.org"));
            Assert.Throws<AllItemsSentException>(() => viruslist.uploadVirus(new List<uint> { ids[2] }, string.Empty));

            // ClearList removes all three entries from the viruslist.
            Assert.True(viruslist.performQuarantineAction(QuarantineActionType.ClearList, ids));
            Assert.DoesNotContain(viruslist.GetViruslist(), i => ids.Contains(i.InfectionId));
        }
    }
}
