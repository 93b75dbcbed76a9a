/*
 * Collects a phone number, validates and normalizes it, and asks the SOAP client to send a code to
 * it. It then hands the number and the same client to MobileAuthenticationTan. Errors keep this
 * dialog open, with lError showing the reason, and Back returns Cancel so the caller can show its
 * own dialog again.
 */
using velletec;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GuardxCsLib;

namespace obtenia
{
    public partial class MobileAuthentication : A1Dialog
    {
        protected SoapclientInterface _soapclient;
        public MobileAuthentication()
        {
            // The client is created once per dialog and passed on, so the code request and the
            // later confirmation use the same instance.
            _soapclient = new SoapclientInterface(new MessageBoxDelegate(Program.MutableMessageBox));

            InitializeComponent();
            lHeader.Font = DORLERIAStyle.MainHeaderFont;
            lError.ForeColor = DORLERIAStyle.WarningRed;
            lError.Font = DORLERIAStyle.WatermarkFont;
            bBack.Font = DORLERIAStyle.ButtonFontBold;
            bSend.Font = DORLERIAStyle.ButtonFontBold;
            lHeader.Text = Lang.Get("ActivateWithPhone");
            lInfoText.Text = Lang.Get("ActivateWithPhoneInfo");
            bBack.Text = Lang.Get("GoBack");
            bSend.Text = Lang.Get("Next");
            lError.Visible = false;

            this.ActiveControl = lHeader;
        }

        private void BBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void BSend_Click(object sender, EventArgs e)
        {
            lError.Visible = false;
            string number = txtPhoneNumber.Text;

            // phone number validation
            string pattern = @"^(\+43|0)\d{10,12}$";
            Regex regex = new Regex(pattern);
            // The pattern accepts +43 or 0 followed by 10 to 12 digits and nothing else, so spaces
            // or dashes fail. For example, 06641234567 passes and becomes +436641234567 below.
            if (String.IsNullOrEmpty(number) || !regex.Match(number).Success)
            { // invalid phone number!
                lError.Visible = true;
                lError.Text = Lang.Get("A1TanInvalidPhoneNumber");
                return;
            }

            if (number.StartsWith("0"))
            {
                number = "+43" + number.Substring(1);
            }

            // Any nonzero result shows the same not-bundled message, whatever the cause.
            if (_soapclient.RequestTAN(number) != 0)
            { // error -> number is not bundled or error in common.
                lError.Visible = true;
                lError.Text = "Fehler: Zu dieser Rufnummer ist kein A1 Virenschutz gebündelt. Bitte korrigieren Sie die Rufnummer oder wenden Sie sich bei Fragen an den A1 Support.";
                return;
            }


            // no error -> tan was sent
            this.Visible = false;
            MobileAuthenticationTan dialog = new MobileAuthenticationTan(_soapclient, number);
            DialogResult dialogResult = dialog.ShowDialog();

            // Only Cancel, from the code dialog's back button, shows this dialog again; any other
            // result closes it.
            if (dialogResult == DialogResult.Cancel)
            {
                this.Visible = true;
                return;
            }

            this.Close();
        }
    }
}
