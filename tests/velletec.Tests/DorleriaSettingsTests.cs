/*
 * Tests the Settings page and its dialogs against the licence server's web settings requests.
 * FakeWebSettings is an HTTP listener on the host of Globals.DorleriaWebSettingsLink: it records
 * each requested module and answers get_data with the Status text. Most tests follow the same
 * order: open the page, set Program.session and Program.license by hand, drive a control, then
 * check what the page shows and which modules were requested. Each test puts the static Program
 * state back afterwards (EndSession, a new License), because later tests in the class share it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// The licence server's web settings pages, which the stand-in does not have: answers get_data
    /// with the given "key value" lines and notes every module asked for.
    /// </summary>
    internal sealed class FakeWebSettings : IDisposable
    {
        /// <summary>
        /// Listens on the whole authority of the settings link, so every request velletec sends to
        /// that host arrives here.
        /// </summary>
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Each entry is the query text after "&amp;module=", parameters included, e.g.
        /// "set_parental_onoff" or "set_parental_password&amp;newpwd1=...". Writes are locked on
        /// the list itself.
        /// </summary>
        public readonly List<string> Modules = new List<string>();
        /// <summary>
        /// Body returned for get_data: "key value" lines separated by '\n'. Every other module gets
        /// an empty body.
        /// </summary>
        public string Status = "";

        public FakeWebSettings()
        {
            Uri link = new Uri(Globals.DorleriaWebSettingsLink);
            // GetLeftPart(Authority) keeps the scheme, host and port only. HttpListener requires a
            // prefix that ends in '/'.
            listener.Prefixes.Add(link.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    // Loops until Dispose closes the listener. GetContext then throws one of the
                    // two caught exceptions, and the background thread ends without stopping the
                    // test run.
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        // velletec's own session request goes to the same host: it is not a page.
                        string query = context.Request.Url.Query;
                        // Only requests whose query names a module are counted as pages; all
                        // others get 404 and are left out of Modules.
                        if (!query.Contains("&module="))
                        {
                            context.Response.StatusCode = 404;
                            context.Response.Close();
                            continue;
                        }
                        lock (Modules)
                        {
                            // The offset 8 is the length of "&module=", so the recorded text
                            // starts at the module name.
                            Modules.Add(query.Substring(query.IndexOf("&module=") + 8));
                        }
                        byte[] body = Encoding.UTF8.GetBytes(query.Contains("module=get_data") ? Status : "");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Close makes the pending GetContext throw, which ends the listening thread.
            listener.Close();
        }
    }

    /// <summary>
    /// The Settings page in the DORLERIA product. The stand-ins never grant a licence or a session;
    /// what lies behind those checks is reached with the test's own fake licence and session.
    /// </summary>
    public class DorleriaSettingsTests : IClassFixture<DorleriaServiceFixture>
    {
        public DorleriaSettingsTests(DorleriaServiceFixture service)
        {
            // Program keeps the session and its flags in static fields, so each test instance
            // starts signed out and not on a first open. The class fixture keeps the service
            // running with the DORLERIA product.
            Program.session = null;
            Program.sessionByUserPass = false;
            Program.firstOpen = false;
        }

        private static DorleriaSession Session(string errorCode, int? parentalControl = null)
        {
            // Only errorCode and parentalControl differ between the calls; the pages under test
            // read these two fields.
            return new DorleriaSession { errorCode = errorCode, sessionID = "4711", parentalControl = parentalControl };
        }

        private static License FakeLicense(string product, License.LicenseType status)
        {
            // GetUninitializedObject creates the License without running its constructor. Only the
            // private product and status fields are set, and every other field keeps its default
            // value.
            License license = (License)FormatterServices.GetUninitializedObject(typeof(License));
            typeof(License).GetField("product", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(license, product);
            typeof(License).GetField("status", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(license, status);
            return license;
        }

        private static MainSettings ShowSettingsPage(RunningVelletec velletec)
        {
            // Checking the navi button switches the main window to the Settings page. The page
            // counts as shown once it has been given a parent control.
            velletec.Later(() => RunningVelletec.Field<DorleriaNaviButton>(Program.mainForm, "nbSettings").Checked = true);
            MainSettings page = RunningVelletec.Field<MainSettings>(Program.mainForm, "mainSettings");
            Assert.True(velletec.WaitUntil(() => page.Parent != null));
            return page;
        }

        [Theory]
        [InlineData("MSAV", "None", null, "InvalidLicense", "tlpLanguage tlpLogs")]
        [InlineData("MSAV", "Full", null, null, "tlpLanguage tlpLogs")]
        [InlineData("DORLERIA", "None", "NOT_AUTH", "InvalidLicense", "")]
        [InlineData("DORLERIA", "Demo", "NOT_AUTH", "Demoversion", "")]
        [InlineData("DORLERIA", "Full", "NOT_AUTH", "MainSettingsMissingCustomerData", "tlpEMail tlpStatistics")]
        [InlineData("DORLERIA", "Full", "OK", null, "tlpEMail tlpStatistics")]
        [InlineData("DORLERIA", "Full", "OK parental", null, "tlpEMail tlpStatistics tlpWebfilter")]
        public void TilesFollowProductLicenceAndSession(string product, string status, string session, string statusLine, string enabled)
        {
            // All five groups are checked for visibility. Enabled is checked only for the groups
            // the product shows.
            string[] groups = { "tlpLanguage", "tlpLogs", "tlpEMail", "tlpStatistics", "tlpWebfilter" };
            using (RunningVelletec velletec = new RunningVelletec())
            {
                MainSettings page = ShowSettingsPage(velletec);
                // "OK parental" gives Session("OK", 1); "NOT_AUTH" gives Session("NOT_AUTH", 0);
                // null leaves no session.
                Program.session = session == null ? null : Session(session.Split(' ')[0], session.EndsWith("parental") ? 1 : 0);
                Program.license = FakeLicense(product, (License.LicenseType)Enum.Parse(typeof(License.LicenseType), status));
                // loadScreen runs again on the UI thread after the session and licence have been
                // set, because the page was already shown before they changed.
                velletec.Ui(() => { page.loadScreen(); return 0; });
                // The "MSAV" product shows the language and logs tiles. Every other product shows
                // the e-mail, statistics and web filter tiles.
                string[] shown = product == "MSAV" ? new[] { "tlpLanguage", "tlpLogs" } : new[] { "tlpEMail", "tlpStatistics", "tlpWebfilter" };
                Assert.Equal(groups.Select(g => shown.Contains(g)), velletec.Ui(() => groups.Select(g => RunningVelletec.Field<Control>(page, g).Visible).ToList()));
                // A group counts as enabled when its name appears in the enabled string. For
                // DORLERIA/Full/"OK parental", all three tiles are enabled; with plain "OK", the
                // web filter tile is not.
                Assert.Equal(shown.Select(g => enabled.Contains(g)), velletec.Ui(() => shown.Select(g => RunningVelletec.Field<Control>(page, g).Enabled).ToList()));
                // "Demoversion" is expected as it is, without translation. A null status line
                // means the pStatus panel must be hidden.
                string line = statusLine == "Demoversion" ? statusLine : statusLine == null ? null : Lang.Get(statusLine);
                Assert.Equal(line, velletec.Ui(() => RunningVelletec.Field<Control>(page, "pStatus").Visible ? RunningVelletec.Field<Control>(page, "lStatus").Text : null));
                // Puts back a real licence read through Program.protoHelper, so later tests do not
                // see the test licence.
                Program.license = new License(Program.protoHelper);
                Program.session = null;
            }
        }

        [Fact]
        public void SignInGoesToTheLicenceServerAndShowsItsRefusal()
        {
            // Starts the licence server under mono with its standard output redirected, so its log
            // can be counted at the end.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folders.GetBinDir(), "licenseserver.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process server = Process.Start(start))
            {
                // Gives the server time to start listening before velletec sends its first session
                // request.
                Thread.Sleep(1500);
                // With firstOpen set, velletec requests a session on its own at start. The server
                // refuses it, which is the first refusal counted below.
                Program.firstOpen = true;
                using (RunningVelletec velletec = new RunningVelletec())
                {
                    // Velletec's own session request is refused at start; the page then asks the user.
                    Assert.True(velletec.WaitUntil(() => Program.session != null && Program.session.errorCode == "NOT_AUTH"));
                    ShowSettingsPage(velletec);
                    UserPass signIn = Drive.Shown<UserPass>(velletec);
                    Label error = RunningVelletec.Field<Label>(signIn, "lError");
                    // Three attempts. Empty user name gives LoginEmptyUsername. User name without
                    // a password gives LoginEmptyPassword. Both filled gives the server's
                    // MainSettingsWrongUserdata.
                    string[] user = { "", "kunde", "kunde" };
                    string[] password = { "", "", "passwort" };
                    string[] refusal = { "LoginEmptyUsername", "LoginEmptyPassword", "MainSettingsWrongUserdata" };
                    for (int i = 0; i < refusal.Length; i++)
                    {
                        Drive.Type(velletec, signIn.tbUser, user[i]);
                        Drive.Type(velletec, signIn.tbPassword, password[i]);
                        Drive.Click(velletec, RunningVelletec.Field<Control>(signIn, "bOk"));
                        // The refusal key is the assertion message, so a failure names the attempt
                        // that did not show its text.
                        Assert.True(velletec.WaitUntil(() => error.Visible && error.Text == Lang.Get(refusal[i])), refusal[i]);
                    }
                    // The dialog stays open after each refusal, so the user can retry.
                    Assert.True(velletec.Ui(() => signIn.Visible));
                    Drive.Click(velletec, RunningVelletec.Field<Control>(signIn, "bCancel"));
                    Drive.Closed(velletec, signIn);
                }
                // Killing the server ends its output, so ReadToEnd returns instead of blocking.
                server.Kill();
                // Two refusals: the start request and the third attempt. The first two attempts
                // are refused in the dialog and never reach the server.
                Assert.Equal(2, server.StandardOutput.ReadToEnd().Split('\n').Count(l => l.Contains("createSession refused")));
            }
            Program.session = null;
        }

        [Fact]
        public void WaitWindowOpensAgainAfterItsBackButton()
        {
            using (RunningVelletec velletec = new RunningVelletec())
            {
                MainSettings page = ShowSettingsPage(velletec);
                // A licence with status None and no session makes loadScreen open the SettingsWait
                // window.
                Program.license = FakeLicense("DORLERIA", License.LicenseType.None);
                // The second pass checks that the window opens again after its cancel button
                // closed the first one.
                for (int i = 0; i < 2; i++)
                {
                    // Cleared on each pass, so loadScreen finds no session and opens the wait
                    // window again.
                    Program.session = null;
                    velletec.Ui(() => { page.loadScreen(); return 0; });
                    SettingsWait wait = Drive.Shown<SettingsWait>(velletec);
                    Drive.Click(velletec, RunningVelletec.Field<Control>(wait, "bCancel"));
                    Drive.Closed(velletec, wait);
                }
                Program.license = new License(Program.protoHelper);
            }
        }

        [Theory]
        [InlineData("OK", "p_enable_parentalcontrol 1\np_or_minstart 1320", true, "1 1320")]
        [InlineData("OK", "p_or_minstart 1320\np_or_minstart 60", false, "1320")]
        [InlineData("OK", "p_or_minstart", false, "")]
        [InlineData("NOT_AUTH", "p_or_minstart 1320", false, "")]
        public void GetDorleriaStatusReadsKeyValueLines(string errorCode, string reply, bool read, string values)
        {
            // The first case reads both keys. The second has a repeated key: the first value,
            // 1320, is kept and the call reports false. The third has a key without a value, so it
            // is skipped and nothing is read. With NOT_AUTH, no request is sent at all.
            using (FakeWebSettings web = new FakeWebSettings { Status = reply })
            {
                Program.session = Session(errorCode);
                Hashtable status = new Hashtable();
                Assert.Equal(read, Program.GetDorleriaStatus(ref status));
                // Joins, in this order, the values of the two keys that were stored. An empty
                // string means neither key was stored.
                Assert.Equal(values, string.Join(" ", new[] { "p_enable_parentalcontrol", "p_or_minstart" }.Where(status.ContainsKey).Select(k => status[k])));
                // get_data is requested only when the session's error code is "OK".
                Assert.Equal(errorCode == "OK" ? new[] { "get_data" } : new string[0], web.Modules);
                Program.session = null;
            }
        }

        /// <summary>
        /// Opens a web filter dialog from its link on the page, behind a fake signed-in session.
        /// </summary>
        private static T OpenWebfilterDialog<T>(RunningVelletec velletec, string link) where T : Form
        {
            // The page is shown before signing in, so it exists when the link is clicked.
            MainSettings page = ShowSettingsPage(velletec);
            SignIn(velletec);
            Drive.Click(velletec, RunningVelletec.Field<Control>(page, link));
            return Drive.Shown<T>(velletec);
        }

        /// <summary>
        /// The fake signed-in session, set once velletec's own session request from its start has
        /// ended, so that its refusal does not replace it.
        /// </summary>
        private static void SignIn(RunningVelletec velletec)
        {
            // Program.sessionThread carries the session request from velletec's start. Setting the
            // session before it ends would let its result overwrite this one.
            Assert.True(velletec.WaitUntil(() => !Program.sessionThread.IsAlive));
            Program.session = Session("OK", 1);
            // Marks the session as signed in by user name and password.
            Program.sessionByUserPass = true;
        }

        /// <summary>
        /// Waits for the dialog's refusal under its fields, then cancels it.
        /// </summary>
        private static void Refused(RunningVelletec velletec, Form dialog, string refusal)
        {
            Label error = RunningVelletec.Field<Label>(dialog, "lError");
            Assert.True(velletec.WaitUntil(() => error.Visible && error.Text == Lang.Get(refusal)));
            // Cancelling closes the dialog, so the next test starts with no dialog open.
            Drive.Click(velletec, RunningVelletec.Field<Control>(dialog, "bCancel"));
            Drive.Closed(velletec, dialog);
        }

        private static void EndSession()
        {
            // Both fields are cleared because SignIn set both.
            Program.session = null;
            Program.sessionByUserPass = false;
        }

        /// <summary>
        /// The first case checks that '&amp;' and '=' are escaped, so the password cannot split the
        /// query. 32 characters are accepted and 33 are refused. Passwords that differ are refused
        /// before any length check matters.
        /// </summary>
        [Theory]
        [InlineData("kin&der=1", "kin&der=1", null)]
        [InlineData("12345678901234567890123456789012", "12345678901234567890123456789012", null)]
        [InlineData("kinder", "kindr", "PasswordMatchingError")]
        [InlineData("123456789012345678901234567890123", "123456789012345678901234567890123", "PasswordLengthError")]
        public void WebfilterPasswordTakesEqualPasswordsOfAtMost32Characters(string password, string repeated, string refusal)
        {
            using (FakeWebSettings web = new FakeWebSettings())
            using (RunningVelletec velletec = new RunningVelletec())
            {
                WebfilterPassword dialog = OpenWebfilterDialog<WebfilterPassword>(velletec, "lWebfilterPassword");
                Drive.Type(velletec, dialog.tbPassword, password);
                Drive.Type(velletec, dialog.tbPassword2, repeated);
                Drive.Click(velletec, RunningVelletec.Field<Control>(dialog, "bSave"));
                if (refusal == null)
                {
                    Drive.Closed(velletec, dialog);
                    // Sent as typed, escaped as query values.
                    Assert.Equal("set_parental_password&newpwd1=" + Uri.EscapeDataString(password) + "&newpwd2=" + Uri.EscapeDataString(password), web.Modules.Last());
                }
                else
                {
                    Refused(velletec, dialog, refusal);
                    // A refused password sends no set_ module; only the get_data from opening the
                    // dialog may have been requested.
                    Assert.DoesNotContain(web.Modules, m => m.StartsWith("set_"));
                }
                EndSession();
            }
        }

        /// <summary>
        /// The button offers the opposite of the stored state: p_enable_parentalcontrol 1 shows
        /// WebfilterTurnOff, and 0 shows WebfilterTurnOn.
        /// </summary>
        [Theory]
        [InlineData("p_enable_parentalcontrol 1", "WebfilterTurnOff")]
        [InlineData("p_enable_parentalcontrol 0", "WebfilterTurnOn")]
        public void WebfilterOnOffOffersTheOtherStateAndSendsTheToggle(string reply, string button)
        {
            using (FakeWebSettings web = new FakeWebSettings { Status = reply })
            using (RunningVelletec velletec = new RunningVelletec())
            {
                WebfilterOnOff dialog = OpenWebfilterDialog<WebfilterOnOff>(velletec, "lWebfilterOnOff");
                Control onOff = RunningVelletec.Field<Control>(dialog, "bOnOff");
                Assert.Equal(Lang.Get(button), velletec.Ui(() => onOff.Text));
                Drive.Click(velletec, onOff);
                Drive.Closed(velletec, dialog);
                // Exactly two requests: get_data to read the state, then the toggle. The toggle
                // carries no value of its own.
                Assert.Equal(new[] { "get_data", "set_parental_onoff" }, web.Modules);
                EndSession();
            }
        }

        [Theory]
        [InlineData("21:15", "set_parental_manage_time&time_start=1275&time_end=450")]
        [InlineData("25:00", null)]
        public void WebfilterTimeShowsTheStoredWindowAndSendsAValidOneInMinutes(string start, string sent)
        {
            // The stored window is kept in minutes after midnight. 1200 is shown as 20:00, and 450
            // (7 × 60 + 30) is shown as 07:30.
            using (FakeWebSettings web = new FakeWebSettings { Status = "p_or_minstart 1200\np_or_minend 450" })
            using (RunningVelletec velletec = new RunningVelletec())
            {
                WebfilterTimeMangement dialog = OpenWebfilterDialog<WebfilterTimeMangement>(velletec, "lWebfilterTimeMangement");
                DorleriaTextBox from = RunningVelletec.Field<DorleriaTextBox>(dialog, "dtpTimeFrom");
                Assert.Equal(new[] { "20:00", "07:30" }, velletec.Ui(() => new[] { from.Text, RunningVelletec.Field<Control>(dialog, "dtpTimeTo").Text }));
                // Only the start time is changed. "21:15" is sent as 21 × 60 + 15 = 1275, and the
                // end time stays 450.
                Drive.Type(velletec, from, start);
                Drive.Click(velletec, RunningVelletec.Field<Control>(dialog, "bSave"));
                if (sent != null)
                {
                    Drive.Closed(velletec, dialog);
                    Assert.Equal(sent, web.Modules.Last());
                }
                else
                {
                    // "25:00" is not a valid time of day. It is refused, and only the opening
                    // get_data is ever requested.
                    Refused(velletec, dialog, "WebfilterTimingInvalidTime");
                    Assert.Equal(new[] { "get_data" }, web.Modules);
                }
                EndSession();
            }
        }

        /// <summary>
        /// The web pages open in Mono's WebBrowser, whose Navigate does nothing here; the page still
        /// switches to them and the breadcrumb leads back.
        /// </summary>
        [Theory]
        [InlineData("lSpamFilterSettings", "MainSettingsSpamFilter")]
        [InlineData("lVirusFilterSettings", "MainSettingsVirenfilter")]
        [InlineData("lShowStatistics", "MainSettingsStatisticTitle")]
        [InlineData("lWebfilterBlackWhiteListSettings", "MainSettingsWebfilterVerwalten")]
        public void WebPagesOpenBehindASignedInSession(string link, string title)
        {
            using (RunningVelletec velletec = new RunningVelletec())
            {
                MainSettings page = ShowSettingsPage(velletec);
                SignIn(velletec);
                // OnClick is called directly on the link control.
                velletec.Ui(() => Drive.Call(RunningVelletec.Field<Control>(page, link), "OnClick", EventArgs.Empty));
                // After the link, the title shows the page's name, the breadcrumb is visible and
                // the settings content is hidden.
                Assert.Equal(new object[] { Lang.Get(title), true, false }, velletec.Ui(() => new object[]
                {
                    RunningVelletec.Field<Control>(page, "lTitle").Text, RunningVelletec.Field<Control>(page, "bcHistory").Visible, RunningVelletec.Field<Control>(page, "pContent").Visible,
                }));
                // The lSettings breadcrumb link brings the settings content back.
                velletec.Ui(() => Drive.Call(RunningVelletec.Field<Control>(page, "lSettings"), "OnClick", EventArgs.Empty));
                Assert.True(velletec.Ui(() => RunningVelletec.Field<Control>(page, "pContent").Visible));
                EndSession();
            }
        }
    }
}
