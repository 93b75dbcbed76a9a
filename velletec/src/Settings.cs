/*
 * Hosts the settings pages in tabs. The update and extras pages are attached only when the license
 * check IsMSAV succeeds. The configchanged flag records unsaved edits and is set from outside
 * through SetConfigChanged. Load fills each page from its configuration. Save merges each page's
 * output into one SettingsAction and sends it through protoHelper.SetSettings. Closing with
 * unsaved edits first asks whether to save. Every close attempt reloads Program.allSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using GuardxCsLib;


namespace velletec

{
    public class Settings : DorleriaDialog
	{
		/// <summary>
		/// Cleared by LoadConfig and WriteConfig and before the close prompt. It is set again when
		/// the service refuses a save.
		/// </summary>
		bool configchanged = false;
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_NCHITTEST)
			{
				m.Result = (IntPtr)HT_CAPTION;
			}
		}

		public void SetConfigChanged()
        {
			configchanged = true;
        }

		public Settings()
		{
            // Program.allSettings is refreshed before the pages are created, and again in
            // FormClosing.
            Program.allSettings = Program.protoHelper.ReadAllSettings();
            InitializeComponent();
			SuspendLayout();

            #region "Set style"
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            #endregion


            ResumeLayout(false);
			PerformLayout();

			lTitle.Visible = false;
			lHeader.Visible = false;

			// Each page gets a reference to this dialog, which is how it can reach
			// SetConfigChanged.
			configExclusions.settings = this;
			configLog.settings = this;
			// The update and extras pages are always constructed but added to the tab control only
			// here. LoadConfig and WriteConfig check the same license condition before using them.
			if (Program.license.IsMSAV())
            {
				tabControl.Controls.Add(tpUpdate);
				tabControl.Controls.Add(tpExtras);

				configUpdate.settings = this;
				configExtras.settings = this;
			}


			GetTexts();
			// The designer creates both buttons disabled, so they become usable only once
			// construction has finished.
			bCancel.Enabled = true;
			bSave.Enabled = true;
		}

		void GetTexts()
        {
			tpExclusions.Text = Lang.Get("SettingsExclusionen");
			tpLog.Text = Lang.Get("SettingsLog");

			tpUpdate.Text = Lang.Get("SettingsUpdate");
			tpExtras.Text = Lang.Get("SettingsExtras");

			bCancel.Text = Lang.Get("Cancel");
			bSave.Text = Lang.Get("Speichern");

        }

		void CSettings_KeyDown_P(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				// Goes through FormClosing, so unsaved edits still trigger the prompt.
				Close();
			}
		}

		internal void LoadConfig()
        {
			configExclusions.readConfigFile();
			configLog.readConfigFile();
			
			if (Program.license.IsMSAV())
            {
				configUpdate.readConfigFile();
				configExtras.readConfigFile();
			}

			// Cleared after every page is filled, so the loaded values do not count as user edits.
			configchanged = false;
		}

        internal action.SettingsAction WriteConfig()
		{
            // Each page returns its part of the settings, and the parts are merged in page order
            // into one action.
            action.SettingsAction act = new action.SettingsAction();
			try
			{
                act.MergeFrom(configExclusions.writeConfigFile());
                act.MergeFrom(configLog.writeConfigFile());

                if (Program.license.IsMSAV())
                {
                    act.MergeFrom(configUpdate.writeConfigFile());
                    act.MergeFrom(configExtras.writeConfigFile());
                }
            }
			catch (ProtoException)
			{
				// A rethrown exception skips the reset below, so the flag stays set.
				throw;
			}

			// Cleared before the service answers. Callers set it back if SetSettings refuses the
			// save.
			configchanged = false;

            return act;
        }

        /// <summary>
        /// On a ProtoException or a refused save the dialog stays open and the changes are kept.
        /// </summary>
        void bSave_Click(object sender, System.EventArgs e)
		{
			if (configchanged)
			{
				try
				{
					// A refused save leaves the dialog open with the changes still marked.
					if (!Program.protoHelper.SetSettings(WriteConfig()))
					{
						configchanged = true;
						return;
					}
					// The flag is already false here, so FormClosing shows no prompt.
					Close();
				}
				catch (ProtoException)
				{
				}
			}
			else
			{
				Close();
			}
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void CSettings_Load(object sender, EventArgs e)
		{
			LoadConfig();
		}

		private void CSettings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            System.Windows.Forms.DialogResult dlgRes = System.Windows.Forms.DialogResult.None;
			if (configchanged)
			{
				// Asked once: under Mono the Cancel button's DialogResult and its Close() each raise FormClosing.
				configchanged = false;
				DorleriaYesNoDialog dlg = new DorleriaYesNoDialog(Lang.Get("SettingsEinstellungen"), Lang.Get("Hinweis"), Lang.Get("SettingsAenderungenUebernehmen"));
				dlgRes = Program.mainForm.ShowDisableWindow(dlg, true);
                Program.mainForm.HideDisableWindow();
                // Only Yes saves. Any other answer lets the form close and drops the edits, since
                // the flag was cleared above.
                if (dlgRes == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // A refused save keeps the dialog open with its changes.
                        if (!Program.protoHelper.SetSettings(WriteConfig()))
                        {
                            configchanged = true;
                            // Cancels the close so the user can fix the settings.
                            e.Cancel = true;
                        }
					}
					catch (ProtoException)
					{
					}
				}
			}

			// Runs on every close attempt, including ones cancelled above.
			Program.allSettings = Program.protoHelper.ReadAllSettings();
		}

		#region "Public"

		/// <summary>
		/// After the reset, LoadConfig clears the flag, so Close asks nothing.
		/// </summary>
		public void ResetDefaultConfiguration()
		{
			Program.protoHelper.ResetConfig();
			LoadConfig();
			Close();
		}
		#endregion

		const int WM_NCHITTEST = 0x0084;
		const int HT_CLIENT = 0x1;
		const int HT_CAPTION = 0x2;
		private System.ComponentModel.IContainer components;
		private DorleriaTabControl tabControl;
		private System.Windows.Forms.TabPage tpExclusions;
		private System.Windows.Forms.TabPage tpLog;
		private System.Windows.Forms.TabPage tpUpdate;
		private System.Windows.Forms.TabPage tpExtras;
		private ConfigLog configLog;
		private ConfigExclusions configExclusions;
		private ConfigUpdate configUpdate;
		private ConfigExtras configExtras;
		private DorleriaTextButton bSave;
		private DorleriaTextButton bCancel;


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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new velletec.DorleriaTabControl();
            this.tpExclusions = new System.Windows.Forms.TabPage();
            this.configExclusions = new velletec.ConfigExclusions();
            this.tpLog = new System.Windows.Forms.TabPage();
            this.configLog = new velletec.ConfigLog();
            this.tpUpdate = new System.Windows.Forms.TabPage();
            this.configUpdate = new velletec.ConfigUpdate();
            this.tpExtras = new System.Windows.Forms.TabPage();
            this.configExtras = new velletec.ConfigExtras();
            this.bCancel = new velletec.DorleriaTextButton();
            this.bSave = new velletec.DorleriaTextButton();
            this.tabControl.SuspendLayout();
            this.tpExclusions.SuspendLayout();
            this.tpLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpExclusions);
            this.tabControl.Controls.Add(this.tpLog);
            this.tabControl.Location = new System.Drawing.Point(0, 10);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(600, 515);
            this.tabControl.TabIndex = 0;

            //
            // tpExclusions
            //
            this.tpExclusions.BackColor = System.Drawing.Color.White;
            this.tpExclusions.Controls.Add(this.configExclusions);
            this.tpExclusions.Location = new System.Drawing.Point(4, 22);
            this.tpExclusions.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpExclusions.Name = "tpExclusions";
            this.tpExclusions.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpExclusions.Size = new System.Drawing.Size(600, 460);
            this.tpExclusions.TabIndex = 2;
            //
            // configExclusions
            //
            this.configExclusions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configExclusions.Location = new System.Drawing.Point(2, 3);
            this.configExclusions.Margin = new System.Windows.Forms.Padding(23, 4, 23, 4);
            this.configExclusions.Name = "configExclusions";
            this.configExclusions.Size = new System.Drawing.Size(600, 460);
            this.configExclusions.TabIndex = 0;

            // 
            // tpLog
            // 
            this.tpLog.BackColor = System.Drawing.Color.White;
            this.tpLog.Controls.Add(this.configLog);
            this.tpLog.Location = new System.Drawing.Point(4, 22);
            this.tpLog.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpLog.Name = "tpLog";
            this.tpLog.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpLog.Size = new System.Drawing.Size(600, 460);
            this.tpLog.TabIndex = 3;
            // 
            // configLog
            // 
            this.configLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configLog.Location = new System.Drawing.Point(2, 3);
            this.configLog.Margin = new System.Windows.Forms.Padding(23, 4, 23, 4);
            this.configLog.Name = "configLog";
            this.configLog.Size = new System.Drawing.Size(600, 460);
            this.configLog.TabIndex = 0;


            //
            // tpUpdate
            //
            this.tpUpdate.BackColor = System.Drawing.Color.White;
            this.tpUpdate.Controls.Add(this.configUpdate);
            this.tpUpdate.Location = new System.Drawing.Point(4, 22);
            this.tpUpdate.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpUpdate.Name = "tpUpdate";
            this.tpUpdate.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpUpdate.Size = new System.Drawing.Size(600, 460);
            this.tpUpdate.TabIndex = 0;
            // 
            // configUpdate
            // 
            this.configUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configUpdate.Location = new System.Drawing.Point(2, 3);
            this.configUpdate.Margin = new System.Windows.Forms.Padding(23, 4, 23, 4);
            this.configUpdate.Name = "configUpdate";
            this.configUpdate.Size = new System.Drawing.Size(600, 460);

            //
            // tpExtras
            //
            this.tpExtras.BackColor = System.Drawing.Color.White;
            this.tpExtras.Controls.Add(this.configExtras);
            this.tpExtras.Location = new System.Drawing.Point(4, 22);
            this.tpExtras.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpExtras.Name = "tpExtras";
            this.tpExtras.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tpExtras.Size = new System.Drawing.Size(600, 460);
            this.tpExtras.TabIndex = 0;
            // 
            // configExtras
            // 
            this.configExtras.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configExtras.Location = new System.Drawing.Point(2, 3);
            this.configExtras.Margin = new System.Windows.Forms.Padding(23, 4, 23, 4);
            this.configExtras.Name = "configExtras";
            this.configExtras.Size = new System.Drawing.Size(600, 460);

            // 
            // bCancel
            // 
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Enabled = false;
            this.bCancel.Location = new System.Drawing.Point(309, 549);
            this.bCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(110, DORLERIAStyle.buttonHeight);
            this.bCancel.TabIndex = 3;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Autosize = false;
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow; 
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bSave
            // 
            this.bSave.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSave.Enabled = false;
            this.bSave.Location = new System.Drawing.Point(441, 549);
            this.bSave.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.bSave.Name = "bSubmitOK";
            this.bSave.Size = new System.Drawing.Size(129, DORLERIAStyle.buttonHeight);
            this.bSave.TabIndex = 2;
            this.bSave.UseVisualStyleBackColor = false;
            this.bSave.Autosize = false;
            this.bSave.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // CSettings
            // 
            this.Size = new System.Drawing.Size(600, 610);
            this.Name = "CSettings";
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.tabControl);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CSettings_FormClosing);
            this.Load += new System.EventHandler(this.CSettings_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CSettings_KeyDown_P);
            this.tabControl.ResumeLayout(false);
            this.tpExclusions.ResumeLayout(false);
            this.tpLog.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
