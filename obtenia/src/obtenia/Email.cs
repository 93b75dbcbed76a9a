/*
 * Shows a small modal dialog that asks for an e-mail address and sends it to the SOAP client. When
 * the server answers "OK", it installs the license key it was constructed with through
 * Program.SetLicenseByPipe. The outcome is left in the public result field, which the caller reads
 * after ShowDialog returns. The save button handler is the only code that changes it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GuardxCsLib;


namespace obtenia
{
    public class Email : Form
    {
        /// <summary>
        /// Stays -33 unless the server accepts the address. It then becomes 0, or -26 when the
        /// license install that follows returns a negative code.
        /// </summary>
        public int result = -33;
        private SoapclientInterface _soapClient;
        private string _licenseKey;
        public Email(string LicenseKey, SoapclientInterface soapClient)
        {
            // Must run first, because the label, button and text box fields assigned below are
            // created inside InitializeComponent.
            InitializeComponent();
            Icon = Properties.Resources.big_main_icon;
            Text = Lang.Get("MsavlicBenutzerdaten").Replace("%pn", "Contoso Antivirus");
            _soapClient = soapClient;
            _licenseKey = LicenseKey;
            lEmailInfo.Text = Lang.Get("MsavlicVervollstaendigungEmail");
            lEmail.Text = Lang.Get("MsavlicIhreEmail");
            bUpdate.Text = Lang.Get("MsavlicSpeichern");
            Program.Log("Opened e-mail dialog.");
        }

        private void bUpdate_Click(object sender, EventArgs e)
        {
            // An invalid address closes the dialog without contacting the server, so result stays
            // -33.
            if (!StringHelper.IsMail(tbEmail.Text))
            {
                Program.Log("Email format error: " + tbEmail.Text);
                MessageBox.Show(Lang.Get("MsavlicEmailFormat"),
                    Lang.Get("MsavlicBenutzerdaten").Replace("%pn", "Contoso Antivirus"));
                Close();
                return;
            }

            string answer = _soapClient.setEmail(tbEmail.Text);
            if (answer == "OK")
            {
                Program.Log("User data updated.");
                MessageBox.Show(Lang.Get("MsavlicBenutzerdatenAktualisiert"),
                    Lang.Get("MsavlicBenutzerdaten").Replace("%pn", "Contoso Antivirus"));
                // 0 is recorded before the install, and only a negative install code replaces it,
                // so a positive code from SetLicenseByPipe still leaves 0.
                result = 0;

                int errorcode = Program.SetLicenseByPipe(_licenseKey);
                Program.Log("Add License returned " + errorcode);

                if (errorcode < 0)
                {
                    MessageBox.Show(Lang.Get("MsavlicProduktNichtLizensiert"), Lang.Get("MsavlicTarifBuchen"));
                    result = -26;
                }
            }
            else
            {
                Program.Log("Could not update user data.");
                MessageBox.Show(Lang.Get("MsavlicBenutzerdatenNichtAktualisiert"),
                    Lang.Get("MsavlicBenutzerdaten").Replace("%pn", "Contoso Antivirus"));
            }

            Program.Log("Closing e-mail dialog.");
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        TextBox tbEmail;
        Label lEmailInfo;
        Label lEmail;
        Button bUpdate;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Email));
            tbEmail = new TextBox();
            lEmailInfo = new Label();
            lEmail = new Label();
            bUpdate = new Button();
            this.SuspendLayout();

            tbEmail.Location = new System.Drawing.Point(123, 57);
            tbEmail.Name = "tbEmail";
            tbEmail.Size = new System.Drawing.Size(209, 20);
            tbEmail.TabIndex = 0;

            lEmailInfo.Location = new System.Drawing.Point(12, 10);
            lEmailInfo.Name = "lEmailInfo";
            lEmailInfo.Size = new System.Drawing.Size(320, 40);
            lEmailInfo.TabIndex = 1;
            lEmailInfo.Text = "lEmailInfo";

            lEmail.AutoSize = true;
            lEmail.Location = new System.Drawing.Point(12, 60);
            lEmail.Name = "lEmail";
            lEmail.Size = new System.Drawing.Size(34, 13);
            lEmail.TabIndex = 2;
            lEmail.Text = "lEmail";

            bUpdate.Cursor = Cursors.Hand;
            bUpdate.Location = new System.Drawing.Point(221, 94);
            bUpdate.Name = "bUpdate";
            bUpdate.Size = new System.Drawing.Size(111, 24);
            bUpdate.TabIndex = 3;
            bUpdate.Text = "bUpdate";
            bUpdate.UseVisualStyleBackColor = true;
            bUpdate.Click += new EventHandler(bUpdate_Click);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(345, 128);
            Controls.Add(bUpdate);
            Controls.Add(lEmail);
            Controls.Add(lEmailInfo);
            Controls.Add(tbEmail);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "Email";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
