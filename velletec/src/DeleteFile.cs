/*
 * Shows a warning with two choices and reports the choice through DialogResult: the first button
 * sets Yes, the second sets No, and each then closes the dialog. The constructor creates the
 * controls, applies the product font and color, and only then loads the localized texts. WndProc
 * makes the whole window act as a drag handle.
 */
#define PLATFORM_x86
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using GuardxCsLib;

namespace velletec
{
  /// <summary>
  /// Asks how infected files are handled. Yes means back up then delete; No means delete only.
  /// </summary>
  public class DeleteFile : DorleriaDialog
  {
    #region constant variables
    /// <summary>
    /// WM_NCHITTEST asks which part of the window lies under the cursor; answering HT_CAPTION makes
    /// Windows treat that point as the title bar.
    /// </summary>
    private const int WM_NCHITTEST = 0x0084;
    private const int HT_CLIENT = 0x1;
    private const int HT_CAPTION = 0x2;
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox pbWarning;
    private System.Windows.Forms.Label lMessage;
    private DorleriaTextButton bSaveAndDelete;
    private DorleriaTextButton bDelete;

    /// <summary>
    /// Every hit test is reported as caption, so the window can be dragged from anywhere. base runs
    /// first and its result is overwritten.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);

      if (m.Msg == WM_NCHITTEST)
      {
        m.Result = (IntPtr)HT_CAPTION;
        return;
      }
    }

    public DeleteFile()
    {
      this.InitializeComponent();

      this.SuspendLayout();

      this.ForeColor = DORLERIAStyle.ProductForeColor;
      this.Font = DORLERIAStyle.ProductFont;
      
      this.ResumeLayout(false);
      this.PerformLayout();
      
      // Must follow InitializeComponent, because it writes to lMessage and both buttons, which are
      // null before that.
      GetTexts();
    }

    private void GetTexts()
    {
      this.lTitle.AntiAliasingText = Lang.Get("MainScanDetailsHinweis");
      this.lHeader.AntiAliasingText = Lang.Get("DeleteFilesDialog");
      this.lMessage.Text = Lang.Get("DeleteFilesQuery");
      this.bSaveAndDelete.Text = Lang.Get("MainViruslistSichernLoeschen");
      this.bDelete.Text = Lang.Get("MainScanLoeschen");
    }

    private void bSaveAndDelete_Click(object sender, EventArgs e)
    {
      // Set before Close so the caller of ShowDialog reads Yes.
      DialogResult = DialogResult.Yes;
      this.Close();
    }

    private void bDelete_Click(object sender, EventArgs e)
    {
      // No tells the caller of ShowDialog to delete without making a backup first.
      DialogResult = DialogResult.No;
      this.Close();
    }
    #region Komponenten-Designer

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
      this.pbWarning = new System.Windows.Forms.PictureBox();
      this.lMessage = new System.Windows.Forms.Label();
      this.bSaveAndDelete = new DorleriaTextButton();
      this.bDelete = new DorleriaTextButton();
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
      this.SuspendLayout();
      // 
      // pbWarning
      // 
      this.pbWarning.Location = new System.Drawing.Point(30, 85);
      this.pbWarning.Name = "pbWarning";
      this.pbWarning.ClientSize = new System.Drawing.Size(40, 40);
      this.pbWarning.TabIndex = 5;
      this.pbWarning.TabStop = false;
      this.pbWarning.Image = Properties.Resources.warning_icon;
      // 
      // lMessage
      // 
      this.lMessage.AutoEllipsis = true;
      this.lMessage.BackColor = System.Drawing.Color.White;
      this.lMessage.Location = new System.Drawing.Point(76, 110);
      this.lMessage.Name = "lMessage";
      this.lMessage.Size = new System.Drawing.Size(365, 40);
      this.lMessage.TabIndex = 3;
      this.lMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // bSaveAndDelete
      // 
      this.bSaveAndDelete.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bSaveAndDelete.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bSaveAndDelete.Location = new System.Drawing.Point(159, 181);
      this.bSaveAndDelete.Name = "bSaveAndDelete";
      this.bSaveAndDelete.Size = new System.Drawing.Size(167, DORLERIAStyle.buttonHeight);
      this.bSaveAndDelete.Type = velletec.DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
      this.bSaveAndDelete.TabIndex = 0;
      this.bSaveAndDelete.UseVisualStyleBackColor = false;
      this.bSaveAndDelete.Click += new System.EventHandler(this.bSaveAndDelete_Click);
      // 
      // bDelete
      // 
      this.bDelete.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.bDelete.Location = new System.Drawing.Point(346, 181);
      this.bDelete.Visible = true;
      this.bDelete.Name = "bDelete";
      this.bDelete.Size = new System.Drawing.Size(94, DORLERIAStyle.buttonHeight);
      this.bDelete.Type = velletec.DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
      this.bDelete.TabIndex = 33;
      this.bDelete.UseVisualStyleBackColor = false;
      this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
      // 
      // CDeleteScan
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) this.Close(); };
      this.ClientSize = new System.Drawing.Size(470, 241);
      this.Controls.Add(this.pbWarning);
      this.Controls.Add(this.bSaveAndDelete);
      this.Controls.Add(this.bDelete);
      this.Controls.Add(this.lMessage);
      this.Name = "CDeleteScan";
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
