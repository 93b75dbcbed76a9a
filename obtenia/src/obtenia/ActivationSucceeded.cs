using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using velletec;
using GuardxCsLib;

namespace obtenia
{
    /// <summary>
    /// Last screen of the mobile activation, shown by MobileAuthenticationTan after the code was
    /// accepted. The activation is over however this dialog closes, so closing it also ends the
    /// dialogs below it and Program.Main goes on as after a successful internet activation.
    /// </summary>
    public class ActivationSucceeded : A1Dialog
    {
        public ActivationSucceeded()
        {
            InitializeComponent();
            lHeader.Font = DORLERIAStyle.MainHeaderFont;
            bOk.Font = DORLERIAStyle.ButtonFontBold;

            lHeader.Text = Lang.Get("A1_active");
            lInfoText.Text = Lang.Get("MsavlicVollversionWurdeLizensiert");
            bOk.Text = Lang.Get("OK");
            // The width follows the localized text.
            bOk.Left = (ClientSize.Width - bOk.Width) / 2;
        }

        private void BOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The dialogs still open below this one (the TAN entry, the number entry and the
        /// selector) would take the end of the activation for their Back button and show
        /// themselves again, so each of them ends with OK as well.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // A copy, because ending a dialog changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form != this && form.Modal)
                {
                    form.DialogResult = DialogResult.OK;
                }
            }
        }

        private void InitializeComponent()
        {
            this.pbCheck = new System.Windows.Forms.PictureBox();
            this.lHeader = new System.Windows.Forms.Label();
            this.lInfoText = new System.Windows.Forms.Label();
            this.bOk = new DorleriaTextButton();
            this.SuspendLayout();

            this.pbCheck.Image = global::obtenia.Properties.Resources.Check;
            this.pbCheck.Location = new System.Drawing.Point(290, 160);
            this.pbCheck.Name = "pbCheck";
            this.pbCheck.Size = new System.Drawing.Size(55, 55);
            this.pbCheck.TabStop = false;

            this.lHeader.Location = new System.Drawing.Point(30, 240);
            this.lHeader.Size = new System.Drawing.Size(575, 30);
            this.lHeader.Name = "lHeader";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeader.UseMnemonic = false;
            this.lHeader.Text = "Ihr Virenschutz ist aktiv.";

            this.lInfoText.Location = new System.Drawing.Point(30, 280);
            this.lInfoText.Size = new System.Drawing.Size(575, 100);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Die Vollversion wurde erfolgreich lizenziert.";

            this.bOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bOk.Location = new System.Drawing.Point(257, 400);
            this.bOk.Size = new System.Drawing.Size(120, DORLERIAStyle.buttonHeight);
            this.bOk.Name = "bOk";
            this.bOk.TabIndex = 0;
            this.bOk.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Text = "OK";
            this.bOk.Click += new System.EventHandler(this.BOk_Click);

            this.Controls.Add(this.pbCheck);
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.bOk);

            this.AcceptButton = this.bOk;
            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.Name = "ActivationSucceeded";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbCheck;
        private System.Windows.Forms.Label lHeader;
        private System.Windows.Forms.Label lInfoText;
        private DorleriaTextButton bOk;
    }
}
