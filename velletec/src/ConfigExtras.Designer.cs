namespace velletec
{
    public partial class ConfigExtras
    {
        private System.ComponentModel.IContainer components;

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
            components = new System.ComponentModel.Container();
            this.cbLivescanOnStartup = new DorleriaCheckbox();
            this.cbsigQa = new DorleriaCheckbox();
            this.cbPasswordProtection = new DorleriaCheckbox();
            this.lExtrasTitle = new DorleriaLabel();
            this.bDefaultConfig = new DorleriaTextButton();
            this.pAdminPassword = new System.Windows.Forms.Panel();
            this.lAdminPassword = new System.Windows.Forms.Label();
            this.tbNewPassword = new DorleriaTextBox();
            this.tbPasswordConfirm = new DorleriaTextBox();
            this.SuspendLayout();
            //
            // lExtrasTitle
            //
            this.lExtrasTitle.AutoEllipsis = true;
            this.lExtrasTitle.Location = new System.Drawing.Point(30, 30);
            this.lExtrasTitle.Name = "lExtrasTitle";
            this.lExtrasTitle.Size = new System.Drawing.Size(570, 35);
            //
            // cbLivescanOnStartup
            //
            this.cbLivescanOnStartup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbLivescanOnStartup.Location = new System.Drawing.Point(30, 80);
            this.cbLivescanOnStartup.Name = "cbLivescanOnStartup";
            this.cbLivescanOnStartup.Size = new System.Drawing.Size(400, 30);
            this.cbLivescanOnStartup.TabIndex = 11;
            this.cbLivescanOnStartup.Text = "Systemüberwachung nach Neustart aktivieren";
            this.cbLivescanOnStartup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbLivescanOnStartup.UseVisualStyleBackColor = true;
            this.cbLivescanOnStartup.Click += new System.EventHandler(this.configChanged);
            //
            // cbsigQa
            //
            this.cbsigQa.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbsigQa.Location = new System.Drawing.Point(30, 120);
            this.cbsigQa.Name = "cbsigQa";
            this.cbsigQa.Size = new System.Drawing.Size(400, 30);
            this.cbsigQa.TabIndex = 10;
            this.cbsigQa.Text = "an der Signatur-Qualitätssicherung teilnehmen";
            this.cbsigQa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cbsigQa.UseVisualStyleBackColor = true;
            this.cbsigQa.Click += new System.EventHandler(this.configChanged);
            //
            // cbPasswordProtection
            //
            this.cbPasswordProtection.AutoEllipsis = true;
            this.cbPasswordProtection.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbPasswordProtection.Location = new System.Drawing.Point(30, 160);
            this.cbPasswordProtection.Name = "cbPasswordProtection";
            this.cbPasswordProtection.Size = new System.Drawing.Size(300, 30);
            this.cbPasswordProtection.TabIndex = 5;
            this.cbPasswordProtection.Text = "Passwortschutz";
            this.cbPasswordProtection.UseVisualStyleBackColor = true;
            this.cbPasswordProtection.Click += new System.EventHandler(this.configChanged);
            this.cbPasswordProtection.Click += new System.EventHandler(this.cbPasswordProtection_Click);
            //
            // pAdminPassword
            //
            this.pAdminPassword.Name = "pAdminPassword";
            this.pAdminPassword.Location = new System.Drawing.Point(30, 210);
            this.pAdminPassword.Size = new System.Drawing.Size(530, 155);
            this.pAdminPassword.BackColor = DORLERIAStyle.LightGrey;
            this.pAdminPassword.Enabled = false;
            this.pAdminPassword.Controls.Add(this.lAdminPassword);
            this.pAdminPassword.Controls.Add(this.tbNewPassword);
            this.pAdminPassword.Controls.Add(this.tbPasswordConfirm);
            this.pAdminPassword.Paint += this.border_Paint;
            //
            // lAdminPassword
            //
            this.lAdminPassword.AutoEllipsis = true;
            this.lAdminPassword.Location = new System.Drawing.Point(15, 10);
            this.lAdminPassword.Name = "lAdminPassword";
            this.lAdminPassword.Size = new System.Drawing.Size(250, 22);
            this.lAdminPassword.Text = "Administrator Passwort";
            //
            // tbNewPassword
            //
            this.tbNewPassword.BackColor = DORLERIAStyle.White;
            this.tbNewPassword.Location = new System.Drawing.Point(30, 40);
            this.tbNewPassword.MaxLength = 250;
            this.tbNewPassword.Name = "tbNewPassword";
            this.tbNewPassword.WaterMarkText = "Neues Passwort eingeben";
            this.tbNewPassword.Size = new System.Drawing.Size(350, DORLERIAStyle.buttonHeight);
            this.tbNewPassword.PasswordChar = '*';
            this.tbNewPassword.TextEntered += new System.EventHandler(this.PasswordChanged);
            //
            // tbPasswordConfirm
            //
            this.tbPasswordConfirm.BackColor = DORLERIAStyle.White;
            this.tbPasswordConfirm.Location = new System.Drawing.Point(30, 90);
            this.tbPasswordConfirm.MaxLength = 250;
            this.tbPasswordConfirm.Name = "tbPasswordConfirm";
            this.tbPasswordConfirm.WaterMarkText = "Neues Passwort bestätigen";
            this.tbPasswordConfirm.Size = new System.Drawing.Size(350, DORLERIAStyle.buttonHeight);
            this.tbPasswordConfirm.PasswordChar = '*';
            this.tbPasswordConfirm.TextEntered += new System.EventHandler(this.PasswordChanged);
            //
            // bDefaultConfig
            //
            this.bDefaultConfig.Name = "bDefaultConfig";
            this.bDefaultConfig.Location = new System.Drawing.Point(30, 400);
            this.bDefaultConfig.Size = new System.Drawing.Size(400, DORLERIAStyle.buttonHeight);
            this.bDefaultConfig.Autosize = false;
            this.bDefaultConfig.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bDefaultConfig.Click += new System.EventHandler(this.bDefaultConfig_Click);
            //
            // ConfigExtras
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lExtrasTitle);
            this.Controls.Add(this.cbLivescanOnStartup);
            this.Controls.Add(this.cbsigQa);
            this.Controls.Add(this.cbPasswordProtection);
            this.Controls.Add(this.pAdminPassword);
            this.Controls.Add(this.bDefaultConfig);
            this.Name = "ConfigExtras";
            this.Size = new System.Drawing.Size(600, 460);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DorleriaLabel lExtrasTitle;
        private DorleriaCheckbox cbLivescanOnStartup;
        private DorleriaCheckbox cbsigQa;
        private DorleriaCheckbox cbPasswordProtection;
        private DorleriaTextButton bDefaultConfig;
        private System.Windows.Forms.Panel pAdminPassword;
        private System.Windows.Forms.Label lAdminPassword;
        private DorleriaTextBox tbNewPassword;
        private DorleriaTextBox tbPasswordConfirm;
    }
}
