/*
 * Checks ProtoHelper's round trips to the service that ServiceFixture provides: settings written
 * and read back, the licence calls, the update times and their pipe events, and settings writes
 * protected by an admin password. ServiceDownTests then points a helper at a pipe where no service
 * answers and checks the fallback value each call returns. Each test in the two fixture classes
 * takes its own helper from the fixture. The password test passes the helper three callbacks: one
 * for the auth token, one to authorize and one to increase the nc counter. An AdminPassword object
 * built around that same helper serves those callbacks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using GuardxCsLib;
using GuardxCsLib.settings;
using mguardxlib;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// xUnit builds one ServiceFixture and passes that same instance to every test of this class.
    /// </summary>
    public class ProtoHelperTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture service;

        public ProtoHelperTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SettingsWrittenAreReadBack()
        {
            ProtoHelper helper = service.NewHelper();
            ScanSettings scan = new ScanSettings(helper);
            LogSettings log = new LogSettings(helper);
            ExclusionSettings exclusions = new ExclusionSettings(helper);
            // Seven changes are gathered into one SettingsAction, so a single SetSettings call
            // applies them all; on-access is then sent as a request of its own, which shows
            // SetSettings also takes one setting alone.
            action.SettingsAction change = new action.SettingsAction();
            change.Settings.Add(scan.SetOnAccessPua(false));
            change.Settings.Add(exclusions.SetFileExclusions(new List<string> { @"C:\Temp\*", @"C:\data\report.doc" }));
            change.Settings.Add(exclusions.SetProcessExclusions(new List<string> { "backup.exe" }));
            change.Settings.Add(log.SetLogLiveScan(false));
            change.Settings.Add(log.SetScanLog(false));
            change.Settings.Add(log.SetScanLogAll(true));
            change.Settings.Add(log.SetScanLogOverride(false));
            Assert.True(helper.SetSettings(change));
            Assert.True(helper.SetSettings(scan.SetOnAccess(false)));

            bool onAccess, onAccessPua;
            // ReadOnAccess reports both flags through out parameters. ReadAllSettings must then
            // agree with it and return the exclusion lists in the order they were written, because
            // Assert.Equal compares the sequences element by element.
            scan.ReadOnAccess(out onAccess, out onAccessPua);
            Assert.False(onAccess);
            Assert.False(onAccessPua);

            SettingsList all = helper.ReadAllSettings();
            Assert.False(all.OnAccess);
            Assert.False(all.OnAccessPua);
            Assert.Equal(new[] { @"C:\Temp\*", @"C:\data\report.doc" }, all.FileExclusions);
            Assert.Equal(new[] { "backup.exe" }, all.ProcessExclusions);
            Assert.False(all.LogLiveScan);
            Assert.False(all.ScanLog);
            Assert.True(all.ScanLogAll);
            Assert.False(all.ScanLogOverride);
        }

        [Fact]
        public void ThereIsNoLicenceAndKeysAreRefused()
        {
            ProtoHelper helper = service.NewHelper();
            command.BestLicense licence = helper.GetLicense();
            // With no licence installed, the serial number reads back as an empty string. A
            // rejected key gives INVALID_LICENSE and leaves it empty.
            Assert.Equal(string.Empty, licence.License.SerialNumber);
            Assert.Equal(Globals.AddLicenseResult.INVALID_LICENSE, helper.AddLicense("AAAA-BBBB-CCCC-DDDD"));
            Assert.Equal(string.Empty, helper.GetLicense().License.SerialNumber);
        }

        [Fact]
        public void UpdateRecordsItsTimeAndTheWatcherHearsIt()
        {
            // The watcher's callback runs apart from the test thread and hands event ids over
            // through this collection. TryTake bounds each wait, here at 5 and 10 seconds.
            BlockingCollection<int> received = new BlockingCollection<int>();
            PipeCommands pipe = new PipeCommands(16386);
            IntPtr window = (IntPtr)4711;
            // The same handle value goes to the pipe and to the watcher.
            pipe.SetEventHWND(window);
            antivirus.PipeWatcher watcher = new antivirus.PipeWatcher(window, pipe, (id, text) => received.Add(id));
            watcher.Start();
            int eventId;
            // Once started, the watcher reports event 7 before anything else is triggered.
            Assert.True(received.TryTake(out eventId, 5000));
            Assert.Equal(7, eventId);

            ProtoHelper helper = service.NewHelper();
            DateTime lastUpdate, nextUpdate;
            bool updateFailed;
            helper.GetUpdateTimes(out lastUpdate, out nextUpdate, out updateFailed);
            // Before any update has run, the last update time is Globals.MinServiceDateTime.
            Assert.Equal(Globals.MinServiceDateTime, lastUpdate);
            // Taken one second early, so a stored time cut to whole seconds still falls inside the
            // range checked after the update.
            DateTime started = DateTime.Now.AddSeconds(-1);
            Assert.True(helper.StartUpdate());
            // The update's end arrives as event 11 within ten seconds. The watcher is stopped
            // before the new times are read.
            Assert.True(received.TryTake(out eventId, 10000));
            Assert.Equal(11, eventId);
            watcher.Stop();

            helper.GetUpdateTimes(out lastUpdate, out nextUpdate, out updateFailed);
            Assert.InRange(lastUpdate, started, DateTime.Now);
            Assert.True(nextUpdate > lastUpdate);
            Assert.Contains("up to date", helper.GetLogfile("update"));
        }
    }

    public class AdminPasswordTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture service;

        public AdminPasswordTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ProtectedWritesNeedThePassword()
        {
            // admin starts as null because the helper's callbacks need it and its constructor
            // needs the helper. The lambdas capture the variable, so they use the object assigned
            // to it afterwards.
            antivirus.AdminPassword admin = null;
            bool asked = false;
            ProtoHelper helper = new ProtoHelper(new PipeCommands(16386), () => admin.GetAuthToken(),
                () => { asked = true; return admin.Authorize("geheim"); }, () => admin.IncreaseNc());
            admin = new antivirus.AdminPassword(helper);
            ScanSettings scan = new ScanSettings(helper);
            // The first password is set without the authorize callback being called.
            Assert.True(helper.SetSettings(admin.SetAdminPassword("geheim")));
            Assert.False(asked);

            // A fresh helper from the fixture has none of these callbacks, so its write is refused
            // and on-access stays on. A wrong password fails Authorize.
            Assert.False(service.NewHelper().SetSettings(scan.SetOnAccess(false)));
            Assert.True(helper.ReadAllSettings().OnAccess);
            Assert.False(admin.Authorize("falsch"));

            // The helper's own write runs the authorize callback with the right password and goes
            // through.
            Assert.True(helper.SetSettings(scan.SetOnAccess(false)));
            Assert.True(asked);
            Assert.False(helper.ReadAllSettings().OnAccess);
            // The token of each request is taken only once.
            Assert.True(helper.SetSettings(scan.SetOnAccess(true)));
            Assert.True(helper.ReadAllSettings().OnAccess);
        }
    }

    public class ServiceDownTests
    {
        [Fact]
        public void WithoutTheServiceCallsGiveTheirDefaults()
        {
            // No service answers on this pipe: IsOpen is false and NopCommand returns
            // CM_DISCONNECT.
            PipeCommands pipe = new PipeCommands(32773);
            Assert.False(pipe.IsOpen());
            Assert.Equal(CMStdReturnValue.CM_DISCONNECT, pipe.NopCommand());
            // The callbacks give an empty token, always report success and do nothing, so only the
            // dead pipe decides the results below.
            ProtoHelper helper = new ProtoHelper(pipe, () => string.Empty, () => true, () => { });
            // Writing to the service log must not throw when nothing is delivered.
            helper.WriteToServiceLog(common.LogLevel.Info, "not delivered");
            // Each call falls back to a default. SetSettings gives false, the lists are empty, the
            // serial number is empty and GetContactInfos is not null. AddLicense gives ERROR
            // rather than INVALID_LICENSE. Only SendCommand throws a ProtoException.
            Assert.False(helper.SetSettings(new ScanSettings(helper).SetOnAccess(true)));
            Assert.Empty(helper.ReadAllSettings().FileExclusions);
            Assert.Equal(string.Empty, helper.GetLicense().License.SerialNumber);
            Assert.Equal(Globals.AddLicenseResult.ERROR, helper.AddLicense("AAAA-BBBB-CCCC-DDDD"));
            Assert.Empty(helper.GetProcesses());
            Assert.NotNull(helper.GetContactInfos());
            Assert.Throws<ProtoException>(() => helper.SendCommand(new common.CoreActions()));
        }
    }
}
