/*
 * Lets the user enter and confirm a new webfilter password and sends it to the service through
 * Program.SetDorleriaStatus. The constructor builds the controls, hides the error label and loads
 * the localized texts. bSave_Click validates both fields and then either closes the dialog or
 * calls setErrorMessage. That method enlarges the dialog and shifts the inputs down so the error
 * label fits above them.
 */
namespace velletec
{
    public class WebfilterPassword : DorleriaDialog
    {

        #region Fields

        private const int WM_NCHITTEST = 0x84;
        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lText;
        private System.Windows.Forms.Label lError;
        private velletec.DorleriaTextButton bSave;
        private velletec.DorleriaTextButton bCancel;
        public velletec.DorleriaTextBox tbPassword;
        public velletec.DorleriaTextBox tbPassword2;

        #endregion

        /*================================================*/
        #region Methods

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                // Every hit test on the form's own surface is reported as the caption, so the user
                // can drag the dialog by any empty area of it. Child controls get their own hit
                // tests and keep working.
                case WM_NCHITTEST:
                    m.Result = new System.IntPtr(HT_CAPTION);
                    break;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WebfilterPassword()
        {
            InitializeComponent();

            SuspendLayout();

            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            // Hidden at first because the designer places lError at the same y position (115) as
            // tbPassword. Only setErrorMessage moves the inputs out of its way.
            lError.Visible = false;
            lError.Font = DORLERIAStyle.ProductFont;
            lError.ForeColor = DORLERIAStyle.WarningRed;

            lTitle.Visible = false;
            // Runs after InitializeComponent because it writes into the controls created there.
            GetTexts();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Dialog texte holen
        /// </summary>
        private void GetTexts()
        {
            lHeader.AntiAliasingText = GuardxCsLib.Lang.Get("WebfilterPasswordDialog");
            lText.Text = GuardxCsLib.Lang.Get("WebfilterPasswordDialogInfo");
            tbPassword.WaterMarkText = GuardxCsLib.Lang.Get("NewPassword");
            tbPassword2.WaterMarkText = GuardxCsLib.Lang.Get("ConfirmPassword");
            bSave.Text = GuardxCsLib.Lang.Get("Speichern");
            bCancel.Text = GuardxCsLib.Lang.Get("Cancel");
        }

        /// <summary>
        /// button okay pressed. Validates the input. if everything is ok => close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bSave_Click(object sender, System.EventArgs e)
        {
            // Accepts only matching entries of at most 32 characters. For example, two identical
            // 40-character entries fail the length test and land in the else branch.
            if (tbPassword.Text == tbPassword2.Text && tbPassword.Text.Length < 33)
            {
                // Both fields go to the service, escaped as query values. If it refuses, the
                // dialog stays open and shows the error.
                bool success = Program.SetDorleriaStatus("set_parental_password&newpwd1=" + System.Uri.EscapeDataString(tbPassword.Text) + "&newpwd2=" + System.Uri.EscapeDataString(tbPassword2.Text));

                if (success)
                {
                    Close();
                }
                else
                {
                    setErrorMessage(GuardxCsLib.Lang.Get("PasswordSaveError"));
                }
            }
            else
            {
                // The mismatch is checked first, so entries that differ and are also too long
                // report only the matching error. Both branches clear the fields so the user
                // retypes both.
                if (tbPassword.Text != tbPassword2.Text)
                {
                    setErrorMessage(GuardxCsLib.Lang.Get("PasswordMatchingError"));
                    tbPassword.Text = "";
                    tbPassword2.Text = "";
                    lText.Focus();
                }                
                else if (tbPassword.Text.Length > 32)
                {
                    setErrorMessage(GuardxCsLib.Lang.Get("PasswordLengthError"));
                    tbPassword.Text = "";
                    tbPassword2.Text = "";
                    lText.Focus();
                }
            }
        }

        /// <summary>
        /// button cancel pressed => close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Visibilities a Errormessage above the password-inputs. Set a control to label
        /// it as the failed input
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="control"></param>
        public void setErrorMessage(string msg, velletec.DorleriaTextBox control = null)
        {
            // The dialog grows to 410 by 360 from a 300-pixel client height. tbPassword moves from
            // 115 to 175 and tbPassword2 from 165 to 225, which leaves room for the 60-pixel error
            // label at 115. The buttons drop from 240 to 300.
            lError.Text = msg;
            Size = new System.Drawing.Size(410, 360);
            tbPassword.Top = 175;
            tbPassword2.Top = 225;
            bCancel.Top = 300;
            bSave.Top = 300;
            lError.Visible = true;
            // Both calls in bSave_Click pass only a message, so this colouring is never reached
            // from this dialog.
            if (control != null)
            {
                control.BackColor = DORLERIAStyle.StateRed;
                control.BorderColor = DORLERIAStyle.WarningRed;
            }
            // Invalidate followed by Update repaints at once instead of waiting for the next paint
            // cycle.
            Invalidate();
            Update();

        }

        #endregion

        /*================================================*/
        #region Windows Forms - Generiert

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
            this.lText = new System.Windows.Forms.Label();
            this.lError = new System.Windows.Forms.Label();
            this.tbPassword = new velletec.DorleriaTextBox();
            this.bSave = new velletec.DorleriaTextButton();
            this.bCancel = new velletec.DorleriaTextButton();
            tbPassword2 = new velletec.DorleriaTextBox();
            this.SuspendLayout();

            this.lText.Location = new System.Drawing.Point(30, 80);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(350, 30);
            this.lText.TabIndex = 31;

            lError.Name = "lError";
            lError.Location = new System.Drawing.Point(30, 115);
            lError.Size = new System.Drawing.Size(350, 60);
            lError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.tbPassword.Location = new System.Drawing.Point(30, 115);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.EnablePermanentWatermark = true;
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(350, DORLERIAStyle.textboxHeight);
            this.tbPassword.TabIndex = 36;

            this.tbPassword2.Location = new System.Drawing.Point(30, 165);
            this.tbPassword2.Name = "tbPassword2";
            this.tbPassword2.EnablePermanentWatermark = true;
            this.tbPassword2.PasswordChar = '*';
            this.tbPassword2.Size = new System.Drawing.Size(350, DORLERIAStyle.textboxHeight);
            this.tbPassword2.TabIndex = 38;

            this.bSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSave.Location = new System.Drawing.Point(255, 240);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(131, DORLERIAStyle.buttonHeight);
            this.bSave.Autosize = false;
            this.bSave.TabIndex = 0;
            this.bSave.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSave.UseVisualStyleBackColor = false;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);

            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(115, 240);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bCancel.TabIndex = 33;
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.AcceptButton = this.bSave;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(410, 300);
            this.Controls.Add(this.lError);
            this.Controls.Add(this.tbPassword2);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.lText);
            this.Name = "CKidSecurityPassword";
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
