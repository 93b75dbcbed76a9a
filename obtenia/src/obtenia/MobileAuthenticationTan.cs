/*
 * Takes the code sent by SMS and completes the phone activation. SendTan checks the entry, has the
 * SOAP client verify it for the stored number, and then installs the returned license key through
 * Program.SetLicenseByPipe. Only when all three steps succeed is OK returned and
 * ActivationSucceeded shown. The resend link asks for a new code for the same number, and Back
 * returns Cancel to MobileAuthentication.
 */
using velletec;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;



namespace obtenia
{
    public partial class MobileAuthenticationTan : A1Dialog
    {
        private SoapclientInterface _soapclient;
        private string _phoneNumber;

        /// <summary>
        /// The client and number come from MobileAuthentication, and the number is already in +43
        /// form, such as +436641234567. The same string replaces %1 in the info text.
        /// </summary>
        public MobileAuthenticationTan(SoapclientInterface soapclient, string phoneNumber)
        {
            _soapclient = soapclient;
            _phoneNumber = phoneNumber;
            InitializeComponent();
            lHeader.Font = DORLERIAStyle.MainHeaderFont;
            lError.ForeColor = DORLERIAStyle.WarningRed;
            lError.Font = DORLERIAStyle.WatermarkFont;
            bBack.Font = DORLERIAStyle.ButtonFontBold;
            bSend.Font = DORLERIAStyle.ButtonFontBold;
            lNoCodeReceived.Font = DORLERIAStyle.WatermarkFont;
            lSteps.Font = DORLERIAStyle.WatermarkFont;

            lHeader.Text = Lang.Get("TanHeader");
            lInfoText.Text = Lang.Get("TanInfo").Replace("%1", phoneNumber);
            bBack.Text = Lang.Get("GoBack");
            bSend.Text = Lang.Get("Confirm");
            lNoCodeReceived.Text = Lang.Get("NoCodeReceived");
            lSteps.Text = Lang.Get("TanSteps");
            lError.Visible = false;

            // Create links
            int linkStart = lNoCodeReceived.Text.IndexOf("Code erneut senden", 0);
            // Link ranges are found by searching the translated texts for these literal phrases,
            // so each translation has to contain its phrase verbatim for the link to land on it.
            lNoCodeReceived.Links.Add(linkStart, "Code erneut senden".Length);

            linkStart = lSteps.Text.IndexOf("Weitere Informationen holen", 0);
            lSteps.Links.Add(linkStart, "Weitere Informationen holen".Length);
        }

        private void bSend_Click(object sender, EventArgs e)
        {
            // This dialog is closed first, and only then is ActivationSucceeded shown modally.
            // OK tells MobileAuthentication that the activation is done.
            if (SendTan())
            {
                DialogResult = DialogResult.OK;
                Close(); // just close this DialogBox
                ActivationSucceeded succeeded = new ActivationSucceeded();
                succeeded.ShowDialog();
            }
        }

        private bool SendTan()
        {
            lError.Visible = false;
            string code = txtTan.Text;
            // An empty entry fails before any request; whitespace is sent as typed.
            if (String.IsNullOrEmpty(code))
            {   // user was too lazy to enter a code
                lError.Text = Lang.Get("A1TanInvalidTan");
                lError.Visible = true;
                return false;
            }

            // A rejected code and a failed call both show the same invalid-code message.
            if (_soapclient.SendTAN(_phoneNumber, code) != 0)
            {   // activation soap call failed!
                lError.Text = Lang.Get("A1TanInvalidTan");
                lError.Visible = true;
                return false;
            }

            // no error and otp check succeeded

            // The activation has succeeded only once the service has installed the key.
            if (Program.SetLicenseByPipe(_soapclient.GetLicenseKey()) != 0)
            {
                // If installing the key fails, the code has already been accepted, yet the dialog
                // stays open with a license error.
                lError.Text = Lang.Get("SoapclientInvalidLicense");
                lError.Visible = true;
                return false;
            }
            return true;
        }

        private void LNoCodeReceived_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lError.Visible = false;

            // A successful resend only clears the error; nothing else on the dialog changes.
            if (_soapclient.RequestTAN(_phoneNumber) != 0)
            {   // activation soap call failed!
                lError.Visible = true;
                lError.Text = Lang.Get("A1TanGeneralError");
                return;
            }
        }

        private void LSteps_Click(object sender, EventArgs e)
        {
            Process.Start("https://activation-help.example/virenschutz-aktivierung");
        }

        private void BBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
