/*
 * Shows the live progress of one scan profile in a borderless window. A 500 ms timer polls the
 * service through QueryScanProgress and refreshes the file counter, progress bar, threat count and
 * buttons. Polling stops once the scan is paused, aborted or finished. Open windows are registered
 * in a static dictionary keyed by profile id, added in the constructor and removed on FormClosed.
 * Pause, abort and close forward to MainForm.mainform.mainScan. Closing while the last polled
 * state is Running asks for confirmation unless Program.closeWithoutAsking is set, which the
 * session-end messages do.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using GuardxCsLib;
using GuardxCsLib.scans;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Timers;
using System.Threading;
using System.Drawing.Drawing2D;
using GuardxCsLib.scans.scanprofile;

namespace velletec
{
    public class MainScanDetails : Form
    {
        #region private declaration
        /// <summary>
        /// Built from the ProtoHelper passed to the constructor and used only to fetch the progress
        /// snapshot on each poll.
        /// </summary>
        private ProtoScanProfiles protoScanProfiles;
        private string profileName;
        private string profileId;
        /// <summary>
        /// Set by the abort button; every update path treats it as aborted before the service
        /// reports that state.
        /// </summary>
        private bool isabort = false;
        /// <summary>
        /// Toggled only by the pause button and ORed with scanState, so the UI shows "paused" even
        /// before the next poll confirms it.
        /// </summary>
        private bool ispaused = false;
        /// <summary>
        /// Set only when a scan ended with at least one infection; it relabels the close button and
        /// makes bClose_Click open the quarantine.
        /// </summary>
        private bool ScanCompleted = false;
        /// <summary>
        /// Last state returned by a poll; the closing handler, UpdateControls and UpdatePauseButton
        /// all read this cached value.
        /// </summary>
        private GuardxCsLib.scans.scanprofile.State scanState;
        /// <summary>
        /// Once true, counted-mode polls stop changing the bar's Maximum and Value; only the
        /// finished/aborted branch moves it afterwards.
        /// </summary>
        private bool _progressPastMaximum = false;
        /// <summary>
        /// Guards the timer start/stop decision; C# locks are reentrant, so the nested lock taken
        /// when a tick calls UpdateScanInfo does not deadlock.
        /// </summary>
        private readonly object _lock = new object();
        #endregion

        #region Move form
        private const int WM_NCHITTEST = 0x84;
        private const int HT_CAPTION = 0x2;
        const int CS_DROPSHADOW = 0x00020000;
        private bool drag = false;
        private Point startPoint = new Point(0, 0);
        /// <summary>
        /// Filled in by the CreateParams getter at handle creation and read when WM_NCPAINT
        /// arrives.
        /// </summary>
        bool m_aeroEnabled;
        const int WM_NCPAINT = 0x0085;
        private const int WM_QUERYENDSESSION = 0x11;
        private const int WM_ENDSESSION = 0x16;
        private const int WM_SHUTDOWN = 0x500;

        #region Win32 API
        /// <summary>
        /// Sequential layout keeps the field order left, right, top, bottom that
        /// DwmExtendFrameIntoClientArea expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }


        [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);

        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);

        /// <summary>
        /// Handles three concerns: restoring a DWM frame on non-client paint, closing without a
        /// prompt when the session ends, and reporting every hit test as caption so the form can be
        /// dragged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_NCPAINT:
                    if (m_aeroEnabled)
                    {
                        // Attribute 2 is DWMWA_NCRENDERING_POLICY and value 2 is DWMNCRP_ENABLED,
                        // so DWM renders the non-client area; the 1-pixel margins then let the
                        // composited frame and shadow appear on the borderless form.
                        int attrValue = 2;
                        DwmSetWindowAttribute(this.Handle, 2, ref attrValue, 4);
                        MARGINS margins = new MARGINS()
                        {
                            bottomHeight = 1,
                            leftWidth = 1,
                            rightWidth = 1,
                            topHeight = 1
                        };
                        DwmExtendFrameIntoClientArea(this.Handle, ref margins);

                    }
                    break;
                default:
                    break;

            }

            switch (m.Msg) {
                // Answering 1 to WM_QUERYENDSESSION lets the session end; the flag set just below
                // makes the closing handler skip its confirmation dialog.
                case WM_QUERYENDSESSION: m.Result = new IntPtr(1);  break;
                case WM_ENDSESSION:      m.Result = new IntPtr(0); break;
            }
            if (m.Msg == WM_SHUTDOWN || m.Msg == WM_QUERYENDSESSION
              || m.Msg == WM_ENDSESSION) {
                Program.closeWithoutAsking = true;
                this.Close();
            }
            else if (m.Msg == WM_NCHITTEST)
            {
                // The base window procedure answers first, so its result does not replace the
                // caption.
                base.WndProc(ref m);
                // Overriding every hit test on the form surface as caption lets Windows move the
                // form when it is dragged by any area not covered by a child control.
                m.Result = (IntPtr)HT_CAPTION; // Move form
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Read when the window handle is created, so Aero state is sampled then and not re-checked
        /// later.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                m_aeroEnabled = Program.mainForm.CheckAeroEnabled();

                CreateParams cp = base.CreateParams;
                // 0x02000000 is WS_EX_COMPOSITED, which paints the form and its children
                // double-buffered to reduce flicker.
                cp.ExStyle |= 0x02000000;
                if (!m_aeroEnabled)
                {
                    // The class drop shadow is only needed without Aero; with Aero the DWM frame
                    // from WM_NCPAINT provides it.
                    cp.ClassStyle |= CS_DROPSHADOW;
                }

                return cp;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Checks if a Details window for the given scan profile id is currently open.
        /// </summary>
        public bool IsOpen(string scanProfileId)
        {
            // A null or empty id is never registered by a caller that passes a real id, so it
            // reports closed; lookups ignore case.
            if (String.IsNullOrEmpty(scanProfileId))
            {
                return false;
            }
            return _instances.ContainsKey(scanProfileId);
        }
        /// <summary>
        /// A second window for the same id overwrites the entry, and FormClosed of either window
        /// removes the key.
        /// </summary>
        private static Dictionary<string, MainScanDetails> _instances = new Dictionary<string, MainScanDetails>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Registers itself before building controls, then starts polling. The UpdateControls call
        /// at the end performs one synchronous poll so the window is filled before the first tick.
        /// </summary>
        public MainScanDetails(string profileId, string profileName, ProtoHelper protoHelper, Form mainform)
        {
            this.protoScanProfiles = new ProtoScanProfiles(protoHelper);
            this.profileId = profileId;
            this.profileName = profileName;
            _instances[profileId] = this;

            InitializeComponent();

            // To reduce flicker, the form is double-buffered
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
            lTitle.Font = DORLERIAStyle.TitleFont;
            lScanningTitle.Font = DORLERIAStyle.MainTitleFont;
            lResultTitle.Font = DORLERIAStyle.TitleFont;
            lCurrentPath.ForeColor = DORLERIAStyle.WatermarkGrey;
            lVirusFound.Font = DORLERIAStyle.ProductFontBold;
            lVirusFound.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Icon = Program.MainIcon;
            this.Text = profileName;
            timerGetScanInfo.Start();
            UpdateControls();

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Reapplies all localized texts and then re-polls. The constructor calls it, and
        /// bPause_Click calls it again to restart a timer that stopped on pause.
        /// </summary>
        public void UpdateControls(){
            lTitle.AntiAliasingText = Lang.Get("A1_Titel");
            this.Text = Program.ProductName + " " +  Lang.Get("WindowScanDetails");

            if (scanState == GuardxCsLib.scans.scanprofile.State.Paused || ispaused)
            {
                lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsScanPause");
            }
            else
            {
                lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsPruefungLaeuft");
            }
            lScanningInfo.Text = Lang.Get("ScanProfile");
            lProfilename.Text = profileName;
            // Places the profile name directly after the auto-sized "scan profile" caption, so its
            // X depends on that caption's translated width.
            lProfilename.Location = new Point(lScanningInfo.Location.X + lScanningInfo.Width, lProfilename.Location.Y);

            lResultTitle.Text =Lang.Get("MainScanDetailsScanResult");
            lVirusFound.Text = Lang.Get("MainScanDetailsClean");
            bAbort.Text = Lang.Get("MainScanDetailsScanAbbrechenButton");

            if (ScanCompleted)
            {
                bClose.Text = Lang.Get("MainScanDetailsWeiter");
            }else{
                bClose.Text = Lang.Get("MainScanDetailsFensterSchliessenButton");
            }

            UpdatePauseButton();
            UpdateScanInfo();
        }

        private void Title_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            startPoint = e.Location;
            drag = true;
        }

        /// <summary>
        /// startPoint and e are title-bar coordinates; the title bar sits at the form's client
        /// origin and the form has no border. Grabbed at (100,10) with the cursor at screen
        /// (600,300), the form moves to (500,290).
        /// </summary>
        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                // get the current cursor point in client coordinates
                Point clientPoint = new Point(e.X, e.Y);

                // convert the above point from client coordinates to screen coordinates considering the control location
                Point screenPoint = this.PointToScreen(clientPoint);

                // Calculate the new form location relative to the cursor local point and the screen cursor point
                Point newFormLocation = new Point(screenPoint.X - startPoint.X, screenPoint.Y - startPoint.Y);
                this.Location = newFormLocation;
            }
            this.Refresh();
        }
        private void pContainer_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(DORLERIAStyle.BorderColor, 1))
            {
                Rectangle rec = ((Control)sender).ClientRectangle;
                // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
                // right and bottom edges inside the panel.
                rec.Width--; rec.Height--;
                e.Graphics.DrawRectangle(pen, rec);
            }
        }

        private void CMainScanDetails_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(DORLERIAStyle.LineDrawColor, 1))
            {
                // Draws a separator 15 px above the button row; the 1024 px length is simply
                // clipped to the form width.
                e.Graphics.DrawLine(pen, new Point(0, bAbort.Top - 15), new Point(1024, bAbort.Top - 15));
            }
        }

        /// <summary>
        /// The timer is not stopped here; the next poll sees isabort, stops polling and switches
        /// the UI to the aborted view.
        /// </summary>
        private void bAbort_Click(object sender, EventArgs e)
        {
            MainForm.mainform.mainScan.StopScan(profileId);
            isabort = true;
        }

        private void timerGetScanInfo_Tick(object sender, EventArgs e)
        {
            lock(_lock){
                UpdateScanInfo();
            }
        }

        /// <summary>
        /// Each poll stores the state first, then decides on the timer. The three control updaters
        /// then run on the same snapshot, in this order.
        /// </summary>
        public void UpdateScanInfo()
        {
            ScanDetails scanDetails = protoScanProfiles.QueryScanProgress(profileId);
            scanState = scanDetails.state;

            lock (_lock)
            {
                if (scanState == GuardxCsLib.scans.scanprofile.State.Paused || scanState == GuardxCsLib.scans.scanprofile.State.Aborted || scanState == GuardxCsLib.scans.scanprofile.State.Finished || isabort)
                {
                    // A paused scan also stops polling; it resumes only through bPause_Click,
                    // which calls UpdateControls and so reaches the Start branch.
                    timerGetScanInfo.Stop();
                }else{
                    timerGetScanInfo.Start();
                }
            }
                
            UpdateFileCounterControls(scanDetails);
            UpdateVirusFoundControls(scanDetails);
            UpdateActivityControls(scanDetails);
        }

        /// <summary>
        /// Has three modes: ended fills the bar and returns early, leaving path and duration to
        /// UpdateActivityControls. While counting is in progress it uses marquee because the total
        /// is unknown. Otherwise it shows scanned of total.
        /// </summary>
        private void UpdateFileCounterControls(ScanDetails scanDetails)
        {
            //update when scan is complete
            if (scanDetails.state == GuardxCsLib.scans.scanprofile.State.Finished || scanDetails.state == GuardxCsLib.scans.scanprofile.State.Aborted || isabort)
            {
                lFilesScanned.Text = Lang.Get("MainScanDetailsDateienGeprueft").Replace("%d", Convert.ToString(scanDetails.filesScanned));
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Value = progressBar.Maximum;
                timerGetScanInfo.Stop();
                return;
            }

            if (scanDetails.countInProgress)
            {
                lFilesScanned.Text = Lang.Get("MainScanDetailsDateienGeprueft").Replace("%d", Convert.ToString(scanDetails.filesScanned));
            
                if (progressBar.Style != ProgressBarStyle.Marquee)
                {
                    progressBar.Style = ProgressBarStyle.Marquee;
                }

            }
            else
            {
                // Taking the larger value keeps the text from showing more scanned than total.
                // With total 980 and scanned 1000, the label reads 1000 of 1000.
                int adjustedMax = Math.Max(scanDetails.filesTotal, scanDetails.filesScanned);
                string progressbarText = Lang.Get("MainScanDetailsDateienVonDateienGeprueft");
                progressbarText = progressbarText.Replace("%d1", Convert.ToString(scanDetails.filesScanned));
                progressbarText = progressbarText.Replace("%d2", Convert.ToString(adjustedMax));
                lFilesScanned.Text = progressbarText;

                //adjust progresss bar values if we finished counting ahead of time
                if (!_progressPastMaximum)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Maximum = adjustedMax;

                    //This prevents the progressbar from "sticking" at 95%
                    if (progressBar.Maximum == scanDetails.filesScanned)
                    {
                        // Example: Maximum 1000 and scanned 1000 gives Value 950, then the flag
                        // freezes the bar until the finished branch sets it to Maximum.
                        progressBar.Value = Convert.ToInt32(scanDetails.filesScanned * 0.95);
                        _progressPastMaximum = true;
                    }
                    else
                    {
                        progressBar.Value = scanDetails.filesScanned;
                    }
                }
            }

            //Progressbar is set, now the details:
            string currentPath = scanDetails.currentPath;
            // A null path keeps the previously shown path.
            if(currentPath != null){
                lCurrentPath.Text = StringHelper.MidTrimPath(currentPath, 50); //Center-Trimmed Path
            }

            lTime.Text = Lang.Get("MainScanDetailsDauer") + " " + TimeConversion.convertSecToDurationStringMultiLang(scanDetails.duration, true, true);
        }

        /// <summary>
        /// Only acts when infections exist; the zero-threat text is set by UpdateActivityControls
        /// and UpdateControls.
        /// </summary>
        private void UpdateVirusFoundControls(ScanDetails scanDetails)
        {
            int infectionsFound = scanDetails.infectionsFound;
            if (infectionsFound > 0)
            {
                lVirusFound.Cursor = Cursors.Hand;
                if (infectionsFound == 1)
                {
                    lVirusFound.Text = Lang.Get("MainScanDetailsThreat");
                }else{
                    lVirusFound.Text = Lang.Get("MainScanDetailsThreats").Replace("%d", infectionsFound.ToString());
                }
            }
        }

        /// <summary>
        /// Resets the button texts on every poll, then picks one of three views. These are running
        /// and not aborted, paused by service state or local flag, and ended. A Running report wins
        /// over the local ispaused flag.
        /// </summary>
        private void UpdateActivityControls(ScanDetails scanDetails)
        {
            //set button text
            bPause.Text = Lang.Get("MainScanButtonPauseAllScans");
            bAbort.Text = Lang.Get("MainScanDetailsScanAbbrechenButton");
            bClose.Text = Lang.Get("MainScanDetailsFensterSchliessenButton");

            if (scanDetails.state == GuardxCsLib.scans.scanprofile.State.Running && isabort == false)
            {
                lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsPruefungLaeuft");
                this.Text = profileName + " - " +  Lang.Get("WindowScanDetails");
                bAbort.Visible = true;
                bPause.Visible = true;
                if (scanDetails.infectionsFound == 0)
                {
                    lVirusFound.Text = Lang.Get("MainScanDetailsClean");
                }
                return;
            }else if(scanDetails.state == GuardxCsLib.scans.scanprofile.State.Paused || ispaused)
            {
                lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsScanPause");
                this.Text = Lang.Get("MainScanDetailsScanPause") + " " + profileName + " - " + Lang.Get("WindowScanDetails");
                bPause.Text = Lang.Get("MainScanButtonResumeAllScans");
                bAbort.Visible = true;
                bPause.Visible = true;
                return;
            }else{

                bAbort.Visible = false;
                bPause.Visible = false;

                if (isabort == true || scanDetails.state == GuardxCsLib.scans.scanprofile.State.Aborted)
                {
                    lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsPruefungAbgebrochen");
                }else{
                    lScanningTitle.AntiAliasingText = Lang.Get("MainScanDetailsPruefungBeendet");
                    //add this if scan is quick and we didn't get any info regarding files scanned
                    progressBar.Maximum = scanDetails.filesScanned;
                    progressBar.Value = progressBar.Maximum;
                }

                this.Text = profileName + " - " + Lang.Get("WindowScanDetails");
                //duration
                lTime.Text = Lang.Get("MainScanDetailsDauer") + " " + GetScanDuration(scanDetails.started, scanDetails.finished);
                lCurrentPath.Text = "";

                if (scanDetails.infectionsFound == 0)
                {
                    lVirusFound.Text = Lang.Get("MainScanDetailsClean");
                    return;
                }

                // Reached only when the scan ended with infections; the wider button holds the
                // longer "continue" label and is re-anchored 160 px from the right edge.
                bClose.Text = Lang.Get("MainScanDetailsWeiter");
                bClose.Width = 130;
                bClose.Location = new Point(this.Width - 160, bClose.Location.Y);
                ScanCompleted = true;
            }
        }

        /// <summary>
        /// Closes without a prompt when the session is ending, when the cached state is not Running
        /// (a paused scan included) or after an abort. For temporary profiles, "No" cancels the
        /// close and "Yes" stops the scan. For other profiles the window always closes and "Yes"
        /// also stops the scan. A null profile takes the non-temporary path.
        /// </summary>
        private void CMainScanDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            ScanProfile scanProfile = MainForm.mainform.mainScan.GetScanprofileFromId(profileId);

            if (!Program.closeWithoutAsking)
            {
                DialogResult dialogResult = DialogResult.None;

                if (scanState != GuardxCsLib.scans.scanprofile.State.Running || isabort)
                {
                    e.Cancel = false;
                    return;
                }
                else
                {
                    DorleriaYesNoDialog messageBox;
                    if (scanProfile != null && scanProfile.Type == GuardxCsLib.scans.scanprofile.ScanProfileType.Temporary)
                    {
                        messageBox = new DorleriaYesNoDialog(Lang.Get("MainScanDetailsScanAbbrechen"), Lang.Get("MainScanDetailsHinweis"), Lang.Get("MainScanDetailsFensterZuScanWirdAbgebrochen"));
                        dialogResult = Program.mainForm.ShowDisableWindow(messageBox, true);
                        Program.mainForm.HideDisableWindow();
                        if (dialogResult == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                        MainForm.mainform.mainScan.StopScan(profileId);
                    }
                    else
                    {
                        messageBox = new DorleriaYesNoDialog(Lang.Get("MainScanDetailsScanAbbrechen"), Lang.Get("MainScanDetailsHinweis"), Lang.Get("MainScanDetailsMoechtenScanBeenden"));
                        dialogResult = Program.mainForm.ShowDisableWindow(messageBox, true);
                        Program.mainForm.HideDisableWindow();
                        if (dialogResult == DialogResult.Yes)
                        {
                            MainForm.mainform.mainScan.StopScan(profileId);
                        }
                    }
                }
            }
        }

        private void MainScanDetails_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removal is by profile id only, so it clears the entry even if another window
            // registered the same id later.
            _instances.Remove(profileId);
            Program.ScanDetailsWindow = null;
            Program.mainForm.HideDisableWindow();
        }


        /// <summary>
        /// Chooses resume or pause from the local flag, not from scanState, and then flips it.
        /// </summary>
        private void bPause_Click(object sender, EventArgs e)
        {
            if (ispaused)
            {
                MainForm.mainform.mainScan.ResumeScan(profileId);
            }
            else
            {
                MainForm.mainform.mainScan.PauseScan(profileId);
            }
            ispaused = !ispaused;
            UpdateControls();
        }

        private void UpdatePauseButton()
        {
            // A local pause request shows "resume" even if the service still reports Running or
            // has already finished.
            if (scanState == GuardxCsLib.scans.scanprofile.State.Paused || ispaused)
            {
                bPause.Text = Lang.Get("MainScanButtonResumeAllScans");
                bPause.Visible = true;
            }
            else if (scanState == GuardxCsLib.scans.scanprofile.State.Finished || scanState == GuardxCsLib.scans.scanprofile.State.Aborted)
            {
                bPause.Visible = false;
            }
            else
            {
                bPause.Text = Lang.Get("MainScanButtonPauseAllScans");
                bPause.Visible = true;
            }
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            // bClose is also the form's CancelButton, so Esc runs this handler too.
            this.Close();
            // After threats were found the button reads "Weiter" and leads on to the quarantine.
            if (ScanCompleted)
            {
                Program.mainForm.ShowQuarantine();
            }
        }

        /// <summary>
        /// On the same calendar day the TimeOfDay difference is formatted, for example 10:00:05 to
        /// 10:42:30 gives "00:42:25". Across midnight, days are folded into hours, for example
        /// 23:50:00 to next day 01:10:00 gives "1:20:00". A finish date before the start date
        /// returns an empty string.
        /// </summary>
        public string GetScanDuration(DateTime scanstarted, DateTime scanfinished)
        {
            string duration = "";
            try
            {
                if (scanstarted.Date == scanfinished.Date)
                {
                    duration = (scanfinished.TimeOfDay - scanstarted.TimeOfDay).ToString(@"hh\:mm\:ss");
                }
                else if (scanstarted.Date < scanfinished.Date)
                {
                    TimeSpan span = scanfinished - scanstarted;
                    duration = Convert.ToString(span.Days * 24 + span.Hours) + ":";
                    duration += span.ToString(@"mm\:ss");
                }
                return duration;
            }
            catch (FormatException)
            {
                return String.Empty;
            }
        }

        #region Initializercomponente

        protected override void Dispose(bool disposing)
        {
            // Stops polling before the controls are disposed so a pending tick does not update
            // disposed controls.
            timerGetScanInfo.Stop();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DorleriaTitleBar tbbTitleBar;
        private System.Windows.Forms.Panel pLogo;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Panel pTitleContainer;
        private System.Windows.Forms.Panel pTitle;
        private DorleriaLabel lTitle;
        private DorleriaLabel lScanningTitle;
        private System.Windows.Forms.Label lScanningInfo;
        private System.Windows.Forms.Label lProfilename;
        private System.Windows.Forms.Panel pScanningInfo;
        private DorleriaProgressBar progressBar;
        private System.Windows.Forms.Label lFilesScanned;
        private System.Windows.Forms.Label lTime;
        private System.Windows.Forms.Label lCurrentPath;
        /// <summary>
        /// A WinForms timer ticks on the UI thread, which is why the tick handler updates controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer timerGetScanInfo;
        private System.Windows.Forms.Panel pResult;
        private System.Windows.Forms.PictureBox pbInfected;
        private System.Windows.Forms.Label lResultTitle;
        private System.Windows.Forms.Label lVirusFound;
        private DorleriaTextButton bClose;
        private DorleriaTextButton bAbort;
        private DorleriaTextButton bPause;


        /// <summary>
        /// Builds the fixed 560×593 layout: title bar, logo and title strip, the progress panel and
        /// result panel (both outlined by pContainer_Paint), and three bottom-anchored buttons. It
        /// also sets the 500 ms poll interval.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.tbbTitleBar = new velletec.DorleriaTitleBar();
            this.pLogo = new DorleriaPanel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pTitleContainer = new velletec.DorleriaPanel();
            this.pTitle = new velletec.DorleriaPanel();
            this.lTitle = new velletec.DorleriaLabel();
            this.lScanningTitle = new velletec.DorleriaLabel();
            this.lScanningInfo = new System.Windows.Forms.Label();
            this.lProfilename = new System.Windows.Forms.Label();
            this.pScanningInfo = new System.Windows.Forms.Panel();
            this.progressBar = new DorleriaProgressBar();
            this.lFilesScanned = new System.Windows.Forms.Label();
            this.lTime = new System.Windows.Forms.Label();
            this.lCurrentPath = new System.Windows.Forms.Label();
            this.timerGetScanInfo = new System.Windows.Forms.Timer();
            this.pResult = new DorleriaPanel();
            this.pbInfected = new System.Windows.Forms.PictureBox();
            this.lResultTitle = new System.Windows.Forms.Label();
            this.lVirusFound = new System.Windows.Forms.Label();
            this.bClose = new DorleriaTextButton();
            this.bAbort = new DorleriaTextButton();
            this.bPause = new DorleriaTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfected)).BeginInit();
            this.SuspendLayout();
            // 
            // tbbTitleBar
            // 
            this.tbbTitleBar.BackColor = DORLERIAStyle.Black;
            this.tbbTitleBar.Location = new System.Drawing.Point(0, 0);
            this.tbbTitleBar.Name = "tbbTitleBar";
            this.tbbTitleBar.Size = new System.Drawing.Size(560, 29);
            this.tbbTitleBar.CloseIcon = true;
            this.tbbTitleBar.TabIndex = 0;
            this.tbbTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Title_MouseDown);
            this.tbbTitleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Title_MouseMove);
            this.tbbTitleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Title_MouseUp);
            // 
            // pLogo
            // 
            this.pLogo.BackColor = DORLERIAStyle.LightGrey;
            this.pLogo.Controls.Add(this.pbLogo);
            this.pLogo.Location = new System.Drawing.Point(30, 0);
            this.pLogo.Name = "pLogo";
            this.pLogo.Padding = new System.Windows.Forms.Padding(1);
            this.pLogo.Size = new System.Drawing.Size(112, 104);
            this.pLogo.TabIndex = 1;
            // 
            // pbLogo
            // 
            this.pbLogo.Image = global::velletec.Properties.Resources.Logo;
            this.pbLogo.BackColor = DORLERIAStyle.White;
            this.pbLogo.Location = new System.Drawing.Point(1, 1);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(110, 104);
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            // 
            // pTitleContainer
            // 
            this.pTitleContainer.BackColor = DORLERIAStyle.LightGrey;
            this.pTitleContainer.Controls.Add(this.pTitle);
            this.pTitleContainer.Location = new System.Drawing.Point(0, 29);
            this.pTitleContainer.Name = "pTitleContainer";
            this.pTitleContainer.Size = new System.Drawing.Size(560, 76);
            this.pTitleContainer.TabIndex = 2;
            // 
            // pTitle
            // 
            this.pTitle.BackColor = DORLERIAStyle.White;
            this.pTitle.Controls.Add(this.lTitle);
            this.pTitle.Location = new System.Drawing.Point(0, 1);
            this.pTitle.Name = "pTitle";
            this.pTitle.Size = new System.Drawing.Size(560, 74);
            this.pTitle.TabIndex = 0;
            // 
            // lTitle
            // 
            this.lTitle.Location = new System.Drawing.Point(175, 0);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(250, 70);
            this.lTitle.TabIndex = 2;
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lScanningTitle
            // 
            this.lScanningTitle.AutoEllipsis = true;
            this.lScanningTitle.BackColor = DORLERIAStyle.White;
            this.lScanningTitle.Location = new System.Drawing.Point(30, 145);
            this.lScanningTitle.Name = "lScanningTitle";
            this.lScanningTitle.Size = new System.Drawing.Size(370, 35);
            this.lScanningTitle.TabIndex = 12;
            // 
            // lScanningInfo
            // 
            this.lScanningInfo.AutoEllipsis = true;
            this.lScanningInfo.AutoSize = true;
            this.lScanningInfo.BackColor = DORLERIAStyle.White;
            this.lScanningInfo.Location = new System.Drawing.Point(30, 185);
            this.lScanningInfo.Name = "lScanningInfo";
            this.lScanningInfo.Size = new System.Drawing.Size(370, 15);
            this.lScanningInfo.TabIndex = 12;
            // 
            // lProfilename
            // 
            this.lProfilename.AutoEllipsis = true;
            this.lProfilename.AutoSize = true;
            this.lProfilename.BackColor = DORLERIAStyle.White;
            this.lProfilename.Location = new System.Drawing.Point(30, 185);
            this.lProfilename.Name = "lProfilename";
            this.lProfilename.Size = new System.Drawing.Size(370, 15);
            this.lProfilename.TabIndex = 12;
            this.lProfilename.Text = "";
            // 
            // pScanningInfo
            // 
            this.pScanningInfo.Name = "pScanningInfo";
            this.pScanningInfo.Location = new System.Drawing.Point(30, 216);
            this.pScanningInfo.Size = new System.Drawing.Size(500, 155);
            this.pScanningInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.pContainer_Paint);
            this.pScanningInfo.Controls.Add(this.lFilesScanned);
            this.pScanningInfo.Controls.Add(this.progressBar);
            this.pScanningInfo.Controls.Add(this.lCurrentPath);
            this.pScanningInfo.Controls.Add(this.lTime);
            // 
            // lFilesScanned
            // 
            this.lFilesScanned.AutoEllipsis = true;
            this.lFilesScanned.BackColor = DORLERIAStyle.White;
            this.lFilesScanned.Location = new System.Drawing.Point(30, 17);
            this.lFilesScanned.Name = "lFilesScanned";
            this.lFilesScanned.Size = new System.Drawing.Size(440, 20);
            this.lFilesScanned.TabIndex = 13;
            this.lFilesScanned.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBar
            // 
            this.progressBar.BackColor = Color.White;
            this.progressBar.ColorProgressBar = DORLERIAStyle.CoolBlue;
            this.progressBar.ForeColor = DORLERIAStyle.White;
            this.progressBar.Location = new System.Drawing.Point(30, 45);
            this.progressBar.MarqueeAnimationSpeed = 40;
            this.progressBar.Maximum = 100;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(440, 35);
            this.progressBar.TabIndex = 16;
            this.progressBar.Style = ProgressBarStyle.Continuous;
            // 
            // lCurrentPath
            // 
            this.lCurrentPath.AutoEllipsis = true;
            this.lCurrentPath.BackColor = DORLERIAStyle.White;
            this.lCurrentPath.Location = new System.Drawing.Point(30, 90);
            this.lCurrentPath.Name = "lCurrentPath";
            this.lCurrentPath.Size = new System.Drawing.Size(440, 20);
            this.lCurrentPath.TabIndex = 15;
            this.lCurrentPath.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lTime
            // 
            this.lTime.AutoEllipsis = true;
            this.lTime.BackColor = DORLERIAStyle.White;
            this.lTime.Location = new System.Drawing.Point(30, 120);
            this.lTime.Name = "lTime";
            this.lTime.Size = new System.Drawing.Size(440, 20);
            this.lTime.TabIndex = 14;
            this.lTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerGetScanInfo
            // 
            this.timerGetScanInfo.Interval = 500;
            this.timerGetScanInfo.Tick += new System.EventHandler(this.timerGetScanInfo_Tick);
            // 
            // pResult
            // 
            this.pResult.Name = "pResult";
            this.pResult.Location = new System.Drawing.Point(30, 398);
            this.pResult.Size = new System.Drawing.Size(500, 75);
            this.pResult.Paint += new System.Windows.Forms.PaintEventHandler(this.pContainer_Paint);
            this.pResult.Controls.Add(this.pbInfected);
            this.pResult.Controls.Add(this.lResultTitle);
            this.pResult.Controls.Add(this.lVirusFound);

            // 
            // pbInfected
            // 
            this.pbInfected.Image = global::velletec.Properties.Resources.warning_icon;
            this.pbInfected.BackColor = DORLERIAStyle.White;
            this.pbInfected.BackgroundImageLayout = ImageLayout.Zoom;
            this.pbInfected.Location = new System.Drawing.Point(20, 20);
            this.pbInfected.Name = "pbInfected";
            this.pbInfected.Size = new System.Drawing.Size(40, 40);
            this.pbInfected.TabIndex = 24;
            this.pbInfected.TabStop = false;
            // 
            // lResultTitle
            // 
            this.lResultTitle.Name = "lResultTitle";
            this.lResultTitle.BackColor = DORLERIAStyle.White;
            this.lResultTitle.Location = new System.Drawing.Point(62, 15);
            this.lResultTitle.Size = new System.Drawing.Size(390, 25);
            // 
            // lVirusFound
            // 
            this.lVirusFound.AutoEllipsis = true;
            this.lVirusFound.BackColor = DORLERIAStyle.White;
            this.lVirusFound.Cursor = System.Windows.Forms.Cursors.Default;
            this.lVirusFound.Location = new System.Drawing.Point(62, 45);
            this.lVirusFound.Name = "lVirusFound";
            this.lVirusFound.Size = new System.Drawing.Size(390, 15);
            this.lVirusFound.TabIndex = 18;
            this.lVirusFound.TabStop = true;
            // 
            // bPause
            // 
            this.bPause.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bPause.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bPause.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bPause.Location = new System.Drawing.Point(30, 533);
            this.bPause.Visible = true;
            this.bPause.Name = "bPause";
            this.bPause.Size = new System.Drawing.Size(142, DORLERIAStyle.buttonHeight);
            this.bPause.Autosize = false;
            this.bPause.TabIndex = 17;
            this.bPause.UseVisualStyleBackColor = false;
            this.bPause.Click += new System.EventHandler(this.bPause_Click);
            // 
            // bAbort
            // 
            this.bAbort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bAbort.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bAbort.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bAbort.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bAbort.Location = new System.Drawing.Point(185, 533);
            this.bAbort.Visible = true;
            this.bAbort.Name = "bAbort";
            this.bAbort.Size = new System.Drawing.Size(149, DORLERIAStyle.buttonHeight);
            this.bAbort.Autosize = false;
            this.bAbort.TabIndex = 17;
            this.bAbort.UseVisualStyleBackColor = false;
            this.bAbort.Click += new System.EventHandler(this.bAbort_Click);
            // 
            // bClose
            // 
            this.bClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.bClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bClose.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bClose.Location = new System.Drawing.Point(346, 533);
            this.bClose.Visible = true;
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(182, DORLERIAStyle.buttonHeight);
            this.bClose.Autosize = false;
            this.bClose.TabIndex = 19;
            this.bClose.UseVisualStyleBackColor = false;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // CMainScanDetails
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(560, 593);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CMainScanDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CMainScanDetails_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CMainScanDetails_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainScanDetails_FormClosed);
            this.Controls.Add(this.pLogo);
            this.Controls.Add(this.tbbTitleBar);
            this.Controls.Add(this.pTitleContainer);
            this.Controls.Add(this.lScanningTitle);
            this.Controls.Add(this.lScanningInfo);
            this.Controls.Add(this.lProfilename);
            this.Controls.Add(this.pScanningInfo);
            this.Controls.Add(this.pResult);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bAbort);
            this.Controls.Add(this.bPause);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
