/*
 * A dialog that shows a checkable tree of drives, folders and files and hands the user's choice
 * back through two public arrays. The Add button reads the checked paths and the tree view's
 * attribute list into PathList and AttributeList, then closes with DialogResult OK. Escape closes
 * without touching either array, so callers should read them only after an OK result. Hit testing
 * makes the whole client area drag the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
	/// <summary>
	/// Dialog for choosing exclusion paths. Callers read PathList and AttributeList once the dialog
	/// has closed.
	/// </summary>
	public class DorleriaBrowser : DorleriaDialog
	{
		private IContainer components;
		private MyBrowserTreeView DorleriaTreeView;
		private DorleriaTextButton bAdd;
		public string[] pathlist;
		public string[] attributelist;

		private const int WM_NCHITTEST = 132;
		private const int HT_CLIENT = 1;
		private const int HT_CAPTION = 2;

		[Category("PathList")]
		[Description("Liste der Ausgewählten Pfade")]
		public string[] PathList
		{
			get { return this.pathlist; }
			set
			{
				this.pathlist = value;
				this.Invalidate();
			}
		}
		[Category("AttributeList")]
		[Description("Liste der Attribute der Pathlist")]
		public string[] AttributeList
		{
			get { return this.attributelist; }
			set
			{
				this.attributelist = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Every hit test is answered with caption, so the user can drag the window from anywhere
		/// in its client area.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			base.WndProc(ref m);
			// Checked after base.WndProc has run, so the default hit-test answer is replaced
			// rather than passed on.
			if (m.Msg == WM_NCHITTEST)
			{
				m.Result = (IntPtr)HT_CAPTION;
			}
		}

		public DorleriaBrowser()
		{
			// Subscribed before InitializeComponent and removed again in Dispose.
			KeyDown += DorleriaBrowser_KeyDown_P;

			InitializeComponent();

			// Layout is suspended while the base class's header and title labels are restyled,
			// then applied once.
			SuspendLayout();
			ForeColor = DORLERIAStyle.ProductForeColor;
			Font = DORLERIAStyle.ProductFont;
            lHeader.AntiAliasingText = Lang.Get("SettingsExklusionenDateiOrdnerBrowser");
            lTitle.Visible = false;

			bAdd.Text = Lang.Get("AddTo");
			ResumeLayout(false);
			PerformLayout();
		}

		void DorleriaBrowser_KeyDown_P(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		/// <summary>
		/// Both arrays are copied from the tree view before closing. bAdd has DialogResult OK, so
		/// ShowDialog reports OK to the caller.
		/// </summary>
		private void bAdd_Click(object sender, EventArgs e)
		{
			// The walk starts from the tree's root nodes, so checked items at every level are
			// collected.
			List<string> l_pathList = this.DorleriaTreeView.GetCheckedPathList(DorleriaTreeView.Nodes);
			List<string> l_attributeList = this.DorleriaTreeView.AttributeList;
			// Both setters also invalidate the form; the arrays are assigned before Close so
			// callers find them filled.
			this.AttributeList = l_attributeList.ToArray();
			this.PathList = l_pathList.ToArray();
			Close();
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Pairs with the subscription in the constructor.
				KeyDown -= DorleriaBrowser_KeyDown_P;
			}
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DorleriaBrowser));
			this.DorleriaTreeView = new MyBrowserTreeView(true, Program.protoHelper);
			this.bAdd = new DorleriaTextButton();
			this.SuspendLayout();
			// 
			// bAdd
			// 
			this.bAdd.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
			this.bAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.bAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bAdd.Location = new System.Drawing.Point(250, 440);
			this.bAdd.Name = "bAdd";
			this.bAdd.Size = new System.Drawing.Size(130, DORLERIAStyle.buttonHeight);
			this.bAdd.Autosize = false;
			this.bAdd.TabIndex = 1;
			this.bAdd.UseVisualStyleBackColor = false;
			this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
			// 
			// DorleriaTreeView
			// 
			this.DorleriaTreeView.BackColor = System.Drawing.Color.White;
			this.DorleriaTreeView.ForeColor = System.Drawing.Color.FromArgb(20, 20, 20);
			this.DorleriaTreeView.ImageCdRom = Properties.Resources.tree_cddrive;
			this.DorleriaTreeView.ImageChecked = Properties.Resources.tree_selected;
			this.DorleriaTreeView.ImageFile = Properties.Resources.tree_file;
			this.DorleriaTreeView.ImageFloppyDisk = Properties.Resources.tree_floppy;
			this.DorleriaTreeView.ImageFolder = Properties.Resources.tree_folder;
			this.DorleriaTreeView.ImageHalfchecked = Properties.Resources.tree_selected_grey;
			this.DorleriaTreeView.ImageHardDisk = Properties.Resources.tree_harddisk;
			this.DorleriaTreeView.ImageIndex = 0;
			this.DorleriaTreeView.ImageMyComputer = Properties.Resources.tree_computer;
			this.DorleriaTreeView.ImageNetDrive = Properties.Resources.tree_harddisk;
			this.DorleriaTreeView.ImageRemovable = Properties.Resources.tree_removable;
			this.DorleriaTreeView.ImageUnchecked = Properties.Resources.tree_unselected;
			this.DorleriaTreeView.Location = new System.Drawing.Point(30, 85);
			this.DorleriaTreeView.Name = "cMyBrowserTreeView";
			this.DorleriaTreeView.SelectedImageIndex = 0;
			this.DorleriaTreeView.Size = new System.Drawing.Size(350, 320);
			this.DorleriaTreeView.TabIndex = 0;
			// 
			// CMyBrowser
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(410, 500);
			this.Controls.Add(this.bAdd);
			this.Controls.Add(this.DorleriaTreeView);
			this.Name = "CMyBrowser";
			this.ResumeLayout(false);
		}
	}
}
