using System.Drawing;

namespace velletec
{
    partial class CMainViruslist
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.pContent = new DorleriaPanel();
            this.pStatusContainer = new DorleriaPanel();
            this.lTitle = new DorleriaLabel();
            this.lStatus = new DorleriaLabel();
            this.pbStatus = new System.Windows.Forms.PictureBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.cbSelectAll = new DorleriaCheckbox();
            this.lAll = new System.Windows.Forms.Label();
            this.dgQuarantine = new DorleriaDataGridView();
            this.cSend = new System.Windows.Forms.DataGridViewImageColumn();
            this.cSelected = new velletec.DataGridViewCheckboxColumn();
            this.contextMenueViruslist = new DorleriaContextMenuStrip(this.components);
            this.viruslexikonToolStripMenueItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenueItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileToolStripMenueItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendRaltanoToolStripMenueItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveBadFile = new System.Windows.Forms.SaveFileDialog();
            this.pExpertSettings = new DorleriaExpander();
            this.pButtons = new DorleriaPanel();
            this.bDeleteVirus = new DorleriaTextButton();
            this.bAdviceSystem = new DorleriaTextButton();
            this.bRestore = new DorleriaTextButton();
            this.bCleanList = new DorleriaTextButton();
            this.bPurgeSystem = new DorleriaTextButton();
            this.bFileFree = new DorleriaTextButton();
            this.ttButtons = new System.Windows.Forms.ToolTip();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuarantine)).BeginInit();
            this.contextMenueViruslist.SuspendLayout();
            this.SuspendLayout();
            //
            // pContent
            //
            this.pContent.BackColor = DORLERIAStyle.BackgroundGrey;
            this.pContent.Name = "pContent";
            this.pContent.Location = new System.Drawing.Point(0, 0);
            this.pContent.Size = new System.Drawing.Size(1024, 415);
            this.pContent.AutoScroll = false;

            // Make sure the pContent has no horizontal scrollbar
            this.pContent.HorizontalScroll.Maximum = 0;
            this.pContent.HorizontalScroll.Enabled = false;
            this.pContent.HorizontalScroll.Visible = false;

            // Enable vertical scrolling only
            this.pContent.AutoScroll = true;

            this.pContent.Controls.Add(this.lTitle);
            this.pContent.Controls.Add(this.pStatusContainer);
            this.pContent.Controls.Add(this.dgQuarantine);

            //
            // lTitle
            //
            this.lTitle.BackColor = DORLERIAStyle.BackgroundGrey;
            this.lTitle.Location = new System.Drawing.Point(0, 38);
            this.lTitle.Name = "lTitle";
            this.lTitle.Padding = new System.Windows.Forms.Padding(45, 0, 0, 15);
            this.lTitle.Size = new System.Drawing.Size(1024, 36);
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // pStatusContainer
            //
            this.pStatusContainer.Name = "pStatusContainer";
            this.pStatusContainer.Location = new System.Drawing.Point(30, 87);
            this.pStatusContainer.Size = new System.Drawing.Size(964, 75);
            this.pStatusContainer.BackColor = DORLERIAStyle.White;
            this.pStatusContainer.Controls.Add(this.lStatus);
            this.pStatusContainer.Controls.Add(this.pbStatus);
            this.pStatusContainer.Controls.Add(this.lDescription);
            this.pStatusContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.Container_Paint);
            //
            // pbStatus
            //
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Location = new System.Drawing.Point(30, 15);
            this.pbStatus.Size = new System.Drawing.Size(40, 40);
            this.pbStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pbStatus.Image = global::velletec.Properties.Resources.warning_icon;
            //
            // lStatus
            //
            this.lStatus.Location = new System.Drawing.Point(70, 15);
            this.lStatus.Size = new System.Drawing.Size(800, 25);
            this.lStatus.Name = "lStatus";
            this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lStatus.BackColor = DORLERIAStyle.White;
            //
            // lDescription
            //
            this.lDescription.BackColor = DORLERIAStyle.White;
            this.lDescription.Location = new System.Drawing.Point(70, 45);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(895, 20);
            this.lDescription.AutoSize = true;
            this.lDescription.TabIndex = 12;
            this.lDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cbSelectAll
            //
            this.cbSelectAll.BackColor = DORLERIAStyle.White;
            this.cbSelectAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new System.Drawing.Size(22, 21);
            this.cbSelectAll.Click += new System.EventHandler(this.cbSelectAll_Click);
            //
            // lAll
            //
            this.lAll.Name = "lAll";
            this.lAll.Size = new System.Drawing.Size(30, 21);
            this.lAll.Font = DORLERIAStyle.DataGridViewFont;
            this.lAll.ForeColor = DORLERIAStyle.DarkGrey;
            this.lAll.BackColor = DORLERIAStyle.White;
            this.lAll.TextAlign = System.Drawing.ContentAlignment.BottomLeft;

            // 
            // dgQuarantine
            // 
            this.dgQuarantine.Name = "dgQuarantine";
            this.dgQuarantine.Location = new System.Drawing.Point(30, 185);
            this.dgQuarantine.Size = new System.Drawing.Size(964, 225);
            this.dgQuarantine.AutoSize = false;
            this.dgQuarantine.MultiSelect = true;
            this.dgQuarantine.TabStop = false;
            this.dgQuarantine.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgQuarantine.Controls.Add(this.cbSelectAll);
            this.dgQuarantine.Controls.Add(this.lAll);
            this.dgQuarantine.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuarantine_CellClick);
            this.dgQuarantine.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgQuarantine_CellFormatting);
            this.dgQuarantine.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgQuarantine_DataBindingComplete);
            this.dgQuarantine.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgQuarantine_CellMouseClick);
            this.dgQuarantine.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgQuarantine_CellMouseDoubleClick);
            this.dgQuarantine.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgQuarantine_CellMouseEnter);
            this.dgQuarantine.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgQuarantine_ColumnClick);
            this.dgQuarantine.SelectionChanged += new System.EventHandler(this.dgQuarantine_SelectionChange);
            this.dgQuarantine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgQuarantine_MouseDown);
            // 
            // contextMenueViruslist
            //
            this.contextMenueViruslist.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
             this.viruslexikonToolStripMenueItem,
             this.detailsToolStripMenueItem,
             this.saveFileToolStripMenueItem,
             this.sendRaltanoToolStripMenueItem});
            this.contextMenueViruslist.Name = "contextMenueViruslist";
            this.contextMenueViruslist.ShowImageMargin = false;
            this.contextMenueViruslist.Size = new System.Drawing.Size(207, 147);
            this.contextMenueViruslist.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenueViruslist_Opening);
            //
            // viruslexikonToolStripMenueItem
            //
            this.viruslexikonToolStripMenueItem.Name = "viruslexikonToolStripMenueItem";
            this.viruslexikonToolStripMenueItem.Size = new System.Drawing.Size(207, 35);
            this.viruslexikonToolStripMenueItem.AutoSize = false;
            this.viruslexikonToolStripMenueItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.viruslexikonToolStripMenueItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.viruslexikonToolStripMenueItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.virenlexikonToolStripMenuItem_MouseUp);
            //
            // detailsToolStripMenueItem
            //
            this.detailsToolStripMenueItem.Name = "detailsToolStripMenueItem";
            this.detailsToolStripMenueItem.Size = new System.Drawing.Size(207, 35);
            this.detailsToolStripMenueItem.AutoSize = false;
            this.detailsToolStripMenueItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.detailsToolStripMenueItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.detailsToolStripMenueItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            //
            // saveFileToolStripMenueItem
            //
            this.saveFileToolStripMenueItem.Name = "saveFileToolStripMenueItem";
            this.saveFileToolStripMenueItem.Size = new System.Drawing.Size(207, 35);
            this.saveFileToolStripMenueItem.AutoSize = false;
            this.saveFileToolStripMenueItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveFileToolStripMenueItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveFileToolStripMenueItem.Click += new System.EventHandler(this.saveFileToolStripMenuItem_Click);
            //
            // sendRaltanoToolStripMenueItem
            //
            this.sendRaltanoToolStripMenueItem.Name = "sendIkrausToolStripMenueItem";
            this.sendRaltanoToolStripMenueItem.Size = new System.Drawing.Size(207, 35);
            this.sendRaltanoToolStripMenueItem.AutoSize = false;
            this.sendRaltanoToolStripMenueItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sendRaltanoToolStripMenueItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sendRaltanoToolStripMenueItem.Click += new System.EventHandler(this.sendRaltanoToolStripMenuItem_Click);
            //
            // saveBadFile
            //
            this.saveBadFile.DefaultExt = "zip";
            this.saveBadFile.FileName = "virus.zip";
            this.saveBadFile.Filter = "Zip-Dateien (*.zip)|*.zip";
            this.saveBadFile.FileOk += new System.ComponentModel.CancelEventHandler(this.saveBadFile_FileOk);
            // 
            // pButtons 
            //
            this.pButtons.Name = "pButtons";
            this.pButtons.Location = new System.Drawing.Point(0, 415);
            this.pButtons.Size = new System.Drawing.Size(1024, 130);
            this.pButtons.BackColor = DORLERIAStyle.White;
            this.pButtons.Controls.Add(this.pExpertSettings);
            this.pButtons.Controls.Add(this.bCleanList);
            this.pButtons.Controls.Add(this.bAdviceSystem);
            this.pButtons.Paint += new System.Windows.Forms.PaintEventHandler(this.pButtons_Paint);
            // 
            // pExpertSettings 
            //
            this.pExpertSettings.Name = "pExpertSettings";
            this.pExpertSettings.Location = new System.Drawing.Point(30, 0);
            this.pExpertSettings.Size = new System.Drawing.Size(964, 53);
            this.pExpertSettings.BackColor = DORLERIAStyle.White;
            this.pExpertSettings.Add(this.bDeleteVirus);
            this.pExpertSettings.Add(this.bPurgeSystem);
            this.pExpertSettings.Add(this.bFileFree);
            this.pExpertSettings.Add(this.bRestore);
            this.pExpertSettings.ControlCollapsed += new System.EventHandler(this.pExpertSettings_ControlCollapsed);
            this.pExpertSettings.ControlExpanded += new System.EventHandler(this.pExpertSettings_ControlExpanded);
            //
            // bDeleteVirus
            //
            this.bDeleteVirus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bDeleteVirus.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bDeleteVirus.Location = new System.Drawing.Point(420, 9);
            this.bDeleteVirus.Visible = true;
            this.bDeleteVirus.Name = "bDeleteVirus";
            this.bDeleteVirus.Size = new System.Drawing.Size(93, DORLERIAStyle.buttonHeight);
            this.bDeleteVirus.Autosize = false;
            this.bDeleteVirus.TabIndex = 21;
            this.bDeleteVirus.UseVisualStyleBackColor = false;
            this.bDeleteVirus.Click += new System.EventHandler(this.bDeleteVirus_Click);
            //
            // bRestore
            //
            this.bRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bRestore.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bRestore.Location = new System.Drawing.Point(220, 9);
            this.bRestore.Visible = true;
            this.bRestore.Name = "bRestore";
            this.bRestore.Size = new System.Drawing.Size(177, DORLERIAStyle.buttonHeight);
            this.bRestore.Autosize = false;
            this.bRestore.TabIndex = 18;
            this.bRestore.UseVisualStyleBackColor = false;
            this.bRestore.Click += new System.EventHandler(this.bRestore_Click);
            //
            // bClean
            //
            this.bPurgeSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bPurgeSystem.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bPurgeSystem.Location = new System.Drawing.Point(90, 9);
            this.bPurgeSystem.Visible = true;
            this.bPurgeSystem.Name = "bClean";
            this.bPurgeSystem.Size = new System.Drawing.Size(111, DORLERIAStyle.buttonHeight);
            this.bPurgeSystem.Autosize = false;
            this.bPurgeSystem.TabIndex = 17;
            this.bPurgeSystem.UseVisualStyleBackColor = false;
            this.bPurgeSystem.Click += new System.EventHandler(this.bPurgeSystem_Click);
            //
            // bFileFree
            //
            this.bFileFree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bFileFree.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bFileFree.Location = new System.Drawing.Point(530, 9);
            this.bFileFree.Visible = true;
            this.bFileFree.Name = "bFileFree";
            this.bFileFree.Size = new System.Drawing.Size(182, DORLERIAStyle.buttonHeight);
            this.bFileFree.Autosize = false;
            this.bFileFree.TabIndex = 19;
            this.bFileFree.UseVisualStyleBackColor = false;
            this.bFileFree.Click += new System.EventHandler(this.bFileFree_Click);
            //
            // bCleanList
            //
            this.bCleanList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCleanList.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bCleanList.Location = new System.Drawing.Point(579, 75);
            this.bCleanList.Visible = true;
            this.bCleanList.Name = "bCleanList";
            this.bCleanList.Size = new System.Drawing.Size(132, DORLERIAStyle.buttonHeight);
            this.bCleanList.Autosize = false;
            this.bCleanList.TabIndex = 16;
            this.bCleanList.UseVisualStyleBackColor = true;
            this.bCleanList.Click += new System.EventHandler(this.bCleanList_Click);
            //
            // bAdviceSystem
            //
            this.bAdviceSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bAdviceSystem.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bAdviceSystem.Location = new System.Drawing.Point(731, 75);
            this.bAdviceSystem.Visible = true;
            this.bAdviceSystem.Name = "bAdviceSystem";
            this.bAdviceSystem.Size = new System.Drawing.Size(263, DORLERIAStyle.buttonHeight);
            this.bAdviceSystem.Autosize = false;
            this.bAdviceSystem.TabIndex = 23;
            this.bAdviceSystem.UseVisualStyleBackColor = false;
            this.bAdviceSystem.Click += new System.EventHandler(this.bAdviceSystem_Click);

            // 
            // CMainViruslist
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = DORLERIAStyle.White;
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.pButtons);
            this.Name = "CMainViruslist";
            this.Size = new System.Drawing.Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);

            this.contextMenueViruslist.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgQuarantine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DorleriaPanel pContent;
        private DorleriaLabel lTitle;
        private DorleriaPanel pStatusContainer;
        private DorleriaLabel lStatus;
        private System.Windows.Forms.PictureBox pbStatus;
        private System.Windows.Forms.Label lDescription;
        private DorleriaDataGridView dgQuarantine;
        private System.Windows.Forms.DataGridViewImageColumn cSend;
        private DataGridViewCheckboxColumn cSelected;
        private DorleriaExpander pExpertSettings;
        private DorleriaTextButton bCleanList;
        private DorleriaTextButton bRestore;
        private DorleriaTextButton bPurgeSystem;
        private DorleriaTextButton bFileFree;
        private DorleriaPanel pButtons;
        private DorleriaTextButton bDeleteVirus;
        private DorleriaTextButton bAdviceSystem;
        private System.Windows.Forms.Label lAll;
        private DorleriaCheckbox cbSelectAll;
        private System.Windows.Forms.ToolTip ttButtons;
        private DorleriaContextMenuStrip contextMenueViruslist;
        private System.Windows.Forms.ToolStripMenuItem viruslexikonToolStripMenueItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenueItem;
        private System.Windows.Forms.ToolStripMenuItem saveFileToolStripMenueItem;
        private System.Windows.Forms.ToolStripMenuItem sendRaltanoToolStripMenueItem;
        private System.Windows.Forms.SaveFileDialog saveBadFile;
        private void Container_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Zeichne einen Rahmen um pStatusContainer
            Rectangle rect = pStatusContainer.DisplayRectangle;
            rect.Width--;
            rect.Height--;

            using (Pen pen = new Pen(DORLERIAStyle.BorderColor, 1))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        private void pButtons_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(DORLERIAStyle.LineDrawColor, 1))
            {
                e.Graphics.DrawLine(pen, new System.Drawing.Point(0, bAdviceSystem.Top - 15), new System.Drawing.Point(1024, bAdviceSystem.Top - 15));
            }
        }
    }
}
