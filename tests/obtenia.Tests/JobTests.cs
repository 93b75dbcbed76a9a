/*
 * Runs the program's activation code against the service and licence-server processes that the
 * shared StandIns fixture starts, and checks return codes, exit codes, dialog results and lines in
 * the service log. Some tests call the client classes directly. Dialog tests open a form through
 * Ui.Show on an STA thread and click its controls by name. Other tests reach the private Main and
 * GetParameters of Program through reflection, and one test starts the executable as its own
 * process. Program keeps its switches in static fields and all tests share the same processes, so
 * the tests only work when run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GuardxCsLib;
using Microsoft.Win32;
using Xunit;

namespace obtenia.Tests
{
    /// <summary>
    /// One test a job of obtenia, against the service stand-in (no licence) and the refusing
    /// licence-server stand-in.
    /// </summary>
    [Collection("stand-ins")]
    public class JobTests
    {
        private readonly StandIns standIns;

        public JobTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        [Fact]
        public void InternetIdentificationIsRefused()
        {
            SoapclientInterface soapclient = new SoapclientInterface(Program.MutableMessageBox);
            // Both product types must give the same -22, so the refusal does not depend on which
            // product is asked for.
            Assert.Equal(-22, soapclient.IdentifyUser(SoapclientInterface.ProductType.DORLERIA));
            Assert.Equal(-22, soapclient.IdentifyUser(SoapclientInterface.ProductType.MSAV));
            // Neither product is found, so the selector shows ActivationFailed.
            Assert.Equal(-22, Program.CheckConnection());
        }

        [Fact]
        public void TanRequestIsRefused()
        {
            SoapclientInterface soapclient = new SoapclientInterface(Program.MutableMessageBox);
            Assert.Equal(-23, soapclient.RequestTAN("+436641234567"));
            // The refusal must also appear as a line in the service's log file, which the fixture
            // reads.
            Assert.Contains("[obtenia] Requesting TAN: Code NOT_AUTH", standIns.ServiceLog());
        }

        [Fact]
        public void ClosingTheInternetActivationsFailureEndsTheActivation()
        {
            DialogResult result = Ui.Show(() => new ConnectionSelector(new PipeCommands(32773)), form =>
            {
                // ActivationFailed opens modally from the click; its close button is clicked once it shows.
                Timer closer = new Timer { Interval = 100 };
                // A Windows Forms timer created on the dialog thread ticks inside the modal loop
                // that PerformClick starts below, so it can act while the click is still running.
                // Polling every 100 ms until a visible ActivationFailed exists keeps it from
                // clicking before that dialog is shown.
                closer.Tick += delegate
                {
                    ActivationFailed failed = Application.OpenForms.OfType<ActivationFailed>().FirstOrDefault(f => f.Visible);
                    if (failed != null)
                    {
                        // The timer is stopped before the click, so a later tick cannot click a
                        // second time while the close is handled.
                        closer.Stop();
                        Click(failed.Controls.Find("pbClose", false)[0]);
                    }
                };
                closer.Start();
                ((Button)form.Controls.Find("bInternet", false)[0]).PerformClick();
                // A selector left open while hidden would wait here for good.
                if (form.DialogResult == DialogResult.None)
                {
                    form.Close();
                }
            });
            // Closing a modal form that has no result makes ShowDialog return Cancel, so Abort can
            // only come from the selector itself.
            Assert.Equal(DialogResult.Abort, result);
        }

        /// <summary>
        /// Calls the protected Control.OnClick, which raises Click on controls such as labels and
        /// picture boxes that have no PerformClick. It runs on the calling thread, and every caller
        /// here is already on the dialog's thread.
        /// </summary>
        private static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// obtenia as it starts without switches: the selector's help link opens the browser, which
        /// this machine lacks, and that failure must not end the run as a success.
        /// </summary>
        [Fact]
        public void AFailureEndsTheRunWithMinus1()
        {
            // Written on the main thread and read only after Join has returned.
            int exitCode = 0;
            // Main is wrapped in new object[] because a string[] passed alone would be taken as
            // the argument list itself.
            System.Threading.Thread main = new System.Threading.Thread(() =>
                exitCode = (int)typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
            // Windows Forms needs an STA thread for its dialogs.
            main.SetApartmentState(System.Threading.ApartmentState.STA);
            main.Start();
            ConnectionSelector selector = null;
            // Polls up to 100 times at 100 ms, about 10 s, for the selector to be shown.
            for (int i = 0; i < 100 && (selector = Application.OpenForms.OfType<ConnectionSelector>().FirstOrDefault(f => f.Visible)) == null; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.NotNull(selector);
            // Clicked from a timer, as the window's own events run.
            selector.BeginInvoke(new Action(() =>
            {
                // The selector's own thread creates this timer, so the click happens 10 ms after
                // BeginInvoke's callback has returned.
                Timer click = new Timer { Interval = 10 };
                click.Tick += delegate
                {
                    click.Stop();
                    Click(selector.Controls.Find("lAdditionalInfo", true)[0]);
                };
                click.Start();
            }));
            // Main must end within 10 s. Invoke returns an object, which is then unboxed to the
            // int exit code.
            Assert.True(main.Join(10000));
            Assert.Equal(-1, exitCode);
        }

        [Fact]
        public void CloseButtonAbortsTheSelector()
        {
            DialogResult result = Ui.Show(() => new ConnectionSelector(new PipeCommands(32773)), form =>
            {
                // Runs in the Shown handler, so the close button is clicked on a selector that is
                // already displayed.
                Click(form.Controls.Find("pbClose", false)[0]);
            });
            Assert.Equal(DialogResult.Abort, result);
        }

        [Fact]
        public void SetupExitsWithMinus22AndWritesNoLicenceType()
        {
            using (var obtenia = StandIns.Start("obtenia.exe", "-setup"))
            {
                // Waits with no time limit. -22 & 0xFF is 234, the exit code expected below.
                obtenia.WaitForExit();
                // Exit codes keep their low 8 bits here.
                Assert.Equal(-22 & 0xFF, obtenia.ExitCode);
            }
            // GetValue gives null when the value is absent and also when the key is absent, so
            // either case passes.
            Assert.Null(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Raltano\guardx", "LicenseType", null));
            Assert.Contains("[obtenia] Params: -setup", standIns.ServiceLog());
        }

        [Fact]
        public void SupportInfoIsSavedAndItsUploadRefused()
        {
            string zip = Path.GetTempPath() + "support.zip";
            // The file is deleted first, so File.Exists can only pass if this call wrote it.
            File.Delete(zip);
            LicenseControllerDORLERIA controller = new LicenseControllerDORLERIA(new PipeCommands(32773), Program.MutableMessageBox);
            Assert.Equal(-30, controller.SendSupportInfo());
            Assert.True(File.Exists(zip));
        }

        [Fact]
        public void LogReachesTheServiceLog()
        {
            // A fresh GUID makes the line unique, so a line written by another test cannot satisfy
            // the check.
            string line = "test line " + Guid.NewGuid();
            Program.Log(line);
            Assert.Contains("[obtenia] " + line, standIns.ServiceLog());
        }

        [Fact]
        public void SwitchesAreParsed()
        {
            Parse("-setup", "-NoPipe");
            // -setup on its own must also set SilentParam and ForceUserCreation, and the
            // mixed-case -NoPipe must be matched.
            Assert.True(Program.SetupParam && Program.SilentParam && Program.NoPipeParam && Program.ForceUserCreation);
            Assert.False(Program.NoParams || Program.SupportInfoParam);

            // Parsing stops at the first argument without '-' or '/'; "/X" forms are unsupported.
            Parse("-SUPPORTINFO", "x", "-SETUP", "/NOPIPE");
            Assert.True(Program.SupportInfoParam);
            // These switches were set by the previous call, so GetParameters must reset its static
            // flags on every call.
            Assert.False(Program.SetupParam || Program.NoPipeParam);

            Parse("/SETUP");
            // A lone "/SETUP" sets no switch but still counts as an argument, so NoParams stays
            // false.
            Assert.False(Program.SetupParam || Program.NoParams);

            Parse();
            Assert.True(Program.NoParams);
        }

        private static void Parse(params string[] args)
        {
            // The array is wrapped in object[] because a string[] passed alone would be spread
            // into separate arguments.
            typeof(Program).GetMethod("GetParameters", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }
    }
}
