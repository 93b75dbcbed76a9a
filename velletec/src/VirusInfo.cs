/*
 * Shows the details of one quarantine entry in a dialog that can be dragged from anywhere. The
 * constructor fills seven labels from a QuarantineItem and builds virusText, a plain-text copy of
 * the same details. The save button opens a SaveFileDialog, and its FileOk handler passes the
 * entry's ID and the chosen file name to Program.protoHelper.SaveInfections. A failed save is
 * reported in a message box. The copy button puts virusText on the clipboard, and Escape closes
 * the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GuardxCsLib;


namespace velletec
{
    /// <summary>
    /// Zeigt diverse Informationen zu dem ausgewählten Virus
    /// Enthält außerdem die Möglichkeit, die Original-Datei zu speichern und den Text zu kopieren.
    /// </summary>
    public class VirusInfo : DorleriaDialog
    {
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
            // Every hit test, client area included, is answered as caption, so dragging anywhere
            // in the dialog moves the window.
            if (m.Msg == WM_NCHITTEST)
                // Set the return value to HTCAPTION.
                m.Result = (IntPtr)HT_CAPTION;
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tlpInfo;
        private Label lDate;
        private Label lName;
        private Label lPath;
        private Label lFileSize;
        private Label lVirusName;
        private Label lRecommendation;
        private Label lSignature;
        private DorleriaTextButton bSaveBadFile;
        private SaveFileDialog saveBadFile;
        private DorleriaTextButton bClipboard;

        /// <summary>
        /// Holds the entry's ID as text from construction until saveBadFile_FileOk converts it back
        /// to a number.
        /// </summary>
        private String infectionId = "";
        /// <summary>
        /// Built once in the constructor; bClipboard_Click copies it as it is, without rebuilding
        /// it.
        /// </summary>
        private String virusText = "";

        /// <summary>
        /// Zeigt diverse Informationen zu dem ausgewählten Virus 
        /// </summary>
        /// <param name="item">Eintrag aus der Quarantänenliste</param>
        public VirusInfo(QuarantineItem item)
        {
            // InitializeComponent must run first, because GetTexts and the label assignments below
            // use the controls it creates.
            InitializeComponent();
            SuspendLayout();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;
            ResumeLayout(false);
            PerformLayout();
            GetTexts();
            infectionId = item.ID.ToString();

            // The sample can only be saved while the quarantined file still exists or has a
            // backup; in every other state the button stays disabled.
            if (item.EntryState == GuardxCsLib.Viruslist.State.Exists || item.EntryState == GuardxCsLib.Viruslist.State.BackedUp)
                bSaveBadFile.Enabled = true;
            else
                bSaveBadFile.Enabled = false;

                            
            // The label shows the date without seconds, while the copied text below uses the
            // default ToString format.
            lDate.Text = Lang.Get("MainViruslistInfoDatumZeit") + " " + item.FoundDate.ToString("dd.MM.yyyy HH:mm");

            lName.Text = Lang.Get("MainViruslistInfoDateiname") + " " + item.Name;

            // The prefix and the path are shortened together with an end ellipsis, so a long path
            // loses its tail rather than its start.
            lPath.Text = ShortenString(Lang.Get("MainViruslistInfoUrsprungspfad") + " " + item.Path, lPath.Width);
            // If ShortenString had to insert an ellipsis, the full path is no longer contained in
            // the label text, so it is offered as a tooltip.
            if (item.Path != null && !lPath.Text.Contains(item.Path))
            {
                ToolTip pathToolTip = new ToolTip();
                pathToolTip.SetToolTip(lPath, item.Path);
            }

            lFileSize.Text = Lang.Get("MainViruslistInfoFilesize") + " " + item.FileSize.ToString();

            lVirusName.Text = Lang.Get("MainViruslistInfoVirusname") + " " + item.SigName;

            lRecommendation.Text = Lang.Get("MainViruslistInfoEmpfehlung") + " " + item.GetStatusText();

            lSignature.Text = Lang.Get("MainViruslistInfoSignaturId") + " " + item.SigID.ToString();


            // The clipboard text is built from the unshortened values, so the path is never cut
            // off here; only this copy labels the size with KB.
            virusText = Lang.Get("MainViruslistInfoDatumZeit") + " " + item.FoundDate.ToString() + "\r\n";
            virusText += Lang.Get("MainViruslistInfoDateiname") + " " + item.Name + "\r\n";
            virusText += Lang.Get("MainViruslistInfoUrsprungspfad") + " " + item.Path + "\r\n";
            virusText += Lang.Get("MainViruslistInfoFilesize") + " " + item.FileSize.ToString() + " KB" + "\r\n";
            virusText += Lang.Get("MainViruslistInfoVirusname") + " " + item.SigName + "\r\n";
            virusText += Lang.Get("MainViruslistInfoEmpfehlung") + " " + item.GetStatusText() + "\r\n";
            virusText += Lang.Get("MainViruslistInfoSignaturId") + " " + item.SigID.ToString() + "\r\n";
        }

        private void GetTexts()
        {
            lHeader.AntiAliasingText = Lang.Get("MainVirusListQuarantine");
            lTitle.AntiAliasingText = Lang.Get("MainViruslistDetails");
            bSaveBadFile.Text = Lang.Get("MainViruslistDateiSpeichern");
            bClipboard.Text = Lang.Get("VirusInfoInZwischenablageKopieren");
        }

        /// <summary>
        /// With ModifyString, MeasureText writes the shortened text with ellipsis into the string
        /// it is given; string.Copy creates a separate instance so the caller's text and interned
        /// literals stay unchanged. The 10 pixels are a margin subtracted from the label width.
        /// </summary>
        public string ShortenString(string text, int width)
        {
            string returnString = string.Copy(text);
            TextRenderer.MeasureText(returnString, this.Font,
                            new System.Drawing.Size(width - 10, 0),
                            TextFormatFlags.EndEllipsis | TextFormatFlags.ModifyString);

            // When the text already fits within width - 10 pixels, the copy is returned unchanged.
            return returnString;
        }

        #region Events

        /// <summary>
        /// KeyPreview is set to true, so the form receives Escape even while a child control has
        /// the focus.
        /// </summary>
        private void CVirusInfo_KeyDown_P(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void bSaveBadFile_Click(object sender, EventArgs e)
        {
            // The save dialog opens in the user's documents folder each time.
            saveBadFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The result of ShowDialog is not checked here; saving happens in saveBadFile_FileOk,
            // which the dialog raises when the user confirms a file name.
            saveBadFile.ShowDialog();
        }

        private void saveBadFile_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If infectionId is not a number, the FormatException is caught and SaveInfections is
            // called with an empty list.
            List<uint> ids = new List<uint>();
            try
            {
                ids.Add(Convert.ToUInt32(infectionId));
            }
            catch (System.FormatException) { }
            // When SaveInfections returns false, an error message is shown; e.Cancel is left
            // unset.
            if (!Program.protoHelper.SaveInfections(ids, saveBadFile.FileName))
            {
                Messagebox msgbox = new Messagebox(Lang.Get("WindowVirusinformation"), Lang.Get("Error"), Lang.Get("PipeMethodsVirusNichtGespeichert"), Messagebox.MessageType.Error);
                // The message box is shown through the main form's grey overlay, which is removed
                // again afterwards.
                Program.mainForm.ShowDisableWindow(msgbox, true);
                Program.mainForm.HideDisableWindow();
            }
        }

        private void bClipboard_Click(object sender, EventArgs e)
        {
            // The second argument keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(virusText, true);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The info table has one full-width column with lTitle in row 0 and the seven detail
        /// labels below it; the row heights of 40 + 7 × 25 = 215 pixels match the table's height of
        /// 215.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpInfo = new DorleriaTableLayoutPanel();
            this.lDate = new Label();
            this.lName = new Label();
            this.lPath = new Label();
            this.lFileSize = new Label();
            this.lVirusName = new Label();
            this.lRecommendation = new Label();
            this.lSignature = new Label();
            this.saveBadFile = new SaveFileDialog();
            this.bClipboard = new DorleriaTextButton();
            this.bSaveBadFile = new DorleriaTextButton();
            this.SuspendLayout();
            // 
            // tlpInfo
            // 
            this.tlpInfo.ColumnCount = 1;
            this.tlpInfo.RowCount = 8;
            this.tlpInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpInfo.Controls.Add(this.lTitle, 0, 0);
            this.tlpInfo.Controls.Add(this.lDate, 0, 1);
            this.tlpInfo.Controls.Add(this.lName, 0, 2);
            this.tlpInfo.Controls.Add(this.lPath, 0, 3);
            this.tlpInfo.Controls.Add(this.lFileSize, 0, 4);
            this.tlpInfo.Controls.Add(this.lVirusName, 0, 5);
            this.tlpInfo.Controls.Add(this.lRecommendation, 0, 6);
            this.tlpInfo.Controls.Add(this.lSignature, 0, 7);
            this.tlpInfo.Location = new System.Drawing.Point(30, 85);
            this.tlpInfo.Name = "tlpInfo";
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tlpInfo.Size = new System.Drawing.Size(430, 215);
            this.tlpInfo.TabIndex = 6;
            // 
            // lDate
            // 
            this.lDate.Name = "lDate";
            this.lDate.Location = new System.Drawing.Point(0, 0);
            this.lDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lDate.Dock = DockStyle.Fill;
            // 
            // lName
            // 
            this.lName.Name = "lName";
            this.lName.Location = new System.Drawing.Point(0, 0);
            this.lName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lName.Dock = DockStyle.Fill;
            this.lName.AutoEllipsis = true;
            // 
            // lPath
            // 
            this.lPath.Name = "lPath";
            this.lPath.Location = new System.Drawing.Point(0, 0);
            this.lPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lPath.Dock = DockStyle.Fill;
            // 
            // lFileSize
            // 
            this.lFileSize.Name = "lFileSize";
            this.lFileSize.Location = new System.Drawing.Point(0, 0);
            this.lFileSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lFileSize.Dock = DockStyle.Fill;
            // 
            // lVirusName
            // 
            this.lVirusName.Name = "lVirusName";
            this.lVirusName.Location = new System.Drawing.Point(0, 0);
            this.lVirusName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lVirusName.Dock = DockStyle.Fill;
            this.lVirusName.AutoEllipsis = true;
            // 
            // lRecommendation
            // 
            this.lRecommendation.Name = "lRecommendation";
            this.lRecommendation.Location = new System.Drawing.Point(0, 0);
            this.lRecommendation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lRecommendation.Dock = DockStyle.Fill;
            this.lRecommendation.AutoEllipsis = true;
            // 
            // lSignature
            // 
            this.lSignature.Name = "lSignature";
            this.lSignature.Location = new System.Drawing.Point(0, 0);
            this.lSignature.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lSignature.Dock = DockStyle.Fill;
            // 
            // saveBadFile
            // 
            this.saveBadFile.DefaultExt = "zip";
            this.saveBadFile.FileName = "virus.zip";
            this.saveBadFile.Filter = "Zip-Dateien (*.zip)|*.zip";
            this.saveBadFile.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBadFile_FileOk);
            // 
            // bSaveBadFile
            // 
            this.bSaveBadFile.Cursor = Cursors.Hand;
            this.bSaveBadFile.Location = new System.Drawing.Point(30, 340);
            this.bSaveBadFile.Visible = true;
            this.bSaveBadFile.Name = "bSaveBadFile";
            this.bSaveBadFile.Size = new System.Drawing.Size(135, DORLERIAStyle.buttonHeight);
            this.bSaveBadFile.Autosize = false;
            this.bSaveBadFile.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bSaveBadFile.TabIndex = 1;
            this.bSaveBadFile.UseVisualStyleBackColor = false;
            this.bSaveBadFile.Click += new EventHandler(this.bSaveBadFile_Click);
            // 
            // bClipboard
            // 
            this.bClipboard.Cursor = Cursors.Hand;
            this.bClipboard.Location = new System.Drawing.Point(200, 340);
            this.bClipboard.Visible = true;
            this.bClipboard.Name = "bClipboard";
            this.bClipboard.Size = new System.Drawing.Size(260, DORLERIAStyle.buttonHeight);
            this.bClipboard.Autosize = false;
            this.bClipboard.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bClipboard.TabIndex = 2;
            this.bClipboard.UseVisualStyleBackColor = false;
            this.bClipboard.Click += new EventHandler(this.bClipboard_Click);
            // 
            // VirusInfo
            // 
            this.AcceptButton = this.bSaveBadFile;
            this.ClientSize = new System.Drawing.Size(490, 400);
            this.Controls.Add(this.bClipboard);
            this.Controls.Add(this.bSaveBadFile);
            this.Controls.Add(this.tlpInfo);
            this.KeyPreview = true;
            this.Name = "CVirusInfo";
            this.KeyDown += new KeyEventHandler(this.CVirusInfo_KeyDown_P);
            this.ResumeLayout(false);
        }
    }
}
