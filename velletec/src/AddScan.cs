/*
 * Shows a dialog that creates or edits one scan profile: either a default profile, whose name and
 * paths cannot be changed, or a custom one with its own name and path list, plus an optional
 * daily, weekly or monthly schedule. The constructor loads the localized texts, then either fills
 * the controls from the given profile or seeds a new one with a dated name, a daily interval and
 * 13:00, and finally lays the controls out by profile kind. SetControlStyle keeps the schedule
 * controls in step with the auto-scan box and the interval choice. On save the form is validated
 * and turned into a core.ScanProfile message with a schedule built from the controls. That message
 * is then sent as an add or an update through ProtoScanProfiles, and the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using core;

using GuardxCsLib;
using GuardxCsLib.scans;
using GuardxCsLib.scans.scanprofile;

namespace velletec
{
    public class AddScan : DorleriaDialog
    {
        /// <summary>
        /// Kept in a field so that a later Browse click and Dispose can release it; it is never
        /// added to Controls.
        /// </summary>
        private DorleriaBrowser browser;
        /// <summary>
        /// The profile being edited, or a fresh ScanProfile when none was passed; its ID, Position,
        /// Type and IsDefaultProfile feed the saved message.
        /// </summary>
        private ScanProfile scanProfile;
        private ProtoScanProfiles protoScanProfiles;
        /// <summary>
        /// True only when the constructor got no profile; SaveScanprofile uses it to choose
        /// AddScanProfile over UpdateScanProfile.
        /// </summary>
        private bool isNewProfile;

        /// <summary>
        /// Win32 hit-test message and its result codes, used by WndProc.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        private System.ComponentModel.IContainer components;

        private Label lProfileInfo;
        private DorleriaLabel lProfile;
        private DorleriaLabel lProfileName;
        private DorleriaTextBox tbProfileName;
        private DorleriaTextBox tbPath;
        private DorleriaListBox lbPaths;
        private DorleriaTextButton bBrowse;
        private DorleriaDateTimePicker dtpTime;
        private DorleriaCheckbox cbScanAuto;
        private DorleriaCheckbox cbScanRemovable;
        private DorleriaCombobox cbWeekdays;
        private DorleriaCombobox cbInterval;
        private DorleriaCombobox cbMonthDays;
        private DorleriaCheckbox cbShutdown;
        private DorleriaCheckbox cbMissedScan;
        private Label lInterval;
        private Label lTime;
        private Label lClock;
        private DorleriaTextButton bSave;
        private DorleriaTextButton bCancel;

        /// <summary>
        /// Base processing runs first, then the hit-test answer is replaced, so a press on the
        /// form's own surface is treated as a press on the title bar and drags the borderless
        /// dialog; child controls get their own hit tests and keep working.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        /// <summary>
        /// ProfileName = Scanprofile_2019_11_3
        /// </summary>
        private string CreateNewScanprofileName()
        {
            // Month and day are not zero-padded, so month 3 and day 7 end in "_3_7", not "_03_07".
            return string.Format("Scanprofile_{0}_{1}_{2}", DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
        }

        public AddScan(ProtoHelper protoHelper, ScanProfile scanProfile = null)
        {
            this.protoScanProfiles = new ProtoScanProfiles(protoHelper);
            this.scanProfile = scanProfile;

            // Controls must exist before any styling or text below touches them.
            InitializeComponent();

            this.Icon = Program.MainIcon; 
            this.SuspendLayout();

            // Style
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;
            this.lTitle.Visible = false;
            this.lProfile.Font = DORLERIAStyle.MainTitleFont;
            this.lProfileName.Font = DORLERIAStyle.MainTitleFont;
            this.cbMonthDays.ForeColor = DORLERIAStyle.ProductForeColor;
            this.cbInterval.ForeColor = DORLERIAStyle.ProductForeColor;
            this.cbWeekdays.ForeColor = DORLERIAStyle.ProductForeColor;
            this.lTime.Font = DORLERIAStyle.ProductFont;
            this.lClock.Font = DORLERIAStyle.ProductFont;
            this.lInterval.Font = DORLERIAStyle.ProductFont;

            this.cbMissedScan.ForeColor = DORLERIAStyle.ProductForeColor;
            this.cbShutdown.ForeColor = DORLERIAStyle.ProductForeColor;

            // Must run before FillForm and the new-profile branch, because both set SelectedIndex
            // on the combo boxes, which needs their items already added.
            GetTexts();

            if (scanProfile != null) // Bearbeiten
            {
                this.lHeader.AntiAliasingText = Lang.Get("WindowScanBearbeiten");   
                this.FillForm(scanProfile);

                // Hidden after filling; SetControlStyle at the end shows it again when auto-scan
                // is on and the interval is monthly.
                this.cbMonthDays.Visible = false;
            }
            else // New
            {
                this.scanProfile = new ScanProfile();
                this.isNewProfile = true;

                this.lHeader.AntiAliasingText = Lang.Get("WindowScanHinzufuegen");      
                this.tbProfileName.Text = CreateNewScanprofileName();
                // This raises SelectedIndexChanged, which is wired in InitializeComponent, so
                // SetControlStyle already runs here once.
                this.cbInterval.SelectedIndex = 0;             // Tag
                this.dtpTime.Text = "13:00";
            }

            // Default profiles hide the name box and path controls and show the fixed name as a
            // label; every remaining control is moved up and the dialog shrunk to fit.
            if (this.scanProfile.IsDefaultProfile) // Schnell- und vollständiger Scan.
            {
                this.lProfileInfo.Visible = true;
                this.tbProfileName.Visible = false;
                this.lProfile.Visible = true;
                this.lProfileName.Visible = true;
                this.tbPath.Visible = false;
                this.lbPaths.Visible = false;
                this.bBrowse.Visible = false;
                this.cbWeekdays.Visible = false;
                this.lInterval.Visible = false;

                this.lProfileInfo.Location = new Point(30, 86 + 50);
                this.cbScanAuto.Location = new Point(30, 151 + 50);
                this.cbInterval.Location = new Point(30, 188 + 50);
                this.lInterval.Location = new Point(160, 188 + 50);
                this.cbWeekdays.Location = new Point(206, 188 + 50);
                this.cbMonthDays.Location = new Point(206, 188 + 50);
                this.lTime.Location = new Point(326, 188 + 50);
                this.dtpTime.Location = new Point(373, 188 + 50);
                this.lClock.Location = new Point(533, 188 + 50);
                this.cbShutdown.Location = new Point(30, 250 + 50);
                this.cbMissedScan.Location = new Point(30, 290 + 50);
                this.bCancel.Location = new Point(309, 340 + 50);
                this.bSave.Location = new Point(441, 340 + 50);

                this.Size = new Size(this.Size.Width, 400 + 50);

                // The removable-media profile gets one extra checkbox, so the buttons move down by
                // 30 and the dialog grows by 30.
                if (scanProfile.Type == ScanProfileType.Removable)
                {
                    this.cbScanRemovable.Visible = true;
                    // The box starts from the stored USB auto-start setting rather than from the
                    // profile, since SaveScanprofile writes it back as a separate setting.
                    this.cbScanRemovable.Checked = protoHelper.ReadAllSettings().AutoStartUsbScan;
                    this.cbScanRemovable.Location = new Point(30, 330 + 50);
                    this.bCancel.Location = new Point(309, 370 + 50);
                    this.bSave.Location = new Point(441, 370 + 50);
                    this.Size = new Size(this.Size.Width, 430 + 50);
                }
            }
            else // Benutzerdefiniert
            {
                this.lProfileInfo.Visible = true;
                this.tbProfileName.Visible = true;
                this.lProfile.Visible = false;
                this.lProfileName.Visible = false;
                this.lbPaths.Visible = true;
                this.bBrowse.Visible = true;

                this.cbWeekdays.Visible = false;
                this.lInterval.Visible = false;
            }

            // Applies the enabled and visible state that matches the loaded or default values,
            // after all positions are final.
            this.SetControlStyle();

            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Copies a stored profile into the controls, converting enum values to combo indexes with
        /// the helper mappings below.
        /// </summary>
        public void FillForm(ScanProfile scanProfile)
        {
            this.cbScanAuto.Checked = scanProfile.ScheduledScanEnabled;

            this.cbInterval.SelectedIndex = OccurrenceToIndex(scanProfile.ScheduleData.ScheduleOccurrence);

            // The title goes into both the editable box and the read-only label, so whichever one
            // the layout shows carries it.
            this.lProfileName.AntiAliasingText = this.tbProfileName.Text = scanProfile.Title;
            this.dtpTime.Text = scanProfile.ScheduleData.Time.ToString("HH:mm");
            this.cbWeekdays.SelectedIndex = this.WeekdayToIndex(scanProfile.ScheduleData.DayOfWeek);

            // Days are stored 1 to 31 and the box lists "1." to "31.", so day 15 selects index 14;
            // a stored 0 gives -1, which leaves no day selected.
            this.cbMonthDays.SelectedIndex = scanProfile.ScheduleData.DayOfMonth - 1;

            // Only custom profiles load and allow editing of paths, so default profiles save an
            // empty path list.
            if (scanProfile.IsDefaultProfile == false)
            {
                this.lbPaths.Enabled = true;
                this.bBrowse.Enabled = true;
                foreach (string path in scanProfile.Paths)
                {
                    this.lbPaths.Items.Add(path);
                }
            }

            this.cbMissedScan.Checked = scanProfile.ScheduleData.ScanIfMissed;
            this.cbShutdown.Checked = scanProfile.ScheduleData.ShutdownAfterScan;
        }

        private void GetTexts()
        {
            this.lProfile.AntiAliasingText = Lang.Get("ScanProfile");                 /*Scanprofil*/
            this.lProfileName.AntiAliasingText = Lang.Get("ProfileName");             /*Profilname*/
            this.tbProfileName.WaterMarkText = Lang.Get("MyNewProfile");              /*Mein neues Profil...*/

            this.lProfileInfo.Text = Lang.Get("NewProfileInfo"); /*Anleitung, wie ein neues Profile erstellt werden*/
            this.tbPath.WaterMarkText = Lang.Get("FilePath");                         /*Pfad eingeben*/

            this.bBrowse.Text = Lang.Get("Search");                                   /*Durchsuchen*/

            // The item order here must match IndexToOccurrence: index 0 daily, 1 weekly, 2
            // monthly.
            string[] intervalArray = { Lang.Get("MainScanAddJedenTag"),               /*Jeden*/
                                       Lang.Get("MainScanAddJedeWoche"),              /*Jede*/
                                       Lang.Get("MainScanAddJedenMonat") };           /*Jeden*/
            this.cbInterval.Items.AddRange(intervalArray);
            this.lInterval.Text = Lang.Get("MainScanAddAmMonat");                     /*Am Monat*/
            // Sunday comes first so that each index equals the DayOfWeek enum value, as
            // WeekdayToIndex and IndexToWeekday assume.
            string[] weekdaysArray = { Lang.Get("MainScanSonntag"),                   /*Sonntag*/
                                       Lang.Get("MainScanMontag"),                    /*Montag*/
                                       Lang.Get("MainScanDienstag"),                  /*Dienstag*/
                                       Lang.Get("MainScanMittwoch"),                  /*Mittwoch*/
                                       Lang.Get("MainScanDonnerstag"),                /*Donnerstag*/
                                       Lang.Get("MainScanFreitag"),                   /*Freitag*/
                                       Lang.Get("MainScanSamstag") };                 /*Samstag*/
            this.cbWeekdays.Items.AddRange(weekdaysArray);

            this.lTime.Text = Lang.Get("Um");                                         /*Um*/
            this.lClock.Text = Lang.Get("MainScanAddUhr");                            /*Uhr*/

            this.cbScanAuto.Text = Lang.Get("MainScanAddAutomatischePruefung");       /*Automatische Prüfung*/
            this.cbMissedScan.Text = Lang.Get("MainScanMakeUpMissedScan");            /*Versäumte Scans von vergangenen Terminen durchführen*/
            this.cbShutdown.Text = Lang.Get("MainScanShutdownAfterScheduledScan");    /*Den Computer nach dem geplanten Scan herunterfahren*/
            this.cbScanRemovable.Text = Lang.Get("MainScanAutoStartUsbScan");         /*Scan beim Anstecken eines USB-Speichergeräts ausführen*/

            this.bCancel.Text = Lang.Get("Cancel");                                   /*Abbrechen*/
            this.bSave.Text = Lang.Get("Speichern");                               /*Speichern*/
        }

        #region Load

        /// <summary>
        /// Focus starts on the header instead of the first input, the name box with TabIndex 0.
        /// </summary>
        private void CAddScan_Load(object sender, EventArgs e)
        {
            this.ActiveControl = this.lHeader;
        }
        #endregion

        #region KeyDown

        private void CAddScan_KeyDown_P(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();                                  // ESC -> Close
        }
        #endregion

        private void bBrowse_Click(object sender, EventArgs e)
        {
            // The browser of an earlier click is released first.
            if (browser != null) browser.Dispose();
            browser = new DorleriaBrowser();
            // ShowDisableWindow shows the browser as a dialog and returns its result; the disable
            // window is hidden again whatever the result.
            DialogResult MessageResult = Program.mainForm.ShowDisableWindow(browser, true);

            Program.mainForm.HideDisableWindow();
            // Only an OK result takes over the browser's paths; every chosen path is merged
            // through AddItem.
            if (MessageResult == DialogResult.OK)
            {
                foreach (string s in browser.PathList)               // Dateien aus Browser adden...
                {
                    AddItem(s);                                         // ...ein File == ein item.
                }
            }
        }

        /// <summary>
        /// Handles both the add icon and the Enter key of the path box, so either way of adding
        /// follows the same rule.
        /// </summary>
        private void tbPath_Add(object sender, EventArgs e)
        {
            // Wenn leerer TextBOX oder Leerzeichen als Eingabe her: Nicht Adden!
            if (tbPath.Text != "" && !tbPath.Text.StartsWith(" "))
            {
                // Only a leading space rejects input; a trailing space is kept as part of the
                // path.
                AddItem(tbPath.Text);
                tbPath.Text = "";                                        // Reset tB.
            }

            lProfileName.Focus();
        }

        /// <summary>
        /// The list box is rebuilt: current items plus the new path are copied out, the box is
        /// cleared, and the list returned by StringHelper.RemoveDuplicates is written back, so the
        /// final content and order come from that helper.
        /// </summary>
        private void AddItem(string sPath)
        {
            List<string> paths = new List<string>();
            for (int i = 0; i < lbPaths.Items.Count; i++) 
            {
                paths.Add(lbPaths.Items[i].ToString());
            }
            lbPaths.Items.Clear();
            paths.Add(sPath);

            List<string> uniqueList = StringHelper.RemoveDuplicates(paths); // So verhindern wir das Duplizieren
            foreach (string p in uniqueList)
                lbPaths.Items.Add(p);
        }

        /// <summary>
        /// The removed item is taken to be the selected one, since the handler removes at
        /// SelectedIndex.
        /// </summary>
        private void lbPath_ItemRemoved(object sender, EventArgs e)
        {
            // Gelöschtes Item aus ListBox entfernen...
            lbPaths.Items.RemoveAt(lbPaths.SelectedIndex);
        }

        /// <summary>
        /// Validates in a fixed order and stops at the first failure with an error box, leaving the
        /// dialog open; only when every check passes is the profile saved.
        /// </summary>
        private void bSave_Click(object sender, EventArgs e)
        {
            // Trimming first makes a name of only spaces empty, so it fails the name check below,
            // and the saved name carries no outer spaces.
            tbProfileName.Text = tbProfileName.Text.Trim();

            // Path and name checks apply only to custom profiles; default profiles save neither.
            if (scanProfile.IsDefaultProfile == false)
            {
                if (lbPaths.Items.Count < 1)
                {
                    Messagebox MBox = new Messagebox(
                        Lang.Get("ProfilePath"),              /*Profilpfad*/
                        Lang.Get("WINTEXT_TOOLTIP_ERROR"),                      /*Fehler*/
                        Lang.Get("MainScanAddWaehlenScannendenBereich")       /*Wählen Sie einen Bereich, der gescannt werden soll.*/
                        , Messagebox.MessageType.Error);

                    Program.mainForm.ShowDisableWindow(MBox, true);
                    Program.mainForm.HideDisableWindow();
                    return;
                }

                if (tbProfileName.Text.Trim() == "" || tbProfileName.Text == "")      // Profilname
                {
                    Messagebox MBox = new Messagebox(
                        Lang.Get("ProfileName"),              /*Profilname*/
                        Lang.Get("WINTEXT_TOOLTIP_ERROR"),                      /*Fehler*/
                        Lang.Get("MainScanAddKeinScanName")                   /*Sie haben keinen Scan-Namen gewählt. Geben Sie einen Namen ein.*/
                        , Messagebox.MessageType.Error);

                    Program.mainForm.ShowDisableWindow(MBox, true);
                    Program.mainForm.HideDisableWindow();
                    return;
                }
            }  
            
            // The time is checked only when a schedule will be saved, because GetSchedule is the
            // only place that parses it.
            if (cbScanAuto.Checked && !dtpTime.Parse())
            {
                Messagebox MBox = new Messagebox(
                    Lang.Get("Scan"),                     /*Scan*/
                    Lang.Get("WINTEXT_TOOLTIP_ERROR"),                       /*Fehler*/
                    Lang.Get("ValidTime")                         /*Bitte geben Sie eine gültige Uhrzeit ein!*/
                    , Messagebox.MessageType.Error);

                Program.mainForm.ShowDisableWindow(MBox, true);
                Program.mainForm.HideDisableWindow();
                return;
            }

            SaveScanprofile();
        }

        /// <summary>
        /// Builds the core.ScanProfile message from the form and the kept profile, stores it, then
        /// closes the dialog.
        /// </summary>
        private void SaveScanprofile()
        {
            core.ScanProfile protoProfile = new core.ScanProfile();

            // Id
            protoProfile.Id = GetScanProfileId();

            // Name
            protoProfile.ProfileName = GetScanProfileName();

            // Detail.
            protoProfile.Detail = new core.ScanProfile.Types.Detail();

            // Detail: Position
            protoProfile.Detail.Position = (uint)this.scanProfile.Position;

            // Detail: Type
            protoProfile.Detail.Type = ScanprofileHelper.TypeToProtoType(this.scanProfile.Type);

            // Scheduled Scan
            //
            if (this.cbScanAuto.Checked)
            {
                protoProfile.ScheduledScan = common.OptionalBool.OptTrue;
                // Schedule is set only when auto-scan is on; otherwise the message carries just
                // the false flag and no schedule data.
                protoProfile.Schedule = GetSchedule();
            }
            else
            {
                protoProfile.ScheduledScan = common.OptionalBool.OptFalse;
            }

            // Only the removable-media profile shows the USB auto-scan box, a setting of its own.
            if (this.scanProfile.Type == ScanProfileType.Removable)
            {
                // This setting is written at once through Program.protoHelper, independent of
                // whether the profile is added or updated afterwards.
                Program.protoHelper.SetSettings(new GuardxCsLib.settings.ScanSettings(Program.protoHelper).SetAutoStartUsbScan(this.cbScanRemovable.Checked));
            }

            // Paths
            foreach (string p in lbPaths.Items)
            {
                protoProfile.Paths.Add(p);
            }   

            // New profiles are added, existing ones updated under the ID from GetScanProfileId.
            if (this.isNewProfile)
            {
                protoScanProfiles.AddScanProfile(protoProfile);
            }
            else
            {
                protoScanProfiles.UpdateScanProfile(protoProfile);
            }
            
            Close();
        }

        /// <summary>
        /// Keeps an existing ID so an update targets the same profile; any profile without one, new
        /// or not, gets a fresh GUID string.
        /// </summary>
        private string GetScanProfileId()
        {
            if (string.IsNullOrEmpty(scanProfile.ID))
            {
                return Guid.NewGuid().ToString();
            }

            return scanProfile.ID;
        }

        /// <summary>
        /// Default profiles are saved with an empty name, as their name field is hidden and not
        /// edited.
        /// </summary>
        private string GetScanProfileName()
        {
            if (scanProfile.IsDefaultProfile)
            {
                return string.Empty;
            }

            return tbProfileName.Text;
        }

        /// <summary>
        /// Called only when auto-scan is checked; turns the interval, weekday, month day, time and
        /// the two checkboxes into the schedule message.
        /// </summary>
        private core.ScanProfile.Types.Schedule GetSchedule()
        {
            core.ScanProfile.Types.Schedule schedule = new core.ScanProfile.Types.Schedule();


            // 1. Occurence üfr den geplantene Scan
            //
            int selectedIntervalIndex = cbInterval.SelectedIndex; // Tag | Woche | Monat
           
            // An interval index of -1 (nothing selected) falls back to daily through the default
            // branch.
            Schedule.Occurrence occ = IndexToOccurrence(selectedIntervalIndex);
            switch (occ)
            {
                // Each case sets only the field for its own interval; the other interval fields
                // stay unset.
                case Schedule.Occurrence.Daily:
                    schedule.Daily = true;
                    break;

                case Schedule.Occurrence.Weekly:
                    // With no weekday selected, IndexToWeekday returns Monday.
                    schedule.DayOfWeek = ScanprofileHelper.DayOfWeekToProtoDayOfWeek(
                        this.IndexToWeekday(cbWeekdays.SelectedIndex));
                    break;

                case Schedule.Occurrence.Monthly:
                    // The inverse of FillForm's minus 1, so index 0 becomes day 1 and index 30
                    // becomes day 31. No day picked (-1) gives day 1, as no weekday gives Monday.
                    schedule.DayOfMonth = Math.Max(cbMonthDays.SelectedIndex, 0) + 1;
                    break;
            }


            // 2. Zeitpunkt, an dem der geplantene Scan durchgeführt wird
            //
            DateTime dateTime = DateTime.Parse(dtpTime.Text);
            
            schedule.TimeOfDay = new core.ScanProfile.Types.Schedule.Types.DayTime();
            schedule.TimeOfDay.Hours = (uint)dateTime.Hour;
            schedule.TimeOfDay.Minutes = (uint)dateTime.Minute;


            // 3. Shutdown nach Scan
            //
            schedule.ShutdownOnComplete = cbShutdown.Checked;


            // 4. Nachholen nach Auslassungen
            //
            schedule.ScanIfMissed = cbMissedScan.Checked;

            return schedule;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cbScanAuto_CheckedChanged(object sender, EventArgs e)
        {
            SetControlStyle();
        }

        private void cbInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlStyle();
        }

        /// <summary>
        /// When auto-scan is on, all schedule controls are enabled and the interval picks which day
        /// selector shows: none for daily, weekdays for weekly, month days for monthly. When it is
        /// off, they are only disabled and keep their visibility.
        /// </summary>
        private void SetControlStyle()
        {
            this.SuspendLayout(); // ohne das sieht es übel aus. Warum?

            if (cbScanAuto.Checked)
            {
                this.lTime.Enabled = true;
                this.lClock.Enabled = true;
                this.lInterval.Enabled = true;

                this.cbScanAuto.Checked = true;
                this.cbInterval.Enabled = true;
                this.cbWeekdays.Enabled = true;
                this.dtpTime.Enabled = true;
                this.cbMonthDays.Enabled = true;

                // An index outside 0 to 2, such as -1 before any selection, matches no branch and
                // leaves visibility unchanged.
                if (cbInterval.SelectedIndex == 0) // Täglich
                {
                    this.lInterval.Visible = false;
                    this.cbWeekdays.Visible = false;
                    this.cbMonthDays.Visible = false;
                }
                else if (cbInterval.SelectedIndex == 1) // Wöchentlich
                {
                    this.lInterval.Visible = true;
                    this.cbWeekdays.Visible = true;
                    this.cbMonthDays.Visible = false;
                }
                else if (cbInterval.SelectedIndex == 2) // Monatlich
                {
                    this.lInterval.Visible = true;
                    this.cbWeekdays.Visible = false;
                    this.cbMonthDays.Visible = true;
                    // Month days take the weekday box's slot, so both selectors share one position
                    // whichever layout the constructor chose.
                    this.cbMonthDays.Location = this.cbWeekdays.Location;
                }
            }
            else // uncheck...
            {
                this.lTime.Enabled = false;
                this.lClock.Enabled = false;
                this.lInterval.Enabled = false;

                this.cbScanAuto.Checked = false;
                this.cbInterval.Enabled = false;
                this.cbWeekdays.Enabled = false;
                this.dtpTime.Enabled = false;
                this.cbMonthDays.Enabled = false;
            }

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Maps each DayOfWeek to its index in the weekday box, which equals the enum value; only a
        /// value outside the enum reaches the Monday default.
        /// </summary>
        private int WeekdayToIndex(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Sunday:    return 0;
                case DayOfWeek.Monday:    return 1;
                case DayOfWeek.Tuesday:   return 2;
                case DayOfWeek.Wednesday: return 3;
                case DayOfWeek.Thursday:  return 4;
                case DayOfWeek.Friday:    return 5;
                case DayOfWeek.Saturday:  return 6;
                default:                  return 1; // Monday
            }
        }

        /// <summary>
        /// Inverse of WeekdayToIndex; any index outside 0 to 6, including -1 for no selection,
        /// gives Monday.
        /// </summary>
        private DayOfWeek IndexToWeekday(int index)
        {
            switch (index)
            {
                case 0:  return DayOfWeek.Sunday;
                case 1:  return DayOfWeek.Monday;
                case 2:  return DayOfWeek.Tuesday;
                case 3:  return DayOfWeek.Wednesday;
                case 4:  return DayOfWeek.Thursday;
                case 5:  return DayOfWeek.Friday;
                case 6:  return DayOfWeek.Saturday;
                default: return DayOfWeek.Monday;
            }
        }

        /// <summary>
        /// Maps a stored occurrence to its interval index; any other value opens as daily.
        /// </summary>
        private int OccurrenceToIndex(Schedule.Occurrence occurrence)
        {
            switch (occurrence)
            {
                case Schedule.Occurrence.Daily:   return 0;
                case Schedule.Occurrence.Weekly:  return 1;
                case Schedule.Occurrence.Monthly: return 2;
                default:                            return 0;
            }
        }

        /// <summary>
        /// Inverse of OccurrenceToIndex; any index other than 1 or 2 is read as daily.
        /// </summary>
        private Schedule.Occurrence IndexToOccurrence(int index)
        {
            switch(index)
            {
                case 0:  return Schedule.Occurrence.Daily;
                case 1:  return Schedule.Occurrence.Weekly;
                case 2:  return Schedule.Occurrence.Monthly;
                default: return Schedule.Occurrence.Daily;
            }
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            if (disposing)
            {
                // The browser is created outside the form's control tree, so base.Dispose would
                // not release it.
                if (browser != null) browser.Dispose(); 
                browser = null; 
            }

            base.Dispose(disposing);
        }
        #endregion

        #region "Designer generated code"

        /// <summary>
        /// Creates every control, sets its position, size, tab order and style, wires the events
        /// and adds it to the form. Positions carry a +50 offset and suit custom profiles; the
        /// constructor moves them for default profiles. The path box routes both add-icon and Enter
        /// to tbPath_Add, the path list's removal goes to lbPath_ItemRemoved, and the auto-scan box
        /// and interval box both call SetControlStyle. The month-day box lists "1." to "31.", so
        /// index plus one is the day. bCancel is also the form's CancelButton with a Cancel result.
        /// </summary>
        private void InitializeComponent() // kompletter Initialize-Block vom IComponents raus!
        {
            this.lProfile = new DorleriaLabel();
            this.lProfileName = new DorleriaLabel();
            this.lProfileInfo = new System.Windows.Forms.Label();
            this.tbProfileName = new DorleriaTextBox();
            // 
            this.tbPath = new DorleriaTextBox();
            this.bBrowse = new DorleriaTextButton();
            this.lbPaths = new DorleriaListBox();
            this.cbScanAuto = new DorleriaCheckbox();
            this.cbScanRemovable = new DorleriaCheckbox();
            this.dtpTime = new DorleriaDateTimePicker();
            this.cbWeekdays = new DorleriaCombobox();
            this.cbInterval = new DorleriaCombobox();
            this.cbMonthDays = new DorleriaCombobox();
            this.lInterval = new System.Windows.Forms.Label();
            this.lTime = new System.Windows.Forms.Label();
            this.lClock = new System.Windows.Forms.Label();
            this.cbShutdown = new DorleriaCheckbox();
            this.cbMissedScan = new DorleriaCheckbox();
            this.bCancel = new DorleriaTextButton();
            this.bSave = new DorleriaTextButton();
            // 
            this.SuspendLayout();
            // 
            // lProfile
            // 
            this.lProfile.AutoEllipsis = true;
            this.lProfile.Location = new System.Drawing.Point(30, 35 + 50);
            this.lProfile.Name = "lProfile";
            this.lProfile.Size = new System.Drawing.Size(95, DORLERIAStyle.buttonHeight);
            this.lProfile.TabIndex = 3;
            this.lProfile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lProfileName
            // 
            this.lProfileName.AutoEllipsis = true;
            this.lProfileName.Location = new System.Drawing.Point(130, 35 + 50);
            this.lProfileName.Name = "lProfileName";
            this.lProfileName.Size = new System.Drawing.Size(400, DORLERIAStyle.buttonHeight);
            this.lProfileName.TabIndex = 3;
            this.lProfileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbProfileName
            // 
            this.tbProfileName.BackColor = DORLERIAStyle.White;
            this.tbProfileName.Location = new System.Drawing.Point(30, 47 + 50);
            this.tbProfileName.Name = "tbProfileName";
            this.tbProfileName.Size = new System.Drawing.Size(540, DORLERIAStyle.buttonHeight);
            this.tbProfileName.TabIndex = 0;
            // 
            // lProfileInfo
            // 
            this.lProfileInfo.AutoEllipsis = true;
            this.lProfileInfo.Location = new System.Drawing.Point(30, 106 + 50);
            this.lProfileInfo.Name = "lProfileInfo";
            this.lProfileInfo.Size = new System.Drawing.Size(545, 40);
            this.lProfileInfo.TabIndex = 3;
            this.lProfileInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPath
            // 
            this.tbPath.BackColor = DORLERIAStyle.White;
            this.tbPath.Location = new System.Drawing.Point(30, 170 + 50);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(391, DORLERIAStyle.buttonHeight);
            this.tbPath.TabIndex = 0;
            this.tbPath.AddSymbol = true;
            this.tbPath.AddIconClicked += new System.EventHandler(this.tbPath_Add);
            this.tbPath.PressEnter += new System.EventHandler(this.tbPath_Add);
            // 
            // bBrowse
            // 
            this.bBrowse.Cursor = Cursors.Hand;
            this.bBrowse.FlatStyle = FlatStyle.Flat;
            this.bBrowse.Location = new System.Drawing.Point(441, 170 + 50);
            this.bBrowse.Visible = true;
            this.bBrowse.Name = "bBrowse";
            this.bBrowse.Size = new System.Drawing.Size(129, DORLERIAStyle.buttonHeight);
            this.bBrowse.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bBrowse.Autosize = false;
            this.bBrowse.TabIndex = 1;
            this.bBrowse.UseVisualStyleBackColor = false;
            this.bBrowse.Click += new System.EventHandler(this.bBrowse_Click);
            // 
            // lbPaths
            // 
            this.lbPaths.BackColor = System.Drawing.Color.White;
            this.lbPaths.FormattingEnabled = true;
            this.lbPaths.HorizontalScrollbar = true;
            this.lbPaths.Location = new System.Drawing.Point(30, 229 + 50);
            this.lbPaths.Name = "lbPaths";
            this.lbPaths.Size = new System.Drawing.Size(540, 75);
            this.lbPaths.TabIndex = 2;
            this.lbPaths.ItemRemoved += new System.EventHandler(this.lbPath_ItemRemoved);
            // 
            // cbScanAuto
            // 
            this.cbScanAuto.BackColor = DORLERIAStyle.White;
            this.cbScanAuto.Cursor = Cursors.Hand;
            this.cbScanAuto.Location = new System.Drawing.Point(30, 328 + 50);
            this.cbScanAuto.Name = "cbScanAuto";
            this.cbScanAuto.Size = new System.Drawing.Size(200, 35);
            this.cbScanAuto.TabIndex = 4;
            this.cbScanAuto.UseVisualStyleBackColor = false;
            this.cbScanAuto.CheckedChanged += new System.EventHandler(this.cbScanAuto_CheckedChanged);
            // 
            // cbInterval
            // 
            this.cbInterval.BackColor = System.Drawing.Color.White;
            this.cbInterval.FormattingEnabled = true;
            this.cbInterval.Location = new System.Drawing.Point(30, 368 + 50);
            this.cbInterval.Name = "cbInterval";
            this.cbInterval.Size = new System.Drawing.Size(130, DORLERIAStyle.comboboxHeight);
            this.cbInterval.TextPadding = 10;
            this.cbInterval.TabIndex = 5;
            this.cbInterval.SelectedIndexChanged += new System.EventHandler(this.cbInterval_SelectedIndexChanged);
            // 
            // lInterval
            // 
            this.lInterval.AutoEllipsis = true;
            this.lInterval.Location = new System.Drawing.Point(160, 370 + 50);
            this.lInterval.Name = "lInterval";
            this.lInterval.Size = new System.Drawing.Size(46, DORLERIAStyle.buttonHeight);
            this.lInterval.TabIndex = 3;
            this.lInterval.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbWeekdays
            // 
            this.cbWeekdays.BackColor = System.Drawing.Color.White;
            this.cbWeekdays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWeekdays.FormattingEnabled = true;
            this.cbWeekdays.Location = new System.Drawing.Point(206, 370 + 50);
            this.cbWeekdays.Name = "cbWeekdays";
            this.cbWeekdays.Size = new System.Drawing.Size(120, DORLERIAStyle.comboboxHeight);
            this.cbWeekdays.TextPadding = 10;
            this.cbWeekdays.TabIndex = 6;
            // 
            // cbMonthDays
            // 
            this.cbMonthDays.BackColor = System.Drawing.Color.White;
            this.cbMonthDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonthDays.FormattingEnabled = true;
            this.cbMonthDays.Items.AddRange(new object[] {
                                                       "1.",
                                                       "2.",
                                                       "3.",
                                                       "4.",
                                                       "5.",
                                                       "6.",
                                                       "7.",
                                                       "8.",
                                                       "9.",
                                                       "10.",
                                                       "11.",
                                                       "12.",
                                                       "13.",
                                                       "14.",
                                                       "15.",
                                                       "16.",
                                                       "17.",
                                                       "18.",
                                                       "19.",
                                                       "20.",
                                                       "21.",
                                                       "22.",
                                                       "23.",
                                                       "24.",
                                                       "25.",
                                                       "26.",
                                                       "27.",
                                                       "28.",
                                                       "29.",
                                                       "30.",
                                                       "31."});
            this.cbMonthDays.Location = new System.Drawing.Point(206, 370 + 50);
            this.cbMonthDays.Name = "cbMonthDays";
            this.cbMonthDays.Size = new System.Drawing.Size(120, DORLERIAStyle.comboboxHeight);
            this.cbMonthDays.TextPadding = 10;
            this.cbMonthDays.TabIndex = 7;
            this.cbMonthDays.Visible = false;
            // 
            // lTime
            // 
            this.lTime.AutoEllipsis = true;
            this.lTime.Location = new System.Drawing.Point(325, 370 + 50);
            this.lTime.Name = "lTime";
            this.lTime.Size = new System.Drawing.Size(47, DORLERIAStyle.buttonHeight);
            this.lTime.TabIndex = 3;
            this.lTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dtpTime
            // 
            this.dtpTime.Location = new System.Drawing.Point(370, 370 + 50);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.Size = new System.Drawing.Size(160, DORLERIAStyle.buttonHeight);
            this.dtpTime.TabIndex = 8;
            // 
            // lClock
            // 
            this.lClock.AutoEllipsis = true;
            this.lClock.Location = new System.Drawing.Point(530, 370 + 50);
            this.lClock.Name = "lClock";
            this.lClock.Size = new System.Drawing.Size(45, DORLERIAStyle.buttonHeight);
            this.lClock.TabIndex = 3;
            this.lClock.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbShutdown
            // 
            this.cbShutdown.BackColor = DORLERIAStyle.White;
            this.cbShutdown.Cursor = Cursors.Hand;
            this.cbShutdown.Location = new System.Drawing.Point(30, 430 + 50);
            this.cbShutdown.Name = "cbShutdown";
            this.cbShutdown.Size = new System.Drawing.Size(400, 35);
            this.cbShutdown.TabIndex = 4;
            this.cbShutdown.UseVisualStyleBackColor = false;
            // 
            // cbMissedScan
            // 
            this.cbMissedScan.BackColor = DORLERIAStyle.White;
            this.cbMissedScan.Cursor = Cursors.Hand;
            this.cbMissedScan.Location = new System.Drawing.Point(30, 470 + 50);
            this.cbMissedScan.Name = "cbMissedScan";
            this.cbMissedScan.Size = new System.Drawing.Size(400, 35);
            this.cbMissedScan.TabIndex = 4;
            this.cbMissedScan.UseVisualStyleBackColor = false;
            // 
            // cbScanRemovable
            // 
            this.cbScanRemovable.BackColor = DORLERIAStyle.White;
            this.cbScanRemovable.Cursor = Cursors.Hand;
            this.cbScanRemovable.Location = new System.Drawing.Point(30, 328 + 50);
            this.cbScanRemovable.Name = "cbScanRemovable";
            this.cbScanRemovable.Size = new System.Drawing.Size(500, 35);
            this.cbScanRemovable.UseVisualStyleBackColor = false;
            this.cbScanRemovable.Visible = false;
            // 
            // bCancel
            // 
            this.bCancel.Cursor = Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.FlatStyle = FlatStyle.Flat;
            this.bCancel.Location = new System.Drawing.Point(307, 570);
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.Visible = true;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(111, DORLERIAStyle.buttonHeight);
            this.bCancel.Autosize = false;
            this.bCancel.TabIndex = 11;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bSave
            // 
            this.bSave.Cursor = Cursors.Hand;
            this.bSave.FlatStyle = FlatStyle.Flat;
            this.bSave.Location = new System.Drawing.Point(439, 570);
            this.bSave.Type= DorleriaTextButton.Button_Type.PRIMARY;
            this.bSave.Visible = true;
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(131, DORLERIAStyle.buttonHeight);
            this.bSave.Autosize = false;
            this.bSave.TabIndex = 10;
            this.bSave.UseVisualStyleBackColor = false;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // CAddScan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(600, 630);
            this.MaximizeBox = false;
            this.Controls.Add(this.lProfile);
            this.Controls.Add(this.lProfileName);
            this.Controls.Add(this.lProfileInfo);
            this.Controls.Add(this.tbProfileName);
            this.Controls.Add(this.tbPath);
            this.Controls.Add(this.bBrowse);
            this.Controls.Add(this.lbPaths);
            this.Controls.Add(this.cbScanAuto);
            this.Controls.Add(this.cbMonthDays);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.cbWeekdays);
            this.Controls.Add(this.cbInterval);
            this.Controls.Add(this.lInterval);
            this.Controls.Add(this.lTime);
            this.Controls.Add(this.lClock);
            this.Controls.Add(this.cbMissedScan);
            this.Controls.Add(this.cbShutdown);
            this.Controls.Add(this.cbScanRemovable);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.Name = "CAddScan";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CAddScan_KeyDown_P);
            this.Load += new System.EventHandler(this.CAddScan_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
