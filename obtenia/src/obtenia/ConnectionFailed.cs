/*
 * Modal notice for a missing connection; its one button returns DialogResult.Retry, which
 * ConnectionSelector.CheckConnection takes as a request to check again.
 */
using velletec;
using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace obtenia
{
    public partial class ConnectionFailed : A1Dialog
    {
        public ConnectionFailed()
        {
            InitializeComponent();
            lHeaderText.Font = DORLERIAStyle.MainHeaderFont;
            bRetry.Font = DORLERIAStyle.ButtonFontBold;

            // Translated texts replace the designer strings, so these lines must follow
            // InitializeComponent.
            bRetry.Text = Lang.Get("Retry");
            lHeaderText.Text = Lang.Get("PleaseConnect");
            lInfoText.Text = Lang.Get("PleaseConnectInfo");
        }

        private void BRetry_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }
    }
}
