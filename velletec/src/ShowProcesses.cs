/*
 * Shows a modal list of running process names that the user picks from for exclusions. Names come
 * from Program.protoHelper and from a local WMI query of Win32_Process. They are merged, passed
 * through StringHelper.RemoveDuplicates, and shown in a sorted multi-select list box once the
 * dialog is shown. Selecting enables the Add button. Add copies the selected names into PathList,
 * where the caller reads them, and then closes the dialog. Escape closes it without setting
 * PathList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GuardxCsLib;

using System.Management;

namespace velletec
{
    /// <summary>
    /// Dialog zum Auswählen von Prozessen.
    /// Für den Reiter "Ausschlüsse" der Einstellungen.
    /// </summary>
    public class ShowProcesses : DorleriaDialog
    {
        public object[] items = null; // Prozessnameliste
        /// <summary>
        /// PathList stays null unless Add is clicked, so a caller must handle null after Escape or
        /// any other close.
        /// </summary>
        public String[] pathlist = null; // Hier wird die selektierte Prozessnameliste zurückgegeben.

        private System.ComponentModel.IContainer components = null;
        private ListBox lbAnzeige;
        private DorleriaTextButton bAdd;

        #region Border


        // Constants for WM_NCHITTEST message.
        private const int WM_NCHITTEST = 0x0084;
        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        // Override the WndProc method to make the form movable.
        protected override void WndProc(ref Message m)
        {
            // Call the base class WndProc method.
            base.WndProc(ref m);
            // Each non-client hit test on the form's own surface is reported as caption after
            // default handling, so dragging anywhere not covered by a child control moves the
            // borderless dialog.
            if (m.Msg == WM_NCHITTEST)
                // Set the return value to HTCAPTION.
                m.Result = (IntPtr)HT_CAPTION;
        }
        #endregion

        #region PathList

        [System.ComponentModel.Category("PathList"),
         System.ComponentModel.Description("Liste der Ausgewählten Pfade")]
        public String[] PathList
        {
            get
            {
                return pathlist;
            }
            set
            {
                pathlist = value;
                // The setter calls Invalidate, so a new list also triggers a repaint.
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Dialog zum Auswählen der Prozesse.
        /// </summary>
        public ShowProcesses()
        {
            // The controls must exist before the style assignments and GetTexts below touch
            // lbAnzeige, lHeader and bAdd.
            InitializeComponent();
            SuspendLayout();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;
            lbAnzeige.ForeColor = DORLERIAStyle.ProductForeColor;
            ResumeLayout(false);
            PerformLayout();
            GetTexts();
        }

        private void GetTexts()
        {
            lHeader.AntiAliasingText = Lang.Get("SettingsExklusionenProzesse");
            bAdd.Text = Lang.Get("AddTo");
        }

        /// <summary>
        /// Fragt mittels WMI alle Prozesse die auf dem System laufen ab
        /// </summary>
        /// <returns>Liste der Prozesse, die auf dem System laufen</returns>
        private static List<String> GetProcessListFromWMI()
        {
            List<String> processes = new List<String>();
            // "\\.\" addresses the local machine.
            ManagementScope scope = new ManagementScope(@"\\.\ROOT\cimv2");
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Process");
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection results = searcher.Get();
            foreach (ManagementObject result in results)
            {
                // Each returned WMI object is disposed as soon as its name has been read.
                using (result)
                {
                    if (result != null)
                    {
                        String name = (String)result["Name"];
                        // Null names are skipped, and List.Contains keeps the first occurrence of
                        // each name, checked by a linear scan per item.
                        if (name != null)
                            if (!processes.Contains(name))
                                processes.Add(name);
                    }
                }
            }
            results.Dispose();
            searcher.Dispose();
            return processes;
        }

        /// <summary>
        /// Liste der Prozesse die vom Guardx-Kernel  
        /// und von der WMI als laufend emfunden worden sind
        /// </summary>
        private void GetProcesses()
        {
            // The list from protoHelper is extended in place with the WMI names; the combined list
            // can hold the same name twice until RemoveDuplicates.
            List<String> processlist = Program.protoHelper.GetProcesses();

            processlist.AddRange(GetProcessListFromWMI());
            // The list box has Sorted set, so display order does not depend on which source listed
            // a name first.
            lbAnzeige.Items.AddRange(GuardxCsLib.StringHelper.RemoveDuplicates(processlist).ToArray());
        }
        #region Events

        private void CShowProcesses_Shown(object sender, EventArgs e)
        {
            GetProcesses();
            // Nothing is selected right after filling, so Add starts disabled until a selection is
            // made.
            bAdd.Enabled = false;
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            // The array is sized to the selection count, and the loop copies the items in the list
            // box's order.
            String[] selectedNames = new String[lbAnzeige.SelectedItems.Count];
            int i = 0;
            foreach (String s in lbAnzeige.SelectedItems)
            {
                selectedNames[i] = s;
                i++;
            }
            PathList = selectedNames;
            // bAdd has DialogResult OK, so the caller sees OK when the dialog closes here.
            this.Close();
        }

        private void lbAnzeige_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The button is enabled only when at least one item is selected.
            if (lbAnzeige.SelectedItems.Count > 0)
                bAdd.Enabled = true;
            else
                bAdd.Enabled = false;
        }

        #endregion

        private void CShowProcesses_KeyDown_P(object sender, KeyEventArgs e)
        {
            // Escape closes without touching PathList, so it keeps its prior value.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbAnzeige = new ListBox();
            this.bAdd = new DorleriaTextButton();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.Visible = false;
            // 
            // lbAnzeige
            // 
            this.lbAnzeige.BackColor = System.Drawing.Color.White;
            this.lbAnzeige.FormattingEnabled = true;
            this.lbAnzeige.Location = new System.Drawing.Point(30, 85);
            this.lbAnzeige.Name = "lbAnzeige";
            this.lbAnzeige.SelectionMode = SelectionMode.MultiExtended;
            this.lbAnzeige.Size = new System.Drawing.Size(350, 320);
            this.lbAnzeige.Sorted = true;
            this.lbAnzeige.TabIndex = 5;
            this.lbAnzeige.SelectedIndexChanged += new EventHandler(this.lbAnzeige_SelectedIndexChanged);
            // 
            // bAdd
            // 
            this.bAdd.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bAdd.Cursor = Cursors.Hand;
            this.bAdd.DialogResult = DialogResult.OK;
            this.bAdd.Location = new System.Drawing.Point(250, 440);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new System.Drawing.Size(130, DORLERIAStyle.buttonHeight);
            this.bAdd.Autosize = false;
            this.bAdd.TabIndex = 1;
            this.bAdd.UseVisualStyleBackColor = false;
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // ShowProcesses
            // 
            this.AcceptButton = this.bAdd;
            this.ClientSize = new System.Drawing.Size(410, 500);
            this.Controls.Add(this.bAdd);
            this.Controls.Add(this.lbAnzeige);
            this.Name = "CShowProcesses";
            this.Shown += new EventHandler(this.CShowProcesses_Shown);
            this.KeyDown += new KeyEventHandler(this.CShowProcesses_KeyDown_P);
            this.ResumeLayout(false);
        }
    }
}
