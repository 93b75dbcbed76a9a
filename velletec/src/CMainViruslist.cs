/*
 * Lists the quarantine entries reported by the viruslist helper in a grid and runs the quarantine
 * actions chosen on them. GetViruslist rebuilds the bound list from the helper and sorts it by
 * found date; UpdateControls then recomputes which buttons are enabled and how the status banner
 * looks. Actions that need a confirmation go through performAction, and uploads go through Report;
 * both show a modal dialog through Program.mainForm and then call the helper. Three views of the
 * selection must agree: the grid's selected rows, the select-all checkbox, and each item's
 * selected flag and checkbox cell. The selection handlers keep these in step. The backing
 * BindingList is replaced on every sort, so items must be reached through _allItemsQuarantine or a
 * row's DataBoundItem, never through an older reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using GuardxCsLib;
using GuardxCsLib.Notifications;
using GuardxCsLib.Viruslist;

namespace velletec
{

    public partial class CMainViruslist : UserControl
    {
        #region Attributes

        // Allgemein
        public int virusesFound = 0;
        /// <summary>
        /// Mail address passed along with every lab upload in Report; SendRaltano gets this
        /// control, so it may set the address before the upload runs.
        /// </summary>
        public string email = "";
        /// <summary>
        /// Used directly only to save selected infections to a zip file. Listing, actions and
        /// uploads go through viruslistHelper, which is built on the same instance.
        /// </summary>
        private GuardxCsLib.ProtoHelper protoHelper;
        /// <summary>
        /// Source of the infection list and the receiver of every quarantine action and upload.
        /// </summary>
        private GuardxCsLib.Viruslist.ViruslistHelper viruslistHelper;
        /// <summary>
        /// Holds the log dialog shown after a successful purge. A new one is created each time.
        /// </summary>
        private ShowLog showlog;
        /// <summary>
        /// Holds the details dialog most recently opened by ShowVirusInfo. A new one is created
        /// each time.
        /// </summary>
        private VirusInfo virusinfo;
        /// <summary>
        /// Bound as the grid's DataSource. SortDataGridView assigns a new instance, so any
        /// reference kept elsewhere goes stale after a sort.
        /// </summary>
        private BindingList<QuarantineItem> _allItemsQuarantine;

        // Dg
        private int _lastSelectedRowIndex = 0;
        /// <summary>
        /// Set by header clicks. GetViruslist resets it to Ascending on every reload.
        /// </summary>
        private SortOrder _sortOrder;
        /// <summary>
        /// The column sorted last. Clicking that column again while the order is ascending switches
        /// it to descending.
        /// </summary>
        private string _sortColumn;
        #endregion

        public CMainViruslist(GuardxCsLib.ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
            viruslistHelper = new GuardxCsLib.Viruslist.ViruslistHelper(protoHelper);
            // Layout is suspended for the whole setup, so the size and position changes below are
            // applied once, at PerformLayout.
            SuspendLayout();
            InitializeComponent();
            SetStyle();
            // Must run before UpdateText. UpdateText looks columns up by name, and those columns
            // exist only once the DataSource is set and "Send" has been inserted here.
            PrepareDgQuarantine();
            UpdateText();
            // Toggles the expander once. The designer values for pContent and pButtons (415 and
            // 130) are the same values that pExpertSettings_ControlCollapsed sets.
            pExpertSettings.ToggleCollapsed();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Applies all localized strings and then reloads the list, so a language change also
        /// refreshes the grid contents and button states.
        /// </summary>
        public void UpdateText()
        {
            lTitle.AntiAliasingText = Lang.Get("NaviButtonQuarantaene");
            lDescription.Text = Lang.Get("QuarantineInfo");
            lAll.Text = Lang.Get("MainQuarantineAll");

            // Kontextmenü
            viruslexikonToolStripMenueItem.Text = Lang.Get("MainViruslistViruslexikonOnline");
            detailsToolStripMenueItem.Text = Lang.Get("MainViruslistDetails");
            saveFileToolStripMenueItem.Text = Lang.Get("MainViruslistDateiSpeichern");
            sendRaltanoToolStripMenueItem.Text = Lang.Get("MainViruslistSendRaltano");

            pExpertSettings.ExpandedText = Lang.Get("MainViruslistHideExpertSettings");
            pExpertSettings.CollapsedText = Lang.Get("MainViruslistDisplayExpertSettings");
            bDeleteVirus.Text = Lang.Get("MainViruslistLoeschen");
            ttButtons.SetToolTip(bDeleteVirus, Lang.Get("MainViruslisDeleteToolTip"));
            bRestore.Text = Lang.Get("MainViruslistZurueckVerschieben");
            ttButtons.SetToolTip(bRestore, Lang.Get("MainViruslistRestoreToolTip"));
            bPurgeSystem.Text = Lang.Get("MainViruslistBereinigen");
            ttButtons.SetToolTip(bPurgeSystem, Lang.Get("MainViruslistPurgeToolTip"));
            // When every selected row is ignored, the free button works as an unignore button.
            // SetButtons makes the same choice again on each selection change, so the label always
            // matches what bFileFree_Click will do.
            if (ContainsOnlyIgnoredEntries())
            {
                bFileFree.Text = Lang.Get("MainViruslistUnignore");
                ttButtons.SetToolTip(bFileFree, Lang.Get("MainViruslistUnignoreToolTip"));
            }
            else
            {
                bFileFree.Text = Lang.Get("MainViruslistTmpFreigeben");
                ttButtons.SetToolTip(bFileFree, Lang.Get("MainViruslistTmpUnblockToolTip"));
            }
            bCleanList.Text = Lang.Get("MainViruslistClearList");
            ttButtons.SetToolTip(bCleanList, Lang.Get("MainViruslistClearListToolTip"));
            bAdviceSystem.Text = Lang.Get("MainViruslistEmpfehlungenDruchfuehren");
            ttButtons.SetToolTip(bAdviceSystem, Lang.Get("MainViruslistAdviceToolTip"));

            // Datagrids
            dgQuarantine.Columns["FoundDate"].HeaderText = Lang.Get("MainViruslistDatum");
            // The name lookups depend on the bound property names and on the names given in
            // PrepareDgQuarantine. If any name is missing, the indexer gives no column and the
            // HeaderText assignment fails.
            dgQuarantine.Columns["Name"].HeaderText = Lang.Get("MainViruslistDateiname");
            dgQuarantine.Columns["Path"].HeaderText = Lang.Get("MainViruslistUrsprungsverzeichnis");
            dgQuarantine.Columns["SigName"].HeaderText = Lang.Get("MainViruslistVirusbeschreibung");
            dgQuarantine.Columns["Suggestion"].HeaderText = Lang.Get("MainViruslistEmpfehlung");
            dgQuarantine.Columns["Send"].HeaderText = Lang.Get("MainQuarantineSend");

            pExpertSettings.SetText();
            // Ends with a reload, so text changes and data refresh always happen together.
            GetViruslist();
        }

        /// <summary>
        /// Applies the shared style fonts and colors to the control, the title, the status label
        /// and the context menu.
        /// </summary>
        private void SetStyle()
        {
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            lStatus.Font = DORLERIAStyle.DialogFont;
            contextMenueViruslist.ForeColor = DORLERIAStyle.ProductForeColor;
            contextMenueViruslist.Font = DORLERIAStyle.ProductFont;
        }

        private void PrepareDgQuarantine()
        {

            _allItemsQuarantine = new BindingList<QuarantineItem>();
            dgQuarantine.DataSource = _allItemsQuarantine;

            // CheckBox
            cSelected.Name = "selected";
            // Left blank because the select-all checkbox and its label are placed over this header
            // cell.
            cSelected.HeaderText = " ";

            // Send
            cSend.Name = "Send";
            cSend.Image = Properties.Resources.Send;
            // A null NullValue means that rows whose value CellFormatting sets to null show an
            // empty cell instead of the image column's default placeholder.
            cSend.DefaultCellStyle.NullValue = null;
            cSend.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // Insert columns
            dgQuarantine.Columns.Insert(0, cSelected);
            dgQuarantine.Columns.Insert(6, cSend);

            // Set Height
            dgQuarantine.RowTemplate.Height = 40;
            // The header is as tall as a row (40 px). DataBindingComplete uses both values to size
            // the grid to its rows.
            dgQuarantine.ColumnHeadersHeight = 40;

            // The same 20 px left padding in the header and in the cells keeps the checkbox
            // column's contents aligned with its header.
            dgQuarantine.Columns["selected"].HeaderCell.Style.Padding = new Padding(20, 0, 0, 0);
            dgQuarantine.Columns["selected"].DefaultCellStyle.Padding = new Padding(20, 0, 15, 0);

            // Set column widths
            dgQuarantine.Columns["selected"].Width = 90;
            dgQuarantine.Columns["FoundDate"].Width = 140;
            dgQuarantine.Columns["Name"].Width = 160;
            dgQuarantine.Columns["Path"].Width = 160;
            dgQuarantine.Columns["SigName"].Width = 160;
            dgQuarantine.Columns["Suggestion"].Width = 160;
            // The fixed widths add up to 870 px (90 + 140 + 4 × 160). The send column fills
            // whatever remains of the grid width.
            dgQuarantine.Columns["Send"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgQuarantine.Columns["Send"].HeaderCell.Style.Padding = new Padding(0, 0, 20, 10);
            dgQuarantine.Columns["Send"].DefaultCellStyle.Padding = new Padding(0, 0, 20, 0);

            // Select-All position
            Rectangle rect = dgQuarantine.GetCellDisplayRectangle(0, -1, true);

            // Places the checkbox inside the first column's header cell. Example: for a header
            // rectangle at (0, 0) that is 90 wide and 40 high, with a 22×21 checkbox, X = 0 + 90 −
            // 22 − 15 = 53 and Y = 0 + 40 − 21 − 5 = 14.
            cbSelectAll.Location = new System.Drawing.Point(rect.X + rect.Width - cbSelectAll.Width - 15, rect.Y + rect.Height - cbSelectAll.Height - 5);
            // Puts the label 5 px left of the checkbox and 5 px higher. With the example above and
            // a 30 px label: X = 53 − 30 − 5 = 18 and Y = 40 − 21 − 10 = 9.
            lAll.Location = new Point(cbSelectAll.Left - lAll.Width - 5, rect.Y + rect.Height - cbSelectAll.Height - 10);
        }

        /// <summary>
        /// virusesFound counts every listed entry, including backed-up or ignored ones. Any
        /// positive count turns the banner red with the error icon; zero or less shows grey with
        /// the OK icon.
        /// </summary>
        public void SetStatusLabel() {
            if (virusesFound > 0)
            {
                if (virusesFound == 1)
                {
                    lStatus.AntiAliasingText = Lang.Get("MainScanDetailsEineInfizierteDateiGefunden");
                }
                else
                {
                    // The count is put into the localized text. For example, with 3 entries every
                    // "%d" in the string becomes "3".
                    lStatus.AntiAliasingText = Lang.Get("MainScanDetailsInfizierteDateienGefunden").Replace("%d", virusesFound.ToString());
                }
                // The icon, the two labels and the container all get the same background, so the
                // banner reads as one colored block.
                pbStatus.Image = Properties.Resources.Error;
                pStatusContainer.BackColor = DORLERIAStyle.StateRed;
                pbStatus.BackColor = DORLERIAStyle.StateRed;
                lStatus.BackColor = DORLERIAStyle.StateRed;
                lDescription.BackColor = DORLERIAStyle.StateRed;
            }

            else {
                lStatus.AntiAliasingText = Lang.Get("MainScanDetailsKeineInfiziertenDateienGefunden");
                pbStatus.Image = Properties.Resources.OK;
                pStatusContainer.BackColor = DORLERIAStyle.StateGrey;
                pbStatus.BackColor = DORLERIAStyle.StateGrey;
                lStatus.BackColor = DORLERIAStyle.StateGrey;
                lDescription.BackColor = DORLERIAStyle.StateGrey;
            }
        }

        /// <summary>
        /// Reloads the list and scrolls this control back to the top.
        /// </summary>
        public override void loadScreen()
        {
            GetViruslist();
            VerticalScroll.Value = 0;
        }

        public void GetViruslist()
        {
            _allItemsQuarantine.Clear();
            // Entries on mapped network drives are never added, so virusesFound and all button
            // states ignore them.
            foreach (core.Infection inf in viruslistHelper.GetViruslist())
            {
                if (!(inf.IsOnMappedNetworkDrive))
                {
                    AddQuarantineEntry(inf);
                }
            }
            virusesFound = _allItemsQuarantine.Count;
            // Refreshes the grid once after the bulk add, instead of once per item.
            _allItemsQuarantine.ResetBindings();
            // Runs before the sort below. The sort replaces the list with a reordered copy of the
            // same items, so the counts used here stay valid.
            UpdateControls();
            // Every reload starts in ascending date order, whatever the user chose last. The
            // header sort glyph is not updated here.
            _sortOrder = SortOrder.Ascending;
            SortDataGridView("FoundDate");

            // Select all rows again if the select-all checkbox is set
            if (cbSelectAll.Checked)
            {
                // A checked select-all box is honored again after the reload, so newly loaded rows
                // are selected too.
                dgQuarantine.SelectAll();
            }
            // Select last Cell
            else if (!cbSelectAll.Checked && _allItemsQuarantine.Count > _lastSelectedRowIndex)
            {
                // Restores the position by index only. After the reload and sort, that index may
                // hold a different item. An index past the end is skipped.
                dgQuarantine.CurrentCell = dgQuarantine.Rows[_lastSelectedRowIndex].Cells[0];
            }
        }

        private void UpdateControls()
        {
            SetButtons();
            SetStatusLabel();
        }

        /// <summary>
        /// Copies one infection into a grid item. The helper translates the raw type, suggestion
        /// and state values into the viruslist enums that the rest of this class compares against.
        /// </summary>
        private void AddQuarantineEntry(core.Infection infection)
        {
            QuarantineItem item = new QuarantineItem();
            item.Type = viruslistHelper.GetFoundType(infection.InfectionType);
            // Converted to local time. The display format is set in
            // dgQuarantine_DataBindingComplete.
            item.FoundDate = infection.DateFound.ToDateTime().ToLocalTime();
            item.SigName = infection.SignatureName;
            item.Suggestion = viruslistHelper.GetSuggestion(infection.Suggestion);
            item.EntryState = viruslistHelper.GetState(infection.State);
            item.ID = infection.InfectionId;
            item.SigID = infection.SignatureId;
            item.FileSize = infection.FileSize;
            item.FalsePositive = infection.FalsePositive;

            // Only entries still present or backed up get the upload icon.
            if (infection.State == core.Infection.Types.State.Exists || infection.State == core.Infection.Types.State.BackedUp)
            {
                item.Send = true;
            }
            else
            {
                item.Send = false;
            }
            // The false-positive flag overrides the state check above, so a false positive is
            // never offered for upload.
            if (IsClean(item))
            {
                item.Send = false;
            }

            // Name and Path are filled only for file origins. Other origins leave them as the
            // item's defaults.
            if (infection.OriginType == core.Infection.Types.OriginType.File)
            {
                String vPath = infection.FullPath;
                // Splits at the last backslash. For "C:\dir\a.exe", idx is 6, Name becomes "a.exe"
                // and Path becomes "C:\dir\" with its trailing backslash.
                int idx = vPath.LastIndexOf("\\");
                // An idx of −1 (no backslash) or 0 (a leading backslash only) leaves both Name and
                // Path unset.
                if (idx > 0)
                {
                    item.Name = vPath.Remove(0, idx + 1);
                    item.Path = vPath.Remove(idx + 1);
                }
            }
            _allItemsQuarantine.Add(item);
        }

        /// <summary>
        /// Recomputes every button from the whole list and from the current selection. Called on
        /// every reload, selection change and select-all click.
        /// </summary>
        private void SetButtons()
        {
            // Runs first, so a checked select-all box also covers rows added since, before the
            // selected count is read below.
            if (cbSelectAll.Checked)
            {
                dgQuarantine.SelectAll();
            }
            // With an empty list, every button is turned off and the select-all box is disabled
            // and unchecked.
            if (_allItemsQuarantine.Count == 0)
            {
                DisableButtons();
                return;
            }

            cbSelectAll.Enabled = true;
            SetSelectAllCbx();

            // Advice needs at least one entry that is still present.
            bAdviceSystem.Enabled = ContainingActiveEntries();
            if (virusesFound == 0)
            {
                bPurgeSystem.Enabled = false;
            }
            else
            {
                // Purging is allowed while at least one present entry is not a PUA.
                bPurgeSystem.Enabled = !ContainingOnlyPUA();
            }
            
            // Clearing needs at least one entry whose state is neither Exists nor Ignored.
            bCleanList.Enabled = ContainsRemovableEntries();

            // Wenn keine Zeile ausgewählt
            if (dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) == 0)
            {
                bRestore.Enabled = false;
                bFileFree.Enabled = false;
                bDeleteVirus.Enabled = false;
            }

            // Wenn eine oder mehrere Zeilen gewählt
            else if (dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) > 0)
            {
                // The four flags are combined over all selected rows, so one row in a given state
                // is enough to set its flag.
                GetItemStatus(out bool itemEntryExists, out bool cantRemoveItem, out bool restorableItem, out bool ignoredItem);
                if (itemEntryExists)
                {
                    // Present entries take precedence. Restore stays off even when a backed-up row
                    // is selected as well. Delete is blocked if any selected present non-PUA row
                    // has the SendToLab suggestion.
                    bDeleteVirus.Enabled = !cantRemoveItem;
                    bRestore.Enabled = false;
                }
                else
                {
                    bDeleteVirus.Enabled = false;
                    bRestore.Enabled = restorableItem;
                }

                // Freeing is offered only for a single selected row that is present or ignored.
                // The block below can still enable it for larger selections.
                if (dgQuarantine.SelectedRows.Count == 1)
                {
                    bFileFree.Enabled = itemEntryExists | ignoredItem;
                }
                else
                {
                    bFileFree.Enabled = false;
                }
            }

            // When every selected row is ignored, the button is relabeled to unignore and enabled,
            // even if several rows are selected.
            if (ContainsOnlyIgnoredEntries())
            {
                bFileFree.Text = Lang.Get("MainViruslistUnignore");
                ttButtons.SetToolTip(bFileFree, Lang.Get("MainViruslistUnignoreToolTip"));
                bFileFree.Enabled = true;
            }
            else
            {
                bFileFree.Text = Lang.Get("MainViruslistTmpFreigeben");
                ttButtons.SetToolTip(bFileFree, Lang.Get("MainViruslistTmpUnblockToolTip"));
            }
        }

        /// <summary>
        /// Example: one present, non-PUA SendToLab row plus one backed-up row sets itemEntryExists,
        /// cantRemoveItem and restorableItem; ignoredItem stays false. Rows without a bound item
        /// are skipped.
        /// </summary>
        private void GetItemStatus(out bool itemEntryExists, out bool cantRemoveItem, out bool restorableItem, out bool ignoredItem)
        {
            itemEntryExists = false;
            cantRemoveItem = false;
            restorableItem = false;
            ignoredItem = false;
            foreach (DataGridViewRow row in dgQuarantine.SelectedRows)
            {
                QuarantineItem item = (QuarantineItem)row.DataBoundItem;
                if (item != null)
                {
                    // Actual quarantine file exists
                    if (item.EntryState == GuardxCsLib.Viruslist.State.Exists)
                    {
                        itemEntryExists = true;

                        // Can't remove items that must be sent to lab
                        if (item.Suggestion == InfectionSuggestion.SendToLab &&
                            !IsPua(item))
                        {
                            cantRemoveItem = true;
                        }
                    }
                    // Quarantine file is backed
                    else if (item.EntryState == GuardxCsLib.Viruslist.State.BackedUp)
                    {
                        restorableItem = true;
                    }
                    // Quarantine file has to be unignored
                    else if (item.EntryState == GuardxCsLib.Viruslist.State.Ignored)
                    {
                        ignoredItem = true;
                    }
                }
            }
        }

        /// <summary>
        /// Also unchecks the select-all box, so an empty list never leaves it checked.
        /// </summary>
        private void DisableButtons()
        {
            bCleanList.Enabled = false;
            bAdviceSystem.Enabled = false;
            bPurgeSystem.Enabled = false;
            bRestore.Enabled = false;
            bFileFree.Enabled = false;
            bDeleteVirus.Enabled = false;
            cbSelectAll.Enabled = false;
            cbSelectAll.Checked = false;
        }

        /// <summary>
        /// Example: with 5 entries and 5 selected rows the box is checked; with 4 selected rows it
        /// is not. An empty list always leaves it unchecked.
        /// </summary>
        public void SetSelectAllCbx()
        {
            cbSelectAll.Checked = (_allItemsQuarantine.Count > 0 && dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) == _allItemsQuarantine.Count);
        }

        /// <summary>
        /// True when at least one entry still exists in quarantine.
        /// </summary>
        private bool ContainingActiveEntries()
        {
            return _allItemsQuarantine.Where(q => q.EntryState == GuardxCsLib.Viruslist.State.Exists).Count() > 0;
        }

        /// <summary>
        /// Also true when no present entries exist at all, since only present non-PUA entries are
        /// counted.
        /// </summary>
        private bool ContainingOnlyPUA()
        {
            return _allItemsQuarantine
                .Where(q => !IsPua(q) && q.EntryState == GuardxCsLib.Viruslist.State.Exists).Count() == 0;
        }

        private bool IsPua(QuarantineItem item)
        {
            return item.Type == InfectionType.PUA;
        }

        /// <summary>
        /// "Clean" here means the entry carries the false-positive flag.
        /// </summary>
        private bool IsClean(QuarantineItem item)
        {
            return item.FalsePositive;
        }

        private bool ContainsRemovableEntries()
        {
            // Quarantine list contains entries which can be removed
            foreach (QuarantineItem item in _allItemsQuarantine)
            {
                if (item.EntryState != GuardxCsLib.Viruslist.State.Exists &&
                    item.EntryState != GuardxCsLib.Viruslist.State.Ignored)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An empty selection returns false, so with nothing selected the free button keeps its
        /// temporary-unblock label.
        /// </summary>
        private bool ContainsOnlyIgnoredEntries()
        {
            DataGridViewSelectedRowCollection rows = dgQuarantine.SelectedRows;
            if (rows.Count == 0)
            {
                return false;
            }
            foreach (DataGridViewRow row in rows)
            {
                QuarantineItem item = (QuarantineItem)row.DataBoundItem;


                if (item.EntryState != GuardxCsLib.Viruslist.State.Ignored)
                {
                    return false;
                }
            }
            return true;
        }

        #region ViruslistControlls

        /// <summary>
        /// Called after the grid changes its selection. It copies each row's selection into its
        /// item, then updates the checkbox cells, then the buttons.
        /// </summary>
        private void dgQuarantine_SelectionChange(object sender, EventArgs e)
        {
            // Set checkbox to "selected" for every selected item
            for (int i = 0; i < dgQuarantine.RowCount; i++)
            {
                ((QuarantineItem)dgQuarantine.Rows[i].DataBoundItem).selected = dgQuarantine.Rows[i].Selected;
            }

            // Update checkbox UI
            checkbox_Selection();

            // Update buttons
            SetButtons();
        }

        /// <summary>
        /// Runs for each cell being formatted. It changes only the displayed value, the tooltip and
        /// the colors, never the bound item.
        /// </summary>
        private void dgQuarantine_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            dgQuarantine.SuspendLayout();
            DataGridViewCell cell = dgQuarantine.Rows[e.RowIndex].Cells[e.ColumnIndex];
            QuarantineItem item = (QuarantineItem)dgQuarantine.Rows[e.RowIndex].DataBoundItem;

            if (item == null)
            {
                dgQuarantine.ResumeLayout(false);
                return;
            }

            // Non-sendable rows get a null value, which shows as an empty cell because NullValue
            // was set to null in PrepareDgQuarantine.
            if (e.ColumnIndex == dgQuarantine.Columns["Send"].Index)
            {
                if (!item.Send)
                {
                    e.Value = null;
                }
                else {
                    cell.ToolTipText = Lang.Get("MainViruslistAnalyse");
                }
            }
            // The suggestion is shown as the item's status text rather than the enum value.
            // Sorting still uses the enum value.
            if (e.ColumnIndex == dgQuarantine.Columns["Suggestion"].Index)
            {
                e.Value = item.GetStatusText();
            }
            // Applied to every column, so the whole row takes the color of its state.
            SetItemColor(item, cell);

            dgQuarantine.ResumeLayout(false);
            dgQuarantine.PerformLayout();
        }

        /// <summary>
        /// A false positive takes precedence over the state. Present entries that are not false
        /// positives keep the default colors. Setting the selection color too keeps the text color
        /// when a row is highlighted.
        /// </summary>
        private void SetItemColor(QuarantineItem item, DataGridViewCell cell)
        {
            if (IsClean(item))
            {
                cell.Style.ForeColor = DORLERIAStyle.FalsePositive;
                cell.Style.SelectionForeColor = DORLERIAStyle.FalsePositive;
            }
            else if (item.EntryState != GuardxCsLib.Viruslist.State.Exists)
            {
                cell.Style.ForeColor = DORLERIAStyle.DarkGrey;
                cell.Style.SelectionForeColor = DORLERIAStyle.DarkGrey;
            }

        }

        /// <summary>
        /// Sizes the grid to show all its rows. Example: 3 rows give 40 + 3 × 40 = 160 px. Long
        /// lists scroll through pContent's vertical scrollbar, not through the grid.
        /// </summary>
        private void dgQuarantine_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgQuarantine.SuspendLayout();

            dgQuarantine.Columns["FoundDate"].DefaultCellStyle.Format = "dd.MM.yyyy HH:mm";
            int height = dgQuarantine.ColumnHeadersHeight;
            height += dgQuarantine.RowCount * dgQuarantine.RowTemplate.Height;
            dgQuarantine.Height = height; //setzen Sie die Höhe, die zum Zeichnen der exitierennden Zeilen nötig wäre+ Gridheader

            dgQuarantine.ResumeLayout();
            dgQuarantine.PerformLayout();
        }

        /// <summary>
        /// Each click on the same column alternates between ascending and descending. Clicking a
        /// different column always starts ascending.
        /// </summary>
        private void dgQuarantine_ColumnClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (_allItemsQuarantine.Count == 0)
            {
                return;
            }

            string columnName = dgQuarantine.Columns[e.ColumnIndex].Name;

            // The checkbox and send columns are not sortable.
            if (columnName == "selected" || columnName == "Send")
            {
                return;
            }
            if ((columnName == _sortColumn) && (_sortOrder == SortOrder.Ascending))
            {
                _sortOrder = SortOrder.Descending;

            }
            else
            {
                _sortOrder = SortOrder.Ascending;
            }

            SortDataGridView(columnName);
            // The glyph is set after sorting, because SortDataGridView replaces the DataSource.
            dgQuarantine.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = _sortOrder;
        }

        /// <summary>
        /// Shows the hand cursor over the clickable parts: the send column and the header row.
        /// </summary>
        private void dgQuarantine_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            int colIndex = dgQuarantine.Columns[e.ColumnIndex].DisplayIndex;
            // Wenn Sendspalte oder Spaltenkopf
            if (colIndex == dgQuarantine.Columns["Send"].DisplayIndex || e.RowIndex == -1)
            {
                dgQuarantine.Cursor = Cursors.Hand;
            }
            else
            {
                dgQuarantine.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// A click on a send cell uploads just that row through Report. Rows whose icon is hidden
        /// (Send false) do nothing.
        /// </summary>
        private void dgQuarantine_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int colIndex = dgQuarantine.Columns[e.ColumnIndex].DisplayIndex;
            // Wenn Sendspalte
            if (colIndex == dgQuarantine.Columns["Send"].DisplayIndex && e.RowIndex != -1)
            {
                QuarantineItem item = (QuarantineItem)dgQuarantine.Rows[e.RowIndex].DataBoundItem;
                if (item == null)
                {
                    return;
                }

                if (item.Send)
                {
                    List<UInt32> items = new List<UInt32>();
                    items.Add(item.ID);
                    Report(items);
                }
            }
        }
        
        /// <summary>
        /// ShowVirusInfo reads CurrentRow, not e.RowIndex, so it relies on the double-click having
        /// made this row current.
        /// </summary>
        private void dgQuarantine_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            _lastSelectedRowIndex = e.RowIndex;
            ShowVirusInfo();
        }

        private void dgQuarantine_MouseDown(object sender, MouseEventArgs e)
        {
            // Hit-tests the press position so a right-click can retarget the current row before
            // the context menu opens.
            var hit = dgQuarantine.HitTest(e.X, e.Y);
            int rowIndex = hit.RowIndex;
            
            if (rowIndex == -1)
            {
                return;
            }

            // Rechtsklick mit nur einer einzigen ausgewählten Zeile, setze current auf die Ziele auf die geklickte
            if (e.Button == MouseButtons.Right)
            {
                // With exactly one selected row, a right-click moves the current cell to the
                // clicked row, so the menu and details target it. Larger selections are left as
                // they are, so the menu acts on all of them.
                if (dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) == 1)
                {
                    dgQuarantine.CurrentCell = dgQuarantine.Rows[rowIndex].Cells[0];
                    _lastSelectedRowIndex = rowIndex;
                }
            }

            // Linksklick, wenn alle ausgewählt waren, lösche checkbox von alle
            else if (cbSelectAll.Checked)
            {
                // A left-click while all rows are selected unchecks the select-all box and makes
                // the clicked row current.
                cbSelectAll.Checked = false;
                _lastSelectedRowIndex = rowIndex;
                dgQuarantine.CurrentCell = dgQuarantine.Rows[_lastSelectedRowIndex].Cells[0];
            }
        }

        private void dgQuarantine_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            // Remembered so GetViruslist and SortDataGridView can put the current cell back at
            // this position.
            _lastSelectedRowIndex = e.RowIndex;
            if (e.Button == MouseButtons.Right)
            {
                // PointToClient converts the screen cursor position into grid coordinates for
                // Show.
                contextMenueViruslist.Show(dgQuarantine, dgQuarantine.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// "Deleted" here means any state other than Exists or BackedUp, so ignored rows count too.
        /// </summary>
        private bool IsDeletedItemInSelection()
        {
            foreach (DataGridViewRow row in dgQuarantine.SelectedRows)
            {
                QuarantineItem item = (QuarantineItem)row.DataBoundItem;
                if (item != null)
                {
                    if (item.EntryState != GuardxCsLib.Viruslist.State.Exists && item.EntryState != GuardxCsLib.Viruslist.State.BackedUp)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Resets all four items. Each opening starts from this state, so an empty selection leaves
        /// the whole menu disabled.
        /// </summary>
        private void DisableContextMenu()
        {
            viruslexikonToolStripMenueItem.Enabled = false;
            detailsToolStripMenueItem.Enabled = false;
            saveFileToolStripMenueItem.Enabled = false;
            sendRaltanoToolStripMenueItem.Enabled = false;
        }

        /// <summary>
        /// The lexicon and details items are always enabled. Saving and sending need the file to
        /// still be there, and sending also needs the entry not to be a false positive.
        /// </summary>
        private void ShowContextMenueSingleSelection(bool deletedFile, QuarantineItem item)
        {
            viruslexikonToolStripMenueItem.Enabled = true;
            detailsToolStripMenueItem.Enabled = true;
            if (!deletedFile)
            {
                saveFileToolStripMenueItem.Enabled = true;
                if (!(IsClean(item)))
                {
                    sendRaltanoToolStripMenueItem.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only saving works for several rows at once, and only when none of the selected rows is
        /// deleted.
        /// </summary>
        private void ShowContextMenuMultipleSelection(bool deletedFile)
        {
            viruslexikonToolStripMenueItem.Enabled = false;
            detailsToolStripMenueItem.Enabled = false;
            sendRaltanoToolStripMenueItem.Enabled = false;
            if (!deletedFile)
            {
                saveFileToolStripMenueItem.Enabled = true;
            }
        }

        /// <summary>
        /// The grid selection follows the box, then the checkbox cells and buttons are synced to
        /// it.
        /// </summary>
        private void cbSelectAll_Click(object sender, EventArgs e)
        {
            if (cbSelectAll.Checked)
            {
                dgQuarantine.SelectAll();
            }
            else
            {
                dgQuarantine.ClearSelection();
            }
            checkbox_Selection();
            SetButtons();
        }

        /// <summary>
        /// Sets each row's checkbox cell from whether the row is in SelectedRows, then repaints the
        /// column.
        /// </summary>
        private void checkbox_Selection()
        {
            for (int i = 0; i < dgQuarantine.RowCount; i++)
            {
                if (dgQuarantine.SelectedRows.Contains(dgQuarantine.Rows[i]))
                {
                    ((DataGridViewCheckboxCell)dgQuarantine.Rows[i].Cells["selected"]).Checked = true;
                }
                else
                {
                    ((DataGridViewCheckboxCell)dgQuarantine.Rows[i].Cells["selected"]).Checked = false;
                }
            }
            dgQuarantine.InvalidateColumn(dgQuarantine.Columns["selected"].DisplayIndex);
        }



        #endregion

        #region Button_CLick_Event

        /// <summary>
        /// Clearing sends all IDs; _lastSelectedRowIndex is reset because the rows it pointed to may be
        /// gone.
        /// </summary>
        internal void bCleanList_Click(object sender, EventArgs e)
        {
            // Applies to every listed entry. The helper's result is not checked here.
            performAction(
                    action.QuarantineAction.Types.Action.ClearList,
                    GetAllIds(),
                    Lang.Get("MainViruslistEntriesAndBackupsDeleted")
                    );

            _lastSelectedRowIndex = 0;
        }

        internal void bPurgeSystem_Click(object sender, EventArgs e)
        {
            // Purges using every listed ID. The log dialog opens only if the user confirmed and
            // the helper reported success.
            if (performAction(
                    action.QuarantineAction.Types.Action.PurgeSystem,
                    GetAllIds(),
                    Lang.Get("MainViruslistMsgBereinigen")))
            {
                showlog = new ShowLog(true);
                Program.mainForm.ShowDisableWindow(showlog, true);
                Program.mainForm.HideDisableWindow();
            }
        }

        /// <summary>
        /// Restores the selected entries without asking first. A failed call shows an error message
        /// box.
        /// </summary>
        internal void bRestore_Click(object sender, EventArgs e)
        {
            // Backup wiederherstellen
            if (!viruslistHelper.performQuarantineAction(
                    action.QuarantineAction.Types.Action.Restore,
                    GetSelectedIds()
                    ))
            {
                MessageBox.Show(Lang.Get("PipeMethodsVirusNichtGespeichert"), Lang.Get("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        internal void bFileFree_Click(object sender, EventArgs e)
        {
            List<UInt32> selectedIds = GetSelectedIds();
            // Uses the same test that chose the button label, so the action always matches the
            // text the user saw.
            if (ContainsOnlyIgnoredEntries())
            {
                performAction(
                        action.QuarantineAction.Types.Action.Unignore,
                        selectedIds,
                        Lang.Get("MainViruslistMsgBlock")
                        );
            }
            else if (performAction(
                    action.QuarantineAction.Types.Action.TempIgnore,
                    selectedIds,
                    Lang.Get("MainViruslistMsgTmpFreigeben")))
            {
        
                // After a successful temporary unblock, the user is offered an upload of the same
                // entries.
                Report(selectedIds);
            }
        }

        /// <summary>
        /// The delete dialog decides the mode: Yes deletes and keeps a backup, No deletes without
        /// one, and any other result does nothing. The helper's result is not checked.
        /// </summary>
        internal void bDeleteVirus_Click(object sender, EventArgs e)
        {
            DeleteFile deleteDialog = new DeleteFile();
            DialogResult dgr = Program.mainForm.ShowDisableWindow(deleteDialog, true);
            Program.mainForm.HideDisableWindow();
            if (dgr == DialogResult.Yes)
            {
                viruslistHelper.performQuarantineAction(
                        action.QuarantineAction.Types.Action.DeleteWithBackup,
                        GetSelectedIds()
                        );
            }
            else if (dgr == DialogResult.No)
            {
                viruslistHelper.performQuarantineAction(
                        action.QuarantineAction.Types.Action.DeleteNoBackup,
                        GetSelectedIds()
                        );
            }
        }

        /// <summary>
        /// The list is not reloaded between the action and the lookup. The SendToLab IDs therefore
        /// come from the list as it was loaded, across all entries, not just the selected ones.
        /// </summary>
        internal void bAdviceSystem_Click(object sender, EventArgs e)
        {
            if (performAction(
                    action.QuarantineAction.Types.Action.PerformSuggestions,
                    GetAllIds(),
                    Lang.Get("MainViruslistMsgEmpfehlungenDurchfuehren")))
            {
                List<UInt32> sendLabIds = GetSendToLabIds();
                if (sendLabIds.Count > 0)
                {
                    Report(sendLabIds);
                }
            }

        }
        #endregion

        #region expander-events

        private void pExpertSettings_ControlExpanded(object sender, EventArgs e)
        {
            // Expanding moves 30 px from the content area to the button panel: 385 + 160 and 415 +
            // 130 both total 545 px.
            pContent.Height = 385;
            pButtons.Top = 385;
            pButtons.Height = 160;
            pExpertSettings.Top = 10;
            // The bottom buttons move down by the same 30 px (75 to 105) that the panel grows.
            bAdviceSystem.Top = 105;
            bCleanList.Top = 105;

        }

        private void pExpertSettings_ControlCollapsed(object sender, EventArgs e)
        {
            // Restores the designer layout, with the bottom buttons back at 75.
            pContent.Height = 415;
            pButtons.Top = 415;
            pButtons.Height = 130;
            pExpertSettings.Top = 0;
            bAdviceSystem.Top = 75;
            bCleanList.Top = 75;

        }

        #endregion

        #region ContextMenu-events
        /// <summary>
        /// Recomputes which menu items are enabled each time the menu opens, based on how many rows
        /// are selected and whether any of them is deleted.
        /// </summary>
        private void contextMenueViruslist_Opening(object sender, CancelEventArgs e)
        {
            bool deletedFileSelected = IsDeletedItemInSelection();
            // The current row supplies the item for the single-selection false-positive check.
            QuarantineItem item = (QuarantineItem)dgQuarantine.CurrentRow.DataBoundItem;

            DisableContextMenu();
            // single selection
            if (dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) == 1)
            {
                ShowContextMenueSingleSelection(deletedFileSelected, item);
            }
            // multiple selection
            else if (dgQuarantine.Rows.GetRowCount(DataGridViewElementStates.Selected) > 1)
            {
                ShowContextMenuMultipleSelection(deletedFileSelected);
            }
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowVirusInfo();
        }

        private void virenlexikonToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
        {
            // Virenlexikon in Defaultbrowser öffnen
            if (e.Button == MouseButtons.Left)
            {
                // Opens a fixed web page in the default browser through the shell's "open" verb,
                // with show flag 1. Only the left mouse button does this.
                Program.ShellExecuteA(IntPtr.Zero, "open", "https://www.threatinfo.example/security-news/bedrohungslage/", null, null, 1);
            }
        }

        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog starts in the user's Documents folder. The actual saving happens in
            // saveBadFile_FileOk.
            saveBadFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveBadFile.ShowDialog();

        }

        private void sendRaltanoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uploads every selected row. The menu item is enabled only for a single selected row
            // that is present and not a false positive.
            Report(GetSelectedIds());
        }

        private void saveBadFile_FileOk(object sender, CancelEventArgs e)
        {
            // Runs after the user confirms a file name. e.Cancel is never set, so the dialog
            // closes even when saving fails, and the error is shown afterwards.
            if (!protoHelper.SaveInfections(GetSelectedIds(), saveBadFile.FileName))
            {
                Messagebox info = new Messagebox(Lang.Get("NaviButtonQuarantaene"), Lang.Get("Error"), Lang.Get("PipeMethodsVirusNichtGespeichert"), Messagebox.MessageType.Error);
                Program.mainForm.ShowDisableWindow(info, true);
                Program.mainForm.HideDisableWindow();
            }
        }
        #endregion

        private void ShowVirusInfo()
        {
            // Takes the current row, not the selection, so a multi-row selection shows details for
            // just one entry.
            QuarantineItem item = (QuarantineItem)dgQuarantine.CurrentRow.DataBoundItem;
            if (item != null)
            {
                virusinfo = new VirusInfo(item);
                Program.mainForm.ShowDisableWindow(virusinfo, true);
                Program.mainForm.HideDisableWindow();
            }
        }

        #region sort
        /// <summary>
        /// Sorts by the raw property value and rebinds the grid to a new list holding the reordered
        /// items.
        /// </summary>
        private void SortDataGridView(String columnName)
        {
            BindingList<QuarantineItem> sorted_list = _allItemsQuarantine;
            bool wasSorted = false;
            // Any other column name (for example "selected" or "Send") leaves wasSorted false, and
            // the list, DataSource and _sortColumn stay as they are.
            switch (columnName)
            {
                case "FoundDate":
                    if (_sortOrder == SortOrder.Ascending)
                    {
                        // OrderBy is a stable sort, so entries with equal dates keep their
                        // previous relative order.
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderBy(x => x.FoundDate).ToList());
                    }
                    else
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderByDescending(x => x.FoundDate).ToList());
                    }
                    wasSorted = true;
                    break;
                case "Name":
                    if (_sortOrder == SortOrder.Ascending)
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderBy(x => x.Name).ToList());
                    }
                    else
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderByDescending(x => x.Name).ToList());
                    }
                    wasSorted = true;
                    break;
                case "Path":
                    if (_sortOrder == SortOrder.Ascending)
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderBy(x => x.Path).ToList());
                    }
                    else
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderByDescending(x => x.Path).ToList());
                    }
                    wasSorted = true;
                    break;
                case "SigName":
                    if (_sortOrder == SortOrder.Ascending)
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderBy(x => x.SigName).ToList());
                    }
                    else
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderByDescending(x => x.SigName).ToList());
                    }
                    wasSorted = true;
                    break;
                case "Suggestion":
                    if (_sortOrder == SortOrder.Ascending)
                    {
                        // Orders by the enum value, not by the status text that CellFormatting
                        // displays, so the visible order may not be alphabetical.
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderBy(x => x.Suggestion).ToList());
                    }
                    else
                    {
                        sorted_list = new BindingList<QuarantineItem>(_allItemsQuarantine.OrderByDescending(x => x.Suggestion).ToList());
                    }
                    wasSorted = true;
                    break;
            }
            if (wasSorted)
            {
                // The sorted list is wrapped in a fresh BindingList and set as DataSource. Row
                // indices change with the new order, so _lastSelectedRowIndex now points to whatever
                // row sits at that position, not necessarily the same item.
                _allItemsQuarantine = new BindingList<QuarantineItem>(sorted_list.ToList());
                dgQuarantine.DataSource = _allItemsQuarantine;
                // Remembered so the next click on the same header can switch to descending.
                _sortColumn = columnName;
                // The guard skips restoring the current cell when the list has shrunk below the
                // remembered index.
                if (_lastSelectedRowIndex < _allItemsQuarantine.Count)
                {
                    dgQuarantine.CurrentCell = dgQuarantine.Rows[_lastSelectedRowIndex].Cells[0];
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns every loaded entry's ID in the current list order. An empty list gives an empty
        /// result.
        /// </summary>
        private List<UInt32> GetAllIds()
        {
            List<UInt32> allIds = new List<UInt32>();
            _allItemsQuarantine.ToList().ForEach(x => { allIds.Add(x.ID); });
            return allIds;
        }
        
        /// <summary>
        /// IDs come in the order of the grid's SelectedRows collection, which can differ from
        /// display order.
        /// </summary>
        private List<UInt32> GetSelectedIds()
        {
            List<UInt32> ids = new List<UInt32>();
            foreach (DataGridViewRow row in dgQuarantine.SelectedRows)
            {
                QuarantineItem item = (QuarantineItem)row.DataBoundItem;
                ids.Add(item.ID);
            }
            return ids;
        }
        
        /// <summary>
        /// Collects every entry with the SendToLab suggestion, whatever its state or selection.
        /// </summary>
        private List<UInt32> GetSendToLabIds()
        {
            List<UInt32> sendToLabIds = new List<uint>();
            _allItemsQuarantine.Where(x => x.Suggestion == InfectionSuggestion.SendToLab).ToList()
                    .ForEach(x => { sendToLabIds.Add(x.ID); });
            return sendToLabIds;
        }

        /// <summary>
        /// Returns true only when the user answers Yes and the helper reports success. A No answer
        /// skips the helper call and returns false.
        /// </summary>
        private bool performAction(action.QuarantineAction.Types.Action action, List<UInt32> items, string question)
        {
            DorleriaYesNoDialog dialog = new DorleriaYesNoDialog(Lang.Get("NaviButtonQuarantaene"), Lang.Get("WINTEXT_VIRUS_GEFUNDEN"), question);
            DialogResult dgr = Program.mainForm.ShowDisableWindow(dialog, true);
            Program.mainForm.HideDisableWindow();
            if (dgr == DialogResult.Yes)
            {
                // An empty ID list is replaced by all IDs. For example, freeing with no row
                // selected acts on every entry.
                if (items.Count == 0)
                {
                    items = GetAllIds();
                }

                return viruslistHelper.performQuarantineAction(action, items);
            }
            return false;
        }

        #region Send

        /// <summary>
        /// Asks through the send dialog before uploading. If the user does not answer Yes, nothing
        /// is uploaded and no message is shown.
        /// </summary>
        private void Report(List<uint> items)
        {

            // The dialog receives this control, so it can set the email field before the upload
            // reads it.
            SendRaltano sendInfo = new SendRaltano(this);
            DialogResult dgr = Program.mainForm.ShowDisableWindow(sendInfo, true);
            Program.mainForm.HideDisableWindow();
            if (dgr == DialogResult.Yes)
            {
                Messagebox info;
                try
                { 
                    // The helper's boolean picks the success or failure message. Only
                    // AllItemsSentException is caught; any other exception leaves this method.
                    if (viruslistHelper.uploadVirus(items, email))
                    {
                        info = new Messagebox(
                                Lang.Get("MainVirusListQuarantine"), 
                                Lang.Get("Hinweis"), 
                                Lang.Get("MainViruslistNachrichtGesendet"),
                                Messagebox.MessageType.OK
                                );
                    }
                    else {
                        info = new Messagebox(
                                Lang.Get("MainVirusListQuarantine"), 
                                Lang.Get("Error"), 
                                Lang.Get("MainViruslistNachrichtNichtGesendet"),
                                Messagebox.MessageType.Error
                                );
                    }
                }
                catch (GuardxCsLib.AllItemsSentException)
                {
                    // Reported as a notice, not an error, when the helper signals that every item
                    // had already been sent.
                    info = new Messagebox(
                                Lang.Get("MainVirusListQuarantine"), 
                                Lang.Get("Hinweis"), 
                                Lang.Get("MainViruslistAllItemsSent"),
                                Messagebox.MessageType.OK
                                );
                }
                // Shown for all three outcomes: sent, not sent, and already sent.
                Program.mainForm.ShowDisableWindow(info, true);
                Program.mainForm.HideDisableWindow();
            }
        }
        #endregion
    }
}
