namespace velletec
{
    partial class MainScan
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pContent = new velletec.DorleriaPanel();
            this.pStatusContainer = new velletec.DorleriaPanel();
            this.lTitle = new DorleriaLabel();
            this.lStatus = new DorleriaLabel();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.dgScans = new velletec.DorleriaDataGridView();
            this.btEdit = new System.Windows.Forms.DataGridViewImageColumn();
            this.btDelete = new System.Windows.Forms.DataGridViewImageColumn();
            this.lScanInfo = new System.Windows.Forms.Label();
            this.mainScanContextMenu = new velletec.DorleriaContextMenuStrip(this.components);
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bScanAdd = new velletec.DorleriaTextButton();
            this.bScanNow = new velletec.DorleriaTextButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgScans)).BeginInit();
            this.mainScanContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pContent
            // 
            this.pContent.BackColor = DORLERIAStyle.BackgroundGrey;
            this.pContent.Name = "pContent";
            this.pContent.Location = new System.Drawing.Point(0, 0);
            this.pContent.Size = new System.Drawing.Size(1024, 470);
            this.pContent.AutoScroll = false;
            this.pContent.HorizontalScroll.Maximum = 0;
            this.pContent.HorizontalScroll.Enabled = false;
            this.pContent.HorizontalScroll.Visible = false;
            this.pContent.AutoScroll = true;
            this.pContent.Controls.Add(this.lTitle);
            this.pContent.Controls.Add(this.pStatusContainer);
            this.pContent.Controls.Add(this.dgScans);
            // 
            // lTitle
            // 
            this.lTitle.BackColor = this.pContent.BackColor;
            this.lTitle.Location = new System.Drawing.Point(0, 38);
            this.lTitle.Name = "lTitle";
            this.lTitle.Padding = new System.Windows.Forms.Padding(45, 0, 0, 15);
            this.lTitle.Size = new System.Drawing.Size(1024, 36);
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pStatusContainer
            // 
            this.pStatusContainer.Name = "pStatusContainer";
            this.pStatusContainer.Location = new System.Drawing.Point(30, 87);
            this.pStatusContainer.Size = new System.Drawing.Size(964, 75);
            this.pStatusContainer.BackColor = DORLERIAStyle.White;
            this.pStatusContainer.Controls.Add(this.lStatus);
            this.pStatusContainer.Controls.Add(this.pbStatus);
            this.pStatusContainer.Controls.Add(this.lScanInfo);
            this.pStatusContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.pStatusContainer_Paint);
            // 
            // lStatus
            // 
            this.lStatus.Location = new System.Drawing.Point(75, 15);
            this.lStatus.Size = new System.Drawing.Size(800, 25);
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
            this.pbStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pbStatus.BackColor = this.pStatusContainer.BackColor;
            this.pbStatus.Image = global::velletec.Properties.Resources.warning_icon;
            // 
            // lScanInfo
            // 
            this.lScanInfo.Name = "lScanInfo";
            this.lScanInfo.Location = new System.Drawing.Point(75, 45);
            this.lScanInfo.Size = new System.Drawing.Size(750, 20);
            this.lScanInfo.BackColor = this.pStatusContainer.BackColor;
            this.lScanInfo.TabIndex = 2;
            this.lScanInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgScans
            // 
            this.dgScans.Location = new System.Drawing.Point(30, 185);
            this.dgScans.Name = "dgScans";
            this.dgScans.Size = new System.Drawing.Size(964, 280);
            this.dgScans.TabIndex = 0;
            this.dgScans.AutoSize = false;
            this.dgScans.MultiSelect = false;
            this.dgScans.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgScans.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgScans_CellClick);
            this.dgScans.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgScans_CellFormatting);
            this.dgScans.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgScans_DataBindingComplete);
            this.dgScans.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgScans_CellMouseClick);
            this.dgScans.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgScans_CellMouseDoubleClick);
            this.dgScans.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgScans_CellMouseEnter);
            this.dgScans.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgScans_ColumnClick);
            this.dgScans.SelectionChanged += new System.EventHandler(this.dgScans_SelectionChanged);
            this.dgScans.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgScans_MouseDown);
            this.dgScans.Paint += new System.Windows.Forms.PaintEventHandler(this.dgScans.PaintJoinedColumns);
            this.dgScans.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgScans_KeyDown);
            this.dgScans.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgScans_CellPainting);
            // 
            // mainScanContextMenu
            // 
            this.mainScanContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.löschenToolStripMenuItem,
            this.bearbeitenToolStripMenuItem});
            this.mainScanContextMenu.Name = "mainScanContextMenu";
            this.mainScanContextMenu.ShowImageMargin = false;
            this.mainScanContextMenu.Size = new System.Drawing.Size(207, 215);
            this.mainScanContextMenu.AutoSize = false;
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.startToolStripMenuItem.AutoSize = false;
            this.startToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.startToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startToolStripMenuItem_MouseDown);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.stopToolStripMenuItem.AutoSize = false;
            this.stopToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.stopToolStripMenuItem_MouseDown);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.detailsToolStripMenuItem.AutoSize = false;
            this.detailsToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.detailsToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.detailsToolStripMenuItem_MouseDown);
            // 
            // löschenToolStripMenuItem
            // 
            this.löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            this.löschenToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.löschenToolStripMenuItem.AutoSize = false;
            this.löschenToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.löschenToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.löschenToolStripMenuItem_MouseDown);
            // 
            // bearbeitenToolStripMenuItem
            // 
            this.bearbeitenToolStripMenuItem.Name = "bearbeitenToolStripMenuItem";
            this.bearbeitenToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.bearbeitenToolStripMenuItem.AutoSize = false;
            this.bearbeitenToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bearbeitenToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bearbeitenToolStripMenuItem_MouseDown);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(207, 35);
            this.pauseToolStripMenuItem.AutoSize = false;
            this.pauseToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pauseToolStripMenuItem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pauseToolStripMenuItem_MouseDown);

            // 
            // bScanAdd
            // 
            this.bScanAdd.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bScanAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bScanAdd.Location = new System.Drawing.Point(30, 488);
            this.bScanAdd.Visible = true;
            this.bScanAdd.Name = "bScanAdd";
            this.bScanAdd.Size = new System.Drawing.Size(241, DORLERIAStyle.buttonHeight);
            this.bScanAdd.Autosize = false;
            this.bScanAdd.TabIndex = 4;
            this.bScanAdd.UseVisualStyleBackColor = false;
            this.bScanAdd.Click += new System.EventHandler(this.bScanAdd_Click);
            // 
            // bScanNow
            // 
            this.bScanNow.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bScanNow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bScanNow.Location = new System.Drawing.Point(855, 488);
            this.bScanNow.Visible = true;
            this.bScanNow.Name = "bScanNow";
            this.bScanNow.Size = new System.Drawing.Size(141, DORLERIAStyle.buttonHeight);
            this.bScanNow.Autosize = false;
            this.bScanNow.TabIndex = 19;
            this.bScanNow.UseVisualStyleBackColor = true;
            this.bScanNow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.bScanNow_MouseClick);
            // 
            // MainScan
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.bScanNow);
            this.Controls.Add(this.bScanAdd);
            this.BackColor = DORLERIAStyle.White;
            this.Name = "CMainScan";
            this.Size = new System.Drawing.Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            this.mainScanContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgScans)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion

        private DorleriaPanel pContent;
        private DorleriaDataGridView dgScans;
        private System.Windows.Forms.DataGridViewImageColumn btEdit;
        private System.Windows.Forms.DataGridViewImageColumn btDelete;
        private System.Windows.Forms.Panel pStatusContainer;
        private DorleriaLabel lTitle;
        private DorleriaLabel lStatus;
        private System.Windows.Forms.PictureBox pbStatus;
        private System.Windows.Forms.Label lScanInfo;
        private DorleriaTextButton bScanAdd;
        private DorleriaContextMenuStrip mainScanContextMenu;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private DorleriaTextButton bScanNow;
    }
}
