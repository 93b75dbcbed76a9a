/*
 * Drives velletec's Settings page and its dialogs, the language dialog and the log viewer as a
 * user would. Each outcome is checked twice: in what the service stores, read back through a
 * ProtoHelper, and in what the dialog shows when opened again. Drive queues clicks and keys with
 * BeginInvoke because a modal dialog blocks the call that opens it, then polls with WaitUntil for
 * the next form to show or close. Each test starts its own RunningVelletec, but the service and
 * its settings live for the whole class. So tests first write the settings they rely on, and
 * RemovePassword clears any admin password left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using GuardxCsLib.settings;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// Works velletec's dialogs as a user does: clicks, keys and typing go to their own controls on
    /// the UI thread, later, because a modal dialog blocks the call that opens it.
    /// </summary>
    internal static partial class Drive
    {
        /// <summary>
        /// Raises the control's OnClick through Drive.Call, queued on the UI thread, so the handler
        /// runs as for a real click while this thread does not wait; a dialog the handler opens
        /// modally would otherwise block here.
        /// </summary>
        public static void Click(RunningVelletec velletec, Control control)
        {
            velletec.Later(() => Call(control, "OnClick", EventArgs.Empty));
        }

        /// <summary>
        /// Sends the key through the form's ProcessDialogKey, the path by which a form answers
        /// Enter and Escape, rather than through whichever control has focus.
        /// </summary>
        public static void Key(RunningVelletec velletec, Form form, Keys key)
        {
            velletec.Later(() => Call(form, "ProcessDialogKey", key));
        }

        /// <summary>
        /// Types into a DorleriaTextBox's own box, so the change counts as the user's.
        /// </summary>
        public static void Type(RunningVelletec velletec, DorleriaTextBox box, string text)
        {
            // Waits on the UI thread for the assignment; the assignment's value, the text itself,
            // is what Ui's Func<T> returns.
            velletec.Ui(() => RunningVelletec.Field<TextBox>(box, "tbInput").Text = text);
        }

        /// <summary>
        /// The text is set synchronously, but Enter is queued with BeginInvoke, because the box's
        /// KeyDown handling may open a message box that tests then read with Answer.
        /// </summary>
        public static void Enter(RunningVelletec velletec, DorleriaTextBox box, string text)
        {
            Type(velletec, box, text);
            velletec.Later(() => Call(RunningVelletec.Field<TextBox>(box, "tbInput"), "OnKeyDown", new KeyEventArgs(Keys.Enter)));
        }

        public static T Shown<T>(RunningVelletec velletec) where T : Form
        {
            T form = null;
            // Fails with the type's name after about ten seconds; the lambda assigns form on the
            // UI thread, and Invoke has returned before it is read here; LastOrDefault takes the
            // last visible match in Application.OpenForms.
            Assert.True(velletec.WaitUntil(() => (form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible)) != null), typeof(T).Name + " is not shown");
            return form;
        }

        /// <summary>
        /// Waits on Visible, which turns false as soon as a dialog closes.
        /// </summary>
        public static void Closed(RunningVelletec velletec, Form form)
        {
            Assert.True(velletec.WaitUntil(() => !form.Visible), form.GetType().Name + " is still open");
        }

        /// <summary>
        /// Closes the message box that must be open and returns its message.
        /// </summary>
        public static string Answer(RunningVelletec velletec, string button = "bOK")
        {
            Messagebox box = Shown<Messagebox>(velletec);
            // Read before the click, while the box is still open.
            string message = velletec.Ui(() => RunningVelletec.Field<Label>(box, "lMessage").Text);
            // The button is a field of Messagebox, bOK by default; tests pass bNo to decline.
            Click(velletec, RunningVelletec.Field<Control>(box, button));
            Closed(velletec, box);
            return message;
        }
    }

    /// <summary>
    /// The Settings page and its dialogs in the MSAV product (no licence), against the service stand-in.
    /// </summary>
    public class SettingsTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// RemovePassword can only clear an admin password set to this value, since it asserts that
        /// Authorize succeeds with it.
        /// </summary>
        private const string PASSWORD = "geheim";
        private readonly ServiceFixture service;
        private readonly ProtoHelper helper;

        public SettingsTests(ServiceFixture service)
        {
            this.service = service;
            // xunit creates a new SettingsTests for every test but shares one ServiceFixture
            // across the class, so each test gets its own helper on the same service.
            helper = service.NewHelper();
        }

        private static Settings OpenSettings(RunningVelletec velletec, string tab = null)
        {
            // Opens the dialog through lChangeSettings on the main form's mainSettings page, as a
            // user does.
            Drive.Click(velletec, RunningVelletec.Field<Control>(RunningVelletec.Field<MainSettings>(Program.mainForm, "mainSettings"), "lChangeSettings"));
            Settings settings = Drive.Shown<Settings>(velletec);
            if (tab != null)
            {
                // tab names a TabPage field of Settings, such as tpLog; selecting it runs on the
                // UI thread and is waited for.
                velletec.Ui(() => RunningVelletec.Field<TabControl>(settings, "tabControl").SelectedTab = RunningVelletec.Field<TabPage>(settings, tab));
            }
            return settings;
        }

        private static void Save(RunningVelletec velletec, Settings settings)
        {
            // Counts as saved only once the dialog is hidden; tests whose save is refused or asks
            // for a password click bSave themselves and handle the message box or prompt.
            Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
            Drive.Closed(velletec, settings);
        }

        private static void Cancel(RunningVelletec velletec, Settings settings)
        {
            Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bCancel"));
            Drive.Closed(velletec, settings);
        }

        /// <summary>
        /// Reads a control of the sub page held in a Settings field, e.g.
        /// Page&lt;CheckBox&gt;(settings, "configExclusions", "cbFileSize"); the page is taken as
        /// object, since only its fields are read.
        /// </summary>
        private static T Page<T>(Settings settings, string name, string control)
        {
            return RunningVelletec.Field<T>(RunningVelletec.Field<object>(settings, name), control);
        }

        /// <summary>
        /// Removes the admin password with a token of its own, as another client of the service would.
        /// </summary>
        private static void RemovePassword()
        {
            // Static, so it builds its own helper with an empty token on the same pipe instead of
            // using the instance one.
            ProtoHelper plain = new ProtoHelper(new PipeCommands(16386), () => string.Empty, () => false, () => { });
            // An empty stored AdminPassword means nothing to remove, so a clean start skips
            // authorizing.
            if (plain.ReadAllSettings().AdminPassword.Length > 0)
            {
                antivirus.AdminPassword admin = new antivirus.AdminPassword(plain);
                Assert.True(admin.Authorize(PASSWORD));
                // The write goes through a second helper that gets its token from
                // admin.GetAuthToken and takes admin.IncreaseNc as its third callback, so the
                // request carries the authorization just obtained.
                new ProtoHelper(new PipeCommands(16386), admin.GetAuthToken, () => false, admin.IncreaseNc).SetSettings(admin.SetAdminPassword(string.Empty));
            }
        }

        /// <summary>
        /// Three cases from the same start, a size of 50 with the default off. Unticking the limit
        /// stores 0 with the default off. Typing 128 stores 0 with UseDefaultFileSize true. Typing
        /// 200 stores 200 with the default off.
        /// </summary>
        [Theory]
        [InlineData(false, null, 0, false)]
        [InlineData(true, "128", 0, true)]
        [InlineData(true, "200", 200, false)]
        public void FileSizeIsStoredAndShownAgain(bool limit, string typed, int size, bool useDefault)
        {
            ScanSettings scan = new ScanSettings(helper);
            helper.SetSettings(new action.SettingsAction { Settings = { scan.SetFileSize(50), scan.SetUseDefaultFileSize(false) } });
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec);
                CheckBox box = Page<CheckBox>(settings, "configExclusions", "cbFileSize");
                TextBox text = Page<TextBox>(settings, "configExclusions", "tbFileSize");
                if (!limit)
                {
                    Drive.Click(velletec, box);
                }
                else
                {
                    // Sets the text, then raises OnKeyUp with an arbitrary digit key so the page
                    // handles it as after a keystroke; Drive.Call's result is returned only to fit
                    // Ui's Func<T>.
                    velletec.Ui(() => { text.Text = typed; return Drive.Call(text, "OnKeyUp", new KeyEventArgs(Keys.D0)); });
                }
                Save(velletec, settings);
                SettingsList stored = helper.ReadAllSettings();
                // Size and default flag are compared as one array, so a failure shows both.
                Assert.Equal(new object[] { size, useDefault }, new object[] { stored.FileSize, stored.UseDefaultFileSize });

                settings = OpenSettings(velletec);
                box = Page<CheckBox>(settings, "configExclusions", "cbFileSize");
                text = Page<TextBox>(settings, "configExclusions", "tbFileSize");
                // Reopened, the box shows whether a limit was set and the text box shows the typed
                // value, or empty when nothing was typed; in the 128 case the text reads 128
                // though 0 was stored.
                Assert.Equal(new object[] { limit, typed ?? "" }, velletec.Ui(() => new object[] { box.Checked, text.Text }));
                Cancel(velletec, settings);
            }
        }

        [Fact]
        public void ExclusionsAreTypedOrPickedStoredAndShownAgain()
        {
            // The typed path uses backslashes, the form in which the service stores exclusions, as
            // the expected list below shows.
            string typed = Directory.CreateDirectory(Path.Combine(service.DataDir, "exclusions", "typed")).FullName.Replace('/', '\\');
            // The picked path keeps the platform's separators; it is converted to backslashes only
            // for the expected stored value.
            string picked = Directory.CreateDirectory(Path.Combine(service.DataDir, "exclusions", "picked")).FullName;
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec);
                DorleriaTextBox files = Page<DorleriaTextBox>(settings, "configExclusions", "tbExclusionFiles");
                // a<b holds a character the box refuses; the message only has to start with the
                // localized text.
                Drive.Enter(velletec, files, "a<b");
                Assert.StartsWith(Lang.Get("SettingsExklusionenDateinameKeineSonderzeichen"), Drive.Answer(velletec));
                // A path inside an existing folder that itself does not exist is refused with
                // PathNotFound.
                Drive.Enter(velletec, files, typed + "\\missing");
                Assert.Equal(Lang.Get("PathNotFound"), Drive.Answer(velletec));
                // The existing folder raises no message box, so the test goes straight on.
                Drive.Enter(velletec, files, typed);

                Drive.Click(velletec, Page<Control>(settings, "configExclusions", "bBrowseFiles"));
                // Drive.Pick answers the folder dialog that bBrowseFiles opened; afterwards the
                // list holds the typed and the picked folder, two entries.
                Drive.Pick(velletec, picked);
                Assert.True(velletec.WaitUntil(() => Page<ListBox>(settings, "configExclusions", "lbVirusSFile").Items.Count == 2));

                // The process option is chosen before its browse button is clicked, as a user
                // switches lists first.
                Drive.Click(velletec, Page<Control>(settings, "configExclusions", "rbVirusSProzess"));
                Drive.Click(velletec, Page<Control>(settings, "configExclusions", "bBrowseProcesses"));
                ShowProcesses processes = Drive.Shown<ShowProcesses>(velletec);
                ListBox running = RunningVelletec.Field<ListBox>(processes, "lbAnzeige");
                // The running-process list fills after the dialog shows, so the test waits for at
                // least one entry before selecting the first.
                Assert.True(velletec.WaitUntil(() => running.Items.Count > 0));
                // The selected name is kept to compare with what the service stores.
                string process = velletec.Ui(() => { running.SelectedIndex = 0; return (string)running.SelectedItem; });
                Drive.Click(velletec, RunningVelletec.Field<Control>(processes, "bAdd"));
                Drive.Closed(velletec, processes);
                Assert.True(velletec.WaitUntil(() => Page<ListBox>(settings, "configExclusions", "lbVirusSProzess").Items.Count == 1));
                // A process can also be typed: Enter adds notepad.exe, so two process exclusions
                // are expected in all.
                Drive.Enter(velletec, Page<DorleriaTextBox>(settings, "configExclusions", "tbExclusionProcesses"), "notepad.exe");
                Save(velletec, settings);

                // Each folder is stored with backslash separators and \* appended, so a typed
                // folder X is expected as X\*.
                string[] stored = { typed + "\\*", picked.Replace('/', '\\') + "\\*" };
                // Both sides are sorted, so the order in which the service returns the entries
                // does not matter.
                Assert.Equal(stored.OrderBy(p => p), helper.ReadAllSettings().FileExclusions.OrderBy(p => p));
                Assert.Equal(new[] { process, "notepad.exe" }.OrderBy(p => p), helper.ReadAllSettings().ProcessExclusions.OrderBy(p => p));
                settings = OpenSettings(velletec);
                // Reopened, the file list shows the stored entries, wildcard included.
                Assert.Equal(stored.OrderBy(p => p), velletec.Ui(() => Page<ListBox>(settings, "configExclusions", "lbVirusSFile").Items.Cast<string>().OrderBy(p => p).ToList()));
                Cancel(velletec, settings);
            }
        }

        [Fact]
        public void LogBoxesAreSavedOnlyWhenCancelIsAnsweredYes()
        {
            // The answered cancel must save without a password prompt, so any admin password is
            // removed first.
            RemovePassword();
            LogSettings log = new LogSettings(helper);
            // All four log flags start false, so one click on each box turns it on.
            helper.SetSettings(new action.SettingsAction { Settings = { log.SetLogLiveScan(false), log.SetScanLog(false), log.SetScanLogAll(false), log.SetScanLogOverride(false) } });
            string[] boxes = { "cbLogfile", "cbLogLivescan", "cbLogAll", "cbLogOverwrite" };
            Func<bool[]> stored = () => { SettingsList s = helper.ReadAllSettings(); return new[] { s.ScanLog, s.LogLiveScan, s.ScanLogAll, s.ScanLogOverride }; };
            using (RunningVelletec velletec = new RunningVelletec())
            {
                // The first pass answers No and expects all four flags still false. Since nothing
                // was saved, the second pass starts from false again, answers bOK and expects all
                // four true.
                foreach (string answer in new[] { "bNo", "bOK" })
                {
                    Settings settings = OpenSettings(velletec, "tpLog");
                    foreach (string box in boxes)
                    {
                        Drive.Click(velletec, Page<Control>(settings, "configLog", box));
                    }
                    // Cancel with pending changes asks whether to apply them instead of closing at
                    // once.
                    Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bCancel"));
                    Assert.Equal(Lang.Get("SettingsAenderungenUebernehmen"), Drive.Answer(velletec, answer));
                    // Either answer closes the dialog.
                    Drive.Closed(velletec, settings);
                    Assert.Equal(Enumerable.Repeat(answer == "bOK", 4), stored());
                }
                Settings shown = OpenSettings(velletec, "tpLog");
                // Reopened after the saving pass, all four boxes are ticked.
                Assert.Equal(Enumerable.Repeat(true, 4), velletec.Ui(() => boxes.Select(b => Page<CheckBox>(shown, "configLog", b).Checked).ToArray()));
                Cancel(velletec, shown);
            }
        }

        /// <summary>
        /// The Update tab with a proxy of the user's own switched on.
        /// </summary>
        private static Settings OpenOwnProxy(RunningVelletec velletec)
        {
            // Tests call this after storing ProxyData with only useDefaultProxy set, so cbUseProxy
            // switches the proxy on and rbUserProxy picks the user's own proxy over the default.
            Settings settings = OpenSettings(velletec, "tpUpdate");
            Drive.Click(velletec, Page<Control>(settings, "configUpdate", "cbUseProxy"));
            Drive.Click(velletec, Page<Control>(settings, "configUpdate", "rbUserProxy"));
            return settings;
        }

        [Fact]
        public void ProxyFieldsAreStoredAndEachEditCounts()
        {
            // useProxy is left at false, so the stored proxy starts switched off.
            helper.SetSettings(new ProxyHelper(helper).SaveProxy(new ProxyHelper.ProxyData { useDefaultProxy = true }));
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenOwnProxy(velletec);
                string[] fields = { "tbServer", "tbPort", "tbUser", "tbPassword" };
                string[] values = { "proxy.example", "3128", "anna", "secret" };
                for (int i = 0; i < fields.Length; i++)
                {
                    // Each value is typed into the inner box, so it counts as the user's edit.
                    Drive.Type(velletec, Page<DorleriaTextBox>(settings, "configUpdate", fields[i]), values[i]);
                }
                Save(velletec, settings);
                SettingsList stored = helper.ReadAllSettings();
                // Expected: proxy on, default off, and the four typed values, with the port stored
                // as the number 3128.
                Assert.Equal(new object[] { true, false, "proxy.example", 3128, "anna", "secret" },
                    new object[] { stored.UseProxy, stored.UseDefaultProxy, stored.ProxyServer, stored.ProxyPort, stored.ProxyUser, stored.ProxyPassword });

                // Editing one field alone is a change to save.
                settings = OpenSettings(velletec, "tpUpdate");
                Assert.Equal(values, velletec.Ui(() => fields.Select(f => Page<DorleriaTextBox>(settings, "configUpdate", f).Text).ToArray()));
                // Only the port changes, and Save still writes it, so 8080 comes back.
                Drive.Type(velletec, Page<DorleriaTextBox>(settings, "configUpdate", "tbPort"), "8080");
                Save(velletec, settings);
                Assert.Equal(8080, helper.ReadAllSettings().ProxyPort);
            }
        }

        /// <summary>
        /// The marks on server and port follow each edit; Save refuses empty or marked fields and keeps
        /// the dialog open.
        /// </summary>
        [Fact]
        public void ProxyServerAndPortAreMarkedAndRefusedUntilValid()
        {
            helper.SetSettings(new ProxyHelper(helper).SaveProxy(new ProxyHelper.ProxyData { useDefaultProxy = true }));
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenOwnProxy(velletec);
                DorleriaTextBox server = Page<DorleriaTextBox>(settings, "configUpdate", "tbServer");
                DorleriaTextBox port = Page<DorleriaTextBox>(settings, "configUpdate", "tbPort");
                // Both ErrorProvider messages are read on the UI thread; an empty string means the
                // field carries no mark.
                Func<string[]> marks = () => velletec.Ui(() => new[]
                {
                    Page<ErrorProvider>(settings, "configUpdate", "proxyServerErrorProvider").GetError(server),
                    Page<ErrorProvider>(settings, "configUpdate", "proxyPortErrorProvider").GetError(port),
                });
                string invalid = Lang.Get("ASInvalidContent");
                // With the server typed and the port still empty, Save refuses with the
                // provide-server message and the dialog stays open.
                Drive.Type(velletec, server, "proxy.example");
                Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
                Assert.Equal(Lang.Get("SettingsUpdateUseProxyProvideServer"), Drive.Answer(velletec));
                // The check marks the fields on the window's own thread and refuses them.
                Control.CheckForIllegalCrossThreadCalls = true;
                Drive.Click(velletec, Page<Control>(settings, "configUpdate", "bCheckProxy"));
                Assert.Equal(Lang.Get("SettingsUpdateProxyInvalid"), Drive.Answer(velletec));
                // Reset right after the answer, since the flag is static and affects every
                // control.
                Control.CheckForIllegalCrossThreadCalls = false;
                // After the check only the port is marked: proxy.example passes, the empty port
                // does not.
                Assert.Equal(new[] { "", invalid }, marks());
                Drive.Type(velletec, server, "proxy example");
                Drive.Type(velletec, port, "70000");
                // A space in the server name and port 70000, above the largest TCP port 65535,
                // mark both fields as soon as they are typed.
                Assert.Equal(new[] { invalid, invalid }, marks());
                Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
                // Marked fields make Save refuse with the invalid-proxy message.
                Assert.Equal(Lang.Get("SettingsUpdateProxyInvalid"), Drive.Answer(velletec));
                Drive.Type(velletec, server, "proxy.example");
                Drive.Type(velletec, port, "3128");
                // Valid values clear both marks, so Save now closes the dialog and stores port
                // 3128.
                Assert.Equal(new[] { "", "" }, marks());
                Save(velletec, settings);
                Assert.Equal(3128, helper.ReadAllSettings().ProxyPort);
            }
        }

        /// <summary>
        /// A proxy on this machine: it answers every request with the given status line, or is not there.
        /// </summary>
        [Theory]
        [InlineData("200 OK", "SettingsUpdateProxyValid")]
        [InlineData("407 Proxy Authentication Required", "SettingsUpdateProxyInvalid")]
        [InlineData(null, "SettingsUpdateProxyInvalid")]
        public void CheckProxyAsksThroughTheProxy(string status, string answer)
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            int port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            // With no status the listener stops before use, so nothing answers on that port and
            // the check cannot connect.
            if (status == null)
            {
                proxy.Stop();
            }
            else
            {
                new Thread(() =>
                {
                    // Stopping the listener makes AcceptTcpClient throw a SocketException, which
                    // ends this background loop.
                    try
                    {
                        while (true)
                        {
                            using (TcpClient client = proxy.AcceptTcpClient())
                            {
                                NetworkStream stream = client.GetStream();
                                // Reads up to 4096 bytes of the request without parsing them;
                                // every request gets the same reply.
                                stream.Read(new byte[4096], 0, 4096);
                                // A minimal HTTP response: the status line, an empty body and
                                // Connection: close, so the client does not wait for more.
                                byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                                stream.Write(reply, 0, reply.Length);
                            }
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }) { IsBackground = true }.Start();
            }
            helper.SetSettings(new ProxyHelper(helper).SaveProxy(new ProxyHelper.ProxyData { useProxy = true, server = "127.0.0.1", port = (ushort)port }));
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec, "tpUpdate");
                Drive.Click(velletec, Page<Control>(settings, "configUpdate", "bCheckProxy"));
                // Only the 200 reply counts as valid; the 407 reply and the refused connection
                // both give the invalid message.
                Assert.Equal(Lang.Get(answer), Drive.Answer(velletec));
                Cancel(velletec, settings);
            }
            // Ends the answering thread's accept loop.
            proxy.Stop();
        }

        [Fact]
        public void LiveScanOnStartupIsLockedWithoutALicenceAndSignatureQaIsStored()
        {
            ScanSettings scan = new ScanSettings(helper);
            // Both flags start true; without a licence the startup box still shows disabled and
            // unticked.
            helper.SetSettings(new action.SettingsAction { Settings = { scan.SetLiveScanOnStartup(true), scan.SetSigQaEnabled(true) } });
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec, "tpExtras");
                CheckBox startup = Page<CheckBox>(settings, "configExtras", "cbLivescanOnStartup");
                Assert.Equal(new[] { false, false }, velletec.Ui(() => new[] { startup.Enabled, startup.Checked }));
                // Clicking cbsigQa turns QA off; after Save both flags read false, so saving
                // without a licence also writes LiveScanOnStartup as false.
                Drive.Click(velletec, Page<Control>(settings, "configExtras", "cbsigQa"));
                Save(velletec, settings);
                Assert.Equal(new[] { false, false }, new[] { helper.ReadAllSettings().LiveScanOnStartup, helper.ReadAllSettings().SigQaEnabled });

                // The test fakes the licence to reach what lies behind the check.
                Program.HasLicense = true;
                // With HasLicense set before opening, the startup box is enabled and a click ticks
                // it.
                settings = OpenSettings(velletec, "tpExtras");
                startup = Page<CheckBox>(settings, "configExtras", "cbLivescanOnStartup");
                Assert.True(velletec.Ui(() => startup.Enabled));
                Drive.Click(velletec, startup);
                Save(velletec, settings);
                // Reset straight after saving, since HasLicense is static and every later
                // RunningVelletec would see it.
                Program.HasLicense = false;
                Assert.True(helper.ReadAllSettings().LiveScanOnStartup);
            }
        }

        /// <summary>
        /// The fixed half-second pause lets the check finish before the next step: a wrong password
        /// brings the prompt back, a right one lets Settings close.
        /// </summary>
        private static void Authorize(RunningVelletec velletec, string password)
        {
            AuthorizationDialog prompt = Drive.Shown<AuthorizationDialog>(velletec);
            Drive.Type(velletec, RunningVelletec.Field<DorleriaTextBox>(prompt, "tbPassword"), password);
            Drive.Click(velletec, RunningVelletec.Field<Control>(prompt, "bOK"));
            Thread.Sleep(500);
        }

        [Fact]
        public void AdminPasswordGuardsChangesUntilRemoved()
        {
            // Starting without a password, cbPasswordProtection is unticked, so one click turns
            // protection on.
            RemovePassword();
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec, "tpExtras");
                // The same password in both fields stores its hash, compared below with
                // AdminPassword.Hash of PASSWORD.
                Drive.Click(velletec, Page<Control>(settings, "configExtras", "cbPasswordProtection"));
                Drive.Type(velletec, Page<DorleriaTextBox>(settings, "configExtras", "tbNewPassword"), PASSWORD);
                Drive.Type(velletec, Page<DorleriaTextBox>(settings, "configExtras", "tbPasswordConfirm"), PASSWORD);
                Save(velletec, settings);
                Assert.Equal(antivirus.AdminPassword.Hash(PASSWORD), helper.ReadAllSettings().AdminPassword);

                // A protected change asks for the password; a cancelled prompt keeps the dialog
                // and its change, and a wrong password is asked again.
                bool livescan = helper.ReadAllSettings().LogLiveScan;
                settings = OpenSettings(velletec, "tpLog");
                // Toggling cbLogLivescan is a change that asks for the password on Save.
                Drive.Click(velletec, Page<Control>(settings, "configLog", "cbLogLivescan"));
                Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
                AuthorizationDialog prompt = Drive.Shown<AuthorizationDialog>(velletec);
                // Cancelling the prompt keeps Settings open with its change.
                Drive.Click(velletec, RunningVelletec.Field<Control>(prompt, "bCancel"));
                Drive.Closed(velletec, prompt);
                // The pause gives Settings time to close if it were going to, before Visible is
                // checked.
                Thread.Sleep(500);
                Assert.True(velletec.Ui(() => settings.Visible));
                Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
                // A wrong password brings the prompt back, and the next Authorize finds that new
                // prompt through Shown.
                Authorize(velletec, "falsch");
                Authorize(velletec, PASSWORD);
                Drive.Closed(velletec, settings);
                // Only after the right password is the toggled flag stored.
                Assert.NotEqual(livescan, helper.ReadAllSettings().LogLiveScan);

                settings = OpenSettings(velletec, "tpExtras");
                CheckBox protection = Page<CheckBox>(settings, "configExtras", "cbPasswordProtection");
                Assert.True(velletec.Ui(() => protection.Checked));
                // Unchecked and checked again, the box opens the fields for the new password.
                Drive.Click(velletec, protection);
                Drive.Click(velletec, protection);
                // After a second click the panel for the new password is enabled again.
                Assert.True(velletec.Ui(() => Page<Control>(settings, "configExtras", "pAdminPassword").Enabled));
                // A third click leaves the box unticked, so Save removes the protection, which
                // still needs the current password.
                Drive.Click(velletec, protection);
                Drive.Click(velletec, RunningVelletec.Field<Control>(settings, "bSave"));
                Authorize(velletec, PASSWORD);
                Drive.Closed(velletec, settings);
                // Removal stores an empty AdminPassword, so later tests find nothing to remove.
                Assert.Equal("", helper.ReadAllSettings().AdminPassword);
            }
        }

        [Fact]
        public void ResetToDefaultsAsksThenResetsTheService()
        {
            RemovePassword();
            // SigQaEnabled false is the marker: the reset brings it back to true, which the last
            // assert reads.
            helper.SetSettings(new ScanSettings(helper).SetSigQaEnabled(false));
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Settings settings = OpenSettings(velletec, "tpExtras");
                Drive.Click(velletec, Page<Control>(settings, "configExtras", "bDefaultConfig"));
                // Answering No leaves the stored settings unchanged and Settings open.
                Drive.Answer(velletec, "bNo");
                Assert.False(helper.ReadAllSettings().SigQaEnabled);
                Drive.Click(velletec, Page<Control>(settings, "configExtras", "bDefaultConfig"));
                // Answered with OK, the service is reset and the Settings dialog closes.
                Drive.Answer(velletec);
                Drive.Closed(velletec, settings);
                Assert.True(helper.ReadAllSettings().SigQaEnabled);
            }
        }

        [Fact]
        public void LanguageDialogSwitchesEveryWindowsTexts()
        {
            using (RunningVelletec velletec = new RunningVelletec())
            {
                MainSettings page = RunningVelletec.Field<MainSettings>(Program.mainForm, "mainSettings");
                DorleriaNaviButton settingsButton = RunningVelletec.Field<DorleriaNaviButton>(Program.mainForm, "nbSettings");
                // The title read at start is expected again only under de, and must differ under
                // en.
                string german = velletec.Ui(() => settingsButton.TitelText);
                foreach (string language in new[] { "en", "de" })
                {
                    Drive.Click(velletec, RunningVelletec.Field<Control>(page, "lChangeLanguage"));
                    LanguageDialog dialog = Drive.Shown<LanguageDialog>(velletec);
                    // SelectedValue takes the culture code directly.
                    velletec.Ui(() => RunningVelletec.Field<ComboBox>(dialog, "cbLanguage").SelectedValue = language);
                    // Enter is OK.
                    Drive.Key(velletec, dialog, Keys.Enter);
                    Drive.Closed(velletec, dialog);
                    // Lang now reports the chosen culture as current.
                    Assert.True(Lang.IsCurrentLanguage(System.Globalization.CultureInfo.GetCultureInfo(language)));
                    Assert.Equal(language == "de", german == velletec.Ui(() => settingsButton.TitelText));
                    // The settings page's label follows Lang.Get in each language without
                    // reopening the main window.
                    Assert.Equal(Lang.Get("MainSettingsChangeSettings"), velletec.Ui(() => RunningVelletec.Field<Control>(page, "lChangeSettings").Text));
                }
            }
        }

        [Fact]
        public void LogViewerShowsTheServicesLogs()
        {
            DateTime last, next;
            bool failed;
            // An update run makes the service write logs/update.log; the test waits up to five
            // seconds, 50 tries of 100 ms, for the file.
            helper.StartUpdate();
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(service.DataDir, "logs", "update.log")); i++)
            {
                Thread.Sleep(100);
            }
            helper.GetUpdateTimes(out last, out next, out failed);
            using (RunningVelletec velletec = new RunningVelletec())
            {
                Drive.Click(velletec, RunningVelletec.Field<Control>(RunningVelletec.Field<MainSettings>(Program.mainForm, "mainSettings"), "lLogDialog"));
                ShowLog viewer = Drive.Shown<ShowLog>(velletec);
                ComboBox logs = RunningVelletec.Field<ComboBox>(viewer, "cbLogType");
                // The combo box is bound to data rows; each item's LogFile column holds the log's
                // base name.
                List<string> names = velletec.Ui(() => Enumerable.Range(0, logs.Items.Count).Select(i => (string)((System.Data.DataRowView)logs.Items[i])["LogFile"]).ToList());
                // The first entry's name is empty, the next two are update and CleanSystem, and at
                // least one more follows.
                Assert.Equal(new[] { "", "update", "CleanSystem" }, names.Take(3));
                Assert.True(names.Count > 3);
                // Skips the empty first entry, then compares each log's shown text with
                // logs/<name>.log, or with the no-report message where the service wrote no such
                // file.
                foreach (string name in names.Skip(1))
                {
                    string file = Path.Combine(service.DataDir, "logs", name + ".log");
                    // Selecting by value and reading the rich text box in one Ui call gives the
                    // text that this selection loaded.
                    string shown = velletec.Ui(() => { logs.SelectedValue = name; return RunningVelletec.Field<RichTextBox>(viewer, "rtbLogs").Text; });
                    Assert.Equal(File.Exists(file) ? File.ReadAllText(file).Trim() : Lang.Get("ShowLogEsKeinBerichtVorhanden"), shown.Trim());
                }
                // The update log exists, so at least one entry was compared with a real file
                // rather than with the no-report message.
                Assert.True(File.Exists(Path.Combine(service.DataDir, "logs", "update.log")));
                Drive.Click(velletec, RunningVelletec.Field<Control>(viewer, "bCancel"));
                Drive.Closed(velletec, viewer);
            }
        }
    }
}
