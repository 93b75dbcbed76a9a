/*
 * Settings page that edits scan exclusions: an optional file size limit plus two lists, one for
 * files and folders and one for processes. readConfigFile fills the controls from
 * Program.allSettings. The user then edits through typed entries, a folder browser or a process
 * picker; each merge goes through removeDuplicates and calls settings.SetConfigChanged.
 * writeConfigFile turns the control state back into a SettingsAction built from scanSettings and
 * exclusionSettings. The public settings field has to be set before any edit handler runs, since
 * each handler calls it.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    public class ConfigExclusions : UserControl
    {
        #region .: Private Members :.

        /// <summary>
        /// Kept after the dialog closes so the next click and Dispose can release it.
        /// </summary>
        private ShowProcesses showProcesses;

        private System.ComponentModel.IContainer components;
        private DorleriaLabel lExclusionTitle;
        private Label lExclusionInfo;
        private Label lMB;
        private TextBox tbFileSize;
        private DorleriaCheckbox cbFileSize;
        private Panel pRbVirusSProzess;
        private DorleriaRadioButton rbVirusSProzess;
        private Panel pRbVirusSFile;
        private DorleriaRadioButton rbVirusSFile;
        private Panel pFiles;
        private DorleriaTextBox tbExclusionFiles;
        private DorleriaTextButton bBrowseFiles;
        private DorleriaListBox lbVirusSFile;
        private Panel pProcesses;
        private DorleriaTextBox tbExclusionProcesses;
        private DorleriaTextButton bBrowseProcesses;
        private DorleriaListBox lbVirusSProzess;
        public Settings settings;

        /// <summary>
        /// Kept for the same reason as showProcesses: the next browse click and Dispose release it.
        /// </summary>
        private DorleriaBrowser browser;
        /// <summary>
        /// Shown when the default flag is set. A saved size equal to this value is stored as "use
        /// default" instead of as a number.
        /// </summary>
        private const string _defaultFilesize = "128";
        /// <summary>
        /// Text of the size as readConfigFile last showed it; writeConfigFile sends no size change
        /// while the box still holds this text.
        /// </summary>
        private string filesize = "";
        private GuardxCsLib.settings.ScanSettings scanSettings;
        private GuardxCsLib.settings.ExclusionSettings exclusionSettings;
        #endregion

        public ConfigExclusions()
        {
            // Both helpers are built on Program.protoHelper and produce the setting entries that
            // writeConfigFile adds to its SettingsAction.
            scanSettings = new GuardxCsLib.settings.ScanSettings(Program.protoHelper);
            exclusionSettings = new GuardxCsLib.settings.ExclusionSettings(Program.protoHelper);


            InitializeComponent();

            // Styling runs after InitializeComponent because the controls exist only once it has
            // run.
            SuspendLayout();

            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            lExclusionTitle.Font = DORLERIAStyle.MainTitleFont;
            lExclusionInfo.Font = DORLERIAStyle.ProductFont;
            tbFileSize.ForeColor = DORLERIAStyle.ProductForeColor;
            tbExclusionFiles.ForeColor = DORLERIAStyle.ProductForeColor;

            rbVirusSFile.Font = DORLERIAStyle.ProductFont;
            rbVirusSProzess.Font = DORLERIAStyle.ProductFont;


            GetTexts();

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Both browse buttons use the same "Search" text.
        /// </summary>
        private void GetTexts()
        {
            lExclusionTitle.AntiAliasingText = Lang.Get("SettingsExklusionenUeberschrift");


            lExclusionInfo.Text = Lang.Get("SettingsExklusionenInfo");
            cbFileSize.Text = Lang.Get("SettingsExklusionenNichtUeberwachen");
            rbVirusSFile.Text = Lang.Get("SettingsExklusionenDateienOrdner");
            rbVirusSProzess.Text = Lang.Get("SettingsExklusionenProzesse");
            tbExclusionFiles.WaterMarkText = Lang.Get("PathSelectedFile");
            bBrowseFiles.Text = Lang.Get("Search");
            tbExclusionProcesses.WaterMarkText = Lang.Get("PathSelectedProcess");
            bBrowseProcesses.Text = Lang.Get("Search");
        }

        internal void readConfigFile()
        {
            // A stored size of 0 reads as empty: the default or, without the flag, no limit.
            filesize = Program.allSettings.FileSize == 0 ? "" : Program.allSettings.FileSize.ToString();
            bool usedefault = Program.allSettings.UseDefaultFileSize;


            // Example: FileSize 0 with UseDefaultFileSize true shows 128 with the box checked.
            // FileSize 0 with the flag false leaves the box unchecked and empty. A stored 200
            // shows 200 whatever the flag is.
            if (filesize == "" & usedefault)
            {
                filesize = _defaultFilesize;
            }

            if (filesize == "")
            {
                cbFileSize.Checked = false;
                tbFileSize.Text = "";
            }
            else
            {
                cbFileSize.Checked = true;
                tbFileSize.Text = filesize;
            }

            // Each list is cleared first, so a repeated read replaces the entries instead of
            // appending. Both list boxes are Sorted, so they show entries alphabetically, not in
            // stored order.
            lbVirusSFile.Items.Clear();
            List<string> fileExclusion = Program.allSettings.FileExclusions;
            foreach (string folder in fileExclusion)
            {
                lbVirusSFile.Items.Add(folder.Trim());
            }

            lbVirusSProzess.Items.Clear();
            List<string> processExclusions = Program.allSettings.ProcessExclusions;
            foreach (string process in processExclusions)
            {
                lbVirusSProzess.Items.Add(process.Trim());
            }

            // Enables the size box only when the check box is checked.
            setControlStyle();
        }

        /// <summary>
        /// Size rules: checked with unchanged text sends no size entries; checked with changed text
        /// sends the parsed size; unchecked sends size 0 without the default flag. Both exclusion
        /// lists are always sent in full, in the order the sorted list boxes hold them.
        /// </summary>
        internal action.SettingsAction writeConfigFile()
        {
            var actions = new action.SettingsAction();

            if (cbFileSize.Checked)
            {
                if (tbFileSize.Text != filesize)
                {
                    try
                    {
                        // Non-numeric or out-of-range text throws here. The catch then shows an
                        // error and stops the save, as the other pages do for invalid input.
                        int size = Convert.ToInt32(tbFileSize.Text);
                        int defaultSize = Convert.ToInt32(_defaultFilesize);
                        // Example: typing 0 or -5 rewrites the box to 1. The TryParse below then
                        // reads that 1, so 1 is saved and shown.
                        if (size < 1) { tbFileSize.Text = "1"; }
                        // Stored as size 0 with the default flag true, the same pair that
                        // readConfigFile turns back into 128.
                        if (size == defaultSize)
                        {
                            actions.Settings.Add(scanSettings.SetFileSize(0));

                            actions.Settings.Add(scanSettings.SetUseDefaultFileSize(true));
                        }
                        else
                        {
                            int value = 0;
                            // Parses the box again rather than using size, so a value clamped to 1
                            // above is the one sent.
                            Int32.TryParse(tbFileSize.Text, out value);
                            actions.Settings.Add(scanSettings.SetFileSize(value));

                            actions.Settings.Add(scanSettings.SetUseDefaultFileSize(false));
                        }
                    }
                    catch
                    {
                        Messagebox messagebox = new Messagebox(Lang.Get("SettingsEinstellungen"), Lang.Get("WINTEXT_TOOLTIP_ERROR"), Lang.Get("ASInvalidContent"), Messagebox.MessageType.Error);
                        Program.mainForm.ShowDisableWindow(messagebox, true);
                        Program.mainForm.HideDisableWindow();
                        throw new ProtoException();
                    }
                }
            }
            else
            {
                // Size 0 with the flag false is the pair readConfigFile shows as an unchecked,
                // empty box.
                actions.Settings.Add(scanSettings.SetFileSize(0));
                actions.Settings.Add(scanSettings.SetUseDefaultFileSize(false));

            }

            var folderExclusions = new List<string>();
            foreach (string folder in lbVirusSFile.Items)
            {
                folderExclusions.Add(folder);
            }

            actions.Settings.Add(exclusionSettings.SetFileExclusions(folderExclusions));

            var processExclusions = new List<string>();
            foreach (string process in lbVirusSProzess.Items)
            {
                processExclusions.Add(process);
            }

            actions.Settings.Add(exclusionSettings.SetProcessExclusions(processExclusions));

            return actions;
        }

        // remove duplicate entries
        private static List<string> removeDuplicates(List<string> inputList)
        {
            // Compares keys by ordinal rules, ignoring case, and keeps the first spelling in input
            // order. Only the dictionary keys matter. Example: ["C:\\A\\*", "c:\\a\\*", "D:\\x"]
            // gives ["C:\\A\\*", "D:\\x"].
            Dictionary<string, int> uniqueStore = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            List<string> finalList = new List<string>();

            foreach (string currValue in inputList)
            {
                if (!uniqueStore.ContainsKey(currValue))
                {
                    uniqueStore.Add(currValue, 0);
                    finalList.Add(currValue);
                }
            }

            return finalList;
        }

        /// <summary>
        /// Called after a read and after each browse or check-box click. Checking the box while the
        /// field is empty fills in 128.
        /// </summary>
        internal void setControlStyle()
        {
            tbFileSize.Enabled = cbFileSize.Checked;
            if (cbFileSize.Checked == true && tbFileSize.Text == "")
            {
                tbFileSize.Text = _defaultFilesize;
            }
        }

        /// <summary>
        /// Each radio button sits in its own panel, and WinForms groups radio buttons only within
        /// one container, so the other one is cleared by hand. The visible panel also decides which
        /// list lbExclusions_ItemRemoved edits.
        /// </summary>
        private void rbVirusSProzess_Click(object sender, EventArgs e)
        {
            rbVirusSFile.Checked = false;
            pFiles.Visible = false;
            rbVirusSProzess.Checked = true;
            pProcesses.Visible = true;
        }

        /// <summary>
        /// Mirror of rbVirusSProzess_Click, showing the files panel instead.
        /// </summary>
        private void rbVirusSFile_Click(object sender, EventArgs e)
        {
            rbVirusSProzess.Checked = false;
            pProcesses.Visible = false;
            rbVirusSFile.Checked = true;
            pFiles.Visible = true;
        }

        /// <summary>
        /// Shows the browser modally and merges its chosen paths into the current file list. Only
        /// an OK result changes the list or marks the page as changed.
        /// </summary>
        private void bFiles_Click(object sender, EventArgs e)
        {
            DialogResult dr = DialogResult.None;
            List<string> oldlines = new List<string>(); //list of current exclusions

            // read selected folders from listbox
            if (lbVirusSFile.Items.Count > 0)
            {
                foreach (var item in lbVirusSFile.Items)
                {
                    oldlines.Add(item.ToString());
                }
            }

            // Start Folderselection / Read result
            // The browser of an earlier click is released first.
            if (browser != null) { browser.Dispose(); }
            browser = new DorleriaBrowser();
            // ShowDisableWindow returns the dialog result; HideDisableWindow follows straight
            // after it.
            dr = Program.mainForm.ShowDisableWindow(browser, true);
            Program.mainForm.HideDisableWindow();

            if (dr == DialogResult.OK)
            {
                var newpath = "";

                // add selected folders to current folders
                try
                {

                    // An ArgumentNullException inside this loop is swallowed; paths added before
                    // it stay, and the merge still runs.
                    foreach (string path in browser.PathList) {
                        var directory = new System.IO.DirectoryInfo(path);
                        // An existing folder, or a name shorter than four characters such as a
                        // drive root, gets a wildcard. Example: "C:\Data" becomes "C:\Data\*" and
                        // "D:\" becomes "D:\*". An existing file is added as chosen.
                        if (directory.Exists || directory.FullName.Length < 4)
                        {
                            if (path.EndsWith("\\"))
                            {
                                newpath = path + "*";
                            }
                            else
                            {
                                newpath = path + "\\*";
                            }
                        }

                        var file = new System.IO.FileInfo(path);
                        if(file.Exists)
                        {
                            newpath = path;
                        }

                        if (newpath != "")
                        {
                            oldlines.Add(newpath);
                        }
                    }
                }
                catch (ArgumentNullException) { }

                // combine old and new folders and remove duplicates
                var res = removeDuplicates(oldlines);

                // write selected folders to listbox
                lbVirusSFile.Items.Clear();
                lbVirusSFile.Items.AddRange(res.ToArray());
                settings.SetConfigChanged();
            }

            // verify textfield content
            setControlStyle();
        }

        /// <summary>
        /// Same pattern as bFiles_Click, with the process picker. Its PathList entries are added
        /// without any existence check.
        /// </summary>
        private void bProcesses_Click(object sender, EventArgs e)
        {
            DialogResult dr = DialogResult.None;

            if (showProcesses != null) { showProcesses.Dispose(); }
            showProcesses = new ShowProcesses();

            dr = Program.mainForm.ShowDisableWindow(showProcesses, true);
            Program.mainForm.HideDisableWindow();
            if (dr == DialogResult.OK)
            {
                List<string> oldlines = new List<string>(); //list of current exclusions

                // read selected processes from listbox 
                for (int i = 0; i < lbVirusSProzess.Items.Count; i++)
                {
                    oldlines.Add(lbVirusSProzess.Items[i].ToString());
                }

                // Emptied before refilling with the deduplicated union of old and new entries.
                lbVirusSProzess.Items.Clear();

                //add new processes
                foreach (string path in showProcesses.PathList)
                {
                    oldlines.Add(path);
                }

                // combine old and new processes and remove duplicates
                var res = removeDuplicates(oldlines);

                // write selected processes to listbox
                lbVirusSProzess.Items.AddRange(res.ToArray());
                settings.SetConfigChanged();
            }

            // verify textfield content
            setControlStyle();
        }

        /// <summary>
        /// Runs on the add icon or Enter in either text box; the checked radio button decides which
        /// box and which list are used.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {


            string path;

            if (rbVirusSFile.Checked == true)
            {
                path = tbExclusionFiles.Text;
            }
            else
            {
                path = tbExclusionProcesses.Text;
            }

            // Empty input, or input starting with a space, is ignored with no message.
            if ((path != "") && !path.StartsWith(" ") )
            {
                Messagebox message;
                // Backslash and colon are not in this set, so full Windows paths pass.
                string[] forbidden = { "/", "\"", "<", ">", "|" };
                if (searchForSpecialCharacter(path, forbidden))
                {
                    string specialCharText;
                    if (rbVirusSFile.Checked == true)
                    {
                        specialCharText = Lang.Get("SettingsExklusionenDateinameKeineSonderzeichen");
                    } else
                    {
                        specialCharText = Lang.Get("SettingsExklusionenProzessnameKeineSonderzeichen");
                    }

                    message = new Messagebox(Lang.Get("SettingsExclusionen"), Lang.Get("SettingsExklusionenSonderzeichenU"), specialCharText + " \n/<>|\\", Messagebox.MessageType.Error);
                   
                    Program.mainForm.ShowDisableWindow(message, true);
                    Program.mainForm.HideDisableWindow();

                }
                else
                {
                    List<string> entries = new List<string>();
                    List<string> res;

                    if (rbVirusSFile.Checked == true)
                    {


                        // A trailing wildcard is ignored for the folder check. Example:
                        // "C:\Data\*" passes when C:\Data exists.
                        if ((System.IO.File.Exists(path)) || (System.IO.Directory.Exists(path.TrimEnd('*'))))
                        {
                            for (int i = 0; i < lbVirusSFile.Items.Count; i++)
                            {
                                entries.Add(lbVirusSFile.Items[i].ToString());
                            }

                            lbVirusSFile.Items.Clear();

                            // Only a path that is a folder exactly as typed goes through
                            // FixExclusionDirectory; "C:\Data\*" is added unchanged.
                            if (System.IO.Directory.Exists(path))
                            {
                                path = StringHelper.FixExclusionDirectory(path);
                            }
                            entries.Add(path);

                            res = removeDuplicates(entries);
                            lbVirusSFile.Items.AddRange(res.ToArray());
                            tbExclusionFiles.Text = "";
                        }
                        else
                        {
                            message = new Messagebox(Lang.Get("SettingsExclusionen"), Lang.Get("Error"), Lang.Get("PathNotFound"), Messagebox.MessageType.Error);
                            Program.mainForm.ShowDisableWindow(message, true);
                            Program.mainForm.HideDisableWindow();
                        }
                    }
                    else
                    {
                        // Process names are added as typed, with no existence check.
                        for (int i = 0; i < lbVirusSProzess.Items.Count; i++)
                        {
                            entries.Add(lbVirusSProzess.Items[i].ToString());
                        }

                        lbVirusSProzess.Items.Clear();
                        entries.Add(path);
                        res = removeDuplicates(entries);
                        lbVirusSProzess.Items.AddRange(res.ToArray());
                        tbExclusionProcesses.Text = "";

                    }

                    settings.SetConfigChanged();

                }
            }

            lExclusionTitle.Focus();
        }

        /// <summary>
        /// Removes the selected item from whichever list's panel is visible; the radio handlers
        /// keep that panel in step with the checked button.
        /// </summary>
        private void lbExclusions_ItemRemoved(object sender, EventArgs e)
        {
            if (pFiles.Visible)
            {
                lbVirusSFile.Items.RemoveAt(lbVirusSFile.SelectedIndex);
            }
            else
            {
                lbVirusSProzess.Items.RemoveAt(lbVirusSProzess.SelectedIndex);
            }
            settings.SetConfigChanged();
        }

        /// <summary>
        /// Any click marks the page changed, even one that ends back in the starting state.
        /// </summary>
        private void cbFileSize_Click(object sender, EventArgs e)
        {
            setControlStyle();
            settings.SetConfigChanged();
        }

        /// <summary>
        /// Each key release marks the page changed; the value itself is checked only in
        /// writeConfigFile.
        /// </summary>
        private void tbFileSize_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            settings.SetConfigChanged();
        }

        /// <summary>
        /// Shared by the radio and list panels. With a 1-pixel pen, DrawRectangle draws the right
        /// and bottom edges at x+width and y+height, so the size is shrunk by one to keep the
        /// border inside the client area.
        /// </summary>
        private void border_Paint(object sender, PaintEventArgs e)
        {
            Rectangle r = ((Control)sender).ClientRectangle;
            r.Width--;
            r.Height--;
            using (System.Drawing.Pen pen = new System.Drawing.Pen(DORLERIAStyle.BorderColor, 1f))
                e.Graphics.DrawRectangle(pen, r);
        }

        /// <summary>
        /// Returns true at the first listed character found in txt.
        /// </summary>
        private bool searchForSpecialCharacter(string txt, string[] chars)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                if (txt.IndexOf(chars[i]) != -1)
                {
                    return true;
                }
            }
            return false;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Fields are nulled so that a second call does not dispose them again.
                if (showProcesses != null) { showProcesses.Dispose(); }
                showProcesses = null;
                if (browser != null) { browser.Dispose(); }
                browser = null;
            }

            // Releases designer-created components held in the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pFiles and pProcesses share one location and size, with only one visible at a time.
        /// pProcesses starts hidden and rbVirusSFile starts checked, which matches the radio
        /// handlers. Both text boxes route their add icon and Enter to bAdd_Click. Both list boxes
        /// send ItemRemoved to lbExclusions_ItemRemoved.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lMB = new System.Windows.Forms.Label();
            this.tbFileSize = new System.Windows.Forms.TextBox();
            this.cbFileSize = new DorleriaCheckbox();
            this.rbVirusSProzess = new DorleriaRadioButton();
            this.rbVirusSFile = new DorleriaRadioButton();
            this.lbVirusSProzess = new DorleriaListBox();
            this.lbVirusSFile = new DorleriaListBox();
            this.lExclusionTitle = new DorleriaLabel(); 
            this.lExclusionInfo = new System.Windows.Forms.Label();
            this.pRbVirusSProzess = new DorleriaPanel();
            this.pRbVirusSFile = new DorleriaPanel();
            this.pFiles = new DorleriaPanel();
            this.tbExclusionFiles = new DorleriaTextBox();
            this.pProcesses = new System.Windows.Forms.Panel();
            this.tbExclusionProcesses = new DorleriaTextBox();
            this.bBrowseProcesses = new DorleriaTextButton();
            this.bBrowseFiles = new DorleriaTextButton();

            this.SuspendLayout();

            this.lExclusionTitle.Location = new System.Drawing.Point(30, 30);
            this.lExclusionTitle.Name = "lExclusionTitle";
            this.lExclusionTitle.Size = new System.Drawing.Size(570, 30);
            this.lExclusionTitle.TabIndex = 5;

            this.lExclusionInfo.Location = new System.Drawing.Point(30, 80);
            this.lExclusionInfo.Name = "lExclusionInfo";
            this.lExclusionInfo.Size = new System.Drawing.Size(570, 20);
            this.lExclusionInfo.TabIndex = 4;
            this.lExclusionInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // cbFileSize
            // 
            this.cbFileSize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbFileSize.Location = new System.Drawing.Point(30, 120);
            this.cbFileSize.Name = "cbFileSize";
            this.cbFileSize.Size = new System.Drawing.Size(310, 30);
            this.cbFileSize.TabIndex = 15;
            this.cbFileSize.UseVisualStyleBackColor = true;
            this.cbFileSize.Click += new System.EventHandler(this.cbFileSize_Click);

            // 
            // tbFileSize
            // 
            this.tbFileSize.BackColor = System.Drawing.Color.White;
            this.tbFileSize.Location = new System.Drawing.Point(345, 120);
            this.tbFileSize.Name = "tbFileSize";
            this.tbFileSize.Size = new System.Drawing.Size(70, 35);
            this.tbFileSize.TabIndex = 16;
            this.tbFileSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbFileSize_KeyUp);


            // MB text label
            this.lMB.Location = new System.Drawing.Point(420, 110);
            this.lMB.Name = "lMB";
            this.lMB.Size = new System.Drawing.Size(30, 40);
            this.lMB.TabIndex = 17;
            this.lMB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lMB.Text = "MB";


            // 
            // pRbVirusSFile
            // 
            this.pRbVirusSFile.Name = "pRbVirusSFile";
            this.pRbVirusSFile.Location = new System.Drawing.Point(26, 170);
            this.pRbVirusSFile.Size = new System.Drawing.Size(260, 40);

            this.pRbVirusSFile.Padding = new System.Windows.Forms.Padding(1);
            this.pRbVirusSFile.BackColor = DORLERIAStyle.LightGrey;
            this.pRbVirusSFile.Controls.Add(this.rbVirusSFile);
            this.pRbVirusSFile.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);

            // 
            // rbVirusSFile
            // 
            this.rbVirusSFile.Checked = true;
            this.rbVirusSFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbVirusSFile.Padding = new System.Windows.Forms.Padding(15, 1, 1, 1);
            this.rbVirusSFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbVirusSFile.Name = "rbVirusSFile";
            this.rbVirusSFile.Size = new System.Drawing.Size(150, 22);
            this.rbVirusSFile.BackColor = DORLERIAStyle.LightGrey;
            this.rbVirusSFile.TabIndex = 12;
            this.rbVirusSFile.TabStop = true;
            this.rbVirusSFile.UseVisualStyleBackColor = true;
            this.rbVirusSFile.Click += new System.EventHandler(this.rbVirusSFile_Click);

            // 
            // pRbVirusSProzess
            // 
            this.pRbVirusSProzess.Name = "pRbVirusSProzess";
            this.pRbVirusSProzess.Location = new System.Drawing.Point(300, 170);
            this.pRbVirusSProzess.Size = new System.Drawing.Size(265, 40);

            this.pRbVirusSProzess.Padding = new System.Windows.Forms.Padding(1);
            this.pRbVirusSProzess.BackColor = DORLERIAStyle.LightGrey;
            this.pRbVirusSProzess.Controls.Add(this.rbVirusSProzess);
            this.pRbVirusSProzess.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);

            // 
            // rbVirusSProzess
            // 
            this.rbVirusSProzess.Cursor = System.Windows.Forms.Cursors.Hand;
            this.rbVirusSProzess.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.rbVirusSProzess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbVirusSProzess.Name = "rbVirusSProzess";
            this.rbVirusSProzess.Size = new System.Drawing.Size(120, 22);
            this.rbVirusSProzess.BackColor = DORLERIAStyle.LightGrey;
            this.rbVirusSProzess.TabIndex = 13;
            this.rbVirusSProzess.TabStop = true;
            this.rbVirusSProzess.UseVisualStyleBackColor = true;
            this.rbVirusSProzess.Click += new System.EventHandler(this.rbVirusSProzess_Click);

            // 
            // pFiles
            // 
            this.pFiles.Name = "pFiles";
            this.pFiles.Location = new System.Drawing.Point(26, 220);
            this.pFiles.Size = new System.Drawing.Size(540, 215);
            this.pFiles.BackColor = DORLERIAStyle.LightGrey;
            this.pFiles.Controls.Add(this.tbExclusionFiles);
            this.pFiles.Controls.Add(this.bBrowseFiles);
            this.pFiles.Controls.Add(this.lbVirusSFile);
            this.pFiles.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);

            // 
            // tbExclusionFiles
            // 
            this.tbExclusionFiles.BackColor = DORLERIAStyle.White;
            this.tbExclusionFiles.Location = new System.Drawing.Point(20, 20);
            this.tbExclusionFiles.MaxLength = 250;
            this.tbExclusionFiles.Name = "tbExclusionFiles";
            this.tbExclusionFiles.AddSymbol = true;
            this.tbExclusionFiles.Size = new System.Drawing.Size(351, DORLERIAStyle.buttonHeight);
            this.tbExclusionFiles.TabIndex = 8;
            this.tbExclusionFiles.AddIconClicked += new System.EventHandler(this.bAdd_Click);
            this.tbExclusionFiles.PressEnter += new System.EventHandler(this.bAdd_Click);
            
            // 
            // bBrowseFiles
            // 
            this.bBrowseFiles.Name = "bBrowseFiles";
            this.bBrowseFiles.Location = new System.Drawing.Point(389, 20);
            this.bBrowseFiles.Size = new System.Drawing.Size(128, DORLERIAStyle.buttonHeight);
            this.bBrowseFiles.Autosize = false;
            this.bBrowseFiles.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bBrowseFiles.Click += new System.EventHandler(this.bFiles_Click);

            // 
            // lbVirusSFile
            // 
            this.lbVirusSFile.BackColor = System.Drawing.Color.White;
            this.lbVirusSFile.FormattingEnabled = true;
            this.lbVirusSFile.HorizontalScrollbar = true;
            this.lbVirusSFile.Location = new System.Drawing.Point(20, 80);
            this.lbVirusSFile.Name = "lbVirusSFile";
            this.lbVirusSFile.Size = new System.Drawing.Size(495, 110);
            this.lbVirusSFile.Sorted = true;
            this.lbVirusSFile.TabIndex = 9;
            this.lbVirusSFile.ItemRemoved += new System.EventHandler(this.lbExclusions_ItemRemoved);

            // 
            // pProcesses
            // 
            this.pProcesses.Name = "pProcesses";
            this.pProcesses.Location = new System.Drawing.Point(26, 220);
            this.pProcesses.Size = new System.Drawing.Size(540, 215);
            this.pProcesses.BackColor = DORLERIAStyle.LightGrey;
            this.pProcesses.Visible = false;
            this.pProcesses.Controls.Add(this.tbExclusionProcesses);
            this.pProcesses.Controls.Add(this.bBrowseProcesses);
            this.pProcesses.Controls.Add(this.lbVirusSProzess);
            this.pProcesses.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);

            // 
            // tbExclusionProcesses
            // 
            this.tbExclusionProcesses.BackColor = System.Drawing.Color.White;
            this.tbExclusionProcesses.Location = new System.Drawing.Point(20, 20);
            this.tbExclusionProcesses.MaxLength = 250;
            this.tbExclusionProcesses.Name = "tbExclusionProcesses";
            this.tbExclusionProcesses.AddSymbol = true;
            this.tbExclusionProcesses.Size = new System.Drawing.Size(351, DORLERIAStyle.buttonHeight);
            this.tbExclusionProcesses.TabIndex = 8;
            this.tbExclusionProcesses.AddIconClicked += new System.EventHandler(this.bAdd_Click);
            this.tbExclusionProcesses.PressEnter += new System.EventHandler(this.bAdd_Click);

            // 
            // bBrowseProcesses
            // 
            this.bBrowseProcesses.Name = "bBrowseProcesses";
            this.bBrowseProcesses.Location = new System.Drawing.Point(389, 20);
            this.bBrowseProcesses.Size = new System.Drawing.Size(128, DORLERIAStyle.buttonHeight);
            this.bBrowseProcesses.Autosize = false;
            this.bBrowseProcesses.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bBrowseProcesses.Click += new System.EventHandler(this.bProcesses_Click);

            // 
            // lbVirusSProzess
            // 
            this.lbVirusSProzess.BackColor = System.Drawing.Color.White;
            this.lbVirusSProzess.FormattingEnabled = true;
            this.lbVirusSProzess.HorizontalScrollbar = true;
            this.lbVirusSProzess.Location = new System.Drawing.Point(20, 80);
            this.lbVirusSProzess.Name = "lbVirusSProzess";
            this.lbVirusSProzess.Size = new System.Drawing.Size(495, 110);
            this.lbVirusSProzess.Sorted = true;
            this.lbVirusSProzess.TabIndex = 11;
            this.lbVirusSProzess.ItemRemoved += new System.EventHandler(this.lbExclusions_ItemRemoved);

            // 
            // ConfigExclusions
            // 
            this.BackColor = DORLERIAStyle.White;
            this.Controls.Add(this.lExclusionInfo);
            this.Controls.Add(this.lExclusionTitle);
            this.Controls.Add(this.lMB);
            this.Controls.Add(this.tbFileSize);
            this.Controls.Add(this.cbFileSize);
            this.Controls.Add(this.pFiles);
            this.Controls.Add(this.pRbVirusSFile);
            this.Controls.Add(this.pProcesses);
            this.Controls.Add(this.pRbVirusSProzess);
            this.Margin = new System.Windows.Forms.Padding(23, 3, 23, 3);
            this.Name = "CConfigExclusions";
            this.Size = new System.Drawing.Size(595, 560);


            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
