/*
 * Lets the user pick a log from a combo box and shows its text, fetched through
 * protoHelper.GetLogfile, in a read-only box. The choices live in a DataTable of key and display
 * text. The table holds a prompt row, the update and CleanSystem logs, and one row per scan
 * profile keyed by its Id. Changing the selection clears the box and loads the log for the
 * selected key.
 */
using System;
using System.Data;
using GuardxCsLib;
using GuardxCsLib.scans;

namespace velletec
{
    public class ShowLog : DorleriaDialog
    {
		#region "Variables"
		/// <summary>
		/// Row 0 is always the prompt row with an empty key, and cbLogType_SelectedIndexChanged
		/// relies on that index.
		/// </summary>
		private DataTable logSource;

		GuardxCsLib.ProtoHelper protoHelper;
		ProtoScanProfiles protoScanProfiles;
		#endregion
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_NCHITTEST)
			{
				m.Result = (IntPtr)HT_CAPTION;
			}
		}
		private const int WM_NCHITTEST = 0x0084;
		private const int HT_CLIENT = 0x1;
		private const int HT_CAPTION = 0x2;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox rtbLogs;
        private DorleriaCombobox cbLogType;
        private DorleriaTextButton bCancel;

        public ShowLog(bool ShowCleanLog = false)
        {
			protoHelper = Program.protoHelper;
			// Built on the same helper and used only to list the scan profiles.
			protoScanProfiles = new ProtoScanProfiles(protoHelper);
            InitializeComponent();
            SuspendLayout();

            #region "Set Styles"
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            rtbLogs.ForeColor = DORLERIAStyle.ProductForeColor;
            #endregion

            lTitle.Visible = false;

			bCancel.Text = Lang.Get("CloseDialog");
			logSource = new DataTable();
			logSource.Columns.Add("LogFile", typeof(string));
			logSource.Columns.Add("DisplayText", typeof(string));
			logSource.Rows.Add("", Lang.Get("ShowLogBitteAuswaehlen"));
			logSource.Rows.Add("update", Lang.Get("ShowLogUpdate"));
			logSource.Rows.Add("CleanSystem", Lang.Get("ShowLogSystembereinigung"));
			// The profile rows come after the three fixed rows, so the first profile is at index
			// 3.
			FillDefaultProfileOptions();
			cbLogType.DisplayMember = "DisplayText";
			cbLogType.ValueMember = "LogFile";
			// The data source is bound last, after the member names are set and all rows are
			// added.
			cbLogType.DataSource = logSource;
			// If CleanSystem cannot be selected, the catch falls back to the prompt row.
			try
			{
				if (ShowCleanLog)
				{
					cbLogType.SelectedValue = "CleanSystem";
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				cbLogType.SelectedIndex = 0;
			}

			ResumeLayout(false);
			PerformLayout();
		}

		private void FillDefaultProfileOptions()
		{
			DateTime lastScanedUtc, nextScheduledUtc;

			var scanProfiles = protoScanProfiles.GetScanProfiles(out lastScanedUtc, out nextScheduledUtc);

			foreach (var scanProfile in scanProfiles)
			{
				// Rows are keyed by profile Id, and the display name depends on the profile's type
				// and name.
				string localizedProfileName = GuardxCsLib.scans.scanprofile.ScanprofileHelper.GetLanguageSpecificProfileName(scanProfile.Detail.Type, scanProfile.ProfileName);
				logSource.Rows.Add(scanProfile.Id, localizedProfileName);
			}
		}

		bool GetLogfile(string name)
		{
			// Shows a wait cursor around the blocking call. DoEvents lets pending messages run
			// before the cursor is restored.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			string logText = Program.protoHelper.GetLogfile(name);
			System.Windows.Forms.Application.DoEvents();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// A null or empty log shows the "no report" text instead.
			if (String.IsNullOrEmpty(logText))
			{
				rtbLogs.Text = Lang.Get("ShowLogEsKeinBerichtVorhanden");
				return false;
			}
			else
			{
				rtbLogs.SuspendLayout();
				rtbLogs.Text = logText;
				rtbLogs.AppendText(Environment.NewLine);
				rtbLogs.Focus();
				// The log is non-empty here, so after the appended newline TextLength is at least
				// 2. The caret goes to the last character, which scrolls the box to the end.
				rtbLogs.Select(rtbLogs.TextLength - 1, 0);
				rtbLogs.ResumeLayout();
				return true;
			}
		}

		void CShowLog_KeyDown_P(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				Close();
			}
		}

		private void cbLogType_SelectedIndexChanged(object sender, EventArgs e)
		{
			rtbLogs.Clear();
			rtbLogs.Text = "";
			// The prompt row shows a hint. Any other row fetches its log by the LogFile key that
			// is bound as the value member.
			if (cbLogType.SelectedIndex == 0)	// Bitte aussuchen:
			{
				rtbLogs.Text = Lang.Get("ShowLogWaehlenProtokoll");
			}
			else
			{
				GetLogfile(cbLogType.SelectedValue.ToString());
			}
		}
		private void bCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbLogs = new System.Windows.Forms.RichTextBox();
            this.cbLogType = new velletec.DorleriaCombobox();
            this.bCancel = new velletec.DorleriaTextButton();
            this.SuspendLayout();
            // 
            // Header
            // 
            this.lHeader.AntiAliasingText = "Logfile";
            // 
            // bCancel
            // 
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(350, 490);
            this.bCancel.Visible = true;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(120, 42);
            this.bCancel.Autosize = false;
            this.bCancel.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bCancel.TabIndex = 31;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // cbLogType
            // 
            this.cbLogType.Location = new System.Drawing.Point(30, 85);
            this.cbLogType.Name = "cbLogType";
            this.cbLogType.Size = new System.Drawing.Size(250, DORLERIAStyle.comboboxHeight);
            this.cbLogType.TabIndex = 8;
            this.cbLogType.SelectedIndexChanged += new System.EventHandler(this.cbLogType_SelectedIndexChanged);
            // 
            // rtbLogs
            // 
            this.rtbLogs.BackColor = System.Drawing.Color.White;
            this.rtbLogs.DetectUrls = false;
            this.rtbLogs.Location = new System.Drawing.Point(30, 140);
            this.rtbLogs.Name = "rtbLogs";
            this.rtbLogs.ReadOnly = true;
            this.rtbLogs.Size = new System.Drawing.Size(440, 320);
            this.rtbLogs.TabIndex = 0;
            this.rtbLogs.Text = "";
            // 
            // CShowLog
            // 
            this.AcceptButton = this.bCancel;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(500, 550);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.cbLogType);
            this.Controls.Add(this.rtbLogs);
            this.Name = "CShowLog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CShowLog_KeyDown_P);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
