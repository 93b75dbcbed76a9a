/*
 * Shows the virus-protection status screen: a colored status bar, two checkboxes that switch
 * on-access scanning and its PUA option, and a side panel chosen by license type. That panel holds
 * either last/next scan times with a quick-scan button, or last/next update times with an update
 * button. The constructor builds the controls and sets localized texts through UpdateControls;
 * loadScreen then fills times, status and checkbox states from the service reached through
 * Program.protoHelper. SetGuardStatus stores the watch state in a field that Container_Paint reads
 * to pick the border color. Checkbox clicks write settings back through scanSettings, and
 * SetScanNowButtonStatus and EnableUpdateButton let callers reflect running scans and finished
 * updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;
using GuardxCsLib.settings;
using GuardxCsLib.Visualisation;
using velletec.Properties;

namespace velletec
{
    /// <summary>
    /// The main Screen of the Guard tab
    /// </summary>
    public class MainGuard : UserControl
    {
        /// <summary>
        /// Built in the constructor over Program.protoHelper; it reads the on-access flags in
        /// loadScreen and produces the settings objects that the checkbox handlers pass to
        /// SetSettings.
        /// </summary>
        private GuardxCsLib.settings.ScanSettings scanSettings;

        /// <summary>
        /// Last watch state fetched by SetGuardStatus and read by Container_Paint to choose the
        /// border pen; until SetGuardStatus has run it holds the enum's default value.
        /// </summary>
        private GuardxCsLib.Globals.WatchState watchState;

        private GuardxCsLib.Globals.StatSysscan sysScanState;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DorleriaLabel lTitle;
        private DorleriaPanel pContent;
        private DorleriaPanel pStatusContainer;
        private DorleriaLabel lSysStatus;
        private PictureBox pbStatus;
        private Label lInfo;
        private DorleriaTableLayoutPanel tlpGuard;
        private DorleriaLabel lGuardTitle;
        private DorleriaCheckbox cbGuard;
        private DorleriaCheckbox cbPUA;
        private DorleriaPanel pLastScan;
        private PictureBox pbLastScan;
        private DorleriaTextButton bScanNow;
        private DorleriaLabel lLastScan;
        private Label lLastScanAt;
        private Label lNextScan;
        private DorleriaPanel pLastUpdate;
        private PictureBox pbLastUpdate;
        private DorleriaLabel lLastUpdate;
        private Label lLastUpdateAt;
        private Label lNextUpdate;
        private DorleriaTextButton bUpdateNow;

        /// <summary>
        /// Constructor of the MainGuard Screen
        /// </summary>
        public MainGuard()
        {
            // Created before the controls exist, so the checkbox handlers always find a non-null
            // settings helper.
            scanSettings = new ScanSettings(Program.protoHelper);
            // Layout is suspended around control creation, font assignment and text loading, so
            // the control lays out once at ResumeLayout/PerformLayout instead of after each
            // change.
            this.SuspendLayout();
            InitializeComponent();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;

            // Fonts are assigned only after InitializeComponent, because the label fields are null
            // until it has created them.
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            lSysStatus.Font = DORLERIAStyle.DialogFont;
            lGuardTitle.Font = DORLERIAStyle.DialogFont;
            lLastScan.Font = DORLERIAStyle.DialogFont;
            lLastUpdate.Font = DORLERIAStyle.DialogFont;
            // Sets texts, panel visibility and checkbox enabling only; status, times and checked
            // states are left to loadScreen.
            UpdateControls();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Updates the visualization of the UserControl
        /// </summary>
        public void UpdateControls()
        {
            this.lTitle.AntiAliasingText         = Lang.Get("VirusProtection");
            this.lGuardTitle.AntiAliasingText    = Lang.Get("CurrentState");
            this.cbGuard.Text                    = Lang.Get("MainGuardSystemProtection");
            this.cbPUA.Text                      = Lang.Get("MainGuardSystemueberwachenPua");
            this.lLastScan.AntiAliasingText      = Lang.Get("MainGuardLastScan");
            this.bScanNow.Text                   = Lang.Get("MainGuardScanNow");
            this.lLastUpdate.AntiAliasingText    = Lang.Get("MainGuardLastUpdate");
            this.bUpdateNow.Text                 = Lang.Get("MainGuardUpdateNow");
            
            // Both side panels sit at the same location (465, 30), so only one is made visible; if
            // neither license check matches, both Visible values stay as they were.
            if (Program.license.IsDORLERIA())
            {
                this.pLastScan.Visible = true;
                this.pLastUpdate.Visible = false;
            }
            else if (Program.license.IsMSAV())
            {
                this.pLastScan.Visible = false;
                this.pLastUpdate.Visible = true; 
            }

            // Without a license the checkboxes cannot be changed; the click handlers also return
            // early in that case through mainGuardButtonPreconditions.
            if (!Program.HasLicense)
            {
                this.cbGuard.Enabled                 = false;
                this.cbPUA.Enabled                   = false;
            }
            else
            {
                this.cbGuard.Enabled                 = true;
                this.cbPUA.Enabled                   = true;
            }
        }

        /// <summary>
        /// Sets the status container displaying the access protection status (and color)
        /// </summary>
        public void SetGuardStatus()
        {
            // Fetches fresh state on every call and stores watchState in the field that
            // Container_Paint uses for the border color.
            Program.protoHelper.GetSystemState(out this.watchState, out this.sysScanState);
            this.SuspendLayout();

            // No license forces the red unprotected look whatever watchState says. Only ACTIVE
            // gives the grey panel with the OK icon, and PARTIAL gets its own text. Every other
            // state falls to the unprotected default. The icon and both labels get the panel's
            // back color so they blend into it.
            if (!Program.HasLicense)
            {
                this.lSysStatus.AntiAliasingText = Lang.Get("MainGuardSystemUnprotected");
                this.lInfo.Text = Lang.Get("MainGuardCheckSettings");
                this.pbStatus.Image = Resources.Error;
                this.pStatusContainer.BackColor = DORLERIAStyle.StateRed;
                this.pbStatus.BackColor = DORLERIAStyle.StateRed;
                this.lSysStatus.BackColor = DORLERIAStyle.StateRed;
                this.lInfo.BackColor = DORLERIAStyle.StateRed;
            }
            else
            {
                switch (this.watchState)
                {
                    case GuardxCsLib.Globals.WatchState.ACTIVE:
                        this.lSysStatus.AntiAliasingText = Lang.Get("MainGuardSystemProtected");
                        this.lInfo.Text = Lang.Get("MainGuardVirenSchutzInfo");
                        this.pbStatus.Image = Resources.OK;
                        this.pStatusContainer.BackColor = DORLERIAStyle.StateGrey;
                        this.pbStatus.BackColor = DORLERIAStyle.StateGrey;
                        this.lSysStatus.BackColor = DORLERIAStyle.StateGrey;
                        this.lInfo.BackColor = DORLERIAStyle.StateGrey;
                        break;
                    case GuardxCsLib.Globals.WatchState.PARTIAL:
                        this.lSysStatus.AntiAliasingText = Lang.Get("SystemPartlySafeConfigured");
                        this.lInfo.Text = Lang.Get("MainGuardCheckSettings");
                        this.pbStatus.Image = Resources.Error;
                        this.pStatusContainer.BackColor = DORLERIAStyle.StateRed;
                        this.pbStatus.BackColor = DORLERIAStyle.StateRed;
                        this.lSysStatus.BackColor = DORLERIAStyle.StateRed;
                        this.lInfo.BackColor = DORLERIAStyle.StateRed;
                        break;
                    default:
                        this.lSysStatus.AntiAliasingText = Lang.Get("MainGuardSystemUnprotected");
                        this.lInfo.Text = Lang.Get("MainGuardCheckSettings");
                        this.pbStatus.Image = Resources.Error;
                        this.pStatusContainer.BackColor = DORLERIAStyle.StateRed;
                        this.pbStatus.BackColor = DORLERIAStyle.StateRed;
                        this.lSysStatus.BackColor = DORLERIAStyle.StateRed;
                        this.lInfo.BackColor = DORLERIAStyle.StateRed;
                        break;
                }
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Refreshes the whole screen from the service in order: scan times, update times, status
        /// bar, then the on-access flags, which are read into Program.allSettings before the
        /// checkboxes are set from them.
        /// </summary>
        public override void loadScreen()
        {
            this.SuspendLayout();
            this.LoadLastScan();
            this.LoadLastUpdate();
            this.SetGuardStatus();
            // Writes the flags into the shared Program.allSettings fields, so other code reading
            // them sees the values loaded here.
            scanSettings.ReadOnAccess(out Program.allSettings.OnAccess, out Program.allSettings.OnAccessPua);
            if (!Program.HasLicense)
            {
                this.cbGuard.Checked = false;
                this.cbPUA.Checked = false;
            }
            else
            {
                this.cbGuard.Checked = Program.allSettings.OnAccess;
                // PUA shows as checked only when both flags are true. For example, OnAccess false
                // with OnAccessPua true leaves both boxes unchecked. A changed cbGuard.Checked
                // value also runs cbGuard_CheckedChanged, which clears cbPUA when protection is
                // off.
                this.cbPUA.Checked = this.cbGuard.Checked && Program.allSettings.OnAccessPua;
                // Set explicitly because cbGuard_CheckedChanged does not run when Checked keeps
                // its previous value.
                this.cbPUA.Enabled = this.cbGuard.Checked;
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Loads the last scan text message
        /// </summary>
        private void LoadLastScan()
        {
            // get last scans data
            var lastScanTime = MainForm.mainform.mainScan.GetLastSystemScanTime();
            // Uses fixed day.month.year and 24-hour patterns regardless of culture; for example, a
            // time of 9:05 in the evening becomes "21:05".
            String lastScanDate = String.Format("{0:dd.MM.yyyy}", lastScanTime);
            var lastScanText = String.Format("{0:HH:mm}", lastScanTime);
            
            var nextScanTime = MainForm.mainform.mainScan.GetNextSystemScanTime();
            String nextScanDate = String.Format("{0:dd.MM.yyyy}", nextScanTime);
            var nextScanText = String.Format("{0:HH:mm}", nextScanTime);
            // MinServiceDateTime marks "no value". Only the date parts are compared, so any time
            // of day on that date counts as no scan.
            if (lastScanTime.Date != GuardxCsLib.Globals.MinServiceDateTime.Date)
            {
                // The localized template holds %s1 for the date and %s2 for the time.
                this.lLastScanAt.Text = Lang.Get("MainScanLastScan").Replace("%s1", lastScanDate).Replace("%s2", lastScanText);
            }
            else
            {
                this.lLastScanAt.Text = Lang.Get("MainScanKeinScanDurchgefuehrt");
            }

            //load next scan
            if(nextScanTime.Date != GuardxCsLib.Globals.MinServiceDateTime.Date)
            {
                this.lNextScan.Text = Lang.Get("MainScanNaechsterScan").Replace("%s1", nextScanDate).Replace("%s2", nextScanText);
            }
            else
            {
                this.lNextScan.Text = Lang.Get("MainScanNoScheduledScan");
            }
        }

        /// <summary>
        /// Loads the last update/enable message
        /// </summary>
        private void LoadLastUpdate()
        {
            // One service call supplies both the last and the next update time.
            Program.protoHelper.GetUpdateTimes(out DateTime lastUpdate, out DateTime nextUpdate, out bool updateFailed);

            if (lastUpdate.Date == GuardxCsLib.Globals.MinServiceDateTime.Date)
            {
                    this.lLastUpdateAt.Text = Lang.Get("MainUpdateKeinUpdateDurchgefuehrt");
            }
            else
            {   
                    // %s1 gets a relative, localized "time since" text computed from lastUpdate's
                    // file-time value, and %s2 gets the clock time.
                    this.lLastUpdateAt.Text = Lang.Get("MainUpdateLetzteUpdate").Replace("%s1", TimeConversion.GetTimeSinceLastActionMultiLang((ulong)lastUpdate.ToFileTime(), true)).Replace("%s2", lastUpdate.ToString("HH:mm"));
            }
                
            //load next update
            if (nextUpdate.Date == GuardxCsLib.Globals.MinServiceDateTime.Date)
            {
                    // A next update on the MinServiceDateTime date is shown as automatic updating
                    // being switched off.
                    this.lNextUpdate.Text = Lang.Get("MainUpdateAutomatischesUpdateDeaktiviert");
            }
            else
            {
                string timeToNextAntivirusAction = TimeConversion.GetTimeToNextActionMultiLang((ulong)nextUpdate.ToFileTime(), true);
                   
                this.lNextUpdate.Text = Lang.Get("MainUpdateNaechsteAutomatischeUpdate").Replace("%s1", timeToNextAntivirusAction).Replace("%s2", nextUpdate.ToString("HH:mm"));
            }
            // Reassigned on every load, so after loadScreen or EnableUpdateButton the button shows
            // this key's text rather than the one UpdateControls assigned.
            bUpdateNow.Text = Lang.Get("MainUpdateJetztUpdaten");
        }
    



            /// <summary>
            /// Sets the Text on Scan Now Button depending on Status if scan is running
            /// </summary>
        public void SetScanNowButtonStatus(bool fScanIsRunning)
        {
            // Disabling the button during a scan keeps another scan from being started from here;
            // bScanNow_Click separately checks for a running quick scan.
            if (fScanIsRunning)
            {
                bScanNow.Text = Lang.Get("CurrentlyScanning");
                bScanNow.Enabled = false;
            }
            else
            {
                bScanNow.Text = Lang.Get("MainGuardScanNow");
                bScanNow.Enabled = true;
            }
        }

        /// <summary>
        /// Toggles the border of the container based on the activation state
        /// </summary>
        private void Container_Paint(object sender, PaintEventArgs e)
        {
            // The border follows the panel's edges, also when only part of it is repainted. Width
            // and height are reduced by one so the 1-pixel pen stays inside it.
            Rectangle borderRectangle = ((Control)sender).ClientRectangle;
            borderRectangle.Width--;
            borderRectangle.Height--;

            Pen borderPen = new Pen(DORLERIAStyle.WarningRed, 1);
            try
            {
                // The red pen is disposed before the blue one takes its place; the pen in use at
                // the end is disposed in the finally block.
                if (this.watchState == GuardxCsLib.Globals.WatchState.ACTIVE)
                {
                    borderPen.Dispose();
                    borderPen = new Pen(DORLERIAStyle.CoolBlue, 1);
                }

                e.Graphics.DrawRectangle(borderPen, borderRectangle);
            }
            finally
            {
                borderPen.Dispose();
            }
        }

        /// <summary>
        /// Draws the border of the panel
        /// </summary>
        private void pLastScan_Paint(object sender, PaintEventArgs e)
        {
            // Uses the same one-pixel inset as Container_Paint; both side panels are wired to this
            // handler in InitializeComponent.
            Rectangle borderRectangle = ((Control)sender).ClientRectangle;
            borderRectangle.Width--;
            borderRectangle.Height--;

            using (Pen borderPen = new Pen(DORLERIAStyle.BorderColor, 1))
                e.Graphics.DrawRectangle(borderPen, borderRectangle);
        }

        /// <summary>
        /// Previous check done before a button click action should be performed
        /// </summary>
        /// <returns>true if action should not be performed</returns>
        private bool mainGuardButtonPreconditions() => !Program.HasLicense;

        /// <summary>
        /// Keeps cbPUA tied to cbGuard: PUA is usable only while protection is checked, and
        /// unchecking protection unchecks PUA. This handler runs for changes made in code as well
        /// as for clicks, so loadScreen's assignments pass through it.
        /// </summary>
        private void cbGuard_CheckedChanged(object sender, EventArgs e)
        {
            this.cbPUA.Enabled = this.cbGuard.Checked;

            if (!this.cbGuard.Checked)
            {
                this.cbPUA.Checked = false;
            }
        }

        /// <summary>
        /// Activates / Deactives the real time scanner
        /// </summary>
        private void cbGuard_Click(object sender, EventArgs e)
        {
            // Returns before sending any setting when there is no license.
            if (this.mainGuardButtonPreconditions())
            {
                return;
            }


            // Checked is read as the state to send. Turning protection off sends two updates,
            // switching PUA off as well so the service matches the cleared cbPUA.
            if (this.cbGuard.Checked)
                Program.protoHelper.SetSettings(this.scanSettings.SetOnAccess(true));
            else
            {
                Program.protoHelper.SetSettings(this.scanSettings.SetOnAccess(false));
                Program.protoHelper.SetSettings(this.scanSettings.SetOnAccessPua(false));
            }
        }

        /// <summary>
        /// Activates / Deactive flag to detect potentially unwanted Applications PUA
        /// </summary>
        private void cbPUA_Click(object sender, EventArgs e)
        {
            if (this.mainGuardButtonPreconditions())
            {
                return;
            }

            // Sends the PUA flag as currently shown; cbPUA is disabled, and so not clickable,
            // while cbGuard is unchecked.
            Program.protoHelper.SetSettings(this.scanSettings.SetOnAccessPua(this.cbPUA.Checked));
        }

        /// <summary>
        /// bScanNow clicking 
        /// </summary>
        private void bScanNow_Click(object sender, EventArgs e)
        {
            // Makes the click do nothing while a quick scan is already running.
            if (Program.mainForm.mainScan.IsQuickScanRunning())
                return;

            // The profile is looked up by the name "quick" on every click and started at once.
            ScanProfile profile = Program.mainForm.mainScan.FindScanProfile("quick");
            Program.mainForm.mainScan.StartScan(profile, action.ScanProgressAction.Types.ExclusionHandling.Undecided, false);
        }

        private void bUpdateNow_Click(object sender, EventArgs e)
        {
            // The button is disabled only when StartUpdate reports that an update started;
            // EnableUpdateButton turns it back on.
            if(Program.protoHelper.StartUpdate())
            bUpdateNow.Enabled = false;

        }
        /// <summary>
        /// Re-enables the update button and reloads the last/next update texts, which also resets
        /// the button text.
        /// </summary>
        public void EnableUpdateButton()
        {
            bUpdateNow.Enabled = true;
            this.LoadLastUpdate();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call (disposing
            // true), not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pContent = new DorleriaPanel();
            this.pStatusContainer = new DorleriaPanel();
            this.lTitle = new DorleriaLabel();
            this.lSysStatus = new DorleriaLabel();
            this.lInfo = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();

            #region container: last scan 
            this.pLastScan = new DorleriaPanel();
            this.pbLastScan = new System.Windows.Forms.PictureBox();
            this.lLastScan = new DorleriaLabel();
            this.lLastScanAt = new System.Windows.Forms.Label();
            this.lNextScan = new System.Windows.Forms.Label();
            this.bScanNow = new DorleriaTextButton();
            #endregion
            
            #region container: last productupdate
            this.pLastUpdate = new DorleriaPanel();
            this.pbLastUpdate = new System.Windows.Forms.PictureBox();
            this.lLastUpdate = new DorleriaLabel();
            this.lLastUpdateAt = new System.Windows.Forms.Label();
            this.lNextUpdate = new System.Windows.Forms.Label();
            this.bUpdateNow = new DorleriaTextButton();
            #endregion container: last productupdate


            this.tlpGuard = new DorleriaTableLayoutPanel();
            this.lGuardTitle = new DorleriaLabel();
            this.cbGuard = new DorleriaCheckbox();
            this.cbPUA = new DorleriaCheckbox();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLastScan)).BeginInit();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.BackColor = DORLERIAStyle.BackgroundGrey;
            this.lTitle.Location = new System.Drawing.Point(0, 38);
            this.lTitle.Name = "lTitle";
            this.lTitle.Padding = new System.Windows.Forms.Padding(45, 0, 0, 15);
            this.lTitle.Size = new System.Drawing.Size(1024, 36);
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pStatusContainer
            // 
            this.pStatusContainer.Name = "pStatusContainer";
            this.pStatusContainer.Location = new System.Drawing.Point(30, 87);
            this.pStatusContainer.Size = new System.Drawing.Size(964, 75);
            this.pStatusContainer.BackColor = DORLERIAStyle.White;
            this.pStatusContainer.Controls.Add(this.lSysStatus);
            this.pStatusContainer.Controls.Add(this.pbStatus);
            this.pStatusContainer.Controls.Add(this.lInfo);
            this.pStatusContainer.Paint += Container_Paint;

            // pbStatus
            // 
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Location = new System.Drawing.Point(30, 15);
            this.pbStatus.Size = new System.Drawing.Size(40, 40);
            this.pbStatus.SizeMode = PictureBoxSizeMode.Normal;
            this.pbStatus.Image = Resources.warning_icon;
            // 
            // lSysStatus
            // 
            this.lSysStatus.Location = new Point(75, 15);
            this.lSysStatus.Size = new System.Drawing.Size(800, 25);
            this.lSysStatus.Name = "lSysStatus";
            this.lSysStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.lSysStatus.BackColor = DORLERIAStyle.White;
            this.lSysStatus.BorderStyle = BorderStyle.None;
            // 
            // lInfo
            // 
            this.lInfo.Location = new System.Drawing.Point(75, 40);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(800, 25);
            this.lInfo.TabIndex = 2;
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lInfo.BackColor = System.Drawing.Color.White;
            this.lInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // pContent
            // 
            this.pContent.BackColor = DORLERIAStyle.White;
            this.pContent.Name = "pContent";
            this.pContent.Location = new System.Drawing.Point(30, 186);
            this.pContent.Size = new System.Drawing.Size(964, 333);
            this.pContent.Controls.Add(this.pLastScan);
            this.pContent.Controls.Add(this.pLastUpdate);
            this.pContent.Controls.Add(this.tlpGuard);


            #region Main protection
            this.tlpGuard.Name = "tlpGuard";
            this.tlpGuard.Location = new System.Drawing.Point(30, 30);
            this.tlpGuard.Size = new System.Drawing.Size(340, 255);
            this.tlpGuard.ColumnCount = 1;
            this.tlpGuard.RowCount = 3;
            this.tlpGuard.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpGuard.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tlpGuard.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            this.tlpGuard.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            this.tlpGuard.Controls.Add(this.lGuardTitle, 0, 0);
            this.tlpGuard.Controls.Add(this.cbGuard, 0, 1);
            this.tlpGuard.Controls.Add(this.cbPUA, 0, 2);
            // 
            // lGuardTitle
            // 
            this.lGuardTitle.Name = "lGuardTitle";
            this.lGuardTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lGuardTitle.BackColor = DORLERIAStyle.White;
            // 
            // cbGuard
            // 
            this.cbGuard.Font = DORLERIAStyle.ProductFontBold;
            this.cbGuard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbGuard.Name = "cbGuard";
            this.cbGuard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbGuard.BackColor = DORLERIAStyle.White;
            this.cbGuard.TabIndex = 1;
            this.cbGuard.UseVisualStyleBackColor = true;
            this.cbGuard.Click += new System.EventHandler(this.cbGuard_Click);
            this.cbGuard.CheckedChanged += new EventHandler(this.cbGuard_CheckedChanged);
            // 
            // cbPUA
            // 
            this.cbPUA.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbPUA.Name = "cbPUA";
            this.cbPUA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPUA.Padding = new Padding(30, 0, 0, 0);
            this.cbPUA.BackColor = DORLERIAStyle.White;
            this.cbPUA.TabIndex = 2;
            this.cbPUA.UseVisualStyleBackColor = true;
            this.cbPUA.Click += new System.EventHandler(this.cbPUA_Click);
            
            #endregion

            #region panel last scan/productupdate
            // 
            // panel Last Scan
            // 
            this.pLastScan.Name = "pLastScan";
            this.pLastScan.Location = new System.Drawing.Point(465, 30);
            this.pLastScan.Size = new System.Drawing.Size(470, 245);
            this.pLastScan.BackColor = DORLERIAStyle.BackgroundGrey;
            this.pLastScan.Controls.Add(this.lLastScan);
            this.pLastScan.Controls.Add(this.lLastScanAt);
            this.pLastScan.Controls.Add(this.lNextScan);
            this.pLastScan.Controls.Add(this.pbLastScan);
            this.pLastScan.Controls.Add(this.bScanNow);
            this.pLastScan.Paint += pLastScan_Paint;
            // 
            // pbLastScan
            // 
            this.pbLastScan.Location = new System.Drawing.Point(25, 25);
            this.pbLastScan.Name = "pbLastScan";
            this.pbLastScan.Size = new System.Drawing.Size(35, 35);
            this.pbLastScan.SizeMode = PictureBoxSizeMode.Normal;
            this.pbLastScan.TabIndex = 22;
            this.pbLastScan.Image = Resources.warning_icon;
            this.pbLastScan.Visible = true;
            this.pbLastScan.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lLastScan
            // 
            this.lLastScan.Location = new System.Drawing.Point(75, 30);
            this.lLastScan.Name = "lLastScan";
            this.lLastScan.Size = new System.Drawing.Size(360, 25);
            this.lLastScan.TabIndex = 13;
            this.lLastScan.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lLastScanAt
            // 
            this.lLastScanAt.Location = new System.Drawing.Point(75, 60);
            this.lLastScanAt.Name = "lLastScanAt";
            this.lLastScanAt.Size = new System.Drawing.Size(360, 20);
            this.lLastScanAt.TabIndex = 14;
            this.lLastScanAt.Text = ".";
            this.lLastScanAt.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lNextScan
            // 
            this.lNextScan.Location = new System.Drawing.Point(75, 100);
            this.lNextScan.Name = "lNextScan";
            this.lNextScan.Size = new System.Drawing.Size(380, 20);
            this.lNextScan.TabIndex = 15;
            this.lNextScan.Text = ".";
            this.lNextScan.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // bScanNow
            // 
            this.bScanNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bScanNow.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bScanNow.Location = new System.Drawing.Point(78, 144);
            this.bScanNow.Visible = true;
            this.bScanNow.Name = "bScanNow";
            this.bScanNow.Size = new System.Drawing.Size(237, DORLERIAStyle.buttonHeight);
            this.bScanNow.Autosize = false;
            this.bScanNow.TabIndex = 5;
            this.bScanNow.UseVisualStyleBackColor = true;
            this.bScanNow.Click += new System.EventHandler(this.bScanNow_Click);
            // 
            // panel Last Productupdate
            // 
            this.pLastUpdate.Name = "pLastUpdate";
            this.pLastUpdate.Location = new System.Drawing.Point(465, 30);
            this.pLastUpdate.Size = new System.Drawing.Size(470, 245);
            this.pLastUpdate.BackColor = DORLERIAStyle.BackgroundGrey;
            this.pLastUpdate.Controls.Add(this.lLastUpdate);
            this.pLastUpdate.Controls.Add(this.lLastUpdateAt);
            this.pLastUpdate.Controls.Add(this.lNextUpdate);
            this.pLastUpdate.Controls.Add(this.pbLastUpdate);
            this.pLastUpdate.Controls.Add(this.bUpdateNow);
            this.pLastUpdate.Paint += pLastScan_Paint;
            // 
            // pbLastProductUpdate
            // 
            this.pbLastUpdate.Location = new System.Drawing.Point(25, 25);
            this.pbLastUpdate.Name = "pbLastUpdate";
            this.pbLastUpdate.Size = new System.Drawing.Size(35, 35);
            this.pbLastUpdate.SizeMode = PictureBoxSizeMode.Normal;
            this.pbLastUpdate.TabIndex = 22;
            this.pbLastUpdate.Image = Resources.warning_icon;
            this.pbLastUpdate.Visible = true;
            this.pbLastUpdate.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lLastProductUpdate
            // 
            this.lLastUpdate.Location = new System.Drawing.Point(75, 30);
            this.lLastUpdate.Name = "lLastProductUpdate";
            this.lLastUpdate.Size = new System.Drawing.Size(360, 25);
            this.lLastUpdate.TabIndex = 13;
            this.lLastUpdate.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lLastProductUpdateAt
            // 
            this.lLastUpdateAt.Location = new System.Drawing.Point(75, 70);
            this.lLastUpdateAt.Name = "lLastProductUpdateAt";
            this.lLastUpdateAt.Size = new System.Drawing.Size(380, 40);
            this.lLastUpdateAt.TabIndex = 14;
            this.lLastUpdateAt.Text = ".";
            this.lLastUpdateAt.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // lNextUpdate
            // 
            this.lNextUpdate.Location = new System.Drawing.Point(75, 115);
            this.lNextUpdate.Name = "lNextUpdate";
            this.lNextUpdate.Size = new System.Drawing.Size(380, 60);
            this.AutoSize = false;
            this.lNextUpdate.TabIndex = 15;
            this.lNextUpdate.Text = ".";
            this.lNextUpdate.BackColor = DORLERIAStyle.BackgroundGrey;
            // 
            // bUpdateNow
            // 
            this.bUpdateNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bUpdateNow.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bUpdateNow.Location = new System.Drawing.Point(78, 175);
            this.bUpdateNow.Visible = true;
            this.bUpdateNow.Name = "bUpdateNow";
            this.bUpdateNow.Size = new System.Drawing.Size(230, DORLERIAStyle.buttonHeight);
            this.bUpdateNow.Autosize = false;
            this.bUpdateNow.TabIndex = 5;
            this.bUpdateNow.UseVisualStyleBackColor = true;
            this.bUpdateNow.Click += new System.EventHandler(this.bUpdateNow_Click);
            #endregion panel: Last Productupdate

            #region Main Guard
            // 
            // MainGuard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = DORLERIAStyle.BackgroundGrey;
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.pStatusContainer);
            this.Controls.Add(this.pContent);
            this.Name = "CMainGuard";
            this.Size = new System.Drawing.Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            #endregion
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
