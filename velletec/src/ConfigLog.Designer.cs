namespace velletec
{
    public partial class ConfigLog
    {
        private System.ComponentModel.IContainer components;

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
        
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbLogAll = new DorleriaCheckbox();
            this.cbLogfile = new DorleriaCheckbox();
            this.cbLogOverwrite = new DorleriaCheckbox();
            this.cbLogLivescan = new DorleriaCheckbox();
            this.lLogTitle = new DorleriaLabel();
            this.lLogInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lLogTitle
            // 
            this.lLogTitle.AutoEllipsis = true;
            this.lLogTitle.Location = new System.Drawing.Point(30, 30);
            this.lLogTitle.Name = "lLogTitle";
            this.lLogTitle.Size = new System.Drawing.Size(500, 30);
            this.lLogTitle.TabIndex = 4;
            //
            // lLogInfo
            //
            this.lLogInfo.AutoEllipsis = true;
            this.lLogInfo.Location = new System.Drawing.Point(30, 75);
            this.lLogInfo.Name = "lLogInfo";
            this.lLogInfo.Size = new System.Drawing.Size(570, 30);
            this.lLogInfo.AutoSize = true;
            this.lLogInfo.TabIndex = 3;
            // 
            // cbLogLivescan
            // 
            this.cbLogLivescan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbLogLivescan.Location = new System.Drawing.Point(30, 130);
            this.cbLogLivescan.Name = "cbLogLivescan";
            this.cbLogLivescan.Size = new System.Drawing.Size(400, 30);
            this.cbLogLivescan.TabIndex = 5;
            this.cbLogLivescan.UseVisualStyleBackColor = true;
            this.cbLogLivescan.Click += new System.EventHandler(this.configChanged_Click);
            // 
            // cbLogfile
            // 
            this.cbLogfile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbLogfile.Location = new System.Drawing.Point(30, 180);
            this.cbLogfile.Name = "cbLogfile";
            this.cbLogfile.Size = new System.Drawing.Size(400, 30);
            this.cbLogfile.TabIndex = 11;
            this.cbLogfile.UseVisualStyleBackColor = true;
            this.cbLogfile.Click += new System.EventHandler(this.cbLogfile_Click);
            //
            // cbLogAll
            //
            this.cbLogAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbLogAll.Location = new System.Drawing.Point(30, 230);
            this.cbLogAll.Name = "cbLogAll";
            this.cbLogAll.Size = new System.Drawing.Size(400, 30);
            this.cbLogAll.TabIndex = 12;
            this.cbLogAll.UseVisualStyleBackColor = true;
            this.cbLogAll.Click += new System.EventHandler(this.configChanged_Click);
            // 
            // cbLogOverwrite
            // 
            this.cbLogOverwrite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbLogOverwrite.Location = new System.Drawing.Point(30, 280);
            this.cbLogOverwrite.Name = "cbLogOverwrite";
            this.cbLogOverwrite.Size = new System.Drawing.Size(400, 30);
            this.cbLogOverwrite.TabIndex = 6;
            this.cbLogOverwrite.UseVisualStyleBackColor = true;
            this.cbLogOverwrite.Click += new System.EventHandler(this.configChanged_Click);
            // 
            // CConfigLog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cbLogAll);
            this.Controls.Add(this.cbLogfile);
            this.Controls.Add(this.cbLogOverwrite);
            this.Controls.Add(this.lLogInfo);
            this.Controls.Add(this.cbLogLivescan);
            this.Controls.Add(this.lLogTitle);
            this.Name = "CConfigLog";
            this.Size = new System.Drawing.Size(600, 460);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        private DorleriaCheckbox cbLogAll;
        private DorleriaCheckbox cbLogfile;
        private DorleriaCheckbox cbLogOverwrite;
        private DorleriaCheckbox cbLogLivescan;
        private DorleriaLabel lLogTitle;
        private System.Windows.Forms.Label lLogInfo;
    }
}
