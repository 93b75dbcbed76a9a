/*
 * Shows a localized notice with a header, a title, a message and one cancel button, and lets the
 * user drag the window by its background. Closing it by the button or by any other way calls
 * Program.mainForm.HideDisableWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
  public partial class SettingsWait : DorleriaDialog
  {
    private const int WM_NCHITTEST = 0x84;
    private const int HT_CLIENT = 0x1;
    private const int HT_CAPTION = 0x2;

    protected override void WndProc(ref Message m)
    {
      // The default handling runs first, then any hit test on the form's own surface is reported
      // as caption, so the user can drag the window from any empty spot.
      base.WndProc(ref m);

      if (m.Msg == WM_NCHITTEST)
      {
        m.Result = (IntPtr)HT_CAPTION;
      }
    }

    public SettingsWait()
    {
      // Style values are set after InitializeComponent so they replace the designer's values.
      this.InitializeComponent();
      this.SuspendLayout();
      ForeColor = DORLERIAStyle.ProductForeColor;
      Font = DORLERIAStyle.ProductFont;
      this.lTitle.Font = DORLERIAStyle.ProductFontBold;
      this.ResumeLayout(false);
      this.PerformLayout();
      GetTexts();
    }

    private void GetTexts()
    {
      lHeader.AntiAliasingText = GuardxCsLib.Lang.Get("SettingsEinstellungen");
      lTitle.Text = GuardxCsLib.Lang.Get("CustomerDataWait");
      lText.Text = GuardxCsLib.Lang.Get("SettingsWaitDialog");
      bCancel.Text = GuardxCsLib.Lang.Get("BackButton");
    }

    /// <summary>
    /// Close raises FormClosed, whose handler also calls HideDisableWindow, so this path calls it
    /// twice.
    /// </summary>
    private void bCancel_Click(object sender, EventArgs e)
    {
      this.Close();
      Program.mainForm.HideDisableWindow();
    }

    private void SettingsWait_FormClosed(object sender, FormClosedEventArgs e)
    {
      Program.mainForm.HideDisableWindow();
    }
  }
}
