/*
 * Runs the settings page: a panel of link cards, grouped in table panels, whose visibility and
 * enabled state follow the licence and session held on Program, plus a browser control that shows
 * server-side setting modules in place of the cards. The constructor applies styles and calls
 * UpdateControls, which sets every text and, when a licence exists, calls loadScreen to choose the
 * MSAV or DORLERIA layout. A card click either opens a dialog through the main form or calls
 * ShowWebBrowser, which first secures a session through createSessionUserPass and may prompt for
 * credentials that UserPassDone turns into a session. SetHistory and lSettings_Click switch
 * between the browser view and the cards, sharing webBrowserActivated, curModule, waitWindow and
 * userPass.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace velletec
{

    /// <summary>
    /// UserControl for main settings view
    /// </summary>
    public partial class MainSettings : UserControl
    {
        /// <summary>
        /// Becomes true once a real page has loaded in webBrowser_Navigated and false again in
        /// lSettings_Click. loadScreenDORLERIA reads it to decide whether to show the browser or
        /// blank it.
        /// </summary>
        private bool webBrowserActivated = false;
        /// <summary>
        /// Created lazily by ShowWaitWindow and set back to null by HideWaitWindow, so null means
        /// no wait window is open.
        /// </summary>
        private SettingsWait waitWindow;
        /// <summary>
        /// Guards every read and write of waitWindow, so the create-or-reuse check and the
        /// close-and-clear step cannot interleave.
        /// </summary>
        private readonly object waitWindowSyncLock = new object();
        /// <summary>
        /// The last credentials dialog opened by createSessionUserPass. UserPassDone reads its
        /// tbUser and tbPassword and writes errors into it, so this must be set before UserPassDone
        /// runs.
        /// </summary>
        private UserPass userPass;
        /// <summary>
        /// Root breadcrumb entry, pushed once in the constructor; its click handler restores the
        /// card view.
        /// </summary>
        DorleriaLinkLabel lSettings = new DorleriaLinkLabel();
        /// <summary>
        /// Module of the last browser navigation, kept so webBrowser_Navigated can retry the same
        /// module after re-creating the session.
        /// </summary>
        private string curModule;

        /// <summary>
        /// constructor will change forecolor and font of some controls.
        /// </summary>
        public MainSettings()
        {
            // Layout is suspended across the style changes and the UpdateControls call and resumed
            // at the end, so layout runs once instead of after each property change.
            this.SuspendLayout();
            InitializeComponent();
            // These overrides come after InitializeComponent so they replace the designer values
            // for fonts and colours.
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            lSecuritySettings.ForeColor = DORLERIAStyle.TitleForeColor;
            lSecuritySettings.Font = DORLERIAStyle.TitleFont;
            lStatistics.ForeColor = DORLERIAStyle.TitleForeColor;
            lStatistics.Font = DORLERIAStyle.TitleFont;
            lEmail.ForeColor = DORLERIAStyle.TitleForeColor;
            lEmail.Font = DORLERIAStyle.TitleFont;
            lWebfilter.ForeColor = DORLERIAStyle.TitleForeColor;
            lWebfilter.Font = DORLERIAStyle.TitleFont;
            lStatus.Font = DORLERIAStyle.StatusTxtFont;

            // Browser and status panel start hidden; loadScreen, reached through UpdateControls,
            // may show the status panel again.
            webBrowser.Hide();
            pStatus.Visible = false;
            // When a licence exists this also runs loadScreen, so the licence-dependent layout is
            // already applied when the control is built.
            UpdateControls();

            // After clearing, the breadcrumb bar holds only the root entry; SetHistory pushes one
            // entry above it per opened module.
            bcHistory.clear();
            lSettings.Click += new System.EventHandler(this.lSettings_Click);
            bcHistory.push(lSettings);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Update controls - reload language
        /// </summary>
        public void UpdateControls()
        {
            // Every text is looked up by key, so calling this again after a language change
            // relabels all cards. DorleriaLabel titles take AntiAliasingText, while plain labels
            // and link labels take Text.
            lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("SettingsEinstellungen");

            //E-Mail
            lEmail.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilterTitle");
            lEmailInfo.Text = GuardxCsLib.Lang.Get("MainSettingsMailInfo");
            lVirusFilterSettings.Text = GuardxCsLib.Lang.Get("MainSettingsVirenfilter");
            lSpamFilterSettings.Text = GuardxCsLib.Lang.Get("MainSettingsSpamFilter");

            // Webfilter
            lWebfilter.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilter");
            lWebfilterInfo.Text = GuardxCsLib.Lang.Get("MainSettingsWebfilterInfo");
            lWebfilterBlackWhiteListSettings.Text = GuardxCsLib.Lang.Get("MainSettingsWebfilterVerwalten");
            lWebfilterTimeMangement.Text = GuardxCsLib.Lang.Get("MainSettingsWebfilterTiming");
            lWebfilterOnOff.Text = GuardxCsLib.Lang.Get("MainSettingsWebfilterEnable");
            lWebfilterPassword.Text = GuardxCsLib.Lang.Get("MainSettingsWebfilterPassword");

            // Staticstics
            lStatistics.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsStatisticTitle");
            lStatisticsInfo.Text = GuardxCsLib.Lang.Get("MainSettingsStatisticInfo");
            lShowStatistics.Text = GuardxCsLib.Lang.Get("MainSettingsShowStatistic");

            // Settings
            lSecuritySettings.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsGeneralSettings");
            lSecuritySettingsInfo.Text = GuardxCsLib.Lang.Get("MainSettingsGeneralSettingsInfo");
            lChangeSettings.Text = GuardxCsLib.Lang.Get("MainSettingsChangeSettings");

            // Language 
            lLanguageSettings.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsLanguageTitle");
            lLanguageSettingsInfo.Text = GuardxCsLib.Lang.Get("MainSettingsLanguageInfo");
            lChangeLanguage.Text = GuardxCsLib.Lang.Get("MainSettingsChangeLanguage");

            // Logs 
            lLogs.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsLogTitle");
            lLogsInfo.Text = GuardxCsLib.Lang.Get("MainSettingsLogInfo");
            lLogDialog.Text = GuardxCsLib.Lang.Get("MainSettingsShowLogs");

            // The root breadcrumb entry is relabelled too, because it is not part of the designer
            // layout.
            lSettings.Text = GuardxCsLib.Lang.Get("SettingsEinstellungen");

            // disable controls if not licensed
            if (Program.HasLicense)
            {
                // Only the licensed path calls loadScreen. Without a licence the statistics, mail
                // and webfilter groups are disabled, and the settings, language and logs groups
                // keep their current state.
                loadScreen();
            }
            else
            {
                tlpStatistics.Enabled = false;
                tlpEMail.Enabled = false;
                tlpWebfilter.Enabled = false;
            }
        }

        private void lSettings_Click(object sender, EventArgs e)
        {
            // Clearing the flag makes the next loadScreenDORLERIA blank the browser rather than
            // show the old page.
            webBrowserActivated = false;
            // Stop cancels a pending load, so a late Navigated event cannot bring the browser back
            // in front of the restored cards.
            webBrowser.Stop();
            webBrowser.Hide();
            webBrowser.Visible = false;
            bcHistory.Visible = false;
            pContent.Visible = true;
            // Undoes SetHistory, which moved the title to 80, and puts it back at the designer's
            // top 38 and height 36, just below the breadcrumb bar.
            lTitle.Top = 38;
            lTitle.Height = 36;
            lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("SettingsEinstellungen");
            // Paired with the push in SetHistory, removing the entry for the module that was open.
            bcHistory.pop();
        }

        private void tlp_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // Row 0 of every group is its title row. The line is drawn at Bottom minus 1 because
            // Bottom lies just past the cell, so a cell from y 0 to 35 gets its line at y 34,
            // inside the cell.
            if (e.Row == 0)
            {
                using (Pen a_pPen = new Pen(DORLERIAStyle.LightGrey, 1))
                {
                    e.Graphics.DrawLine(a_pPen,
                        new Point(e.CellBounds.Left, e.CellBounds.Bottom - 1),
                        new Point(e.CellBounds.Right, e.CellBounds.Bottom - 1)
                        );
                }
            }
            // While the breadcrumb bar is showing, also draws a line across the top edge at y 0,
            // as wide as this control.
            if (bcHistory.Visible)
            {
                using (Pen myPen = new Pen(DORLERIAStyle.LineDrawColor, 1))
                {
                    e.Graphics.DrawLine(myPen, new Point(0, 0), new Point(this.Width, 0));
                }
            }
        }

        /// <summary>
        /// pre-activation of the view - update status, controls and availability
        /// </summary>
        public override void loadScreen()
        {
            // If the licence is neither MSAV nor DORLERIA, every group except general settings is
            // disabled.
            if (Program.license.IsMSAV())
                loadScreenMSAV(Program.license);
            else if (Program.license.IsDORLERIA())
                loadScreenDORLERIA(Program.license);
            else
            {
                this.tlpLanguage.Enabled = false;
                this.tlpLogs.Enabled = false;

                tlpEMail.Enabled = false;
                tlpStatistics.Enabled = false;
                tlpWebfilter.Enabled = false;
            }
        }

        private void loadScreenDORLERIA(License license)
        {
            // With no session yet, the wait window stays up while loading continues; once a
            // session exists, the wait window is closed.
            if (Program.session == null)
                ShowWaitWindow();
            else
            {
                HideWaitWindow();
                // Only on the first open does a session with a non-null error code other than OK
                // open the credentials prompt. firstOpen is cleared before the prompt, so later
                // loads never prompt from here, and a null error code does not prompt.
                if (Program.session != null && Program.session.errorCode != null && Program.session.errorCode != "OK" && Program.firstOpen == true)
                {
                    Program.firstOpen = false;
                    createSessionUserPass(false);
                }
            }
            // A loaded module stays visible across reloads. Otherwise the browser is hidden and
            // sent to about:blank so the old page is dropped; webBrowser_Navigated ignores that
            // blank load.
            if (webBrowserActivated)
                webBrowser.Show();
            else
            {
                webBrowser.Hide();
                webBrowser.Navigate("about:blank");
            }

            // The language and logs groups sit at the same positions as the mail and statistics
            // groups, so each layout hides one pair and shows the other.
            this.tlpLanguage.Visible = false;
            this.tlpLogs.Visible = false;

            tlpEMail.Visible = true;
            tlpWebfilter.Visible = true;
            tlpStatistics.Visible = true;

            // Demo, full and any other licence state each set the group states and the status line
            // in their own branch.
            if (license.IsDemoLicense())
            {
                tlpStatistics.Enabled = false;
                tlpEMail.Enabled = false;
                tlpWebfilter.Enabled = false;
                pStatus.Visible = true;
                lStatus.ForeColor = DORLERIAStyle.Black;
                lStatus.AntiAliasingText = "Demoversion";
                pbStatus.Image = Properties.Resources.warning_icon;
            }
            else if (license.IsFullLicense())
            {
                // A full licence always enables the statistics and mail groups. The webfilter
                // group depends on the session checks below.
                tlpStatistics.Enabled = true;
                lStatistics.Enabled = true;
                lStatisticsInfo.Enabled = true;
                lShowStatistics.Enabled = true;

                tlpEMail.Enabled = true;
                lEmail.Enabled = true;
                lEmailInfo.Enabled = true;
                lSpamFilterSettings.Enabled = true;
                lVirusFilterSettings.Enabled = true;
                pStatus.Visible = false;
                // With a missing, code-less or non-OK session the warning is shown and
                // tlpWebfilter keeps whatever Enabled state it had before.
                if (Program.session == null || Program.session.errorCode == null || Program.session.errorCode != "OK")
                {
                    pStatus.Visible = true;
                    lStatus.ForeColor = DORLERIAStyle.Black;
                    lStatus.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsMissingCustomerData");
                    pbStatus.Image = Properties.Resources.warning_icon;
                }
                else if (Program.session != null && Program.session.parentalControl != null && Program.session.parentalControl > 0)
                {
                    tlpWebfilter.Enabled = true;
                    lWebfilter.Enabled = true;
                    lWebfilterInfo.Enabled = true;
                    lWebfilterBlackWhiteListSettings.Enabled = true;
                    lWebfilterTimeMangement.Enabled = true;
                    lWebfilterOnOff.Enabled = true;
                    lWebfilterPassword.Enabled = true;
                    Program.protoHelper?.WriteToServiceLog(common.LogLevel.Info, "Webfilter/parental control included in license");
                }
                else
                {
                    Program.protoHelper?.WriteToServiceLog(common.LogLevel.Info, "Webfilter/parental control not included in license, disabling feature");
                    tlpWebfilter.Enabled = false;
                }
            }
            else
            {
                // Any licence state other than demo or full disables the three groups and shows
                // the invalid licence text in red.
                tlpStatistics.Enabled = false;
                tlpEMail.Enabled = false;
                tlpWebfilter.Enabled = false;
                pStatus.Visible = true;
                lStatus.ForeColor = DORLERIAStyle.WarningRed;
                lStatus.AntiAliasingText = GuardxCsLib.Lang.Get("InvalidLicense");
                pbStatus.Image = Properties.Resources.warning_icon;
            }
        }

        private void loadScreenMSAV(License license)
        {
            // The status panel is hidden first and comes back only for an invalid licence below.
            pStatus.Visible = false;

            webBrowser.Hide();
            webBrowser.Navigate("about:blank");

            // Mirror image of the DORLERIA layout: the language and logs groups take the slots of
            // the mail and statistics groups.
            tlpEMail.Visible = false;
            tlpStatistics.Visible = false;
            tlpWebfilter.Visible = false;

            this.tlpLanguage.Visible = true;
            this.tlpLogs.Visible = true;

            // Demo and full both count as valid here. No group's Enabled state is changed, so
            // groups disabled earlier by loadScreen stay disabled.
            if (!license.IsFullLicense() && !license.IsDemoLicense())
            {
                pStatus.Visible = true;
                lStatus.ForeColor = DORLERIAStyle.WarningRed;
                lStatus.AntiAliasingText = GuardxCsLib.Lang.Get("InvalidLicense");
                pbStatus.Image = Properties.Resources.warning_icon;
            }
        }

        /// <summary>
        /// The lock makes sure only one SettingsWait instance exists. Later calls reuse that
        /// instance, unless its Back button has closed it, and show it again through the main form.
        /// </summary>
        private void ShowWaitWindow()
        {
            lock (waitWindowSyncLock)
            {
                // A window that was disposed, for example after being closed, cannot be shown
                // again, so a new one is created in its place.
                if (waitWindow == null || waitWindow.IsDisposed)
                {
                    waitWindow = new SettingsWait();
                }
                // Without a main form the window is created or kept but not shown.
                if (Program.mainForm != null)
                {
                    Program.mainForm.ShowDisableWindow(waitWindow, false);
                }
            }
        }

        private void HideWaitWindow()
        {
            lock (waitWindowSyncLock)
            {
                // When no window exists, nothing happens, so a second call in a row has no effect.
                if (waitWindow != null)
                {
                    waitWindow.Close();
                    // Setting the field to null makes the next ShowWaitWindow create a new
                    // instance.
                    waitWindow = null;
                    Program.mainForm.HideDisableWindow();
                }
            }
        }

        private bool ShowWebBrowser(String module, bool useSessionByUserPass, bool browser)
        {
            // The wait cursor covers the session check, which can open dialogs, and is reset on
            // both return paths.
            this.Cursor = Cursors.WaitCursor;
            // When this returns false, no navigation happens and callers skip their title and
            // breadcrumb changes.
            if (createSessionUserPass(useSessionByUserPass) == true)
            {
                // With browser false only the session is checked; the webfilter callers then open
                // their own dialog instead of a page.
                if (browser)
                {
                    // Saved before navigating so a failed-authentication page can be retried with
                    // the same module.
                    curModule = module;
                    webBrowser.Stop();

                    // The URL is the link plus the session id plus the module. For session id 42
                    // and module get_statistikIndex it ends in 42&module=get_statistikIndex. The
                    // fourth argument is sent as additional request headers, and _self loads the
                    // page into this control.
                    webBrowser.Navigate(GuardxCsLib.Globals.DorleriaWebSettingsLink + Program.session.sessionID.ToString() + "&module=" + module, "_self", null, GuardxCsLib.Globals.DorleriaUserAgent);
                }
                this.Cursor = Cursors.Default;
                return true;
            }
            else
            {
                this.Cursor = Cursors.Default;
                return false;
            }
        }

        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Uri reports about:blank with the path blank, so the blanking navigation from
            // loadScreen never shows the browser or sets the flag.
            if (webBrowser.Url.AbsolutePath.Equals("blank"))
            {
                return;
            }

            // workaround... maybe the session has already been expired...
            if (webBrowser.DocumentTitle.Contains("Authentifizierung fehlgeschlagen"))
            {
                // A page whose title reports failed authentication causes a new session and a
                // retry of curModule with browser true. The retry does not request a
                // credentials-based session.
                Program.CreateSession();
                ShowWebBrowser(curModule, false, true);
            }

            // The browser is placed on top so it covers the title area and the hidden card panel.
            webBrowser.Show();
            webBrowser.BringToFront();
            webBrowser.Visible = true;
            // Being set here means loadScreenDORLERIA shows the browser again on the next load,
            // rather than blanking it.
            webBrowserActivated = true;
        }

        private bool createSessionUserPass(bool useSessionByUserPass)
        {
            // Without any session, a connecting notice is shown and false is returned, which is
            // also what keeps ShowWebBrowser from reading Program.session.
            if (Program.session == null)
            {
                Messagebox messageBox = new Messagebox(GuardxCsLib.Lang.Get("SettingsEinstellungen"), GuardxCsLib.Lang.Get("Hinweis"), GuardxCsLib.Lang.Get("MainSettingsConnecting"), Messagebox.MessageType.Warning);
                Program.mainForm.ShowDisableWindow(messageBox, true);
                Program.mainForm.HideDisableWindow();
                return false;
            }

            // If a credentials-based session is required but the current one is not, the user is
            // always prompted. Otherwise the prompt only appears when the current session is not
            // OK.
            if (useSessionByUserPass == true && Program.sessionByUserPass == false)
            {
                // A session already marked INVALID_USER ends with an error message instead of a
                // prompt.
                if (Program.session.errorCode != null && Program.session.errorCode == "INVALID_USER")
                {
                    Messagebox messageBox = new Messagebox(GuardxCsLib.Lang.Get("SettingsEinstellungen"), GuardxCsLib.Lang.Get("Error"), GuardxCsLib.Lang.Get("MainSettingsUserNotFound"), Messagebox.MessageType.Error);
                    Program.mainForm.ShowDisableWindow(messageBox, true);
                    Program.mainForm.HideDisableWindow();
                    return false;
                }
                // Kept in the field because UserPassDone reads its text boxes. Only an OK dialog
                // result counts as success.
                userPass = new UserPass(Program.mainForm, useSessionByUserPass, this);
                DialogResult result = Program.mainForm.ShowDisableWindow(userPass, true);
                Program.mainForm.HideDisableWindow();
                if (result == DialogResult.OK)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                // A session with error code OK returns true at once. For example, when a
                // credentials session is required and already exists with OK, no dialog opens.
                if (Program.session.errorCode == null || Program.session.errorCode != "OK")
                {
                    if (Program.session.errorCode != null && Program.session.errorCode == "INVALID_USER")
                    {
                        Messagebox mBox = new Messagebox(GuardxCsLib.Lang.Get("SettingsEinstellungen"), GuardxCsLib.Lang.Get("Error"), GuardxCsLib.Lang.Get("MainSettingsUserNotFound"), Messagebox.MessageType.Error);
                        Program.mainForm.ShowDisableWindow(mBox, true);
                        Program.mainForm.HideDisableWindow();
                        return false;
                    }
                    userPass = new UserPass(Program.mainForm, useSessionByUserPass, this);
                    DialogResult result = Program.mainForm.ShowDisableWindow(userPass, true);
                    Program.mainForm.HideDisableWindow();
                    if (result == DialogResult.OK)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return true;
            }
        }

        public bool UserPassDone(bool useSessionByUserPass)
        {
            // The licence is built fresh from protoHelper rather than taken from Program.license.
            // An MSAV licence reports success without creating any session.
            License license = new License(Program.protoHelper);
            if (license.IsMSAV())
            {
                return true;
            }

            // Same split as createSessionUserPass: either a required credentials-based session is
            // missing, or the current session is not OK.
            if (useSessionByUserPass == true && Program.sessionByUserPass == false)
            {
                // Without a SOAP client, false is returned and no message is shown.
                if (Program.soapClient == null)
                    return false;
                DorleriaSession newSession = null;
                try
                {

                    // An exception is replaced by a new DorleriaSession, so any failure is handled
                    // by the errorCode checks below.
                    newSession = Program.soapClient.createSession(Program.Serialnumber, Program.Sid, userPass.tbUser.Text, userPass.tbPassword.Text);
                }
                catch
                {
                    newSession = new DorleriaSession();
                }

                // Only an OK result replaces Program.session and marks it as credentials-based.
                // Invoke then runs the main form's delegate with 0 and an empty string on the main
                // form's thread.
                if (newSession.errorCode != null)
                {
                    if (newSession.errorCode == "OK")
                    {
                        Program.session = newSession;
                        Program.sessionByUserPass = true;
                        Program.mainForm.Invoke(Program.mainForm.m_DelegatePipeWatcherThread, 0, "");
                        return true;
                    }
                    else if (newSession.errorCode == "NOT_AUTH")
                    {
                        // The server message is shown first. It is replaced by a localized one
                        // when it contains a known username or password phrase, which also passes
                        // the matching text box.
                        userPass.setErrorMessage(newSession.errorMessage, null);
                        if (newSession.errorMessage.Contains("No service credential found for username"))
                        {
                            userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsWrongUsername"), userPass.tbUser);
                        }
                        else if (newSession.errorMessage.Contains("password is invalid"))
                        {
                            userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsWrongPassword"), userPass.tbPassword);
                        }
                        return false;
                    }
                    else if (newSession.errorCode == "WRONG_LICENSE")
                    {
                        // WRONG_LICENSE and any other code only set a message and end at the final
                        // return false.
                        userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsWrongLicense"), null);
                    }
                    else
                    {
                        userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsConnectionError"), null);
                    }
                }
                else
                {
                    userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsConnectionError"), null);
                }
                return false;
            }
            else
            {
                // Unlike the first path, the result is written straight into Program.session, so a
                // failed attempt replaces the current session.
                if (Program.session.errorCode == null || Program.session.errorCode != "OK")
                {
                    if (Program.soapClient == null)
                        return false;
                    try
                    {
                        // This ServicePointManager setting is process-wide and limits later
                        // connections in the process to TLS 1.1 and 1.2.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                        Program.session = Program.soapClient.createSession(Program.Serialnumber, Program.Sid, userPass.tbUser.Text, userPass.tbPassword.Text);
                    }
                    catch (Exception)
                    {
                        Program.session = new DorleriaSession();
                    }
                    if (Program.session.errorCode != null)
                    {
                        if (Program.session.errorCode == "OK")
                        {
                            Program.sessionByUserPass = true;
                            Program.mainForm.Invoke(Program.mainForm.m_DelegatePipeWatcherThread, 0, "");
                            return true;
                        }
                        else if (Program.session.errorCode == "NOT_AUTH")
                        {
                            // Here NOT_AUTH gets one general wrong-user-data message, with no
                            // split between username and password.
                            userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsWrongUserdata"), null);
                        }
                        else if (Program.session.errorCode == "WRONG_LICENSE")
                        {
                            userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsWrongLicense"), null);
                        }
                        else
                        {
                            userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsConnectionError"), null);
                        }
                    }
                    else
                    {
                        userPass.setErrorMessage(GuardxCsLib.Lang.Get("MainSettingsConnectionError"), null);
                    }

                    return false;
                }
                else
                    return true;
            }
        }

        private void SetHistory(String text)
        {
            // Switches to the browser view. The breadcrumb bar appears, the cards hide, and the
            // title moves to 80, below the bar that spans y 1 to 41.
            bcHistory.Visible = true;
            pContent.Visible = false;
            lTitle.Top = 80;
            Label lBack = new Label();
            lBack.Text = text;
            // A plain label is pushed as the module's breadcrumb. It is removed again by the pop
            // in lSettings_Click.
            bcHistory.push(lBack);
        }

        private void lChangeSettings_Click(object sender, EventArgs e)
        {
            // Dialogs are opened through the main form, and HideDisableWindow follows the show
            // call each time.
            Settings a_pSettings = new Settings();
            Program.mainForm.ShowDisableWindow(a_pSettings, true);
            Program.mainForm.HideDisableWindow();
        }

        private void lSpamFilterSettings_Click(object sender, EventArgs e)
        {
            // The mail and statistics modules accept any OK session, while the webfilter modules
            // pass true and require a credentials-based session.
            if (ShowWebBrowser("get_keywordfilter", false, true))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsSpamFilter");
                SetHistory("Spamfilter");
            }
        }

        private void lVirusFilterSettings_Click(object sender, EventArgs e)
        {
            if (ShowWebBrowser("get_dorleriaVirenchecker", false, true))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsVirenfilter");
                SetHistory("Virenfilter");
            }
        }

        private void lShowStatistics_Click(object sender, EventArgs e)
        {
            if (ShowWebBrowser("get_statistikIndex", false, true))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsStatisticTitle");
                // The breadcrumb uses the link's own localized text, while the two mail modules
                // push fixed words.
                SetHistory(lShowStatistics.Text);
            }
        }

        private void lChangeLanguage_Click(object sender, EventArgs e)
        {
            LanguageDialog a_pLanguageDialog = new LanguageDialog();
            Program.mainForm.ShowDisableWindow(a_pLanguageDialog, true);
            Program.mainForm.HideDisableWindow();
        }


        private void lWebfilterBlackWhiteListSettings_Click(object sender, EventArgs e)
        {
            // The wait window covers the session check and navigation and is hidden after both
            // success and failure.
            ShowWaitWindow();
            if (ShowWebBrowser("get_parental_manage_blackwhitelist", true, true))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilterVerwalten");
                SetHistory(lWebfilterBlackWhiteListSettings.Text);
            }
            HideWaitWindow();
        }

        private void lWebfilterTimeMangement_Click(object sender, EventArgs e)
        {
            ShowWaitWindow();
            // Passing browser false only checks the session, and the time settings then open as a
            // dialog instead of a page.
            if (ShowWebBrowser("get_parental_manage_time", true, false))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilterTiming");
                WebfilterTimeMangement a_Webfilter = new WebfilterTimeMangement();
                Program.mainForm.ShowDisableWindow(a_Webfilter, true);
                Program.mainForm.HideDisableWindow();
            }
            HideWaitWindow();
        }

        private void lWebfilterOnOff_Click(object sender, EventArgs e)
        {
            ShowWaitWindow();
            // Same pattern as the time settings: session check only, then the on/off dialog.
            if (ShowWebBrowser("get_parental_onoff", true, false))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilterEnable");
                WebfilterOnOff a_Webfilter = new WebfilterOnOff();
                Program.mainForm.ShowDisableWindow(a_Webfilter, true);
                Program.mainForm.HideDisableWindow();
            }
            HideWaitWindow();
        }

        private void lWebfilterPassword_Click(object sender, EventArgs e)
        {
            ShowWaitWindow();
            // Same pattern again, opening the password dialog once a credentials-based session
            // exists.
            if (ShowWebBrowser("get_parental_password", true, false))
            {
                lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("MainSettingsWebfilterPassword");
                WebfilterPassword a_WebfilterPassword = new WebfilterPassword();
                Program.mainForm.ShowDisableWindow(a_WebfilterPassword, true);
                Program.mainForm.HideDisableWindow();
            }
            HideWaitWindow();
        }

        private void lLogDialog_Click(object sender, EventArgs e)
        {
            // The log dialog opens through the main form without any session or licence check.
            ShowLog a_pLog = new ShowLog(false);
            Program.mainForm.ShowDisableWindow(a_pLog, true);
            Program.mainForm.HideDisableWindow();
        }

    }
}
