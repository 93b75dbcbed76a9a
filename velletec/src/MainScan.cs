/*
 * Shows the scan page: a grid of scan profiles loaded from the service, a status box with the time
 * since the last system scan, and buttons and a right-click menu to start, stop, pause, edit,
 * delete or add scans. LoadScanProfiles is the hub: it converts the service's profiles into
 * ScanProfile items, rebinds them to dgScans, reapplies the chosen sort or the Position order and
 * restores the selection by row index. Most actions call the service through protoScanProfiles and
 * then reload, so the grid always reflects the service's state. CellFormatting and CellPainting
 * derive each row's text, icons and colors from the profile's ScanState, and the click handlers
 * enforce the same rules about which actions are allowed.
 */
using action;
using velletec.Properties;
using Google.Protobuf.Collections;
using GuardxCsLib;
using GuardxCsLib.scans;
using GuardxCsLib.scans.scanprofile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace velletec
{
    public partial class MainScan : UserControl
    {
        /// <summary>
        /// Service wrapper used for every query and command; it is created in the constructor
        /// before UpdateControls triggers the first load.
        /// </summary>
        ProtoScanProfiles protoScanProfiles;
        private ProtoHelper protoHelper;
        /// <summary>
        /// Filled as out parameters by each successful GetScanProfiles call and read by
        /// SetStatusLabel and the public getters.
        /// </summary>
        private DateTime lastSystemScan;
        private DateTime nextSystemScan;
        private MainScanDetails scandetails;
        /// <summary>
        /// The list bound to dgScans. Sorting replaces it with a new BindingList and rebinds, so
        /// code must always read the field rather than keep a reference to an older list.
        /// </summary>
        private BindingList<ScanProfile> scanProfileList;

        /// <summary>
        /// Row index, not profile id, of the last selected row. Clicks and arrow keys update it,
        /// and LoadScanProfiles uses it to put the current cell back after a reload.
        /// </summary>
        private int lastSelectedProfile;

        /// <summary>
        /// Applies the shared style fonts and colors, which the designer code does not set.
        /// </summary>
        private void SetStyle()
        {
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lStatus.Font = DORLERIAStyle.DialogFont;
            mainScanContextMenu.ForeColor = DORLERIAStyle.ProductForeColor;
            mainScanContextMenu.Font = DORLERIAStyle.ProductFont;
        }

        /// <summary>
        /// Order matters: InitializeComponent creates the controls that SetStyle and PrepareDgScans
        /// touch, PrepareDgScans creates the named columns that UpdateControls indexes, and
        /// UpdateControls ends with the first profile load.
        /// </summary>
        public MainScan(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
            protoScanProfiles = new ProtoScanProfiles(protoHelper);

            SuspendLayout();

            InitializeComponent();
            
            SetStyle();
            
            PrepareDgScans();
            
            UpdateControls();
            
            ResumeLayout(false);            
            PerformLayout();
        }

        // Update Controls based on current Language
        public void UpdateControls()
        {
            // Sets every visible text from the language table and then reloads the profiles, so
            // calling this after a language change also refreshes the grid.
            lTitle.AntiAliasingText = Lang.Get("NaviButtonScan");                        
            lScanInfo.Text = Lang.Get("MainScanInfo");
            startToolStripMenuItem.Text = Lang.Get("MainScanStarten");
            stopToolStripMenuItem.Text = Lang.Get("MainScanStoppen");
            detailsToolStripMenuItem.Text = Lang.Get("MainScanDetails");
            löschenToolStripMenuItem.Text = Lang.Get("MainScanLoeschen");
            bearbeitenToolStripMenuItem.Text = Lang.Get("MainScanBearbeiten");
            pauseToolStripMenuItem.Text = Lang.Get("MainScanPause");
            bScanAdd.Text = Lang.Get("MainScanScanHinzufuegen");
            bScanNow.Text = Lang.Get("MainScanJetztScannen");
            // These lookups by name need the columns that PrepareDgScans generated from
            // ScanProfile's properties; they throw if a property is renamed.
            dgScans.Columns["Title"].HeaderText = Lang.Get("MainScanProfilenameHeader");
            dgScans.Columns["Duration"].HeaderText = Lang.Get("MainScanDauer");
            dgScans.Columns["ScheduleData"].HeaderText = Lang.Get("MainScanAddAutomatischePruefung");

            LoadScanProfiles();
        }

        /// <summary>
        /// Binding an empty BindingList makes the grid generate its columns from the ScanProfile
        /// properties before any data arrives, so the named columns below already exist.
        /// </summary>
        private void PrepareDgScans()
        {
            // Line the data grid view with the scan profile list
            scanProfileList = new BindingList<ScanProfile>();
            dgScans.DataSource = scanProfileList;

            btEdit.Name = "Edit";
            btEdit.HeaderText = "";
            btEdit.Image = Resources.Edit;            
            // A null NullValue makes a cell whose value is null show nothing instead of the grid's
            // default missing-image picture; CellFormatting relies on this to hide the delete
            // icon.
            btEdit.DefaultCellStyle.NullValue = null;         
            
            btDelete.Name = "Delete";
            btDelete.HeaderText = "";
            btDelete.Image = Resources.Delete;            
            btDelete.DefaultCellStyle.NullValue = null;

            // Add the image columns
            dgScans.Columns.Insert(3, btDelete);
            // Delete is inserted first at index 3 and Edit then at index 4, so Edit ends up to the
            // right of Delete.
            dgScans.Columns.Insert(4, btEdit);

            // The 30px left padding is also read by dgScans_CellPainting through CellStyle.Padding.Left,
            // so the two-line title starts at the same indent as the header.
            dgScans.Columns["Title"].HeaderCell.Style.Padding = new Padding(30, 0, 0, 10);
            dgScans.Columns["Title"].DefaultCellStyle.Padding = new Padding(30, 0, 0, 0);
            dgScans.Columns["Title"].Width = 360;
            // Programmatic sort mode stops the grid from sorting on its own; dgScans_ColumnClick
            // does the sorting and sets the glyph.
            dgScans.Columns["Title"].SortMode = DataGridViewColumnSortMode.Programmatic;


            dgScans.Columns["Duration"].Width = 160;
            dgScans.Columns["Duration"].SortMode = DataGridViewColumnSortMode.Programmatic;

            dgScans.Columns["ScheduleData"].Width = 335;
            dgScans.Columns["ScheduleData"].SortMode = DataGridViewColumnSortMode.Programmatic;

            // Both icon columns use Fill and share whatever width is left after the three fixed
            // widths (360 + 160 + 335).
            dgScans.Columns["Delete"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            dgScans.Columns["Edit"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgScans.Columns["Edit"].HeaderCell.Style.Padding = new Padding(0, 0, 30, 10);
            dgScans.Columns["Edit"].DefaultCellStyle.Padding = new Padding(0, 0, 30, 0);
        }

        /// <summary>
        /// Refreshes data and status each time the page is shown and scrolls back to the top.
        /// </summary>
        public override void loadScreen()
        {
            LoadScanProfiles();
            SetStatusLabel();
            VerticalScroll.Value = 0;
        }

        /// <summary>
        /// Rebuilds scanProfileList from the service, reapplies the ordering, restores the
        /// selection and updates the scan-now and quick-start buttons.
        /// </summary>
        public void LoadScanProfiles()
        {
            RepeatedField<core.ScanProfile> scanProfiles;
            try
            {
                // On a ProtoException the method returns before clearing, so the grid, the buttons
                // and both system scan times keep their previous values.
                scanProfiles = protoScanProfiles.GetScanProfiles(out lastSystemScan, out nextSystemScan);
            }
            catch (ProtoException)
            {
                return;
            }

            scanProfileList.Clear();

            foreach (core.ScanProfile scanProfile in scanProfiles)
            {
                scanProfileList.Add(GetScanprofileFromProto(scanProfile));
            }
            dgScans.DataSource = scanProfileList;

            // Without a user-chosen sort column the service's Position order is used; otherwise
            // the last clicked column is re-sorted in the stored sortOrder.
            if (sortColumnIndex == -1)
            {
                OrderByPosition();
            }
            else
            {
                SortDataGridView(dgScans.Columns[sortColumnIndex]);
            }

            if (scanProfileList.Count > 0)
            {
                // The saved index is only reused if it still fits; for example, index 4 with 3
                // profiles leaves whatever current cell the rebinding produced.
                if (lastSelectedProfile < scanProfileList.Count)
                {
                    dgScans.CurrentCell = dgScans.Rows[lastSelectedProfile].Cells[0];
                }
            }

            SetScanNowButton();

            // Only the first Quick-type profile drives the main guard's quick-start button; with
            // no such profile the button is left as it is.
            ScanProfile quickScanProfile = FindScanProfile("quick");
            if (quickScanProfile != null)
            {
                SetQuickStartButton(quickScanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Running);
            }
        }

        /// <summary>
        /// Converts one service profile into the grid's ScanProfile item and resolves the title,
        /// schedule, state and type through ScanprofileHelper.
        /// </summary>
        public ScanProfile GetScanprofileFromProto(core.ScanProfile scanProfile)
        {
            ScanProfile profile = new ScanProfile();
            profile.ID = scanProfile.Id;
            profile.Title = ScanprofileHelper.GetLanguageSpecificProfileName(scanProfile.Detail.Type, scanProfile.ProfileName);

            foreach (string s in scanProfile.Paths)
            {
                profile.Paths.Add(s);
            }

            profile.Duration = scanProfile.Detail.Duration;
            profile.IsDefaultProfile = ScanprofileHelper.IsTypeDefaultProfile(scanProfile.Detail.Type);
            profile.ScheduledScanEnabled = scanProfile.ScheduledScan == common.OptionalBool.OptTrue;

            profile.ScheduleData = ScanprofileHelper.GetScheduleFromProtoScanProfile(scanProfile);
            // This replaces the value taken from the ScheduledScan flag two lines up, so the final
            // flag is true exactly when the schedule occurrence is not Never.
            profile.ScheduledScanEnabled = profile.ScheduleData.ScheduleOccurrence != Schedule.Occurrence.Never;
            profile.ScanState = ScanprofileHelper.ProtoStateToState(scanProfile.State);

            profile.Type = ScanprofileHelper.ProtoTypeToType(scanProfile.Detail.Type);

            // LastScan and NextScan keep the ScanProfile defaults when the service sends no
            // timestamp; present ones are turned into local time.
            if (scanProfile.Detail.LastScan != null)
            {
                profile.LastScan = scanProfile.Detail.LastScan.ToDateTime().ToLocalTime();
            }
            if (scanProfile.Detail.NextScan != null)
            {
                profile.NextScan = scanProfile.Detail.NextScan.ToDateTime().ToLocalTime();
            }

            // The unsigned position is cast to int and used by OrderByPosition.
            profile.Position = (int)scanProfile.Detail.Position;

            return profile;
        }

        #region Events
        private void pStatusContainer_Paint(object sender, PaintEventArgs e)
        {
            // Create rectangle for the status panel.
            Rectangle myStatusRectangle = pStatusContainer.DisplayRectangle;

            // Resize the rectangle's height and width.
            myStatusRectangle.Width -= 1;
            // Shrinking by one pixel keeps the right and bottom border lines inside the panel,
            // because DrawRectangle with a 1px pen draws them at X + Width and Y + Height.
            myStatusRectangle.Height -= 1;

            // Draw a border around the status panel.
            using (Pen borderPen = new Pen(DORLERIAStyle.BorderColor, 1))
            {
                e.Graphics.DrawRectangle(borderPen, myStatusRectangle) ;
            }
            
        }

        private void bScanNow_MouseClick(object sender, MouseEventArgs e)
        {
            // Does nothing unless a row is both current and selected.
            if (dgScans.CurrentRow == null || dgScans.SelectedRows.Count < 1)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;
                // Uses the default arguments, so the details window opens if the start succeeds.
                StartScan(scanProfile);
            }
        }


        private void bScanAdd_Click(object sender, EventArgs e)
        {            
            // A null profile opens the add dialog empty; the reload afterwards shows any profile
            // it saved.
            AddScan addPopUp = new AddScan(protoHelper, null);
            Program.mainForm.ShowDisableWindow(addPopUp);
            Program.mainForm.HideDisableWindow();

            LoadScanProfiles();
        }

        /// <summary>
        /// Each context menu handler closes the menu first, because the items react to MouseDown
        /// instead of Click.
        /// </summary>
        private void startToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mainScanContextMenu.Close();
                if (dgScans.CurrentRow == null)
                {
                    return;
                }
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;
                StartScan(scanProfile);
            }
        }

        private void stopToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            // Here the menu closes for any mouse button, but only a left press stops the scan.
            mainScanContextMenu.Close();
            if (dgScans.CurrentRow == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;
                StopScan(scanProfile.ID);
            }
        }

        private void detailsToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            mainScanContextMenu.Close();
            if (e.Button == MouseButtons.Left)
            {
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;
                if (scanProfile != null)
                {
                    // The details window receives the profile's ShutdownAfterScan setting from its
                    // schedule.
                    ShowScanDetailsWindow(scanProfile.ID, scanProfile.Title, scanProfile.ScheduleData.ShutdownAfterScan);
                }
            }
        }

        private void löschenToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            mainScanContextMenu.Close();
            if (e.Button == MouseButtons.Left)
            {
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;
                if (scanProfile != null)
                {
                    deleteProfile(scanProfile);
                }
            }
        }

        private void bearbeitenToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            mainScanContextMenu.Close();
            if (e.Button == MouseButtons.Left)
            {
                EditProfile();
            }
        }

        /// <summary>
        /// One item serves as both pause and resume; its label is set by
        /// GetPauseToolStripMenuItemLabel when the menu opens.
        /// </summary>
        private void pauseToolStripMenuItem_MouseDown(object sender, MouseEventArgs e)
        {
            mainScanContextMenu.Close();

            if (e.Button == MouseButtons.Left)
            {
                ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;

                // A paused profile is resumed; any other state is sent a pause request.
                if (scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
                {
                    ResumeScan(scanProfile.ID);
                }
                else
                {
                    PauseScan(scanProfile.ID);
                }
            }
        }

        /// <summary>
        /// PauseScan and ResumeScan only forward to the service and do not reload the grid.
        /// </summary>
        public void PauseScan(string scanProfileId)
        {
            protoScanProfiles.PauseScan(scanProfileId);
        }

        public void ResumeScan(string scanProfileId)
        {
            protoScanProfiles.ResumeScan(scanProfileId);
        }

        /// <summary>
        /// Only Title and Duration sort. Clicking the current sort column toggles its direction,
        /// and clicking another column starts ascending; for example, Title, Title, Duration gives
        /// Title ascending, Title descending, then Duration ascending.
        /// </summary>
        private void dgScans_ColumnClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn clickedColumn = dgScans.Columns[e.ColumnIndex];

            if (clickedColumn.Name == "Title" || clickedColumn.Name == "Duration")
            {
                if (e.ColumnIndex == sortColumnIndex && sortOrder.Equals(SortOrder.Descending))
                {
                    sortOrder = SortOrder.Ascending;
                }
                else if (e.ColumnIndex == sortColumnIndex && sortOrder.Equals(SortOrder.Ascending))
                {
                    sortOrder = SortOrder.Descending;
                }
                else
                {
                    sortOrder = SortOrder.Ascending;
                }

                SortDataGridView(clickedColumn);
                dgScans.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortOrder;

                // Stored after sorting so that later reloads in LoadScanProfiles repeat the same
                // sort.
                sortColumnIndex = e.ColumnIndex;
            }
        }

        /// <summary>
        /// Sizes the grid to its header plus all rows, so it never scrolls itself and pContent
        /// scrolls instead; for example, a 40px header and three 60px rows give 220px.
        /// </summary>
        private void dgScans_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            int height = dgScans.ColumnHeadersHeight;

            foreach (DataGridViewRow row in dgScans.Rows)
            {
                height += row.Height;
            }

            dgScans.Height = height;
        }


        /// <summary>
        /// Keeps lastSelectedProfile in step with arrow key moves, clamped between 0 and Count - 1.
        /// </summary>
        private void dgScans_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.Equals(Keys.Up))
            {
                if (lastSelectedProfile > 0)
                {
                    lastSelectedProfile--;
                }
            }
            if (e.KeyCode.Equals(Keys.Down))
            {
                if (lastSelectedProfile < scanProfileList.Count - 1)
                {
                    lastSelectedProfile++;
                }
            }
        }

        private void dgScans_SelectionChanged(object sender, EventArgs e)
        {
            if (dgScans.CurrentRow != null)
            {
                // Keeps the scan-now button enabled only while the newly current profile is not
                // scanning.
                SetScanNowButton();
            }
        }

        /// <summary>
        /// Right-click on a data row opens the context menu. dgScans_MouseDown has already made the
        /// clicked row current on the button press, so CurrentRow is the clicked profile here.
        /// </summary>
        private void dgScans_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                if (dgScans.CurrentRow == null)
                {
                    return;
                }
                lastSelectedProfile = e.RowIndex;
                ScanProfile profile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;

                // Running and Paused both count as scanning for every menu rule below.
                bool profileIsScanning = ((profile.ScanState == GuardxCsLib.scans.scanprofile.State.Running || profile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused));

                // Change pause / resume button title
                pauseToolStripMenuItem.Text = GetPauseToolStripMenuItemLabel(profile);

                // While scanning, only stop, details and pause or resume are offered; when idle,
                // only start, edit and delete.
                if (profileIsScanning)
                {
                    startToolStripMenuItem.Enabled = false;
                    stopToolStripMenuItem.Enabled = true;
                    detailsToolStripMenuItem.Enabled = true;
                    pauseToolStripMenuItem.Enabled = true;

                    löschenToolStripMenuItem.Enabled = false;
                    bearbeitenToolStripMenuItem.Enabled = false;
                }
                else
                {
                    startToolStripMenuItem.Enabled = true;
                    stopToolStripMenuItem.Enabled = false;
                    pauseToolStripMenuItem.Enabled = false;
                    detailsToolStripMenuItem.Enabled = false;
                    bearbeitenToolStripMenuItem.Enabled = true;
                    löschenToolStripMenuItem.Enabled = true;
                }
                // Default profiles can never be deleted, whatever their state.
                if (profile.IsDefaultProfile)
                {
                    löschenToolStripMenuItem.Enabled = false;
                }

                // Shown at the cursor position converted to grid coordinates.
                mainScanContextMenu.Show(dgScans, dgScans.PointToClient(Cursor.Position));
            }
        }

        private string GetPauseToolStripMenuItemLabel(ScanProfile scanProfile)
        {
            if (scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
            {
                return Lang.Get("MainScanButtonResumeAllScans");
            }

            return Lang.Get("MainScanButtonPauseAllScans");
        }

        private void dgScans_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // HitTest returns -1 for headers and empty space below the rows, which leave the
                // selection unchanged.
                int rowNum = dgScans.HitTest(e.X, e.Y).RowIndex;
                if (rowNum == -1)
                {
                    return;
                }
                dgScans.CurrentCell = dgScans.Rows[rowNum].Cells[0];
                lastSelectedProfile = rowNum;
            }
        }

        /// <summary>
        /// Double-click edits an Aborted, Finished or NotRunning profile and opens the details
        /// window for any other state.
        /// </summary>
        private void dgScans_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || dgScans.CurrentRow == null)
            {
                return;
            }
            lastSelectedProfile = e.RowIndex;
            ScanProfile scanProfile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;

            if (scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Aborted ||
                scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Finished ||
                scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.NotRunning)
            {
                EditProfile();
            }
            else
            {
                ShowScanDetailsWindow(scanProfile.ID, scanProfile.Title, scanProfile.ScheduleData.ShutdownAfterScan);
            }
        }

        /// <summary>
        /// The icon columns act as buttons, and their rules match what CellFormatting draws: Edit
        /// becomes Stop while scanning, and Delete is ignored for default or scanning profiles,
        /// whose icon is blank.
        /// </summary>
        private void dgScans_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            lastSelectedProfile = e.RowIndex;
            var row = dgScans.Rows[e.RowIndex];
            ScanProfile scanProfile = (ScanProfile)row.DataBoundItem;

            if (e.ColumnIndex == dgScans.Columns["Edit"].Index)
            {
                if (scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Running || scanProfile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
                {
                    StopScan(scanProfile.ID);
                }
                else
                {
                    EditProfile();
                }
            }

            else if (e.ColumnIndex == dgScans.Columns["Delete"].Index && !scanProfile.IsDefaultProfile && scanProfile.ScanState != GuardxCsLib.scans.scanprofile.State.Running && scanProfile.ScanState != GuardxCsLib.scans.scanprofile.State.Paused)
            {
                deleteProfile(scanProfile);
            }
        }




        private void dgScans_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row, so all headers show the hand cursor as well as the
            // two icon columns.
            if (e.ColumnIndex == dgScans.Columns["Edit"].Index || e.ColumnIndex == dgScans.Columns["Delete"].Index || e.RowIndex == -1)
            {
                dgScans.Cursor = Cursors.Hand;
            }
            else
            {
                dgScans.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Derives the shown value of each cell from its profile. Setting FormattingApplied stops
        /// the grid from converting e.Value any further.
        /// </summary>
        private void dgScans_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            ScanProfile item = (ScanProfile)dgScans.Rows[e.RowIndex].DataBoundItem;

            if (item == null)
            {
                return;
            }

            if (e.ColumnIndex == dgScans.Columns["Duration"].Index)
            {
                FormatDurationColumnAndColors(item, e);
            }

            if (e.ColumnIndex == dgScans.Columns["ScheduleData"].Index)
            {
                // The schedule column shows the profile's readable schedule text instead of the
                // bound object.
                e.Value = item.GetScheduleString();
            }

            bool isScanning = item.ScanState == GuardxCsLib.scans.scanprofile.State.Running || item.ScanState == GuardxCsLib.scans.scanprofile.State.Paused;

            if (e.ColumnIndex == dgScans.Columns["Delete"].Index)
            {
                if (item.IsDefaultProfile || isScanning)
                {
                    // A null value leaves the delete cell empty because of the NullValue set in
                    // PrepareDgScans.
                    e.Value = null;
                }
            }

            else if (e.ColumnIndex == dgScans.Columns["Edit"].Index)
            {
                if (isScanning)
                {
                    // While scanning, the edit icon is swapped for the stop icon, matching
                    // dgScans_CellClick, which then stops the scan.
                    e.Value = Resources.Stop_Selected;
                }
            }

            // Cells whose value became null get no tooltip set.
            if (e.Value != null)
            {
                SetToolTips(e.RowIndex, e.ColumnIndex, item);
            }

            e.FormattingApplied = true;
        }

        /// <summary>
        /// A running or paused profile shows a status word instead of its duration, and the whole
        /// row is recolored for both normal and selected states; idle profiles show the duration in
        /// seconds as localized text.
        /// </summary>
        private void FormatDurationColumnAndColors(ScanProfile item, DataGridViewCellFormattingEventArgs e)
        {
            if (item.ScanState == GuardxCsLib.scans.scanprofile.State.Running)
            {
                e.Value = Lang.Get("MainScanLaeuft");

                dgScans.Rows[e.RowIndex].DefaultCellStyle.ForeColor = DORLERIAStyle.White;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = DORLERIAStyle.White;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.BackColor = DORLERIAStyle.DataGridViewBackColorScanning;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = DORLERIAStyle.DatagridViewBackColorScanningSelected;
            }
            else if(item.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
            {
                e.Value = Lang.Get("MainScanPaused");

                dgScans.Rows[e.RowIndex].DefaultCellStyle.ForeColor = DORLERIAStyle.White;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = DORLERIAStyle.White;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.BackColor = DORLERIAStyle.DataGridViewBackColorScanning;
                dgScans.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = DORLERIAStyle.DatagridViewBackColorScanningSelected;
            }
            else
            {
                // The two false flags are passed straight to TimeConversion.
                e.Value = TimeConversion.convertSecToDurationStringMultiLang(item.Duration, false, false);
            }
        }

        /// <summary>
        /// Sets hover texts for the icon columns only, and the edit tooltip follows the same
        /// Stop-or-edit rule as the icon.
        /// </summary>
        private void SetToolTips(int rowIndex, int columnIndex, ScanProfile profile)
        {
            var cell = dgScans.Rows[rowIndex].Cells[columnIndex];

            if (columnIndex == dgScans.Columns["Edit"].Index)
            {
                if (profile.ScanState == GuardxCsLib.scans.scanprofile.State.Running || profile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
                {
                    cell.ToolTipText = Lang.Get("MainScanStoppen");
                }
                else
                {
                    cell.ToolTipText = Lang.Get("MainScanToolTipBearbeiten");
                }
            }
            else if (columnIndex == dgScans.Columns["Delete"].Index)
            {
                cell.ToolTipText = Lang.Get("MainScanToolTipLoeschen");
            }
        }
        #endregion

        /// <summary>
        /// Returns null when no profile has this id.
        /// </summary>
        public ScanProfile GetScanprofileFromId(string scanProfileId)
        {
            // Get the profile with the given id from the list
            return scanProfileList.FirstOrDefault(x => x.ID == scanProfileId);
        }

        /// <summary>
        /// The silent flag is passed on as fBackgroundScan, so a silent start opens no details
        /// window.
        /// </summary>
        public void StartScan(string scanProfileId, bool silent = false)
        {
            ScanProfile scanProfile = GetScanprofileFromId(scanProfileId);
            StartScan(scanProfile, ScanProgressAction.Types.ExclusionHandling.Undecided, silent);
        }

        public void StartScan(List<string> paths, bool silent = false)
        {
            // Starts a scan of the given paths; exclusion conflicts are not asked about here, and
            // results other than OK show nothing.
            var result = protoScanProfiles.StartScan(paths, ScanProgressAction.Types.ExclusionHandling.Undecided);

            // A start the service refused opens no details window.
            if (!silent && result == Globals.ScanStartResult.OK)
            {
                // The details window for a path scan is opened under this fixed profile id and the
                // localized user-defined title.
                ShowScanDetailsWindow("A39A5454-A251-4CFD-9C9C-CE1B7BEB2872", Lang.Get("MainScanUserDefined"), false);
            }
        }

        /// <summary>
        /// Starts a saved profile and handles the service's result: OK opens the details window
        /// unless it is a background scan, a removable-media error or any other failure shows a
        /// message and returns false, and found exclusions prompt the user and retry.
        /// </summary>
        public bool StartScan(ScanProfile profile, ScanProgressAction.Types.ExclusionHandling exclusionHandling = ScanProgressAction.Types.ExclusionHandling.Undecided, bool fBackgroundScan = false)
        {
            var result = protoScanProfiles.StartScan(profile.ID, exclusionHandling);

            // Reloads before handling the result, so the grid already shows the new state of the
            // profile even on failure.
            LoadScanProfiles();

            if (result == Globals.ScanStartResult.OK)
            {
                if (!fBackgroundScan)
                {
                    ShowScanDetailsWindow(profile.ID, profile.Title, profile.ScheduleData.ShutdownAfterScan);
                }
            }
            else if (result == Globals.ScanStartResult.ERROR_REMOVABLE)
            {
                Messagebox msg = new Messagebox(Lang.Get("Scan"), Lang.Get("Error"), Lang.Get("MainScanNoFilesToScan") + "\n\n" + Lang.Get("MainScanNoFilesToScanCheckHardware"), Messagebox.MessageType.OK);
                Program.mainForm.ShowDisableWindow(msg);
                Program.mainForm.HideDisableWindow();
                return false;
            }
            else if (result == Globals.ScanStartResult.ERROR_CONTAINS_EXCLUSIONS)
            {
                DorleriaYesNoDialog exclusionDialog = new DorleriaYesNoDialog(Lang.Get("MainScanStartenUserScanExlusionsFoundCaption"), Lang.Get("MainScanDetailsHinweis"), Lang.Get("MainScanStartenUserScanExlusionsFound"));
                DialogResult dialogResult = Program.mainForm.ShowDisableWindow(exclusionDialog);
                // The retried start's result is the result.
                if (dialogResult == DialogResult.Yes)
                {
                    // The retry carries an explicit exclusion choice (Yes scans the excluded
                    // items, No skips them), so it no longer returns Undecided.
                    return StartScan(profile, ScanProgressAction.Types.ExclusionHandling.ScanExclusions, fBackgroundScan);
                }
                else
                {
                    return StartScan(profile, ScanProgressAction.Types.ExclusionHandling.IgnoreExclusions, fBackgroundScan);
                }
            }
            else
            {
                Messagebox msg = new Messagebox(Lang.Get("Scan"), Lang.Get("Error"), Lang.Get("MainScanNichtGestartet"), Messagebox.MessageType.Error);
                Program.mainForm.ShowDisableWindow(msg);
                Program.mainForm.HideDisableWindow();
                return false;
            }

            // Only reached on OK, because every other branch returns earlier.
            SetStatusLabel();

            return true;
        }

        private void SetQuickStartButton(bool isRunning)
        {
            // Forwards to the main guard page, which owns the quick-start button.
            MainForm.mainform.mainGuard.SetScanNowButtonStatus(isRunning);
        }

        /// <summary>
        /// Stops the scan, resets the quick-start button when the stopped profile is a Quick
        /// profile, and refreshes the status and the scan-now button without reloading the grid.
        /// </summary>
        public void StopScan(string profileId)
        {
            protoScanProfiles.StopScan(profileId);

            // The profile is looked up through the main form's MainScan instance, not through this
            // control's own list.
            ScanProfile profile = MainForm.mainform.mainScan.GetScanprofileFromId(profileId);
            if (profile != null && profile.Type == ScanProfileType.Quick)
            {
                SetQuickStartButton(false);
            }

            SetStatusLabel();
            SetScanNowButton();
        }

        /// <summary>
        /// Checks only the first Quick-type profile; a paused scan counts as running and no Quick
        /// profile gives false.
        /// </summary>
        public bool IsQuickScanRunning()
        {
            var quickScan = scanProfileList.Where(x => x.Type == GuardxCsLib.scans.scanprofile.ScanProfileType.Quick).FirstOrDefault();
            if (quickScan == null)
            {
                return false;
            }
            return (quickScan.ScanState == GuardxCsLib.scans.scanprofile.State.Running || quickScan.ScanState == GuardxCsLib.scans.scanprofile.State.Paused);
        }

        /// <summary>
        /// Without a current row the button keeps its current state.
        /// </summary>
        private void SetScanNowButton()
        {
            if (dgScans.CurrentRow == null)
            {
                return;
            }
            ScanProfile profile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;

            if (profile.ScanState == GuardxCsLib.scans.scanprofile.State.Running || profile.ScanState == GuardxCsLib.scans.scanprofile.State.Paused)
            {
                bScanNow.Enabled = false;
            }
            else
            {
                bScanNow.Enabled = true;
            }
        }

        public void SetStatusLabel()
        {
            // GetTimeSinceLastAction writes the elapsed-time texts into the two Program fields
            // passed by reference, and the label below reads one of them.
            MainForm.GetTimeSinceLastAction(lastSystemScan, ref Program.sysscan_elapsedtime_button, ref Program.sysscan_elapsedtime_txt);

            // A last-scan date equal to the service's minimum date means no system scan has run
            // yet.
            if (lastSystemScan.Date == Globals.MinServiceDateTime.Date)
            {
                lStatus.AntiAliasingText = Lang.Get("MainScanKeinScanDurchgefuehrt");
            }
            else
            {
                // The "%s" placeholder in the localized template is replaced by the elapsed-time
                // text.
                lStatus.AntiAliasingText = Lang.Get("MainScanLastScanTimespan").Replace("%s", Program.sysscan_elapsedtime_button);
            }
        }

        public DateTime GetLastSystemScanTime()
        {
            return lastSystemScan;
        }

        public DateTime GetNextSystemScanTime()
        {
            return nextSystemScan;
        }

        /// <summary>
        /// Opens the edit dialog only for an Aborted, Finished or NotRunning profile, but reloads
        /// in every case.
        /// </summary>
        private void EditProfile()
        {
            if (dgScans.CurrentRow == null)
            {
                return;
            }
            ScanProfile profile = (ScanProfile)dgScans.CurrentRow.DataBoundItem;

            if (profile.ScanState == GuardxCsLib.scans.scanprofile.State.Aborted ||
                profile.ScanState == GuardxCsLib.scans.scanprofile.State.Finished ||
                profile.ScanState == GuardxCsLib.scans.scanprofile.State.NotRunning)
            {
                AddScan addPopUp = new AddScan(protoHelper, profile);
                Program.mainForm.ShowDisableWindow(addPopUp);
                Program.mainForm.HideDisableWindow();
            }
            LoadScanProfiles();
        }

        /// <summary>
        /// Deletes only after the confirmation dialog returns OK, and reloads even when the user
        /// cancels.
        /// </summary>
        private void deleteProfile(ScanProfile scanProfile)
        {
            DeleteScan deletePopUp = new DeleteScan(scanProfile.Title);
            DialogResult result = Program.mainForm.ShowDisableWindow(deletePopUp);
            Program.mainForm.HideDisableWindow();
            if (result == DialogResult.OK)
            {
                protoScanProfiles.DeleteProfile(scanProfile.ID);
                // Moves the saved index up one row so it stays inside the shorter list; for
                // example, deleting with index 2 of 3 selected leaves index 1 of 2.
                if (lastSelectedProfile != 0)
                {
                    lastSelectedProfile--;
                }
            }
            LoadScanProfiles();
        }

        #region sorting
        /// <summary>
        /// -1 means no column sort is active, so LoadScanProfiles falls back to Position order.
        /// </summary>
        private int sortColumnIndex = -1;
        private SortOrder sortOrder = SortOrder.Ascending;

        /// <summary>
        /// Sorts by Title or Duration in sortOrder by building a new BindingList and rebinding it;
        /// any other column only rebinds the existing list.
        /// </summary>
        private void SortDataGridView(DataGridViewColumn column)
        {
            switch (column.Name)
            {
                case "Title":
                      if (sortOrder.Equals(SortOrder.Ascending))
                        {
                            scanProfileList = new BindingList<ScanProfile>(scanProfileList.OrderBy(x => x.Title).ToList());
                        }
                        else
                        {
                            scanProfileList = new BindingList<ScanProfile>(scanProfileList.OrderByDescending(x => x.Title).ToList());
                        }
                    break;
                case "Duration":
                    
                        if (sortOrder.Equals(SortOrder.Ascending))
                        {
                            scanProfileList = new BindingList<ScanProfile>(scanProfileList.OrderBy(x => x.Duration).ToList());
                        }
                        else
                        {
                            scanProfileList = new BindingList<ScanProfile>(scanProfileList.OrderByDescending(x => x.Duration).ToList());
                        }
                    break;
            }

            dgScans.DataSource = scanProfileList;
        }
        #endregion            

        /// <summary>
        /// Only one details window exists, kept in Program.ScanDetailsWindow. It is created on
        /// first use and shown again for the same profile, and a request for a different profile
        /// while it exists shows an error message instead.
        /// </summary>
        private void ShowScanDetailsWindow(string profileId, string profileTitle, bool shutdown)
        {
            if (Program.ScanDetailsWindow == null)
            {
                scandetails = new MainScanDetails(profileId, profileTitle, protoHelper, Program.mainForm);
                // open the new window
                Program.ScanDetailsWindow = scandetails;
                Program.mainForm.ShowDisableWindow(Program.ScanDetailsWindow, false);
                Program.mainForm.HideDisableWindow();
            }
            else
            {
                if (Program.ScanDetailsWindow.IsOpen(profileId) == false)
                {
                    Messagebox msg = new Messagebox(Lang.Get("MainScanDetails"), Lang.Get("Error"), Lang.Get("MainScanDetailsInfo"), Messagebox.MessageType.Error);
                    Program.mainForm.ShowDisableWindow(msg);
                    Program.mainForm.HideDisableWindow();
                }
                else
                {
                    Program.mainForm.ShowDisableWindow(Program.ScanDetailsWindow, false);
                    Program.mainForm.HideDisableWindow();
                }
            }
        }

        /// <summary>
        /// Maps a case-insensitive name to the first profile of that type. Names are matched
        /// exactly as spelled in the cases, including "removeable", and unknown names return null.
        /// </summary>
        public ScanProfile FindScanProfile(string scanProfileName)
        {
            switch (scanProfileName.ToLower())
            {
                case "quick":
                    return scanProfileList.FirstOrDefault(x => x.Type == ScanProfileType.Quick);
                case "standard":
                    return scanProfileList.FirstOrDefault(x => x.Type == ScanProfileType.Standard);
                case "full":
                    return scanProfileList.FirstOrDefault(x => x.Type == ScanProfileType.Full);
                case "removeable":
                    return scanProfileList.FirstOrDefault(x => x.Type == ScanProfileType.Removable);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Applies the service's Position order by rebinding a new sorted list.
        /// </summary>
        private void OrderByPosition()
        {
            scanProfileList = new BindingList<ScanProfile>(scanProfileList.OrderBy(x => x.Position).ToList());
            dgScans.DataSource = scanProfileList;
        }

        /// <summary>
        /// Draws every cell itself and sets Handled, so the grid's default painting never runs.
        /// Title cells get two lines, the bold title and the last-scan text, while other cells use
        /// the standard content painting over the background.
        /// </summary>
        private void dgScans_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                //Paint Background
                e.PaintBackground(e.CellBounds, true);

                //Paint the Text
                if (e.RowIndex != -1 && e.ColumnIndex == dgScans.Columns["Title"].Index)
                {
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    Font boldFont = new Font(DORLERIAStyle.DataGridViewFont, FontStyle.Bold);

                    ScanProfile profile = (ScanProfile)dgScans.Rows[e.RowIndex].DataBoundItem;
                    string titleText = profile.Title;
                    string lastScanText = profile.GetLastScanString();

                    SizeF boldTextSize = TextRenderer.MeasureText(titleText, boldFont);
                    SizeF normalTextSize = TextRenderer.MeasureText(lastScanText, DORLERIAStyle.DataGridViewFont);

                    // Centers both lines together vertically; for example, a 60px cell with 20px
                    // and 18px lines starts the title at 11px below the top.
                    float y = e.CellBounds.Y + ((e.CellBounds.Height - (boldTextSize.Height + normalTextSize.Height)) / 2);

                    Color brushColor;
                    // Text color follows the selection state, so the Running and Paused row colors
                    // set in FormatDurationColumnAndColors also apply here.
                    if((e.State & DataGridViewElementStates.Selected) != 0)
                    {
                        brushColor = e.CellStyle.SelectionForeColor;
                    }
                    else
                    {
                        brushColor = e.CellStyle.ForeColor;
                    }

                    using (Brush brush = new SolidBrush(brushColor))
                    {
                        // Both lines start at the cell's left padding, which PrepareDgScans sets
                        // to 30px to match the header.
                        e.Graphics.DrawString(titleText, boldFont, brush, e.CellBounds.X + e.CellStyle.Padding.Left, y);
                        e.Graphics.DrawString(lastScanText, DORLERIAStyle.DataGridViewFont, brush, e.CellBounds.X + e.CellStyle.Padding.Left, y + boldTextSize.Height);
                    }
                    boldFont.Dispose();
                }
                else
                {
                    e.PaintContent(e.CellBounds);
                }
            }
            catch
            {
            }
            // Set after the try block, so default painting is suppressed even if drawing threw and
            // the exception was swallowed.
            e.Handled = true;
        }
    }
}
