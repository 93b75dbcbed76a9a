/*
 * Main window of the desktop client: a borderless 1024x768 form whose navigation buttons swap page
 * controls into a content panel, and which stays in sync with a background service. Service and
 * pipe notifications arrive as private window messages in WndProc, which reacts at once to some
 * (close, pipe error, context menu, update) and hands the rest through Invoke to
 * PipeWatcherThreadMethod, where status texts, navigation warnings and page texts are refreshed.
 * At startup the constructor wires the pipe watcher to this window's handle, Load picks the first
 * page from the command-line keyword, and Shown may start a scan. Dialogs are shown over a grey
 * overlay panel: ShowDisableWindow raises the overlay and the dialog, and callers then call
 * HideDisableWindow to remove it. The static Program.closeWithoutAsking flag, set by several
 * message cases, decides in FormClosing whether an open scan details window blocks closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using velletec.Properties;
using common;
using GuardxCsLib;
using mguardxlib;

namespace velletec
{
    /// <summary>
    /// The constructor stores the instance in the static mainform field, so the message handlers
    /// reach the form through that field.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Same layout as the Win32 MARGINS structure that DwmExtendFrameIntoClientArea reads, with
        /// the fields in left, right, top, bottom order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        private readonly System.Drawing.Text.PrivateFontCollection pfc = new System.Drawing.Text.PrivateFontCollection();

        /// <summary>
        /// Set again each time CreateParams is read, which happens when the window handle is
        /// created. WM_PAINT reads it to decide whether to call the desktop window manager.
        /// </summary>
        private bool m_aeroEnabled;

        private const int WM_PAINT = 0x000F;
        private const int WM_NCPAINT = 0x0085;
        private const int WM_ACTIVATEAPP = 0x001C;

        private const int WM_NCHITTEST = 0x84;

        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        private const int WS_MINIMIZEBOX = 0x00020000;
        private const int CS_DBLCLKS = 0x8;
        private const int CS_DROPSHADOW = 0x00020000;

        internal const int WM_QUERYENDSESSION = 0x0011;
        internal const int WM_ENDSESSION = 0x0016;

        /// <summary>
        /// Private message numbers at or above WM_USER (1024) that arrive at this window's handle,
        /// which the constructor hands to the pipe watcher and the pipe client. Both sides must use
        /// the same values.
        /// </summary>
        internal const int WM_INFOPIPE_CONTEXTMENU_CLICK = 1091;
        internal const int WM_INFOPIPE_CLOSEWINDOW_DORLERIA = 1280;
        private const int WM_INFOPIPE_SERVICESTATUSCHANGED = 1281;
        private const int WM_INFOPIPE_PIPE_IO_ERROR = 1283;
        private const int WM_INFOPIPE_OPEN_ABOUT_TAB = 1284;
        private const int WM_INFOPIPE_SIGNATURES_REPAIRED = 1285;
        internal const int WM_INFOPIPE_UPDATE_NOW = 1286;

        /// <summary>
        /// Service and pipe messages arrive here as plain window messages. Every case falls through
        /// to base.WndProc afterwards, so the default handling still runs; only the hit test runs it
        /// first.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        // Runs on every paint while composition is on, so the rendering policy and
                        // the one-pixel frame extension are reapplied whenever the window
                        // repaints.
                        if (m_aeroEnabled)
                        {
                            int attrValue = 0x2;
                            DwmSetWindowAttribute(Handle, 2, ref attrValue, 4);
                            var margins = new MARGINS
                            {
                                bottomHeight = 1,
                                leftWidth = 1,
                                rightWidth = 1,
                                topHeight = 1
                            };
                            DwmExtendFrameIntoClientArea(Handle, ref margins);
                        }
                        break;
                    }

                case WM_INFOPIPE_SERVICESTATUSCHANGED:
                    {
                        // Invoke on a disposed form would throw, so status messages that arrive
                        // while the form is being torn down are dropped.
                        if (IsDisposed || mainform.IsDisposed || mainform.Disposing) { break; }

                        // Only the status codes 1, 2, 4 and 11 are passed through unchanged. Any
                        // other wParam reaches PipeWatcherThreadMethod as 0 and takes its default
                        // branch (full refresh and license reload). For example, wParam 7 would
                        // arrive as 0.
                        if (m.WParam == (IntPtr)1)
                            mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 1, "");
                        else if (m.WParam == (IntPtr)2)
                            mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 2, "");
                        else if (m.WParam == (IntPtr)4)
                            mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 4, "");
                        else if (m.WParam == (IntPtr)11)
                            mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 11, "");
                        else
                            mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 0, "");
                        break;
                    }

                case WM_INFOPIPE_OPEN_ABOUT_TAB:
                    // The message number itself serves as the id, and PipeWatcherThreadMethod has
                    // a matching case that opens the Buy page.
                    mainform.Invoke(mainform.m_DelegatePipeWatcherThread, WM_INFOPIPE_OPEN_ABOUT_TAB, "");
                    break;

                case WM_INFOPIPE_CLOSEWINDOW_DORLERIA:
                    // The flag must be set before Close, because FormClosing reads it and then
                    // closes the scan details window instead of asking.
                    Program.closeWithoutAsking = true;
                    Close();
                    break;

                case WM_QUERYENDSESSION:
                    // A result of 1 allows the session to end. The flag is set already here, so
                    // that a close during shutdown does not stop at the scan details prompt.
                    m.Result = (IntPtr)(1);
                    Program.closeWithoutAsking = true;
                    break;

                // A true wParam means the session is ending, so the window is closed without asking,
                // even if a scan details window is still open. False means the end was cancelled.
                case WM_ENDSESSION:
                    m.Result = (IntPtr)(0);
                    Program.closeWithoutAsking = m.WParam != IntPtr.Zero;
                    if (Program.closeWithoutAsking)
                        Close();
                    break;

                case WM_INFOPIPE_PIPE_IO_ERROR:
                    // The flag keeps the error box from appearing a second time. The
                    // signatures-repaired case in PipeWatcherThreadMethod clears it again.
                    if (!fPipeIOErrorShown)
                    {
                        fPipeIOErrorShown = true;
                        Messagebox mb = new Messagebox(Program.ProductName, Lang.Get("Error"), Lang.Get("ProgrammKeineVerbindungService"), Messagebox.MessageType.Error);
                        // ShowDisableWindow shows the box modally over the overlay and returns
                        // once it is dismissed, and HideDisableWindow then removes the overlay.
                        // The same pair is used wherever a message box is shown.
                        Program.mainForm.ShowDisableWindow(mb, true);
                        Program.mainForm.HideDisableWindow();
                        Program.closeWithoutAsking = true;
                        Close();
                    }
                    break;

                case WM_INFOPIPE_CONTEXTMENU_CLICK:
                    // Context menu item numbers map to pages: 1 scan, 2 quarantine, and both 3 and
                    // 4 guard. Other values are ignored.
                    if (m.WParam == (IntPtr)1)
                        nbScan.PerformClick();
                    else if (m.WParam == (IntPtr)2)
                        nbQuarantine.PerformClick();
                    else if (m.WParam == (IntPtr)3)
                        nbGuard.PerformClick();
                    else if (m.WParam == (IntPtr)4)
                        nbGuard.PerformClick();
                    break;

                case WM_INFOPIPE_UPDATE_NOW:
                    nbGuard.PerformClick();
                    // The guard page is selected before the update starts.
                    Program.protoHelper.StartUpdate();
                    break;

                // The base window procedure answers first, so its result does not replace the
                // caption.
                case WM_NCHITTEST:
                    base.WndProc(ref m);
                    // Reporting HT_CAPTION for every point of the form itself lets the system move
                    // the window by dragging any area not covered by a child control.
                    m.Result = (IntPtr)HT_CAPTION;
                    return;
            }

            base.WndProc(ref m);
        }

        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int
            attrValue, int attrSize);

        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        /// <summary>
        /// Runs when the handle is created. The minimize box style lets the borderless window be
        /// minimized from the taskbar, and CS_DROPSHADOW asks for a class drop shadow.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                m_aeroEnabled = CheckAeroEnabled();

                CreateParams cp = base.CreateParams;
                cp.Style |= WS_MINIMIZEBOX;
                cp.ClassStyle = cp.ClassStyle | CS_DBLCLKS | CS_DROPSHADOW;
                return cp;
            }
        }

        public bool CheckAeroEnabled()
        {
            // The desktop window manager exists only from major version 6 on, so older systems
            // report false without loading dwmapi. The returned HRESULT is not checked: if the
            // query fails, enabled stays 0 and the result is false.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                int enabled = 0;
                DwmIsCompositionEnabled(ref enabled);
                return (enabled == 1);
            }
            return false;
        }

        /// <summary>
        /// Minimizing switches to a sizable border, hides the overlay and clears resizing. The next
        /// restore then switches back to no border, forces a 1024x768 client area, and shows any
        /// recorded dialog again without modality. After that restore, resizing stays true until
        /// the next minimize, so later Normal-state resizes return early.
        /// </summary>
        private void CMainForm_Resize(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.pDisabledPanel.Hide();
                resizing = false;
            }
            else if (this.WindowState == FormWindowState.Normal)
            {
                if (resizing)
                {
                    return;
                }
                // Set first: the border style and size below raise Resize again.
                resizing = true;

                this.FormBorderStyle = FormBorderStyle.None;
                this.ClientSize = new Size(1024, 768);

                if (dialog != null)
                {
                    ShowDisableWindow(dialog, false);
                }
            }
        }

        #region member-variables

        //singleton
        public static MainForm mainform;

        public antivirus.PipeWatcher pipeWatcher;

        // mainform
        private CMainViruslist mainQuarantine;

        public MainScan mainScan;
        public MainGuard mainGuard;
        private MainSettings mainSettings;
        private MainBuy mainBuy;
        private MainContact mainContact;

        // member
        private Point startPoint = new Point(0, 0);

        private List<string> argv;
        private ScanInfo scanInfo;
        private License license;
        /// <summary>
        /// Wraps PipeWatcherThreadMethod so that WndProc can run it through Invoke.
        /// </summary>
        public DelegatePipeWatcherThread m_DelegatePipeWatcherThread;
        /// <summary>
        /// Set by message id 7 in PipeWatcherThreadMethod. Load waits on it for at most two seconds
        /// after starting the pipe watcher.
        /// </summary>
        public ManualResetEvent m_WaitForListenerEvent;

        /// <summary>
        /// The dialog currently shown modally over the overlay, or null when there is none.
        /// ShowDisableWindow uses it to nest a second dialog inside the first, and Resize uses it
        /// to show the dialog again after a restore.
        /// </summary>
        private Form dialog;
        /// <summary>
        /// True from MouseDown to MouseUp on the title bar. Title_MouseMove moves the window only
        /// while it is set.
        /// </summary>
        private bool drag;

        private bool fPipeIOErrorShown;
        private bool resizing;

        private System.ComponentModel.IContainer components;
        private DisabledPanel pDisabledPanel;
        private System.Windows.Forms.Panel pLogo;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel pTitleContainer;
        private System.Windows.Forms.Panel pTitle;
        private DorleriaLabel lTitle;
        private System.Windows.Forms.Panel pNavi;
        private DorleriaNaviButton nbGuard;
        private DorleriaNaviButton nbScan;
        private DorleriaNaviButton nbQuarantine;
        private DorleriaNaviButton nbSettings;
        private DorleriaNaviButton nbBuy;
        private DorleriaNaviButton nbContact;
        private System.Windows.Forms.Timer timerNop;
        private System.Windows.Forms.SaveFileDialog saveSupportFile;
        private System.Windows.Forms.Panel pContent;
        private DorleriaTitleBar tbbTitleBar;
        private System.Windows.Forms.Label lPoweredByRaltano;
        private System.Windows.Forms.Panel pPowerdByRaltano;
        #endregion member-variables

        #region constructor

        /// <summary>
        /// Reading Handle below creates the window handle, which runs CreateParams and overwrites
        /// the false written here with the real composition state. The license field must exist
        /// before UpdateControls runs, because UpdateControls reads it.
        /// </summary>
        public MainForm(string[] argv, ScanInfo scanInfo)
        {
            mainform = this;
            m_aeroEnabled = false;   // variable for Aero state

            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            this.SetStyle(ControlStyles.Opaque, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            this.UpdateStyles();
            this.SuspendLayout();

            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lTitle.Font = DORLERIAStyle.MainHeaderFont;
            lTitle.AntiAliasingText = Lang.Get("A1_Titel");
            nbGuard.TitelFont = DORLERIAStyle.NaviFont;
            nbScan.TitelFont = DORLERIAStyle.NaviFont;
            nbQuarantine.TitelFont = DORLERIAStyle.NaviFont;
            nbSettings.TitelFont = DORLERIAStyle.NaviFont;
            nbBuy.TitelFont = DORLERIAStyle.NaviFont;
            nbContact.TitelFont = DORLERIAStyle.NaviFont;

            Icon = Program.MainIcon;
            // The form starts topmost so that it comes to the front on its first appearance. Shown
            // turns this off again.
            TopMost = true;

            this.ResumeLayout(false);
            this.PerformLayout();

            mainQuarantine = new CMainViruslist(Program.protoHelper);
            mainGuard = new MainGuard();
            mainScan = new MainScan(Program.protoHelper);
            mainSettings = new MainSettings();
            mainBuy = new MainBuy();
            mainContact = new MainContact();

            // Load and Shown read argv[0], so the argument array needs at least one element.
            this.argv = new List<string>(argv);
            this.scanInfo = scanInfo;

            m_WaitForListenerEvent = new ManualResetEvent(false);
            pipeWatcher = new antivirus.PipeWatcher(Handle, Program.pipeClient, PipeWatcherThreadMethod);

            m_DelegatePipeWatcherThread = new DelegatePipeWatcherThread(PipeWatcherThreadMethod);

            Program.pipeClient.SetEventHWND(Handle);

            license = new License(Program.protoHelper);

            UpdateControls();
        }

        #endregion constructor

        #region event-handling

        /// <summary>
        /// Updates all controls from outside this aonsecurity. 
        /// This is helpful when a translation changes for example.
        /// </summary>
        private void UpdateControls()
        {
            nbGuard.TitelText = Lang.Get("NaviButtonGuard");
            nbScan.TitelText = Lang.Get("NaviButtonScan");
            nbQuarantine.TitelText = Lang.Get("NaviButtonQuarantaene");
            nbSettings.TitelText = Lang.Get("NaviButtonSettings");
            nbBuy.TitelText = Lang.Get("NaviButtonBuy");
            nbContact.TitelText = Lang.Get("NaviButtonContact");

            // The check for a missing license comes before the demo check, so a missing license
            // sets the invalid-license title even if the demo test would also be true.
            if (license.IsNoLicense())
            {
                Text = Program.ProductName + " - " + Lang.Get("InvalidLicenseTitle");
            }
            else if (license.IsDemoLicense())
            {
                Text = Program.ProductName + " - " + Lang.Get("DemoLicense");
            }
            else
            {
                Text = Program.ProductName;
            }
        }

        private void CMainForm_Load(object sender, EventArgs e)
        {
            SuspendLayout();

            pipeWatcher.Start();
            // Returns after at most two seconds even if the listener-ready message never sets the
            // event, so startup continues without it.
            m_WaitForListenerEvent.WaitOne(TimeSpan.FromSeconds(2), true);
            // Keywords are compared in upper case, so any casing matches. Checking a navigation
            // button raises naviButton_CheckedChanged, which loads that page. An unknown keyword
            // falls back to the guard page.
            if (argv[0].ToUpper() == "SHOWVIRUSSCAN" || argv[0].ToUpper() == "SCAN")
            {
                nbScan.Checked = true;
            }
            else if (argv[0].ToUpper() == "SHOWAUTOUPDATE")
            {
                nbGuard.Checked = true;
                // An optional second argument UPDATENOW starts an update right away, in addition
                // to opening the guard page.
                if (argv.Count > 1 && argv[1].ToUpperInvariant() == "UPDATENOW")
                {
                    Program.protoHelper.StartUpdate();
                }
            }
            else if (argv[0].ToUpper() == "VIRUSFOUND" || argv[0].ToUpper() == "VIRUSFOUND_TOASTONLY" ||
                     argv[0].ToUpper() == "INFECTED")
            {
                nbQuarantine.Checked = true;
            }
            else if (argv[0].ToUpper() == "SHOWLICENSEANDQUIT")
            {
                // OK leads to the Buy page when the window is shown; anything else quits.
                Program.ShowLicenseDialog(true);
            }
            else
            {
                nbGuard.Checked = true;
            }
            PerformLayout();
            ResumeLayout(false);
            timerNop.Start();
        }

        private void CMainForm_Shown(object sender, EventArgs e)
        {
            TopMost = false;
            pDisabledPanel.Hide();

            // Unlike Load, this comparison is case-sensitive, so only the exact keyword "SCAN"
            // starts a scan here. Program.fShowLicense opens the Buy page whatever the argument
            // is.
            if (argv[0] == "SCAN")
            {
                // scanInfo may already have come from the constructor. Otherwise it is parsed from
                // argv, and a parse failure is logged and reported, and no scan starts.
                if (scanInfo == null)
                {
                    try
                    {
                        scanInfo = new ScanInfo(argv);
                    }
                    catch (InvalidOperationException ex)
                    {
                        Program.protoHelper.WriteToServiceLog(LogLevel.Info, "MainForm: " + ex.Message);
                        Messagebox mb = new Messagebox(Lang.Get("Scan"), Lang.Get("Error"), Lang.Get("MainScanNichtGestartet"), Messagebox.MessageType.Error);
                        ShowDisableWindow(mb, true);
                        HideDisableWindow();
                        return;
                    }
                }
                // scanInfo is set by now, so Scan skips its own parsing.
                Scan();
            }
            else if (argv[0] == "SHOWLICENSE" || Program.fShowLicense)
            {
                nbBuy.Checked = true;
            }
        }

        /// <summary>
        /// Starts an on-demand scan with preset settings. This is used for scans from the Windows Explorer context menu.
        /// </summary>
        public void Scan()
        {
            // The same parsing as in Shown, but a failure is reported with a standard message box
            // and no overlay.
            if (scanInfo == null)
            {
                try
                {
                    scanInfo = new ScanInfo(argv);
                }
                catch (InvalidOperationException ex)
                {
                    Program.protoHelper.WriteToServiceLog(LogLevel.Info, "MainForm: " + ex.Message);
                    MessageBox.Show(Lang.Get("MainScanNichtGestartet"), Lang.Get("MainScanScan"), MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }
            }

            // An empty profile name skips the profile lookup, and a name that FindScanProfile does
            // not find is ignored. If both a profile and paths are given, two scans are started,
            // one after the other.
            if (scanInfo.ProfileName != string.Empty)
            {
                ScanProfile sp = mainScan.FindScanProfile(scanInfo.ProfileName);
                if (sp != null)
                {
                    mainScan.StartScan(sp, action.ScanProgressAction.Types.ExclusionHandling.Undecided, false);
                }
            }
            if (scanInfo.PathList.Count > 0)
            {
                mainScan.StartScan(scanInfo.PathList, false);
            }
        }

        #endregion event-handling

        /// <summary>
        /// Handler when the export dialog was succesfull
        /// </summary>
        /// <param name="sender">the sender of this event</param>
        /// <param name="e">the event args</param>
        private void saveSupportFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs while the save dialog is still open, after the user confirms a file name.
            // e.Cancel is never set, so the dialog closes whether or not the write worked.
            if (Program.protoHelper.SaveSupportfile(saveSupportFile.FileName) == false)
            {
                Messagebox mb = new Messagebox(Program.ProductName, Lang.Get("Error"), Lang.Get("SoapclientSupportInfoSaveFailed"), Messagebox.MessageType.Error);
                Program.mainForm.ShowDisableWindow(mb, true);
                Program.mainForm.HideDisableWindow();
            }
        }

        /// <summary>
        /// Asks where to save the support file (Contact page); saveSupportFile_FileOk has it written.
        /// The overlay of a refusal shown from FileOk goes once the save dialog has closed.
        /// </summary>
        public void ShowSaveSupportFile()
        {
            saveSupportFile.ShowDialog(this);
            HideDisableWindow();
        }

        #region focus handling

        private void naviButton_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking also raises this event, but only the button that became checked acts. The
            // page is picked by testing the buttons in a fixed order, so the first checked one
            // wins. Guard, Settings and Buy use a grey background, while Scan, Quarantine and
            // Contact use white, and the footer panel follows the form.
            DorleriaNaviButton clickedButton = (DorleriaNaviButton)sender;

            if (clickedButton.Checked)
            {
                UserControl usc = null;

                if (nbGuard.Checked)
                {
                    usc = mainGuard;
                    BackColor = DORLERIAStyle.BackgroundGrey;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.BackgroundGrey;
                }
                else if (nbScan.Checked)
                {
                    usc = mainScan;
                    BackColor = DORLERIAStyle.White;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.White;
                }
                else if (nbQuarantine.Checked)
                {
                    usc = mainQuarantine;
                    BackColor = DORLERIAStyle.White;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.White;
                }
                else if (nbSettings.Checked)
                {
                    usc = mainSettings;
                    BackColor = DORLERIAStyle.BackgroundGrey;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.BackgroundGrey;
                }
                else if (nbBuy.Checked)
                {
                    usc = mainBuy;
                    BackColor = DORLERIAStyle.BackgroundGrey;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.BackgroundGrey;
                }
                else if (nbContact.Checked)
                {
                    usc = mainContact;
                    BackColor = DORLERIAStyle.White;
                    pPowerdByRaltano.BackColor = DORLERIAStyle.White;
                }

                changeNaviContent(usc);
                SetNaviButtonStatus();
            }
        }

        /// <summary>
        /// The content panel is hidden while the page is swapped. Controls.Clear only removes the
        /// previous page without disposing it, so the page objects made in the constructor are
        /// reused and keep their state. loadScreen refreshes the page before it becomes visible.
        /// </summary>
        private void changeNaviContent(UserControl usc)
        {
            pContent.Hide();
            pContent.Controls.Clear();
            pContent.Controls.Add(usc);
            usc.loadScreen();
            usc.Show();
            usc.Select();
            pContent.Show();
        }

        /// <summary>
        /// Asks the service for the guard and system-scan state. Guard warns when watching is not
        /// ACTIVE, and also whenever there is no license. Scan warns when no system scan exists or
        /// it is old. Quarantine warns when at least one virus was found.
        /// </summary>
        public void SetNaviButtonStatus()
        {
            Globals.WatchState watchState;
            Globals.StatSysscan statSysscan;
            Program.protoHelper.GetSystemState(out watchState, out statSysscan);

            if (watchState == Globals.WatchState.ACTIVE)
            {
                nbGuard.Warning = false;
            }
            else
            {
                nbGuard.Warning = true;
            }

            if (statSysscan == Globals.StatSysscan.STAT_SYSSCAN_NONE || statSysscan == Globals.StatSysscan.STAT_SYSSCAN_OLD)
            {
                nbScan.Warning = true;
            }
            else
            {
                nbScan.Warning = false;
            }

            nbQuarantine.Warning = Program.mainForm.mainQuarantine.virusesFound > 0;
            if (!Program.HasLicense)
            {
                nbGuard.Warning = true;
            }
        }

        /// <summary>
        /// Always returns to the guard page, whatever page was shown before.
        /// </summary>
        public void SetLastContent()
        {
            nbGuard.Checked = true;
        }

        #endregion focus handling

        /// <summary>
        /// With a scan details window open and no closeWithoutAsking, closing is cancelled, a
        /// warning is shown, and the details window is brought to the front. Otherwise that window
        /// is closed as well. Only after these checks does the form hide and stop the pipe watcher
        /// and timer.
        /// </summary>
        private void CMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Program.ScanDetailsWindow != null)
            {
                if (Program.closeWithoutAsking)
                {
                    Program.ScanDetailsWindow.Close();
                }
                else
                {
                    Messagebox mb = new Messagebox(Program.ProductName, Lang.Get("MainScanDetailsHinweis"), Lang.Get("MainScanDetailsDetailfensterSchliessen"), Messagebox.MessageType.Warning);
                    Program.mainForm.ShowDisableWindow(mb, true);
                    Program.mainForm.HideDisableWindow();
                    e.Cancel = true;
                    Program.ScanDetailsWindow.BringToFront();
                    return;
                }
            }

            Hide();
            pipeWatcher.Stop();
            timerNop.Stop();
        }

        public void ShowQuarantine()
        {
            nbQuarantine.Checked = true;
        }
        #region labels und pipeListener

        /// <summary>
        /// Setzt die Beschriftungen der Labels des aonsecurity.
        /// </summary>
        private void SetLabels(bool reserved = false)
        {
            GetTimeSinceLastAction(mainScan.GetLastSystemScanTime(),
                ref Program.sysscan_elapsedtime_button,
                ref Program.sysscan_elapsedtime_txt);

            DateTime lastUpdate, nextUpdate;
            bool updateFailed;
            Program.protoHelper.GetUpdateTimes(out lastUpdate, out nextUpdate, out updateFailed);

            GetTimeSinceLastAction(lastUpdate,
                ref Program.update_elapsedtime_button,
                ref Program.update_elapsedtime_txt);

            SetNaviButtonStatus();

            // A new License is built from protoHelper on each call, and the license field is left
            // unchanged.
            License license = new License(Program.protoHelper);

            if (license.IsNoLicense())
            {
                Text = Program.ProductName + " - " + Lang.Get("InvalidLicenseTitle");
            }
            else if (license.IsDemoLicense())
            {
                Text = Program.ProductName + " - " + Lang.Get("DemoLicense");
            }
            else
            {
                Text = Program.ProductName;
            }

            // Notify all controls that have a tLastUpdate label
            foreach (Control c in pContent.Controls)
            {
                // The cast relies on pContent holding only page controls, which is all that
                // changeNaviContent adds.
                UserControl uc = (UserControl)c;
                uc.loadScreen();
            }
        }

        /// <summary>
        /// Minutes are whole seconds divided by 60, rounded down. For example, 3000 min gives
        /// 3000/1440 = 2 days. 1600 min gives the one-day text, with a long form of one day and
        /// (1600-1440)/60 = 2 hours, which appears only from 1560 min on. 75 min gives the one-hour
        /// text, with a long form of one hour and 15 minutes, which appears only above 61 min.
        /// Values below one minute, including future times, give 0 minutes. The service's minimum
        /// date gives "?" for both texts.
        /// </summary>
        public static void GetTimeSinceLastAction(DateTime lastAction, ref string strShort, ref string strLong)
        {
            strShort = "";
            strLong = "";

            if (lastAction.Date == Globals.MinServiceDateTime.Date)
            {
                strShort = strLong = "?";
                return;
            }

            try
            {
                TimeSpan diff = DateTime.Now.Subtract(lastAction);
                long elapsedMinutes = Convert.ToInt64(diff.TotalSeconds) / 60;

                if (elapsedMinutes >= 2880)
                    strShort = Convert.ToString(elapsedMinutes / 1440) + " " + Lang.Get("Tage");
                else if (elapsedMinutes >= 1440)
                {
                    strShort = Lang.Get("Tag");
                    if (elapsedMinutes >= 1560)
                        strLong = Lang.Get("Tag") + " " + Convert.ToString((elapsedMinutes - 1440) / 60) + " " + Lang.Get("Stunden");
                }
                else if (elapsedMinutes >= 120)
                {
                    strShort = Convert.ToString(elapsedMinutes / 60) + " " + Lang.Get("Stunden");
                }
                else if (elapsedMinutes >= 60)
                {
                    strShort = Lang.Get("Stunde");
                    if (elapsedMinutes > 61)
                        strLong = Lang.Get("Stunde") + " " + Convert.ToString(elapsedMinutes - 60) + " " + Lang.Get("Minuten");
                }
                else if (elapsedMinutes >= 2)
                {
                    strShort = Convert.ToString(elapsedMinutes) + " " + Lang.Get("Minuten");
                }
                else if (elapsedMinutes >= 1)
                {
                    strShort = Lang.Get("Minute");
                }
                else
                {
                    strShort = "0 " + Lang.Get("Minuten");
                }
            }
            catch
            {
                // On an exception strShort is cleared, and strLong is cleared too when it had not
                // been set yet, so both end up empty.
                strShort = "";
            }

            if (strLong == "")
                strLong = strShort;
        }

        /// <summary>
        /// Dispatches service status ids. Ids 1, 2 and 4 refresh the labels. Id 11 enables the
        /// update button and reloads the texts. Id 7 releases the wait in Load. 1282 is ignored.
        /// Every other id, including 0, refreshes the labels and texts and reloads the license.
        /// NullReferenceException is swallowed because controls may already be disposed.
        /// </summary>
        private void PipeWatcherThreadMethod(int messageid, string text)
        {
            try
            {
                switch (messageid)
                {
                    case 4:
                        SetLabels(true);
                        break;

                    case 11:
                        mainGuard.EnableUpdateButton();
                        ReloadControls();
                        break;

                    case WM_INFOPIPE_OPEN_ABOUT_TAB:
                        nbBuy.Checked = true;
                        break;

                    case 1:
                        SetLabels();
                        break;

                    case 2:
                        SetLabels();
                        break;

                    case 7:
                        m_WaitForListenerEvent.Set();
                        break;

                    case WM_INFOPIPE_SIGNATURES_REPAIRED:
                        // If the pipe error box had been shown, its window is closed and the flag
                        // is cleared, so a later pipe error shows the box again.
                        if (fPipeIOErrorShown)
                        {
                            string progName = "*\\bin\\" + Path.GetFileName(Application.ExecutablePath);
                            CMFunctions.ClosePipeConnectionFailedWindow(" " + Program.ProductName, progName);
                            fPipeIOErrorShown = false;
                        }
                        // Runs this method again with id 0, which takes the default branch and
                        // refreshes everything. When called on the UI thread, Invoke runs the
                        // delegate directly.
                        mainform.Invoke(mainform.m_DelegatePipeWatcherThread, 0, "");
                        break;

                    case 1282:
                        break;

                    case 3:
                    case 5:
                    case 6:
                    case WM_INFOPIPE_PIPE_IO_ERROR:
                    default:
                        SetLabels();
                        ReloadControls();
                        Program.LoadLicense();
                        break;
                }
            }
            catch (NullReferenceException)
            {
                // ignore null references, happens as main item might be disposed already.
            }
        }

        #endregion labels und pipeListener

        /// <summary>
        /// The overlay is hidden and shown again around a Refresh, and the dialog then opens on top
        /// of it. If a modal dialog is already open, it is hidden while the new one runs, owned by
        /// it, and is then shown again. Otherwise the new form is recorded in dialog until it
        /// closes. The non-modal path shows the form owned by this window and returns OK. In both
        /// paths the overlay stays up, so callers follow up with HideDisableWindow.
        /// </summary>
        public DialogResult ShowDisableWindow(Form openForm, bool isShowDialog = true)
        {
            DialogResult result = DialogResult.OK;
            if (pDisabledPanel.Visible)
            {
                pDisabledPanel.Hide();
            }

            Refresh();
            pDisabledPanel.Show();

            if (isShowDialog)
            {
                if (dialog != null)
                {
                    dialog.Visible = false;
                    openForm.Owner = dialog;
                    result = openForm.ShowDialog(dialog);
                    dialog.Visible = true;
                }
                else
                {
                    dialog = openForm;
                    result = openForm.ShowDialog(this);
                    dialog = null;
                }
            }
            else
            {
                if (openForm.Visible)
                {
                    openForm.Hide();
                }
                openForm.Show(this);
            }

            return result;
        }

        public void BackgroundThreadMessageBox(string header, string title, string message, Messagebox.MessageType type)
        {
            // Invoke moves the box to the UI thread and blocks the calling thread until the box is
            // dismissed.
            this.Invoke(new Action(() =>
            {
                Messagebox mb = new Messagebox(header, title, message, type);
                ShowDisableWindow(mb, true);
                HideDisableWindow();
            }));
        }

        public void HideDisableWindow()
        {
            // The overlay and the recorded dialog are cleared only when Application.OpenForms
            // lists this form alone, so the overlay stays while any other form is still listed.
            if (Application.OpenForms.Count == 1)
            {
                dialog = null;
                pDisabledPanel.Hide();
            }
        }

        private void Title_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the press point relative to the title bar. The title bar sits at 0,0 of the
            // client area, so this is also the offset from the client origin.
            startPoint = e.Location;
            drag = true;
        }

        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                Point screenPoint = this.PointToScreen(e.Location);
                // Places the client origin at the cursor's screen position minus the stored
                // offset, so the grabbed point stays under the cursor.
                this.Location = new Point(screenPoint.X - startPoint.X, screenPoint.Y - startPoint.Y);
            }
            // Repaints on every mouse move over the title bar, whether or not a drag is in
            // progress.
            this.Refresh();
        }

        /// <summary>
        /// Updates all controls from outside this aonsecurity.
        /// This is helpful when a translation changes for example.
        /// </summary>
        public void ReloadControls()
        {
            // Refreshes this form's texts and then each page's texts, and also those of the scan
            // details window when it is open.
            this.UpdateControls();
            mainGuard.UpdateControls();
            mainScan.UpdateControls();
            mainQuarantine.UpdateText();
            mainSettings.UpdateControls();
            mainBuy.UpdateControls();
            mainContact.UpdateControls();

            if (Program.ScanDetailsWindow != null)
            {
                Program.ScanDetailsWindow.UpdateControls();
            }
        }

        #region IDispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion IDispose

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerNop = new System.Windows.Forms.Timer(this.components);
            this.pDisabledPanel = new velletec.DisabledPanel();
            this.tbbTitleBar = new DorleriaTitleBar();
            this.pLogo = new velletec.DorleriaPanel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pTitleContainer = new velletec.DorleriaPanel();
            this.pTitle = new velletec.DorleriaPanel();
            this.lTitle = new DorleriaLabel();
            this.saveSupportFile = new System.Windows.Forms.SaveFileDialog();
            this.pContent = new velletec.DorleriaPanel();
            this.pNavi = new velletec.DorleriaPanel();
            this.nbScan = new velletec.DorleriaNaviButton();
            this.nbQuarantine = new velletec.DorleriaNaviButton();
            this.nbSettings = new velletec.DorleriaNaviButton();
            this.nbBuy = new velletec.DorleriaNaviButton();
            this.nbGuard = new velletec.DorleriaNaviButton();
            this.nbContact = new velletec.DorleriaNaviButton();
            this.pPowerdByRaltano = new velletec.DorleriaPanel();
            this.lPoweredByRaltano = new System.Windows.Forms.Label();
            this.pLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.pTitleContainer.SuspendLayout();
            this.pTitle.SuspendLayout();
            this.pNavi.SuspendLayout();
            this.pPowerdByRaltano.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbbTitleBar
            // 
            this.tbbTitleBar.BackColor = DORLERIAStyle.Black;
            this.tbbTitleBar.Location = new Point(0, 0);
            this.tbbTitleBar.Name = "tbbTitleBar";
            this.tbbTitleBar.Size = new Size(1024, 29);
            this.tbbTitleBar.CloseIcon = true;
            this.tbbTitleBar.TabIndex = 0;
            this.tbbTitleBar.MouseDown += this.Title_MouseDown;
            this.tbbTitleBar.MouseMove += this.Title_MouseMove;
            this.tbbTitleBar.MouseUp += this.Title_MouseUp;
            // 
            // pLogo
            // 
            this.pLogo.BackColor = Color.FromArgb(243, 243, 243);
            this.pLogo.Controls.Add(this.pbLogo);
            this.pLogo.Location = new Point(30, 0);
            this.pLogo.Name = "pLogo";
            this.pLogo.Padding = new Padding(1);
            this.pLogo.Size = new Size(112, 104);
            this.pLogo.TabIndex = 1;
            // 
            // pbLogo
            // 
            this.pbLogo.Image = Resources.Logo;
            this.pbLogo.BackColor = DORLERIAStyle.White;
            this.pbLogo.Location = new Point(1, 1);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new Size(110, 104);
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            // 
            // pTitleContainer
            // 
            this.pTitleContainer.BackColor = DORLERIAStyle.LightGrey;
            this.pTitleContainer.Controls.Add(this.pTitle);
            this.pTitleContainer.Location = new Point(0, 29);
            this.pTitleContainer.Name = "pTitleContainer";
            this.pTitleContainer.Size = new Size(1024, 76);
            this.pTitleContainer.TabIndex = 2;
            // 
            // pTitle
            // 
            this.pTitle.BackColor = DORLERIAStyle.White;
            this.pTitle.Controls.Add(this.lTitle);
            this.pTitle.Location = new Point(0, 1);
            this.pTitle.Name = "pTitle";
            this.pTitle.Size = new Size(1024, 74);
            this.pTitle.TabIndex = 0;
            // 
            // lTitle
            // 
            this.lTitle.Font = DORLERIAStyle.MainHeaderFont;
            this.lTitle.Location = new Point(175, 0);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new Size(250, 70);
            this.lTitle.TabIndex = 2;
            this.lTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // saveSupportFile
            // 
            this.saveSupportFile.DefaultExt = "zip";
            this.saveSupportFile.FileName = "support.zip";
            this.saveSupportFile.Filter = "Zip-Dateien (*.zip)|*.zip";
            this.saveSupportFile.FileOk += new System.ComponentModel.CancelEventHandler(this.saveSupportFile_FileOk);
            // 
            // pContent
            // 
            this.pContent.Name = "pContent";
            this.pContent.Location = new Point(0, 195);
            this.pContent.Size = new Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            this.pContent.TabIndex = 1;
            // 
            // pNavi
            // 
            this.pNavi.BackColor = DORLERIAStyle.LightGrey;
            this.pNavi.Controls.Add(this.nbScan);
            this.pNavi.Controls.Add(this.nbQuarantine);
            this.pNavi.Controls.Add(this.nbSettings);
            this.pNavi.Controls.Add(this.nbBuy);
            this.pNavi.Controls.Add(this.nbGuard);
            this.pNavi.Controls.Add(this.nbContact);
            this.pNavi.Location = new Point(0, 105);
            this.pNavi.Name = "pNavi";
            this.pNavi.Size = new Size(1024, 90);
            this.pNavi.TabIndex = 13;
            // 
            // nbGuard
            // 
            this.nbGuard.BackgroundImageLayout = ImageLayout.None;
            this.nbGuard.ImageChecked = global::velletec.Properties.Resources.bbutton_guard_selected;
            this.nbGuard.ImageMouseOver = global::velletec.Properties.Resources.bbutton_guard;
            this.nbGuard.ImageNormal = global::velletec.Properties.Resources.bbutton_guard;
            this.nbGuard.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbGuard.Location = new Point(0, 0);
            this.nbGuard.Name = "nbGuard";
            this.nbGuard.Size = new System.Drawing.Size(170, 90);
            this.nbGuard.TabIndex = 4;
            this.nbGuard.UseVisualStyleBackColor = true;
            this.nbGuard.Warning = false;
            this.nbGuard.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // nbScan
            // 
            this.nbScan.ImageChecked = global::velletec.Properties.Resources.bbutton_scan_selected;
            this.nbScan.ImageMouseOver = global::velletec.Properties.Resources.bbutton_scan;
            this.nbScan.ImageNormal = global::velletec.Properties.Resources.bbutton_scan;
            this.nbScan.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbScan.Location = new Point(171, 0);
            this.nbScan.Name = "nbScan";
            this.nbScan.Size = new Size(170, 90);
            this.nbScan.TabIndex = 5;
            this.nbScan.UseVisualStyleBackColor = true;
            this.nbScan.Warning = false;
            this.nbScan.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // nbQuarantine
            // 
            this.nbQuarantine.ImageChecked = global::velletec.Properties.Resources.bbutton_quarantine_h;
            this.nbQuarantine.ImageMouseOver = global::velletec.Properties.Resources.bbutton_quarantine;
            this.nbQuarantine.ImageNormal = global::velletec.Properties.Resources.bbutton_quarantine;
            this.nbQuarantine.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbQuarantine.Location = new Point(342, 0);
            this.nbQuarantine.Name = "nbQuarantine";
            this.nbQuarantine.Size = new Size(170, 90);
            this.nbQuarantine.TabIndex = 6;
            this.nbQuarantine.UseVisualStyleBackColor = true;
            this.nbQuarantine.Warning = false;
            this.nbQuarantine.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // nbSettings
            // 
            this.nbSettings.ImageChecked = global::velletec.Properties.Resources.bbutton_settings_h;
            this.nbSettings.ImageMouseOver = global::velletec.Properties.Resources.bbutton_settings;
            this.nbSettings.ImageNormal = global::velletec.Properties.Resources.bbutton_settings;
            this.nbSettings.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbSettings.Location = new Point(513, 0);
            this.nbSettings.Name = "nbSettings";
            this.nbSettings.Size = new Size(170, 90);
            this.nbSettings.TabIndex = 7;
            this.nbSettings.UseVisualStyleBackColor = true;
            this.nbSettings.Warning = false;
            this.nbSettings.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // nbBuy
            // 
            this.nbBuy.ImageChecked = global::velletec.Properties.Resources.bbutton_buy_h;
            this.nbBuy.ImageMouseOver = global::velletec.Properties.Resources.bbutton_buy;
            this.nbBuy.ImageNormal = global::velletec.Properties.Resources.bbutton_buy;
            this.nbBuy.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbBuy.Location = new Point(684, 0);
            this.nbBuy.Name = "nbBuy";
            this.nbBuy.Size = new Size(170, 90);
            this.nbBuy.TabIndex = 8;
            this.nbBuy.UseVisualStyleBackColor = false;
            this.nbBuy.Warning = false;
            this.nbBuy.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // nbContact
            // 
            this.nbContact.BackColor = DORLERIAStyle.LightGrey;
            this.nbContact.ImageChecked = global::velletec.Properties.Resources.bbutton_contact_h;
            this.nbContact.ImageMouseOver = global::velletec.Properties.Resources.bbutton_contact;
            this.nbContact.ImageNormal = global::velletec.Properties.Resources.bbutton_contact;
            this.nbContact.ImageWarning = global::velletec.Properties.Resources.navi_button_warning;
            this.nbContact.Location = new Point(855, 0);
            this.nbContact.Name = "nbContact";
            this.nbContact.Size = new Size(170, 90);
            this.nbContact.TabIndex = 4;
            this.nbContact.UseVisualStyleBackColor = true;
            this.nbContact.Warning = false;
            this.nbContact.CheckedChanged += new System.EventHandler(this.naviButton_CheckedChanged);
            // 
            // pPowerdByRaltano
            // 
            this.pPowerdByRaltano.BackColor = DORLERIAStyle.BackgroundGrey;
            this.pPowerdByRaltano.Controls.Add(this.lPoweredByRaltano);
            this.pPowerdByRaltano.Dock = DockStyle.Bottom;
            this.pPowerdByRaltano.Location = new Point(0, 740);
            this.pPowerdByRaltano.Name = "pPowerdByRaltano";
            this.pPowerdByRaltano.Size = new Size(1024, 28);
            this.pPowerdByRaltano.TabIndex = 13;
            // 
            // lPoweredByRaltano
            // 
            this.lPoweredByRaltano.AutoSize = true;
            this.lPoweredByRaltano.Dock = DockStyle.Right;
            this.lPoweredByRaltano.Font = new System.Drawing.Font("Verdana", 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lPoweredByRaltano.Location = new Point(767, 0);
            this.lPoweredByRaltano.Name = "lPoweredByRaltano";
            this.lPoweredByRaltano.Padding = new Padding(0, 0, 28, 10);
            this.lPoweredByRaltano.Size = new Size(257, 23);
            this.lPoweredByRaltano.TabIndex = 16;
            this.lPoweredByRaltano.Text = "powered by RALTANO Security Software";
            this.lPoweredByRaltano.ForeColor = DORLERIAStyle.DarkGrey;
            this.lPoweredByRaltano.BackColor = Color.Transparent;
            this.lPoweredByRaltano.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Disabled Panel
            // 
            this.pDisabledPanel.Size = new Size(1024, 768);
            this.pDisabledPanel.Location = new Point(0, 0);
            this.pDisabledPanel.Name = "pDisabledForm";
            // 
            // CMainForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = DORLERIAStyle.White;
            ClientSize = new Size(1024, 768);
            this.Controls.Add(this.pLogo);
            this.Controls.Add(this.tbbTitleBar);
            this.Controls.Add(this.pTitleContainer);
            this.Controls.Add(this.pNavi);
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.pPowerdByRaltano);
            this.Controls.Add(this.pDisabledPanel);
            this.Controls.SetChildIndex(this.pDisabledPanel, 0);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            Margin = new Padding(2, 3, 2, 3);
            MaximizeBox = false;
            Name = "CMainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CMainForm";
            this.Resize += new System.EventHandler(this.CMainForm_Resize);
            FormClosing += new FormClosingEventHandler(this.CMainForm_FormClosing);
            Load += new System.EventHandler(this.CMainForm_Load);
            this.Shown += new System.EventHandler(this.CMainForm_Shown);
            this.pLogo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.pTitleContainer.ResumeLayout(false);
            this.pTitle.ResumeLayout(false);
            this.pNavi.ResumeLayout(false);
            this.pPowerdByRaltano.ResumeLayout(false);
            this.pPowerdByRaltano.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
