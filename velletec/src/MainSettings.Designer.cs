namespace velletec
{
    partial class MainSettings
    {
        private System.ComponentModel.IContainer components = null;
        private DorleriaLabel lTitle;
        private System.Windows.Forms.Panel pContent;
        private DorleriaBreadcrumbs bcHistory;
        private System.Windows.Forms.TableLayoutPanel tlpSettings;
        private System.Windows.Forms.TableLayoutPanel tlpStatistics;
        private System.Windows.Forms.TableLayoutPanel tlpEMail;
        private System.Windows.Forms.TableLayoutPanel tlpWebfilter;
        private System.Windows.Forms.TableLayoutPanel tlpLanguage;
        private System.Windows.Forms.TableLayoutPanel tlpLogs;
        private DorleriaLabel lSecuritySettings;
        private DorleriaLabel lLanguageSettings;
        private DorleriaLabel lStatistics;
        private DorleriaLabel lEmail;
        private DorleriaLabel lWebfilter;
        private DorleriaLabel lLogs;
        private System.Windows.Forms.Label lSecuritySettingsInfo;
        private System.Windows.Forms.Label lLanguageSettingsInfo;
        private System.Windows.Forms.Label lStatisticsInfo;
        private System.Windows.Forms.Label lEmailInfo;
        private System.Windows.Forms.Label lWebfilterInfo;
        private System.Windows.Forms.Label lLogsInfo;
        private DorleriaLinkLabel lChangeSettings;
        private DorleriaLinkLabel lChangeLanguage;
        private DorleriaLinkLabel lVirusFilterSettings;
        private DorleriaLinkLabel lSpamFilterSettings;
        private DorleriaLinkLabel lShowStatistics;
        private DorleriaLinkLabel lWebfilterTimeMangement;
        private DorleriaLinkLabel lWebfilterBlackWhiteListSettings;
        private DorleriaLinkLabel lWebfilterPassword;
        private DorleriaLinkLabel lWebfilterOnOff;
        private DorleriaLinkLabel lLogDialog;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Panel pStatus;
        private DorleriaLabel lStatus;
        private System.Windows.Forms.PictureBox pbStatus;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.bcHistory = new DorleriaBreadcrumbs();
            this.lTitle = new DorleriaLabel();
            this.pContent = new DorleriaPanel();
            this.tlpSettings = new DorleriaTableLayoutPanel();
            this.tlpStatistics = new DorleriaTableLayoutPanel();
            this.tlpEMail = new DorleriaTableLayoutPanel();
            this.tlpWebfilter = new DorleriaTableLayoutPanel();
            this.tlpLanguage = new System.Windows.Forms.TableLayoutPanel();
            this.tlpLogs = new System.Windows.Forms.TableLayoutPanel();
            this.lVirusFilterSettings = new DorleriaLinkLabel();
            this.lSpamFilterSettings = new DorleriaLinkLabel();
            this.lWebfilterPassword = new DorleriaLinkLabel();
            this.lWebfilterOnOff = new DorleriaLinkLabel();
            this.lWebfilterTimeMangement = new DorleriaLinkLabel();
            this.lWebfilterBlackWhiteListSettings = new DorleriaLinkLabel();
            this.lShowStatistics = new DorleriaLinkLabel();
            this.lChangeSettings = new DorleriaLinkLabel();
            this.lChangeLanguage = new DorleriaLinkLabel();
            this.lLogDialog = new DorleriaLinkLabel();
            this.lLanguageSettings = new DorleriaLabel();
            this.lWebfilter = new DorleriaLabel();
            this.lEmail = new DorleriaLabel();
            this.lStatistics = new DorleriaLabel();
            this.lSecuritySettings = new DorleriaLabel();
            this.lLogs = new DorleriaLabel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.pStatus = new DorleriaPanel();
            this.lStatus = new DorleriaLabel();
            this.lWebfilterInfo = new System.Windows.Forms.Label();
            this.lEmailInfo = new System.Windows.Forms.Label();
            this.lStatisticsInfo = new System.Windows.Forms.Label();
            this.lSecuritySettingsInfo = new System.Windows.Forms.Label();
            this.lLanguageSettingsInfo = new System.Windows.Forms.Label();
            this.lLogsInfo = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // bcHistory
            // 
            this.bcHistory.Name = "bcHistory";
            this.bcHistory.Location = new System.Drawing.Point(0, 1);
            this.bcHistory.Size = new System.Drawing.Size(1024, 40);
            this.bcHistory.Padding = new System.Windows.Forms.Padding(30, 0, 30, 0);
            this.bcHistory.BackColor = DORLERIAStyle.White;
            this.bcHistory.Visible = false;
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
            // pContent
            // 
            this.pContent.BackColor = DORLERIAStyle.White;
            this.pContent.Size = new System.Drawing.Size(964, 438);
            this.pContent.Location = new System.Drawing.Point(30, 90);
            this.pContent.AutoScroll = true;
            this.pContent.Controls.Add(this.tlpSettings);
            this.pContent.Controls.Add(this.tlpStatistics);
            this.pContent.Controls.Add(this.tlpLogs);
            this.pContent.Controls.Add(this.tlpEMail);
            this.pContent.Controls.Add(this.tlpLanguage);
            this.pContent.Controls.Add(this.tlpWebfilter);
            this.pContent.Controls.Add(this.pStatus);
            // 
            // tlpEMail
            // 
            this.tlpEMail.Name = "tlpEMail";
            this.tlpEMail.Location = new System.Drawing.Point(30, 198);
            this.tlpEMail.Size = new System.Drawing.Size(360, 150);
            this.tlpEMail.RowCount = 4;
            this.tlpEMail.ColumnCount = 1;
            this.tlpEMail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpEMail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpEMail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpEMail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpEMail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpEMail.Controls.Add(this.lEmail, 0, 0);
            this.tlpEMail.Controls.Add(this.lEmailInfo, 0, 1);
            this.tlpEMail.Controls.Add(this.lSpamFilterSettings, 0, 2);
            this.tlpEMail.Controls.Add(this.lVirusFilterSettings, 0, 3);
            this.tlpEMail.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lEmail
            // 
            this.lEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lEmail.BackColor = DORLERIAStyle.White;
            this.lEmail.Font = DORLERIAStyle.TitleFont;
            this.lEmail.Name = "lEmail";
            this.lEmail.TabIndex = 20;
            this.lEmail.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lEmail.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lEmailInfo
            // 
            this.lEmailInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lEmailInfo.Name = "lEmailInfo";
            this.lEmailInfo.TabIndex = 24;
            this.lEmailInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lVirusFilterSettings
            // 
            this.lVirusFilterSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lVirusFilterSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lVirusFilterSettings.Name = "lVirusFilterSettings";
            this.lVirusFilterSettings.TabIndex = 33;
            this.lVirusFilterSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lVirusFilterSettings.DrawArrow = true;
            this.lVirusFilterSettings.Click += new System.EventHandler(this.lVirusFilterSettings_Click);
            // 
            // lSpamFilterSettings
            // 
            this.lSpamFilterSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSpamFilterSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lSpamFilterSettings.Name = "lSpamFilterStettings";
            this.lSpamFilterSettings.TabIndex = 32;
            this.lSpamFilterSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lSpamFilterSettings.DrawArrow = true;
            this.lSpamFilterSettings.Click += new System.EventHandler(this.lSpamFilterSettings_Click);
            // 
            // tlpWebfilter
            // 
            this.tlpWebfilter.Name = "tlpWebfilter";
            this.tlpWebfilter.Location = new System.Drawing.Point(510, 198);
            this.tlpWebfilter.Size = new System.Drawing.Size(380, 220);
            this.tlpWebfilter.RowCount = 6;
            this.tlpWebfilter.ColumnCount = 1;
            this.tlpWebfilter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpWebfilter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpWebfilter.Controls.Add(this.lWebfilter, 0, 0);
            this.tlpWebfilter.Controls.Add(this.lWebfilterInfo, 0, 1);
            this.tlpWebfilter.Controls.Add(this.lWebfilterBlackWhiteListSettings, 0, 2);
            this.tlpWebfilter.Controls.Add(this.lWebfilterTimeMangement, 0, 3);
            this.tlpWebfilter.Controls.Add(this.lWebfilterOnOff, 0, 4);
            this.tlpWebfilter.Controls.Add(this.lWebfilterPassword, 0, 5);
            this.tlpWebfilter.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lWebfilter
            // 
            this.lWebfilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilter.BackColor = DORLERIAStyle.White;
            this.lWebfilter.Font = DORLERIAStyle.TitleFont;
            this.lWebfilter.Name = "lWebfilter";
            this.lWebfilter.Size = new System.Drawing.Size(390, 60);
            this.lWebfilter.TabIndex = 21;
            this.lWebfilter.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lWebfilter.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lWebfilterInfo
            // 
            this.lWebfilterInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilterInfo.Location = new System.Drawing.Point(557, 192);
            this.lWebfilterInfo.Name = "lWebfilterInfo";
            this.lWebfilterInfo.Size = new System.Drawing.Size(406, 30);
            this.lWebfilterInfo.TabIndex = 25;
            this.lWebfilterInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lWebfilterBlackWhiteListSettings
            // 
            this.lWebfilterBlackWhiteListSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilterBlackWhiteListSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lWebfilterBlackWhiteListSettings.Name = "lWebfilterBlackWhiteListSettings";
            this.lWebfilterBlackWhiteListSettings.TabIndex = 39;
            this.lWebfilterBlackWhiteListSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lWebfilterBlackWhiteListSettings.DrawArrow = true;
            this.lWebfilterBlackWhiteListSettings.Click += new System.EventHandler(this.lWebfilterBlackWhiteListSettings_Click);
            // 
            // lWebfilterTimeMangement
            // 
            this.lWebfilterTimeMangement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilterTimeMangement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lWebfilterTimeMangement.Name = "lWebfilterTimeMangement";
            this.lWebfilterTimeMangement.Size = new System.Drawing.Size(209, 13);
            this.lWebfilterTimeMangement.TabIndex = 40;
            this.lWebfilterTimeMangement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lWebfilterTimeMangement.DrawArrow = true;
            this.lWebfilterTimeMangement.Click += new System.EventHandler(this.lWebfilterTimeMangement_Click);
            // 
            // lWebfilterOnOff
            // 
            this.lWebfilterOnOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilterOnOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lWebfilterOnOff.Name = "lWebfilterOnOff";
            this.lWebfilterOnOff.TabIndex = 43;
            this.lWebfilterOnOff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lWebfilterOnOff.DrawArrow = true;
            this.lWebfilterOnOff.Click += new System.EventHandler(this.lWebfilterOnOff_Click);
            // 
            // lWebfilterPassword
            // 
            this.lWebfilterPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWebfilterPassword.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lWebfilterPassword.Name = "lWebfilterPassword";
            this.lWebfilterPassword.TabIndex = 44;
            this.lWebfilterPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lWebfilterPassword.DrawArrow = true;
            this.lWebfilterPassword.Click += new System.EventHandler(this.lWebfilterPassword_Click);
            // 
            // tlpStatistics
            // 
            this.tlpStatistics.Name = "tlpStatistics";
            this.tlpStatistics.Location = new System.Drawing.Point(510, 30);
            this.tlpStatistics.Size = new System.Drawing.Size(380, 120);
            this.tlpStatistics.RowCount = 3;
            this.tlpStatistics.ColumnCount = 1;
            this.tlpStatistics.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpStatistics.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpStatistics.Controls.Add(this.lStatistics, 0, 0);
            this.tlpStatistics.Controls.Add(this.lStatisticsInfo, 0, 1);
            this.tlpStatistics.Controls.Add(this.lShowStatistics, 0, 2);
            this.tlpStatistics.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lStatistics
            // 
            this.lStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lStatistics.BackColor = DORLERIAStyle.White;
            this.lStatistics.Font = DORLERIAStyle.TitleFont;
            this.lStatistics.Name = "lStatistics";
            this.lStatistics.TabIndex = 19;
            this.lStatistics.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lStatistics.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lStatisticsInfo
            // 
            this.lStatisticsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lStatisticsInfo.Name = "lStatisticsInfo";
            this.lStatisticsInfo.Size = new System.Drawing.Size(406, 30);
            this.lStatisticsInfo.TabIndex = 23;
            this.lStatisticsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lShowStatistics
            // 
            this.lShowStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lShowStatistics.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lShowStatistics.Name = "lShowStatistics";
            this.lShowStatistics.TabIndex = 36;
            this.lShowStatistics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lShowStatistics.DrawArrow = true;
            this.lShowStatistics.Click += new System.EventHandler(this.lShowStatistics_Click);
            // 
            // tlpSettings
            // 
            this.tlpSettings.Name = "tlpSettings";
            this.tlpSettings.Location = new System.Drawing.Point(30, 30);
            this.tlpSettings.Size = new System.Drawing.Size(360, 120);
            this.tlpSettings.RowCount = 3;
            this.tlpSettings.ColumnCount = 1;
            this.tlpSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpSettings.Controls.Add(this.lSecuritySettings, 0, 0);
            this.tlpSettings.Controls.Add(this.lSecuritySettingsInfo, 0, 1);
            this.tlpSettings.Controls.Add(this.lChangeSettings, 0, 2);
            this.tlpSettings.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lSecuritySettings
            // 
            this.lSecuritySettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSecuritySettings.BackColor = DORLERIAStyle.White;
            this.lSecuritySettings.Font = DORLERIAStyle.TitleFont;
            this.lSecuritySettings.Name = "lSecuritySettings";
            this.lSecuritySettings.TabIndex = 18;
            this.lSecuritySettings.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lSecuritySettings.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lSecuritySettingsInfo
            // 
            this.lSecuritySettingsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSecuritySettingsInfo.Name = "lSecuritySettingsInfo";
            this.lSecuritySettingsInfo.TabIndex = 22;
            this.lSecuritySettingsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lChangeSettings
            // 
            this.lChangeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lChangeSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lChangeSettings.Name = "lChangeSettings";
            this.lChangeSettings.TabIndex = 28;
            this.lChangeSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lChangeSettings.DrawArrow = true;
            this.lChangeSettings.Click += new System.EventHandler(this.lChangeSettings_Click);
            // 
            // tlpLanguage
            // 
            this.tlpLanguage.Name = "tlpLanguage";
            this.tlpLanguage.Location = new System.Drawing.Point(30, 198);
            this.tlpLanguage.Size = new System.Drawing.Size(360, 120);
            this.tlpLanguage.RowCount = 3;
            this.tlpLanguage.ColumnCount = 1;
            this.tlpLanguage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLanguage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpLanguage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpLanguage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpLanguage.Controls.Add(this.lLanguageSettings, 0, 0);
            this.tlpLanguage.Controls.Add(this.lLanguageSettingsInfo, 0, 1);
            this.tlpLanguage.Controls.Add(this.lChangeLanguage, 0, 2);
            this.tlpLanguage.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lLanguageSettings
            // 
            this.lLanguageSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLanguageSettings.BackColor = DORLERIAStyle.White;
            this.lLanguageSettings.Font = DORLERIAStyle.TitleFont;
            this.lLanguageSettings.Name = "lLanguageSettings";
            this.lLanguageSettings.TabIndex = 18;
            this.lLanguageSettings.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lLanguageSettings.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lLanguageSettingsInfo
            // 
            this.lLanguageSettingsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLanguageSettingsInfo.Name = "lLanguageSettingsInfo";
            this.lLanguageSettingsInfo.TabIndex = 22;
            this.lLanguageSettingsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lChangeLanguage
            // 
            this.lChangeLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lChangeLanguage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lChangeLanguage.Name = "lChangeLanguage";
            this.lChangeLanguage.TabIndex = 28;
            this.lChangeLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lChangeLanguage.DrawArrow = true;
            this.lChangeLanguage.Click += new System.EventHandler(this.lChangeLanguage_Click);
            // 
            // tlpLogs
            // 
            this.tlpLogs.Name = "tlpLogs";
            this.tlpLogs.Location = new System.Drawing.Point(510, 30);
            this.tlpLogs.Size = new System.Drawing.Size(380, 120);
            this.tlpLogs.RowCount = 3;
            this.tlpLogs.ColumnCount = 1;
            this.tlpLogs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLogs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpLogs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 55F));
            this.tlpLogs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpLogs.Controls.Add(this.lLogs, 0, 0);
            this.tlpLogs.Controls.Add(this.lLogsInfo, 0, 1);
            this.tlpLogs.Controls.Add(this.lLogDialog, 0, 2);
            this.tlpLogs.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tlp_CellPaint);
            // 
            // lLogs
            // 
            this.lLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLogs.BackColor = DORLERIAStyle.White;
            this.lLogs.Font = DORLERIAStyle.TitleFont;
            this.lLogs.Name = "lLogs";
            this.lLogs.TabIndex = 19;
            this.lLogs.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lLogs.Margin = new System.Windows.Forms.Padding(1);
            // 
            // lLogsInfo
            // 
            this.lLogsInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLogsInfo.Name = "lLogsInfo";
            this.lLogsInfo.Size = new System.Drawing.Size(406, 30);
            this.lLogsInfo.TabIndex = 23;
            this.lLogsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lLogDialog
            // 
            this.lLogDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lLogDialog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lLogDialog.Name = "lLogDialog";
            this.lLogDialog.TabIndex = 36;
            this.lLogDialog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lLogDialog.DrawArrow = true;
            this.lLogDialog.Click += new System.EventHandler(this.lLogDialog_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Size = new System.Drawing.Size(964, 380);
            this.webBrowser.Location = new System.Drawing.Point(30, 132);
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.ScrollBarsEnabled = true;
            this.webBrowser.WebBrowserShortcutsEnabled = true;
            this.webBrowser.Visible = false;
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            // 
            // pStatus
            // 
            this.pStatus.Location = new System.Drawing.Point(45, 450);
            this.pStatus.Size = new System.Drawing.Size(400, 50);
            this.pStatus.Controls.Add(this.lStatus);
            this.pStatus.Controls.Add(this.pbStatus);
            // 
            // pbStatus
            // 
            this.pbStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(50, 50);
            this.pbStatus.TabIndex = 45;
            this.pbStatus.TabStop = false;
            // 
            // lStatus
            // 
            this.lStatus.AntiAliasingText = "lStatus";
            this.lStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(350, 50);
            this.lStatus.TabIndex = 46;
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lStatus.Font = DORLERIAStyle.StatusTxtFont;
            // 
            // MainSettings
            // 
            this.Controls.Add(this.bcHistory);
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.webBrowser);
            this.Name = "CMainSettings";
            this.Size = new System.Drawing.Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            this.BackColor = DORLERIAStyle.BackgroundGrey;
            ((System.ComponentModel.ISupportInitialize)(this.pbStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
