using System.Windows.Forms;
using velletec;

namespace obtenia
{
    partial class MobileAuthentication
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label lHeader;
        private Label lInfoText;
        private DorleriaTextButton bSend;
        private DorleriaTextButton bBack;
        private DorleriaTextBox txtPhoneNumber;
        private Label lError;


        /// <summary>
        /// Benutzte Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lHeader = new System.Windows.Forms.Label();
            this.bBack = new DorleriaTextButton();
            this.bSend = new DorleriaTextButton();
            this.lInfoText = new System.Windows.Forms.Label();
            this.txtPhoneNumber = new DorleriaTextBox();
            this.lError = new System.Windows.Forms.Label();
            this.SuspendLayout();


            this.lHeader.Location = new System.Drawing.Point(30, 150);
            this.lHeader.Size = new System.Drawing.Size(575, 30);
            this.lHeader.Name = "lHeader";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeader.UseMnemonic = false;
            this.lHeader.Text = "Produktaktivierung mittels Mobilrufnummer\r\n";


            this.lInfoText.Location = new System.Drawing.Point(30, 200);
            this.lInfoText.Size = new System.Drawing.Size(575, 55);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Bitte geben Sie Ihre Rufnummer ein.\r\nDanach erhalten Sie einen Bestätigungs-Code per SMS.";


            this.txtPhoneNumber.BackColor = DORLERIAStyle.White;
            this.txtPhoneNumber.Location = new System.Drawing.Point(145, 300);
            this.txtPhoneNumber.WaterMarkText = "Rufnummer (+43664...)";
            this.txtPhoneNumber.Size = new System.Drawing.Size(340, DORLERIAStyle.buttonHeight);
            this.txtPhoneNumber.Name = "txtPhoneNumber";


            this.lError.Location = new System.Drawing.Point(145, 345);
            this.lError.Name = "lError";
            this.lError.MaximumSize = new System.Drawing.Size(340, 50);
            this.lError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lError.AutoSize = true;
            this.lError.ForeColor = DORLERIAStyle.WarningRed;
            this.lError.Text = "Eingabe ungültig: Geben Sie ihre Rufnummer im Format +436641234567 ein";


            this.bSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSend.Location = new System.Drawing.Point(325, 430);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bSend.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Text = "Weiter";
            this.bSend.Click += new System.EventHandler(this.BSend_Click);


            this.bBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bBack.Location = new System.Drawing.Point(190, 430);
            this.bBack.Size = new System.Drawing.Size(120, DORLERIAStyle.buttonHeight);
            this.bBack.Name = "bBack";
            this.bBack.Type = DorleriaTextButton.Button_Type.SECONDARY_Arrow;
            this.bBack.UseVisualStyleBackColor = true;
            this.bBack.Text = "Zurück";
            this.bBack.Click += new System.EventHandler(this.BBack_Click);


            //  Form control declarations
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.txtPhoneNumber);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.bBack);
            this.Controls.Add(this.lError);


            this.AcceptButton = this.bSend;
            this.CancelButton = this.bBack;
            this.KeyPreview = true;
            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.Name = "MobileAuthentication";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
