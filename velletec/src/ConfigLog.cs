/*
 * Maps the four logging checkboxes to and from program settings for the log settings page.
 * readConfigFile loads the values from Program.allSettings and then applies the dependency rule.
 * writeConfigFile turns the current checks into one SettingsAction. Click handlers mark the shared
 * Settings object as changed, so it must be assigned before user input.
 */
namespace velletec
{
    using System;
    using System.Windows.Forms;

    public partial class ConfigLog : UserControl
    {
        public Settings settings;
        private GuardxCsLib.settings.LogSettings logSettings;

        public ConfigLog()
        {
            this.logSettings = new GuardxCsLib.settings.LogSettings(Program.protoHelper);
            // Texts and fonts are set after InitializeComponent, because only then do the controls
            // exist.
            this.InitializeComponent();

            this.SuspendLayout();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;

            this.lLogTitle.ForeColor = DORLERIAStyle.TitleForeColor;
            this.lLogTitle.Font = DORLERIAStyle.MainTitleFont;
          
            this.GetTexts();

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void GetTexts()
        {
            lLogTitle.AntiAliasingText = GuardxCsLib.Lang.Get("SettingsLog");
            lLogInfo.Text = GuardxCsLib.Lang.Get("SettingsLogInfo");
            cbLogLivescan.Text = GuardxCsLib.Lang.Get("SettingsLogSystemueberwachungmitprotokollieren");
            cbLogfile.Text = GuardxCsLib.Lang.Get("SettingsLogBerichtePruefungenerstellen");
            cbLogAll.Text = GuardxCsLib.Lang.Get("SettingsLogAlleDatenMitprotokollieren");
            cbLogOverwrite.Text = GuardxCsLib.Lang.Get("SettingsLogBerichteUeberschreiben");
        }

        internal void readConfigFile()
        {
            this.cbLogLivescan.Checked = Program.allSettings.LogLiveScan;
            this.cbLogfile.Checked = Program.allSettings.ScanLog;
            this.cbLogAll.Checked = Program.allSettings.ScanLogAll;
            this.cbLogOverwrite.Checked = Program.allSettings.ScanLogOverride;

            // Run after loading, so the dependent boxes reflect the stored log-file setting rather
            // than the previous state.
            this.setControlStyle();
        }

        internal action.SettingsAction writeConfigFile()
        {
            // All four values go into the action, including boxes that are disabled but keep their
            // checked state.
            var settingsAction = new action.SettingsAction();
            settingsAction.Settings.Add(this.logSettings.SetLogLiveScan(cbLogLivescan.Checked));
            settingsAction.Settings.Add(this.logSettings.SetScanLog(cbLogfile.Checked));
            settingsAction.Settings.Add(this.logSettings.SetScanLogAll(cbLogAll.Checked));
            settingsAction.Settings.Add(this.logSettings.SetScanLogOverride(cbLogOverwrite.Checked));
            return settingsAction;
        }

        /// <summary>
        /// Overwrite and log-all can only be edited while report logging is on. Unchecking the
        /// log-file box disables them without clearing them.
        /// </summary>
        public void setControlStyle()
        {
            this.cbLogOverwrite.Enabled = cbLogfile.Checked;
            this.cbLogAll.Enabled = cbLogfile.Checked;
        }

        private void cbLogfile_Click(object sender, EventArgs e)
        {
            // Run before marking the change, so the dependent boxes update on the same click.
            this.setControlStyle();
            this.settings.SetConfigChanged();
        }

        private void configChanged_Click(object sender, EventArgs e)
        {
            this.settings.SetConfigChanged();
        }
    }
}
