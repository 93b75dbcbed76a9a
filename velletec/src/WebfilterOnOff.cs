/*
 * Confirmation dialog that switches the web filter on or off. The constructor reads the current
 * state from Program.GetDorleriaStatus into m_turnOff and picks the matching texts. bOnOff sends
 * one toggle command whichever way it goes, then closes on success or shows the matching error.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using GuardxCsLib;

namespace velletec
{
  public class WebfilterOnOff : DorleriaDialog
  {
    /// <summary>
    /// True when the filter is currently on, so the dialog offers to turn it off; it stays false if
    /// the status can't be read or parsed.
    /// </summary>
    private bool m_turnOff;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lInfo;
    private DorleriaTextButton bOnOff;
    private DorleriaTextButton bCancel;
    private PictureBox pbWarning;

    #region constant variables
    private const int WM_NCHITTEST = 0x0084;
    private const int HT_CLIENT = 0x1;
    private const int HT_CAPTION = 0x2;
    #endregion

    /// <summary>
    /// The base answers the hit test first, and the result is then overwritten as caption, so
    /// dragging any part of the dialog not covered by a child control moves the window.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);

      if (m.Msg == WM_NCHITTEST)
      {
        m.Result = (IntPtr)HT_CAPTION;
      }
    }

    public WebfilterOnOff()
    {
      this.InitializeComponent();

      this.SuspendLayout();
      this.ForeColor = DORLERIAStyle.ProductForeColor;
      this.Font = DORLERIAStyle.ProductFont;
      GetTexts();

      // On failure the texts set by GetTexts stay in place and m_turnOff remains false.
      Hashtable results = new Hashtable();
      if (!Program.GetDorleriaStatus(ref results))
      {
        this.ResumeLayout(false);
        this.PerformLayout();
        return;
      }
      try
      {
        // Example: "1" gives true and "0" gives false. A missing key converts to 0, and text that
        // isn't a number throws, is swallowed, and leaves m_turnOff false.
        Int32 status = Convert.ToInt32((string)results["p_enable_parentalcontrol"]);
        m_turnOff = Convert.ToBoolean(status);
      }
      catch
      {
      }
      if (m_turnOff)
      {
        lHeader.AntiAliasingText = Lang.Get("DisableWebfilter");
        lInfo.Text = Lang.Get("DisableWebfilterQuestion");
        bOnOff.Text = Lang.Get("WebfilterTurnOff");
        pbWarning.Visible = true;
        lTitle.Visible = true;
      }
      else
      {
        lHeader.AntiAliasingText = Lang.Get("EnableWebfilter");
        lInfo.Text = Lang.Get("EnableWebfilterInfo");
        bOnOff.Text = Lang.Get("WebfilterTurnOn");
        pbWarning.Visible = false;
        lTitle.Visible = false;
      }

      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void GetTexts()
    {
      lHeader.AntiAliasingText = Lang.Get("DisableWebfilter");
      lTitle.AntiAliasingText = Lang.Get("Caution");
      lInfo.Text = Lang.Get("DisableWebfilterQuestion");
      bOnOff.Text = Lang.Get("WebfilterTurnOff");
      bCancel.Text = Lang.Get("Cancel");
    }

    private void bCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void bOnOff_Click(object sender, EventArgs e)
    {
      // The same command serves both directions; m_turnOff only chooses which error text is shown.
      bool success = Program.SetDorleriaStatus("set_parental_onoff");
      if (success)
      {
        Close();
      }
      else
      {
        if (m_turnOff)
        {
          Messagebox msg = new Messagebox(
              Lang.Get("Webfilter"),
              Lang.Get("Error"),
              Lang.Get("DisableWebfilterError"),
              Messagebox.MessageType.Error);
          Program.mainForm.ShowDisableWindow(msg, true);
          Program.mainForm.HideDisableWindow();
        }
        else
        {
          Messagebox msg = new Messagebox(
              Lang.Get("Webfilter"),
              Lang.Get("Error"),
              Lang.Get("EnableWebfilterError"),
              Messagebox.MessageType.Error);
          Program.mainForm.ShowDisableWindow(msg, true);
          Program.mainForm.HideDisableWindow();
        }
      }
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
      this.lInfo = new System.Windows.Forms.Label();
      this.bOnOff = new DorleriaTextButton();
      this.bCancel = new DorleriaTextButton();
      this.pbWarning = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
      this.SuspendLayout();
      // 
      // pbWarning
      // 
      this.pbWarning.Image = global::velletec.Properties.Resources.warning_icon;
      this.pbWarning.Location = new System.Drawing.Point(30, 75);
      this.pbWarning.Name = "pbWarning";
      this.pbWarning.Size = new System.Drawing.Size(40, 40);
      this.pbWarning.TabIndex = 39;
      this.pbWarning.TabStop = false;
      // 
      // lInfo
      // 
      this.lInfo.BackColor = System.Drawing.Color.White;
      this.lInfo.Location = new System.Drawing.Point(30, 125);
      this.lInfo.Name = "lInfo";
      this.lInfo.Size = new System.Drawing.Size(350, 100);
      this.lInfo.TabIndex = 31;
      // 
      // bOnOff
      // 
      this.bOnOff.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bOnOff.Location = new System.Drawing.Point(250, 240);
      this.bOnOff.Visible = true;
      this.bOnOff.Name = "bOnOff";
      this.bOnOff.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
      this.bOnOff.Type = velletec.DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
      this.bOnOff.TabIndex = 0;
      this.bOnOff.UseVisualStyleBackColor = false;
      this.bOnOff.Click += new System.EventHandler(this.bOnOff_Click);
      // 
      // bCancel
      // 
      this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancel.Location = new System.Drawing.Point(110, 240);
      this.bCancel.Visible = true;
      this.bCancel.Name = "bCancel";
      this.bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
      this.bCancel.Type = velletec.DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
      this.bCancel.TabIndex = 33;
      this.bCancel.UseVisualStyleBackColor = false;
      this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
      // 
      // CKidSecurityOnOff
      // 
      this.AcceptButton = this.bOnOff;
      this.CancelButton = this.bCancel;
      this.ClientSize = new System.Drawing.Size(410, 300);
      this.Controls.Add(this.pbWarning);
      this.Controls.Add(this.bOnOff);
      this.Controls.Add(this.bCancel);
      this.Controls.Add(this.lInfo);
      this.Name = "CKidSecurityOnOff";
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
