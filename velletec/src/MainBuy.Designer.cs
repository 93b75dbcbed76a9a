namespace velletec
{
    partial class MainBuy
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lTitle = new DorleriaLabel();
            this.pStatusContainer = new DorleriaPanel();
            this.lStatus = new DorleriaLabel();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.pContent = new velletec.DorleriaPanel();
            this.lDescription = new DorleriaLabel();
            this.tlpCyberSecurity = new DorleriaTableLayoutPanel();
            this.tlpMobilesecurity = new DorleriaTableLayoutPanel();
            this.tlpLicenseInfo = new System.Windows.Forms.TableLayoutPanel();
            this.tlpSmartHome = new System.Windows.Forms.TableLayoutPanel();
            this.lLicense = new System.Windows.Forms.Label();
            this.lLicenseInfo = new System.Windows.Forms.Label();
            this.lLicenseInfoLink = new DorleriaLinkLabel();
            this.lLicenseInfoLinkText = new System.Windows.Forms.Label();
            this.lMobileSecurityInfo = new System.Windows.Forms.Label();
            this.lCyberSecurityInfo = new System.Windows.Forms.Label();
            this.lCyberSecurity = new System.Windows.Forms.Label();
            this.lMobileSecurity = new System.Windows.Forms.Label();
            this.lCyberSecurityInfoLinkText = new System.Windows.Forms.Label();
            this.lCyberSecurityInfoLink = new DorleriaLinkLabel();
            this.lMobileSecurityInfoLinkText = new System.Windows.Forms.Label();
            this.lMobileSecurityInfoLink = new DorleriaLinkLabel();
            this.lSmartHome = new System.Windows.Forms.Label();
            this.lSmartHomeInfo = new System.Windows.Forms.Label();
            this.lSmartHomeInfoLink = new DorleriaLinkLabel();
            this.lSmartHomeInfoLinkText = new System.Windows.Forms.Label();
            this.pLicenseLink = new System.Windows.Forms.Panel();
            this.pMobileSecurityLink = new System.Windows.Forms.Panel();
            this.pCyberSecurityLink = new System.Windows.Forms.Panel();
            this.pSmartHomeLink = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.ForeColor = DORLERIAStyle.Black;
            this.lTitle.BackColor = DORLERIAStyle.BackgroundGrey;
            this.lTitle.Location = new System.Drawing.Point(0, 38);
            this.lTitle.Name = "lTitle";
            this.lTitle.Padding = new System.Windows.Forms.Padding(45, 0, 0, 15);
            this.lTitle.Size = new System.Drawing.Size(1024, 36);
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pStatusContainer
            // 
            this.pStatusContainer.Name = "pStatusContainer";
            this.pStatusContainer.Location = new System.Drawing.Point(30, 80);
            this.pStatusContainer.Size = new System.Drawing.Size(964, 75);
            this.pStatusContainer.BackColor = DORLERIAStyle.White;
            this.pStatusContainer.Controls.Add(this.lStatus);
            this.pStatusContainer.Controls.Add(this.pbStatus);
            this.pStatusContainer.Visible = false;
            this.pStatusContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pStatusContainer_Paint);
            // 
            // lStatus
            // 
            this.lStatus.Location = new System.Drawing.Point(75, 15);
            this.lStatus.Size = new System.Drawing.Size(800, 40);
            this.lStatus.BackColor = this.pStatusContainer.BackColor;
            this.lStatus.Name = "lStatus";
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // pbStatus
            // 
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Location = new System.Drawing.Point(30, 15);
            this.pbStatus.Size = new System.Drawing.Size(40, 40);
            this.pbStatus.BackColor = this.pStatusContainer.BackColor;
            this.pbStatus.Image = global::velletec.Properties.Resources.warning_icon;
            // 
            // pContent
            // 
            this.pContent.BackColor = DORLERIAStyle.White;
            this.pContent.Location = new System.Drawing.Point(30, 90);
            this.pContent.Size = new System.Drawing.Size(964, 500);
            this.pContent.Controls.Add(this.lDescription);
            this.pContent.Controls.Add(this.tlpLicenseInfo);
            this.pContent.Controls.Add(this.tlpMobilesecurity);
            this.pContent.Controls.Add(this.tlpCyberSecurity);
            this.pContent.Controls.Add(this.tlpSmartHome);
            // 
            // lDescription
            // 
            this.lDescription.Name = "lDescription";
            this.lDescription.Location = new System.Drawing.Point(30, 30);
            this.lDescription.Size = new System.Drawing.Size(900, 30);
            this.lDescription.Margin = new System.Windows.Forms.Padding(1);
            this.lDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpLicenseInfo
            // 
            this.tlpLicenseInfo.ColumnCount = 1;
            this.tlpLicenseInfo.RowCount = 2;
            this.tlpLicenseInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpLicenseInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpLicenseInfo.Controls.Add(this.lLicense);
            this.tlpLicenseInfo.Controls.Add(this.lLicenseInfo);
            this.tlpLicenseInfo.Controls.Add(this.pLicenseLink);
            this.tlpLicenseInfo.Location = new System.Drawing.Point(30, 75);
            this.tlpLicenseInfo.Name = "tlpLicenseInfo";
            this.tlpLicenseInfo.Size = new System.Drawing.Size(415, 110);
            this.tlpLicenseInfo.TabIndex = 35;
            // 
            // lLicense
            // 
            this.lLicense.Name = "lLicense";
            this.lLicense.BackColor = System.Drawing.Color.White;
            this.lLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLicense.Margin = new System.Windows.Forms.Padding(1);
            this.lLicense.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lLicenseInfo
            // 
            this.lLicenseInfo.Name = "lLicenseInfo";
            this.lLicenseInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLicenseInfo.TabIndex = 24;
            this.lLicenseInfo.Margin = new System.Windows.Forms.Padding(1);
            this.lLicenseInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lLicenseInfo.AutoSize = false;
            // 
            // pLicenseLink
            // 
            this.pLicenseLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pLicenseLink.Margin = new System.Windows.Forms.Padding(1);
            this.pLicenseLink.Controls.Add(this.lLicenseInfoLink);
            this.pLicenseLink.Controls.Add(this.lLicenseInfoLinkText);
            // 
            // lLicenseInfoLinkText
            // 
            this.lLicenseInfoLinkText.Name = "lLicenseInfoLinkText";
            this.lLicenseInfoLinkText.TabIndex = 24;
            this.lLicenseInfoLinkText.Margin = new System.Windows.Forms.Padding(1);
            this.lLicenseInfoLinkText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lLicenseInfoLinkText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lLicenseInfoLinkText.AutoSize = true;
            //
            // lLicenseInfoLink
            //
            this.lLicenseInfoLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lLicenseInfoLink.Name = "lLicenseInfoLink";
            this.lLicenseInfoLink.Margin = new System.Windows.Forms.Padding(1);
            this.lLicenseInfoLink.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lLicenseInfoLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.lLicenseInfoLink.Click += new System.EventHandler(this.lLicenseLink_Click);
            this.lLicenseInfoLink.AutoSize = true;
            // 
            // tlpMobilesecurity
            // 
            this.tlpMobilesecurity.ColumnCount = 1;
            this.tlpMobilesecurity.RowCount = 2;
            this.tlpMobilesecurity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMobilesecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpMobilesecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpMobilesecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpMobilesecurity.Controls.Add(this.lMobileSecurity);
            this.tlpMobilesecurity.Controls.Add(this.lMobileSecurityInfo);
            this.tlpMobilesecurity.Controls.Add(this.pMobileSecurityLink);
            this.tlpMobilesecurity.Location = new System.Drawing.Point(30, 265);
            this.tlpMobilesecurity.Name = "tlpMobilesecurity";
            this.tlpMobilesecurity.Size = new System.Drawing.Size(415, 265);
            this.tlpMobilesecurity.TabIndex = 35;
            // 
            // lMobileSecurity
            // 
            this.lMobileSecurity.Name = "lMobileSecurity";
            this.lMobileSecurity.BackColor = System.Drawing.Color.White;
            this.lMobileSecurity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lMobileSecurity.Margin = new System.Windows.Forms.Padding(1);
            this.lMobileSecurity.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lMobileSecurityInfo
            // 
            this.lMobileSecurityInfo.Name = "lMobileSecurityInfo";
            this.lMobileSecurityInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lMobileSecurityInfo.TabIndex = 24;
            this.lMobileSecurityInfo.Margin = new System.Windows.Forms.Padding(1);
            this.lMobileSecurityInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lMobileSecurityInfo.AutoSize = false;
            //
            // pMobileSecurityLink
            //
            this.pMobileSecurityLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pMobileSecurityLink.Margin = new System.Windows.Forms.Padding(1);
            this.pMobileSecurityLink.Controls.Add(this.lMobileSecurityInfoLink);
            this.pMobileSecurityLink.Controls.Add(this.lMobileSecurityInfoLinkText);
            //
            // lMobileSecurityInfoLinkText
            // 
            this.lMobileSecurityInfoLinkText.Name = "lMobileSecurityInfoLinkText";
            this.lMobileSecurityInfoLinkText.TabIndex = 24;
            this.lMobileSecurityInfoLinkText.Margin = new System.Windows.Forms.Padding(1);
            this.lMobileSecurityInfoLinkText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lMobileSecurityInfoLinkText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lMobileSecurityInfoLinkText.AutoSize = true;
            //
            // lMobileSecurityInfoLink
            // 
            this.lMobileSecurityInfoLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lMobileSecurityInfoLink.Name = "lMobileSecurityInfoLink";
            this.lMobileSecurityInfoLink.Margin = new System.Windows.Forms.Padding(1);
            this.lMobileSecurityInfoLink.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lMobileSecurityInfoLink.Click += new System.EventHandler(this.lMobileLink_Click);
            this.lMobileSecurityInfoLink.AutoSize = true;
            this.lMobileSecurityInfoLink.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // tlpCyberSecurity
            // 
            this.tlpCyberSecurity.ColumnCount = 1;
            this.tlpCyberSecurity.RowCount = 3;
            this.tlpCyberSecurity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCyberSecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpCyberSecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpCyberSecurity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpCyberSecurity.Controls.Add(this.lCyberSecurity);
            this.tlpCyberSecurity.Controls.Add(this.lCyberSecurityInfo);
            this.tlpCyberSecurity.Controls.Add(this.pCyberSecurityLink);
            this.tlpCyberSecurity.Location = new System.Drawing.Point(500, 265);
            this.tlpCyberSecurity.Name = "tlpCyberSecurity";
            this.tlpCyberSecurity.Size = new System.Drawing.Size(415, 265);
            this.tlpCyberSecurity.TabIndex = 36;
            // 
            // lCyberSecurity
            // 
            this.lCyberSecurity.Name = "lCyberSecurity";
            this.lCyberSecurity.BackColor = System.Drawing.Color.White;
            this.lCyberSecurity.Margin = new System.Windows.Forms.Padding(1);
            this.lCyberSecurity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lCyberSecurity.TabIndex = 20;
            this.lCyberSecurity.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lCyberSecurityInfo
            // 
            this.lCyberSecurityInfo.Name = "lCyberSecurityInfo";
            this.lCyberSecurityInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lCyberSecurityInfo.Margin = new System.Windows.Forms.Padding(1);
            this.lCyberSecurityInfo.TabIndex = 24;
            this.lCyberSecurityInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // pCyberSecurityLink
            //
            this.pCyberSecurityLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pCyberSecurityLink.Margin = new System.Windows.Forms.Padding(1);
            this.pCyberSecurityLink.Controls.Add(this.lCyberSecurityInfoLink);
            this.pCyberSecurityLink.Controls.Add(this.lCyberSecurityInfoLinkText);
            //
            // lCyberSecurityInfoLinkText
            // 
            this.lCyberSecurityInfoLinkText.Name = "lCyberSecurityInfoLinkText";
            this.lCyberSecurityInfoLinkText.TabIndex = 24;
            this.lCyberSecurityInfoLinkText.Margin = new System.Windows.Forms.Padding(1);
            this.lCyberSecurityInfoLinkText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lCyberSecurityInfoLinkText.AutoSize = true;
            this.lCyberSecurityInfoLinkText.Dock = System.Windows.Forms.DockStyle.Left;
            //
            // lCyberSecurityInfoLink
            // 
            this.lCyberSecurityInfoLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lCyberSecurityInfoLink.Name = "lCyberSecurityInfoLink";
            this.lCyberSecurityInfoLink.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lCyberSecurityInfoLink.TabIndex = 32;
            this.lCyberSecurityInfoLink.Click += new System.EventHandler(this.lCyberSecurityLink_Click);
            this.lCyberSecurityInfoLink.AutoSize = true;
            this.lCyberSecurityInfoLink.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // tlpSmartHome
            // 
            this.tlpSmartHome.ColumnCount = 1;
            this.tlpSmartHome.RowCount = 3;
            this.tlpSmartHome.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSmartHome.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpSmartHome.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpSmartHome.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSmartHome.Controls.Add(this.lSmartHome);
            this.tlpSmartHome.Controls.Add(this.lSmartHomeInfo);
            this.tlpSmartHome.Controls.Add(this.pSmartHomeLink);
            this.tlpSmartHome.Location = new System.Drawing.Point(500, 75);
            this.tlpSmartHome.Name = "tlpSmartHome";
            this.tlpSmartHome.Size = new System.Drawing.Size(415, 200);
            this.tlpSmartHome.TabIndex = 35;
            // 
            // lSmartHome
            // 
            this.lSmartHome.Name = "lSmartHome";
            this.lSmartHome.BackColor = System.Drawing.Color.White;
            this.lSmartHome.Margin = new System.Windows.Forms.Padding(1);
            this.lSmartHome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSmartHome.TabIndex = 20;
            this.lSmartHome.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lSmartHome.UseMnemonic = false;
            // 
            // lSmartHomeInfo
            // 
            this.lSmartHomeInfo.Name = "lSmartHomeInfo";
            this.lSmartHomeInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSmartHomeInfo.TabIndex = 24;
            this.lSmartHomeInfo.Margin = new System.Windows.Forms.Padding(1);
            this.lSmartHomeInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lSmartHomeInfo.AutoSize = false;
            // 
            // pSmartHomeLink
            // 
            this.pSmartHomeLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pSmartHomeLink.Margin = new System.Windows.Forms.Padding(1);
            this.pSmartHomeLink.Controls.Add(this.lSmartHomeInfoLink);
            this.pSmartHomeLink.Controls.Add(this.lSmartHomeInfoLinkText);
            // 
            // lSmartHomeInfoLinkText
            // 
            this.lSmartHomeInfoLinkText.Name = "lSmartHomeInfoLinkText";
            this.lSmartHomeInfoLinkText.TabIndex = 24;
            this.lSmartHomeInfoLinkText.Margin = new System.Windows.Forms.Padding(1);
            this.lSmartHomeInfoLinkText.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lSmartHomeInfoLinkText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lSmartHomeInfoLinkText.AutoSize = true;
            //
            // lSmartHomeInfoLink
            //
            this.lSmartHomeInfoLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lSmartHomeInfoLink.Name = "lSmartHomeInfoLink";
            this.lSmartHomeInfoLink.Margin = new System.Windows.Forms.Padding(1);
            this.lSmartHomeInfoLink.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lSmartHomeInfoLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.lSmartHomeInfoLink.AutoSize = true;
            this.lSmartHomeInfoLink.Click += new System.EventHandler(this.lSmartHomeLink_Click);
            // 
            // CMainBuy
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = DORLERIAStyle.BackgroundGrey;
            this.Name = "CMainBuy";
            this.Size = new System.Drawing.Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.pStatusContainer);
            this.Controls.Add(this.pContent);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DorleriaLabel lTitle;
        private DorleriaLabel lDescription;
        private System.Windows.Forms.Panel pStatusContainer;
        private DorleriaLabel lStatus;
        private System.Windows.Forms.PictureBox pbStatus;
        private System.Windows.Forms.Panel pContent;

        private System.Windows.Forms.Label lLicense;
        private System.Windows.Forms.Label lLicenseInfo;
        private System.Windows.Forms.Label lMobileSecurity;
        private System.Windows.Forms.Label lMobileSecurityInfo;
        private System.Windows.Forms.Label lCyberSecurity;
        private System.Windows.Forms.Label lCyberSecurityInfo;
        private System.Windows.Forms.Label lSmartHome;
        private System.Windows.Forms.Label lSmartHomeInfo;
        private System.Windows.Forms.TableLayoutPanel tlpLicenseInfo;
        private System.Windows.Forms.TableLayoutPanel tlpMobilesecurity;
        private System.Windows.Forms.TableLayoutPanel tlpCyberSecurity;
        private System.Windows.Forms.TableLayoutPanel tlpSmartHome;
        private DorleriaLinkLabel lLicenseInfoLink;
        private System.Windows.Forms.Label lLicenseInfoLinkText;
        private DorleriaLinkLabel lMobileSecurityInfoLink;
        private System.Windows.Forms.Label lMobileSecurityInfoLinkText;
        private DorleriaLinkLabel lCyberSecurityInfoLink;
        private System.Windows.Forms.Label lCyberSecurityInfoLinkText;
        private DorleriaLinkLabel lSmartHomeInfoLink;
        private System.Windows.Forms.Label lSmartHomeInfoLinkText;
        private System.Windows.Forms.Panel pLicenseLink;
        private System.Windows.Forms.Panel pMobileSecurityLink;
        private System.Windows.Forms.Panel pCyberSecurityLink;
        private System.Windows.Forms.Panel pSmartHomeLink;
    }
}
