using System;
using System.IO;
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
            Assert.Contains("[obtenia] Requesting TAN: Code NOT_AUTH", standIns.ServiceLog());
        }

        [Fact]
        public void CloseButtonAbortsTheSelector()
        {
            DialogResult result = Ui.Show(() => new ConnectionSelector(new PipeCommands(32773)), form =>
            {
                Control close = form.Controls.Find("pbClose", false)[0];
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(close, new object[] { EventArgs.Empty });
            });
            Assert.Equal(DialogResult.Abort, result);
        }

        [Fact]
        public void SetupExitsWithMinus22AndWritesNoLicenceType()
        {
            using (var obtenia = StandIns.Start("obtenia.exe", "-setup"))
            {
                obtenia.WaitForExit();
                // Exit codes keep their low 8 bits here.
                Assert.Equal(-22 & 0xFF, obtenia.ExitCode);
            }
            Assert.Null(Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Raltano\guardx", "LicenseType", null));
            Assert.Contains("[obtenia] Params: -setup", standIns.ServiceLog());
        }

        [Fact]
        public void SupportInfoIsSavedAndItsUploadRefused()
        {
            string zip = Path.GetTempPath() + "support.zip";
            File.Delete(zip);
            LicenseControllerDORLERIA controller = new LicenseControllerDORLERIA(new PipeCommands(32773), Program.MutableMessageBox);
            Assert.Equal(-30, controller.SendSupportInfo());
            Assert.True(File.Exists(zip));
        }

        [Fact]
        public void LogReachesTheServiceLog()
        {
            string line = "test line " + Guid.NewGuid();
            Program.Log(line);
            Assert.Contains("[obtenia] " + line, standIns.ServiceLog());
        }

        [Fact]
        public void SwitchesAreParsed()
        {
            Parse("-setup", "-NoPipe");
            Assert.True(Program.SetupParam && Program.SilentParam && Program.NoPipeParam && Program.ForceUserCreation);
            Assert.False(Program.NoParams || Program.SupportInfoParam);

            // Parsing stops at the first argument without '-' or '/'; "/X" forms are unsupported.
            Parse("-SUPPORTINFO", "x", "-SETUP", "/NOPIPE");
            Assert.True(Program.SupportInfoParam);
            Assert.False(Program.SetupParam || Program.NoPipeParam);

            Parse("/SETUP");
            Assert.False(Program.SetupParam || Program.NoParams);

            Parse();
            Assert.True(Program.NoParams);
        }

        private static void Parse(params string[] args)
        {
            typeof(Program).GetMethod("GetParameters", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }
    }
}
