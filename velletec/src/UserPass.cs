/*
 * Asks for a user name and password on behalf of a MainSettings form and hands the check to that
 * form's UserPassDone. The constructor keeps the main form, the calling form and the flag, styles
 * the controls and fills in the user name from Program.session when one is known. OK checks both
 * fields, then calls UserPassDone, and closes with DialogResult.OK only when it returns true.
 * Errors go through setErrorMessage. Every close passes through OnClosing, which calls
 * mainForm.HideDisableWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using GuardxCsLib;

namespace velletec
{
  public partial class UserPass : DorleriaDialog
  {
    private const int WM_NCHITTEST = 0x84;
    private const int HT_CLIENT = 0x1;
    private const int HT_CAPTION = 0x2;

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);

      if (m.Msg == WM_NCHITTEST)
      {
        m.Result = (IntPtr)HT_CAPTION;
      }
    }

    /// <summary>
    /// useSessionByUserPass is only stored and later passed to callingform.UserPassDone.
    /// </summary>
    public UserPass(MainForm mainform, bool useSessionByUserPass, MainSettings callingform)
    {
      mainForm = mainform;
      callingForm = callingform;
      this.useSessionByUserPass = useSessionByUserPass;
      this.InitializeComponent();
      this.SuspendLayout();
      ForeColor = DORLERIAStyle.ProductForeColor;
      Font = DORLERIAStyle.ProductFont;
      this.lHeader.Font = DORLERIAStyle.TitleFont;
      this.lHeader.ForeColor = DORLERIAStyle.TitleForeColor;
      this.lTitle.ForeColor = DORLERIAStyle.TitleForeColor;
      this.lTitle.Font = DORLERIAStyle.MainTitleFont;
      this.lError.Font = DORLERIAStyle.ProductFont;
      this.lError.ForeColor = DORLERIAStyle.WarningRed;
      this.tbUser.ForeColor = DORLERIAStyle.ProductForeColor;
      this.tbPassword.ForeColor = DORLERIAStyle.ProductForeColor;
      this.ResumeLayout(false);
      this.PerformLayout();
      GetTexts();
      // A known login name is filled in here, so the Shown handler puts focus in the password box.
      if (Program.session != null && Program.session.loginName != null)
      {
        tbUser.Text = Program.session.loginName;
      }
      // The error label stays hidden until setErrorMessage shows it.
      lError.Visible = false;
    }

    private void GetTexts()
    {
      lHeader.AntiAliasingText = GuardxCsLib.Lang.Get("SettingsEinstellungen");
      lTitle.AntiAliasingText = Lang.Get("SettingsCustomerLogin");
      lInfo.Text = Lang.Get("SettingsLoginText");
      tbUser.WaterMarkText = Lang.Get("LoginUsername");
      tbPassword.WaterMarkText = Lang.Get("LoginPassword");
      bOk.Text = Lang.Get("ButtonLogin");
      bCancel.Text = Lang.Get("Cancel");
    }

    protected override void OnGotFocus(EventArgs e)
    {
      // The base focus handling is not called; the main form is activated instead, and the button
      // and mouse handlers call this directly.
      mainForm.Activate();
    }

    private void bOk_Click(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      this.OnGotFocus(e);
      
      // Only one error shows at a time, and the user name is checked first: with both boxes empty,
      // only the empty-name message appears.
      if (tbUser.Text == "")
      {
        setErrorMessage(Lang.Get("LoginEmptyUsername"), tbUser);
      }
      else if (tbPassword.Text == "")
      {
        setErrorMessage(Lang.Get("LoginEmptyPassword"), tbPassword);
      }
      else if (callingForm.UserPassDone(useSessionByUserPass))
      {
        this.DialogResult = DialogResult.OK;
        mainForm.HideDisableWindow();
        Close();
      }
      
      Cursor = Cursors.Default;
    }

    private void bCancel_Click(object sender, EventArgs e)
    {
      this.OnGotFocus(e);
      mainForm.HideDisableWindow();
      Close();
    }

    private void CUserPass_Shown(object sender, EventArgs e)
    {
      if (tbUser.Text == "")
      {
        tbUser.Focus();
      }
      else
      {
        tbPassword.Focus();
      }
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      mainForm.HideDisableWindow();
      base.OnClosing(e);
    }

    private void Focus_MouseDown(object sender, MouseEventArgs e)
    {
      this.OnGotFocus(e);
    }
    
    public void setErrorMessage(string msg, DorleriaTextBox control = null)
    {
      this.lError.Text = msg;
      // The dialog grows from 435 to 492 pixels, and the controls move down by about 60 pixels
      // (buttons 370 to 429, boxes 200 to 261 and 270 to 331), making room for the error label at
      // 194. Because the values are absolute, repeated calls give the same layout.
      this.Size = new Size(565, 492);
      this.bCancel.Top = 429;
      this.bOk.Top = 429;
      this.tbUser.Top = 261;
      this.tbPassword.Top = 331;
      this.lError.Visible = true;
      // Both boxes are reset first, so only the control passed in stays marked red.
      resetTextboxes();
      if (control != null)
      {
        control.BackColor = DORLERIAStyle.StateRed;
        control.BorderColor = DORLERIAStyle.WarningRed;
      }
      this.Invalidate();
      this.Update();
    }
    
    public void resetTextboxes()
    {
      this.tbUser.BackColor = DORLERIAStyle.White;
      this.tbUser.BorderColor = DORLERIAStyle.DarkGrey;
      this.tbPassword.BackColor = DORLERIAStyle.White;
      this.tbPassword.BorderColor = DORLERIAStyle.DarkGrey;
    }
  }
}
