/*
 * Gates protected actions behind the admin password. CheckAuthorization shows this modal dialog
 * again and again until adminPassword accepts the typed text, or until the user leaves it by any
 * route other than OK. DisableProtection runs that check first, then pushes settings with an empty
 * admin password to Program.protoHelper. The other public methods forward directly to the
 * AdminPassword instance, which is built from that same protoHelper.
 */
using velletec;
using core;
using GuardxCsLib;
using newscandll;
using System;
using System.Timers;
using System.Windows.Forms;

namespace velletec
{
    public partial class AuthorizationDialog : DorleriaDialog
    {
        private antivirus.AdminPassword adminPassword = new antivirus.AdminPassword(Program.protoHelper);
        public AuthorizationDialog()
        {
            InitializeComponent();

            SuspendLayout();

            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            lHeader.Font = DORLERIAStyle.TitleFont;
            lTitle.Visible = false;

            InitializeCaption();

            ResumeLayout(false);
            PerformLayout();
        }

        private void InitializeCaption()
        {
            lHeader.Text = Lang.Get("PasswordDialogTitle");
            lInfo.Text = Lang.Get("PasswordPleaseEnterPassword");
            bOK.Text = Lang.Get("OK");
            bCancel.Text = Lang.Get("Cancel");
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // This overrides the No result set in the designer, so CheckAuthorization sees Cancel
            // and returns false.
            DialogResult = DialogResult.Cancel;
            tbPassword.ResetText();

            Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        public string GetAuthToken()
        {
            return adminPassword.GetAuthToken();
        }

        public void IncreaseNc()
        {
            adminPassword.IncreaseNc();
        }

        public core.Settings SetPassword(string newPassword)
        {
            return adminPassword.SetAdminPassword(newPassword);
        }

        public bool DisableProtection()
        {
            if (CheckAuthorization() == true)
            {
                Program.protoHelper.SetSettings(adminPassword.SetAdminPassword(string.Empty));
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool CheckAuthorization()
        {
            if (Program.IsAdminPasswordSet() == false)
            {
                return true;
            }

            // The order of the loop condition matters. The dialog reopens only while authorization
            // has not succeeded, and any result other than Yes (the OK button's DialogResult) ends
            // the loop. A wrong password reopens the dialog with the previous text still in the
            // box.
            bool weHaveAuthorization = false;
            DialogResult? result = null;

            tbPassword.Text = "";

            while ((weHaveAuthorization == false)
                 && (result = ShowDialog()) == DialogResult.Yes)
            {
                weHaveAuthorization = adminPassword.Authorize(tbPassword.Text);
            }

            if (result != DialogResult.Yes)
            {
                return false;
            }

            return true;
        }

        internal bool IsProtectionActive()
        {
            return Program.IsAdminPasswordSet();
        }
    }
}
