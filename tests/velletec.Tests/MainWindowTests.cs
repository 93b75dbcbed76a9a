/*
 * Tests velletec's start switches, main window and service switches against the service fixture,
 * which has the MSAV product and no licence. Each test starts velletec through RunningVelletec,
 * either with a window or only with switches. It then checks the result either in the window's
 * controls or in the service's settings through a ProtoHelper from the fixture. A second class
 * uses the DORLERIA fixture for the Scan Now button, which only that product shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GuardxCsLib;
using GuardxCsLib.settings;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// velletec's start, main window and switches against the service stand-in (MSAV, no licence).
    /// </summary>
    public class MainWindowTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture service;

        public MainWindowTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Each case pairs a start switch with the control that must become the shown page. With no
        /// switch, the start page is mainGuard.
        /// </summary>
        [Theory]
        [InlineData("mainGuard")]
        [InlineData("mainScan", "-showvirusscan")]
        [InlineData("mainGuard", "-showautoupdate")]
        [InlineData("mainQuarantine", "-infected")]
        [InlineData("mainBuy", "/showlicense")]
        public void TheSwitchChoosesTheStartPage(string page, params string[] args)
        {
            // Also for a user whose culture upper-cases i to a dotted capital.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("tr-TR");
            using (RunningVelletec velletec = new RunningVelletec(args))
            {
                // The page is shown once it has a parent control.
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<Control>(Program.mainForm, page).Parent != null));
                // Without a licence, the window title ends with the invalid-licence title, and the
                // guard button shows its warning.
                Assert.EndsWith(Lang.Get("InvalidLicenseTitle"), velletec.Ui(() => Program.mainForm.Text));
                Assert.True(velletec.Ui(() => RunningVelletec.Field<DorleriaNaviButton>(Program.mainForm, "nbGuard").Warning));
            }
            // Resets the default culture so that later tests run in their usual culture.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
        }

        [Fact]
        public void SecurityCenterSwitchesReachTheServiceWithoutAWindow()
        {
            ProtoHelper helper = service.NewHelper();
            // Runs with switches only. "/AV" then checks that the switch is matched regardless of
            // case.
            RunningVelletec.Run("/av", "/disable");
            Assert.False(helper.ReadAllSettings().OnAccess);
            RunningVelletec.Run("/AV", "/enable");
            Assert.True(helper.ReadAllSettings().OnAccess);
            // With a licence, a disable call is only logged.
            string[] parameters = { "/as", "/disable" };
            // The true argument stands for having a licence, so "/as /disable" leaves OnAccess on.
            WindowsSecurityCenter.ParseCommandlineParameters(ref parameters).DORLERIAStartedBySecurityCenter(parameters, helper, true);
            Assert.True(helper.ReadAllSettings().OnAccess);
        }

        [Fact]
        public void FirstUpdateUpdatesAndEnds()
        {
            ProtoHelper helper = service.NewHelper();
            DateTime before, after, next;
            bool failed;
            helper.GetUpdateTimes(out before, out next, out failed);
            RunningVelletec.Run("-firstupdate");
            // -firstupdate runs on its own, so the test waits before reading the last update time
            // again.
            System.Threading.Thread.Sleep(3000);
            helper.GetUpdateTimes(out after, out next, out failed);
            Assert.True(after > before);
        }

        [Fact]
        public void UpdateNowComesBackWithEvent11()
        {
            ProtoHelper helper = service.NewHelper();
            DateTime before, after, next;
            bool failed;
            helper.GetUpdateTimes(out before, out next, out failed);
            using (RunningVelletec velletec = new RunningVelletec())
            {
                DorleriaTextButton update = RunningVelletec.Field<DorleriaTextButton>(Program.mainForm.mainGuard, "bUpdateNow");
                velletec.Later(() => update.PerformClick());
                // The button is disabled while the update runs and enabled again when it ends.
                // Both waits are needed to see the whole update.
                Assert.True(velletec.WaitUntil(() => !update.Enabled));
                Assert.True(velletec.WaitUntil(() => update.Enabled));
            }
            helper.GetUpdateTimes(out after, out next, out failed);
            Assert.True(after > before);
        }

        [Fact]
        public void AFailedSupportFileSaveIsReportedAndUncoversTheWindowAgain()
        {
            using (RunningVelletec velletec = new RunningVelletec())
            {
                // Mono's save dialog is a managed form, driven through its own fields.
                SaveFileDialog save = RunningVelletec.Field<SaveFileDialog>(Program.mainForm, "saveSupportFile");
                velletec.Later(() => Drive.Call(RunningVelletec.Field<MainContact>(Program.mainForm, "mainContact"), "bSupportFile_Click", null, EventArgs.Empty));
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<Form>(save, "form").Visible));
                // /proc cannot take new files, so the save fails and the failure message must
                // appear.
                velletec.Ui(() => RunningVelletec.Field<ComboBox>(save, "fileNameComboBox").Text = "/proc/support.zip");
                velletec.Later(() => RunningVelletec.Field<Button>(save, "openSaveButton").PerformClick());
                Drive.Confirm(velletec, Lang.Get("SoapclientSupportInfoSaveFailed"));
                // The disabled panel covers the window while the dialog is open. It must be hidden
                // again after the error has been confirmed.
                Assert.True(velletec.WaitUntil(() => !RunningVelletec.Field<Control>(Program.mainForm, "pDisabledPanel").Visible));
            }
        }

        [Fact]
        public void ProtectionBoxesWriteOnlyWithALicenceAndFollowServiceEvents()
        {
            ProtoHelper helper = service.NewHelper();
            // OnAccess is on before start, so the box must show it checked once it is loaded.
            helper.SetSettings(new ScanSettings(helper).SetOnAccess(true));
            using (RunningVelletec velletec = new RunningVelletec())
            {
                CheckBox guard = RunningVelletec.Field<CheckBox>(Program.mainForm.mainGuard, "cbGuard");
                // Without a licence the box cannot be changed.
                Assert.False(velletec.Ui(() => guard.Enabled));

                // The test fakes the licence to reach what lies behind the check.
                velletec.Ui(() => { Program.HasLicense = true; Program.mainForm.mainGuard.UpdateControls(); Program.mainForm.mainGuard.loadScreen(); return 0; });
                Assert.True(velletec.Ui(() => guard.Checked));
                // Calls the protected OnClick through reflection, as a user click would. This
                // switches OnAccess off in the service.
                velletec.Ui(() => { typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(guard, new object[] { EventArgs.Empty }); return 0; });
                Assert.False(helper.ReadAllSettings().OnAccess);

                // Another client switches it on again; the service's event refreshes the page.
                helper.SetSettings(new ScanSettings(helper).SetOnAccess(true));
                Assert.True(velletec.WaitUntil(() => guard.Checked));
                // Resets the static licence flag for later tests in the class.
                Program.HasLicense = false;
            }
        }

        [Fact]
        public void ScanSwitchScansTheFolder()
        {
            // A new folder for each run, with one plain text file, so the scan ends quickly.
            string folder = Path.Combine(Path.GetTempPath(), "velletec-scan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "clean");
            using (RunningVelletec velletec = new RunningVelletec("-scan", folder))
            {
                Assert.True(velletec.WaitUntil(() => Program.ScanDetailsWindow != null));
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<GuardxCsLib.scans.scanprofile.State>(Program.ScanDetailsWindow, "scanState") == GuardxCsLib.scans.scanprofile.State.Finished));

                // Closing the main window while the details window is open is refused with a warning.
                velletec.Later(() => Program.mainForm.Close());
                Assert.True(velletec.WaitUntil(() => Application.OpenForms.OfType<Messagebox>().Any()));
                velletec.Later(() => Application.OpenForms.OfType<Messagebox>().First().Close());
                // The message box closes, but the main window stays visible.
                Assert.True(velletec.WaitUntil(() => !Application.OpenForms.OfType<Messagebox>().Any() && Program.mainForm.Visible));
            }
            // Deleted after velletec has ended.
            Directory.Delete(folder, true);
        }
    }
}

namespace velletec.Tests
{
    public class DorleriaServiceFixture : ServiceFixture
    {
        /// <summary>
        /// The same service fixture, started with the product "DORLERIA".
        /// </summary>
        public DorleriaServiceFixture() : base("DORLERIA")
        {
        }
    }

    public class DorleriaWindowTests : IClassFixture<DorleriaServiceFixture>
    {
        private readonly ServiceFixture service;

        public DorleriaWindowTests(DorleriaServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ScanNowStartsTheQuickProfile()
        {
            // A separate client to the service, used to read the scan state and to stop the scan.
            GuardxCsLib.scans.ProtoScanProfiles scans = new GuardxCsLib.scans.ProtoScanProfiles(service.NewHelper());
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Button scanNow = RunningVelletec.Field<Button>(Program.mainForm.mainGuard, "bScanNow");
                Assert.True(velletec.Ui(() => scanNow.Visible));
                velletec.Later(() => scanNow.PerformClick());
                Assert.True(velletec.WaitUntil(() => Program.ScanDetailsWindow != null));
                string quickId = velletec.Ui(() => Program.mainForm.mainScan.FindScanProfile("quick").ID);
                // Any state other than NotRunning shows that the quick profile was started.
                Assert.NotEqual(GuardxCsLib.scans.scanprofile.State.NotRunning, scans.QueryScanProgress(quickId).state);
                // Stops the scan and closes its window, so neither is still running when the next
                // test starts.
                scans.StopScan(quickId);
                velletec.Later(() => Program.ScanDetailsWindow.Close());
            }
        }
    }
}
