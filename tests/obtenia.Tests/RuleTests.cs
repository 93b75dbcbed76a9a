using System.IO;
using System.Linq;
using System.Windows.Forms;
using GuardxCsLib;
using Xunit;

namespace obtenia.Tests
{
    /// <summary>
    /// The rules the jobs rest on: how a licence key is installed and which phone numbers are asked
    /// for a TAN.
    /// </summary>
    [Collection("stand-ins")]
    public class RuleTests
    {
        [Fact]
        public void KeyRefusedOverThePipeGivesMinus24()
        {
            Assert.Equal(-24, Program.SetLicenseByPipe("TEST-KEY"));
        }

        [Theory]
        [InlineData("06641234567", true)]
        [InlineData("+436641234567", true)]
        [InlineData("0664 1234567", false)]
        [InlineData("+496641234567", false)]
        public void OnlyAustrianMobileNumbersAskForATan(string number, bool valid)
        {
            string before = null, error = null;
            Ui.Show(() => new MobileAuthentication(), form =>
            {
                Control lError = form.Controls.Find("lError", false)[0];
                before = lError.Text;
                form.Controls.Find("txtPhoneNumber", false)[0].Text = number;
                ((Button)form.Controls.Find("bSend", false)[0]).PerformClick();
                error = lError.Text;
            });
            // A valid number asks for a TAN, which the MSAV licence-server stand-in refuses.
            Assert.NotEqual(before, error);
            Assert.Equal(valid, error != Lang.Get("A1TanInvalidPhoneNumber"));
        }
    }

    /// <summary>
    /// Without the service's pipe, the key goes to the service's exe, and log lines to a file.
    /// </summary>
    [Collection("no service")]
    public class NoServiceTests
    {
        public NoServiceTests()
        {
            Program.Initialize();
        }

        [Fact]
        public void KeyRefusedByTheServiceExeGivesItsExitCode()
        {
            string[] before = Directory.GetFiles(Path.GetTempPath(), "*.tmp");
            Assert.Equal(1, Program.SetLicenseByPipe("TEST-KEY"));
            // obtenia leaves the key file for the service's exe behind.
            foreach (string keyFile in Directory.GetFiles(Path.GetTempPath(), "*.tmp").Except(before).Where(f => File.ReadAllText(f).Trim() == "TEST-KEY"))
            {
                File.Delete(keyFile);
            }
        }

        [Fact]
        public void LogReachesTheTempFile()
        {
            string line = "test line " + System.Guid.NewGuid();
            Program.Log(line);
            Assert.Contains("[obtenia] " + line, File.ReadAllText(Path.Combine(Path.GetTempPath(), "soapclient.log")));
        }
    }
}
