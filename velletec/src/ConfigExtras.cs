/*
 * Binds the general and password options of the settings page to program-wide state and turns them
 * into a settings action on save. readConfigFile loads the checkboxes from Program.allSettings and
 * the protection state, and writeConfigFile builds a SettingsAction from them. The click handlers
 * flag the page as changed through the shared Settings object. _passwordBoxHasBeenModified links
 * the password handlers to the save: password work happens on save only when that flag is set.
 */
namespace velletec
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using action;
    using GuardxCsLib;
    using GuardxCsLib.settings;

    public partial class ConfigExtras : UserControl
    {
        /// <summary>
        /// Assigned from outside; every change handler calls into it, so it must be set before the
        /// user can click anything.
        /// </summary>
        public Settings settings;
        private GuardxCsLib.settings.ScanSettings scanSettings;
        /// <summary>
        /// Set by the password checkbox and text fields. Cleared on load and after a password save
        /// or a disable, but left set when validation throws, so the next save validates again.
        /// </summary>
        private bool _passwordBoxHasBeenModified;

        public ConfigExtras()
        {
            this.scanSettings = new GuardxCsLib.settings.ScanSettings(Program.protoHelper);
            this.InitializeComponent();
            this.SuspendLayout();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;

            this.lExtrasTitle.Font = DORLERIAStyle.MainTitleFont;
            this.lAdminPassword.Font =DORLERIAStyle.ProductFontBold;

            this.lExtrasTitle.Text = Lang.Get("SettingsGeneralUeberschrift");
            this.cbLivescanOnStartup.Text = Lang.Get("SettingsGeneralSystemueberwachungNachNeustart");
            this.cbsigQa.Text = Lang.Get("SettingsGeneralSigQACheckbox");
            this.cbPasswordProtection.Text = Lang.Get("SettingsExtrasEnablePassword");
            this.lAdminPassword.Text = Lang.Get("SettingsExtrasAdminPassword");
            this.tbNewPassword.WaterMarkText= Lang.Get("SettingsExtrasEnterPassword");
            this.tbPasswordConfirm.WaterMarkText= Lang.Get("SettingsExtrasReenterPassword");
            this.bDefaultConfig.Text = Lang.Get("SettingsGeneralStandardeinstellungen");
            
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void readConfigFile()
        {
            // Cleared first so that setting the checkboxes below does not count as a password
            // edit.
            this._passwordBoxHasBeenModified = false;
            if (Program.HasLicense)
            {
                this.cbLivescanOnStartup.Enabled = true;
                this.cbLivescanOnStartup.Checked = Program.allSettings.LiveScanOnStartup;    
            }
            else
            {
                // Without a license the box is forced off and locked, so a later save writes false
                // for live scan on startup.
                this.cbLivescanOnStartup.Checked = false;
                this.cbLivescanOnStartup.Enabled = false;
            }
            this.cbsigQa.Checked = Program.allSettings.SigQaEnabled;
            this.cbPasswordProtection.Checked = Program.IsProtectionActive();
            this.EnableOrDisablePasswordFields(this.cbPasswordProtection.Checked);
        }

        /// <summary>
        /// The panel follows the checkbox, but the text is cleared only when protection is not
        /// active. This keeps any typed text while protection stays on.
        /// </summary>
        private void EnableOrDisablePasswordFields(bool enable)
        {
            this.pAdminPassword.Enabled = enable;
            if (!Program.IsProtectionActive())
            {
                this.tbNewPassword.ResetText();
                this.tbPasswordConfirm.ResetText();
            }
        }

        public SettingsAction writeConfigFile()
        {
            var settingsAction = new SettingsAction();
            // The two checkbox settings go into every action, whatever happens with the password.
            settingsAction.Settings.Add(this.scanSettings.SetLiveScanOnStartup(cbLivescanOnStartup.Checked));
            settingsAction.Settings.Add(this.scanSettings.SetSigQaEnabled(cbsigQa.Checked));
            // password
            if (this.cbPasswordProtection.Checked && this._passwordBoxHasBeenModified)
            {
                // Example: with the box checked, New = "abc" and Confirm = "abd" pass the empty
                // check but fail the match check. The user sees the mismatch message, the
                // ProtoException ends the save, and the flag stays true.
                if (this.tbNewPassword.Text == string.Empty)
                {
                    Messagebox messagebox = new Messagebox(Lang.Get("PasswordDialogTitle"), Lang.Get("WINTEXT_TOOLTIP_ERROR"), Lang.Get("PasswordInvalid"), Messagebox.MessageType.Error);
                    Program.mainForm.ShowDisableWindow(messagebox, true);
                    Program.mainForm.HideDisableWindow();
                    throw new ProtoException();
                }
                if (this.tbNewPassword.Text != this.tbPasswordConfirm.Text)
                {
                    Messagebox messagebox = new Messagebox(Lang.Get("PasswordDialogTitle"), Lang.Get("WINTEXT_TOOLTIP_ERROR"), Lang.Get("SettingsExtrasPasswordTwice"), Messagebox.MessageType.Error);
                    Program.mainForm.ShowDisableWindow(messagebox, true);
                    Program.mainForm.HideDisableWindow();
                    throw new ProtoException();
                }
    
                settingsAction.Settings.Add(Program.SetPassword(this.tbNewPassword.Text));
                this._passwordBoxHasBeenModified = false;
            
            }
            else if(!this.cbPasswordProtection.Checked && this._passwordBoxHasBeenModified)
            {
                // Turning protection off calls Program directly here rather than adding an entry
                // to the returned action.
                Program.DisableProtection();
                this._passwordBoxHasBeenModified = false;
            }
            return settingsAction;
        }


        private void bDefaultConfig_Click(object sender, EventArgs e)
        {
            DorleriaYesNoDialog messagebox = new DorleriaYesNoDialog(Lang.Get("SettingsGeneralStandardEinstellungenLaden"), 
                                                                       Lang.Get("Hinweis"), 
                                                                       Lang.Get("BelberelWirklichEinstellungenZuruecksetzen"));
            DialogResult result = Program.mainForm.ShowDisableWindow(messagebox, true);
            Program.mainForm.HideDisableWindow();


            if (result == DialogResult.Yes)
            {
                // When protection is active and disabling it returns false, the method stops and
                // nothing is reset.
                if (Program.IsProtectionActive() && !Program.DisableProtection())
                {
                    return;
                }
                this.settings.ResetDefaultConfiguration();
                // The scan profiles are reloaded after the reset so the main scan view shows the
                // default values.
                Program.mainForm.mainScan.LoadScanProfiles();
            }
        }

        private void cbPasswordProtection_Click(object sender, EventArgs e)
        {
            // The panel opens whenever the box is checked, as on load, so a box checked again
            // after unchecking takes the new password that the save then asks for.
            this.EnableOrDisablePasswordFields(this.cbPasswordProtection.Checked);
            // The designer registers configChanged first, so the page is already marked as changed
            // before this handler runs.
            this._passwordBoxHasBeenModified = true;
        }

        private void configChanged(object sender, EventArgs e)
        {
            this.settings.SetConfigChanged();
        }

        private void PasswordChanged(object sender, EventArgs e)
        {
            this.settings.SetConfigChanged();
            this._passwordBoxHasBeenModified = true;
        }

        private void border_Paint(object sender, PaintEventArgs e)
        {
            // Width and height drop by one because a one-pixel DrawRectangle covers width + 1
            // pixels. For example, the 530×155 panel gets a 529×154 frame whose right and bottom
            // edges stay inside the client area.
            Rectangle ar = ((Control)sender).ClientRectangle;
            ar.Width -= 1;
            ar.Height -= 1;
            using (Pen pen = new Pen(DORLERIAStyle.BorderColor, 1))
            {
                e.Graphics.DrawRectangle(pen, ar);
            }
        }
    }
}
