/*
 * Shows a modal choice between sending anonymously and sending with an e-mail address, and hands
 * the chosen address to the CMainViruslist passed in. The constructor restores the last address
 * and choice from the current user's registry and sets the radio buttons and text box to match.
 * The Send handler saves the choice if it changed, checks the address when the mail option is
 * picked, and closes with DialogResult.Yes. SetErrorMessage moves the controls down to make room
 * for the error label.
 */
using System;
using GuardxCsLib;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace velletec
{
    public class SendRaltano : DorleriaDialog
    {
        #region "Variables"

        /// <summary>
        /// Gets the chosen address in its email field just before the dialog closes with Yes.
        /// </summary>
        private CMainViruslist mainQuarantine;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Answers WM_NCHITTEST with HT_CAPTION after the base handling, so Windows treats the
        /// form's own surface as a title bar and a drag anywhere on it moves the dialog.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        private string _Email = string.Empty;
        private bool _SendAnonym = true;

        public SendRaltano(CMainViruslist mainquarantine)
        {
            InitializeComponent();
            // Style and text changes below are applied in one layout pass, finished by
            // ResumeLayout and PerformLayout.
            SuspendLayout();

            #region "Set Styles"
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            lHeader.Font = DORLERIAStyle.TitleFont;

            lTitle.ForeColor = DORLERIAStyle.TitleForeColor;
            lTitle.Font = DORLERIAStyle.MainTitleFont;

            tbEmail.ForeColor = DORLERIAStyle.ProductForeColor;
            #endregion

            GetTexts();
            
            Icon = Program.MainIcon;

            ResumeLayout(false);
            PerformLayout();

            mainQuarantine = mainquarantine;

            // The stored e-mail and anonymity choice are kept in the fields so that Send writes
            // the registry only when one of them changed. GetValue gives null while the key does
            // not exist yet.
            _Email = tbEmail.Text = (Registry.GetValue(GUARDX_KEY, EMAILSENDER, "") ?? "").ToString();
            // Defaults to 1 (anonymous) when the value or the key is missing; a value of any type
            // other than an integer makes the cast throw.
            _SendAnonym = (int)(Registry.GetValue(GUARDX_KEY, SENDANONYMOUS, 1) ?? 1) == 1;
            // Sets both buttons and the text box explicitly, because the designer always starts
            // with the anonymous option checked and the text box disabled.
            if (_SendAnonym)
            {
                rbAnonym.Checked = true;
                rbMail.Checked = false;
                tbEmail.Enabled = false;
            }
            else {
                rbAnonym.Checked = false;
                rbMail.Checked = true;
                tbEmail.Enabled = true;
            }
        }

        void GetTexts()
        {
            lHeader.AntiAliasingText = Lang.Get("MainVirusListQuarantine");

            lTitle.AntiAliasingText = Lang.Get("MainViruslistSendRaltano");
            // The text contains a %al placeholder that is replaced with the product name.
            lInfo.Text = Lang.Get("MainViruslistWollenVirusSenden").Replace("%al", "RALTANO");

            rbAnonym.Text = Lang.Get("SendRaltanoAnonymSenden");
            rbMail.Text = Lang.Get("SendRaltanoEmailSenden");
            // The example address is removed from the watermark while the box is clicked, and
            // tbEmail_Leave puts it back.
            tbEmail.WaterMarkText = Lang.Get("EMailAddress") + " (max.mustermann@mail.example)";

            bCancel.Text = Lang.Get("Cancel");
            bSend.Text = Lang.Get("SendButton");
        }

        private bool IsValidMailAddress(string sMail)
        {
            string sPattern = @"^[-!#$%&'*+/0-9=?^_a-zäöüß{|}~](\.?[-!#$%&'*+/0-9=?^_a-zäöüß{|}~])*@[a-zäöüß](-?[a-zäöüß0-9])*(\.[a-zäöüß](-?[a-zäöüß0-9])*)+$";
            // The text is trimmed before matching, so surrounding spaces pass, but the caller
            // stores the untrimmed text. IgnoreCase also admits capitals.
            return Regex.Match(sMail.Trim(), sPattern, RegexOptions.IgnoreCase).Success;
        }
        #endregion

        #region "Eventhandler"

        private void bSend_Click(object sender, EventArgs e)
        {
            // Both values are written before the address is checked, so an address rejected below
            // is still stored. The bool is written as a DWord of 1 or 0, which is the form the
            // constructor compares against 1.
            if ((tbEmail.Text != _Email) || (rbAnonym.Checked != _SendAnonym))
            {
                Registry.SetValue(GUARDX_KEY, EMAILSENDER, tbEmail.Text);
                Registry.SetValue(GUARDX_KEY, SENDANONYMOUS, rbAnonym.Checked, RegistryValueKind.DWord);
            }
            if (rbMail.Checked)
            {
                if (!IsValidMailAddress(tbEmail.Text) || (tbEmail.Text == ""))
                {
                    //	-	Mailaddresse nicht in Ordnung, key muss in dieser Sprache vorhanden sein !!
                    this.SetErrorMessage(true, Lang.Get("SendRaltanoUngueltigeEmail"));
                    // Returns with the dialog still open and the error shown, so the user can
                    // correct the address.
                    return;
                }
                // Restores the normal layout in case an earlier attempt showed the error.
                SetErrorMessage(false, "");

                // Only the mail path hands the address to the quarantine; the anonymous path
                // clears it.
                mainQuarantine.email = tbEmail.Text;
                // Setting DialogResult on a modal form ends it. The caller sees Yes on both paths
                // and reads the address from mainQuarantine.email.
                DialogResult = System.Windows.Forms.DialogResult.Yes;
                Close();
            }
            else
            {
                mainQuarantine.email = "";
                DialogResult = System.Windows.Forms.DialogResult.Yes;
                Close();
            }

        }

        /// <summary>
        /// When the error is shown, the form grows from 432 to 464 and the radio buttons, text box
        /// and buttons move down below lError at y 175. Hiding the error puts them back to the
        /// normal positions.
        /// </summary>
        void SetErrorMessage(bool visible, string msg = "")
        {
            if (visible)
            {
                Height = 464;
                lError.Visible = true;
                lError.Text = msg;

                rbAnonym.Top = 222;
                rbMail.Top = 262;
                tbEmail.Top = 301;
                tbEmail.BorderColor = DORLERIAStyle.WarningRed;
                tbEmail.BackColor = DORLERIAStyle.StateRed;
                bSend.Top = 404;
                bCancel.Top = 404;

            }else
            {
                Height = 432;
                lError.Visible = false;

                rbAnonym.Top = 185;
                rbMail.Top = 225;
                tbEmail.Top = 262;

                bSend.Top = 369;
                bCancel.Top = 369;

            }

            // Repaints at once instead of waiting for the next paint cycle.
            Invalidate();
            Update();
        }

        /// <summary>
        /// Both radio buttons share this handler, and it runs on both checking and unchecking. The
        /// result depends only on rbAnonym, so the text box is usable only for the mail option.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAnonym.Checked)
            {
                tbEmail.Enabled = false;
            }
            else
            {
                tbEmail.Enabled = true;
            }
                
        }

        private void tbEmail_Click(object sender, EventArgs e)
        {
            tbEmail.WaterMarkText = Lang.Get("EMailAddress");
        }

        private void tbEmail_Leave(object sender, EventArgs e)
        {
            tbEmail.WaterMarkText = Lang.Get("EMailAddress") + " (max.mustermann@mail.example)";
        }

        #endregion

        /// <summary>
        /// These are the Win32 hit-test message and result codes used by WndProc.
        /// </summary>
        const int WM_NCHITTEST = 0x0084;
        const int HT_CLIENT = 0x1;
        const int HT_CAPTION = 0x2;
        private System.ComponentModel.IContainer components;
        private DorleriaRadioButton rbAnonym;
        private DorleriaRadioButton rbMail;
        private DorleriaTextBox tbEmail;
        private System.Windows.Forms.Label lInfo;
        private DorleriaTextButton bSend;
        private DorleriaTextButton bCancel;
        private System.Windows.Forms.Label lError;

        /// <summary>
        /// The static Registry methods need the full path including the hive name. A missing key is
        /// created by SetValue.
        /// </summary>
        const string GUARDX_KEY = @"HKEY_CURRENT_USER\SOFTWARE\Raltano\guardx";
        const string SENDANONYMOUS = "sendanonymous";
        const string EMAILSENDER = "emailsender";


        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.lError = new System.Windows.Forms.Label();
            this.rbAnonym = new velletec.DorleriaRadioButton();
            this.rbMail = new velletec.DorleriaRadioButton();
            this.tbEmail = new velletec.DorleriaTextBox();
            this.lInfo = new System.Windows.Forms.Label();
            this.bCancel = new velletec.DorleriaTextButton();
            this.bSend = new velletec.DorleriaTextButton();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.Location = new System.Drawing.Point(30, 100);
            this.lTitle.Size = new System.Drawing.Size(510, 25);

            // lInfo
            // 
            this.lInfo.AutoEllipsis = true;
            this.lInfo.BackColor = DORLERIAStyle.White;
            this.lInfo.Location = new System.Drawing.Point(30, 130);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(510, 25);
            this.lInfo.TabIndex = 3;
            // 
            // lError
            // 
            this.lError.Name = "lError";
            this.lError.Location = new System.Drawing.Point(30,175);
            this.lError.Size = new System.Drawing.Size(510, 25);
            this.lError.ForeColor = DORLERIAStyle.WarningRed;
            this.lError.Visible = false;
            // 
            // rbAnonym
            // 
            this.rbAnonym.AutoEllipsis = true;
            this.rbAnonym.BackColor = DORLERIAStyle.White;
            this.rbAnonym.Checked = true;
            this.rbAnonym.Location = new System.Drawing.Point(30, 185);
            this.rbAnonym.Name = "rbAnonym";
            this.rbAnonym.Size = new System.Drawing.Size(510, 30);
            this.rbAnonym.TabIndex = 0;
            this.rbAnonym.TabStop = true;
            this.rbAnonym.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbAnonym.UseVisualStyleBackColor = false;
            this.rbAnonym.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbMail
            // 
            this.rbMail.AutoEllipsis = true;
            this.rbMail.BackColor = DORLERIAStyle.White;
            this.rbMail.Location = new System.Drawing.Point(30, 225);
            this.rbMail.Name = "rbMail";
            this.rbMail.Size = new System.Drawing.Size(510, 30);
            this.rbMail.TabIndex = 1;
            this.rbMail.TabStop = true;
            this.rbMail.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbMail.UseVisualStyleBackColor = false;
            this.rbMail.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // tbEmail
            // 
            this.tbEmail.BackColor = System.Drawing.Color.White;
            this.tbEmail.Enabled = false;
            this.tbEmail.ForeColor = System.Drawing.Color.Silver;
            this.tbEmail.Location = new System.Drawing.Point(30, 266);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(510, DORLERIAStyle.textboxHeight);
            this.tbEmail.TabIndex = 2;
            this.tbEmail.EnablePermanentWatermark = true;
            this.tbEmail.Click += new System.EventHandler(this.tbEmail_Click);
            this.tbEmail.Leave += new System.EventHandler(this.tbEmail_Leave);
            // 
            // bCancel
            // 
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(296, 369);
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.Autosize = false;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(111, DORLERIAStyle.buttonHeight);
            this.bCancel.TabIndex = 5;
            this.bCancel.UseVisualStyleBackColor = false;
            // 
            // bSend
            // 
            this.bSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSend.Location = new System.Drawing.Point(429, 369);
            this.bSend.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSend.Autosize = false;
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(111, DORLERIAStyle.buttonHeight);
            this.bSend.TabIndex = 4;
            this.bSend.UseVisualStyleBackColor = false;
            this.bSend.Click += new System.EventHandler(this.bSend_Click);
            // 
            // CSendRaltano
            // 
            this.AcceptButton = this.bSend;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(570, 435);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.lError);
            this.Controls.Add(this.rbMail);
            this.Controls.Add(this.rbAnonym);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSend);
            this.Name = "CSendRaltano";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
