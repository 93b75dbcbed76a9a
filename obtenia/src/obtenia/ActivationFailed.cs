/*
 * Dialog shown after a failed activation. The constructor applies the shared fonts and localized
 * texts, then centres the two buttons. Each button closes the dialog with Retry or Cancel as its
 * DialogResult, which the caller acts on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using velletec;
using GuardxCsLib;

namespace obtenia
{
    /// <summary>
    /// Shown by ConnectionSelector when the internet activation fails (-22): the product could not
    /// be identified through this connection, or there is no connection at all. Retry lets the
    /// selector check and activate again; Back (Cancel) shows the selector again.
    /// </summary>
    public class ActivationFailed : A1Dialog
    {
        public ActivationFailed()
        {
            InitializeComponent();
            lHeader.Font = DORLERIAStyle.MainHeaderFont;
            bBack.Font = DORLERIAStyle.ButtonFontBold;
            bRetry.Font = DORLERIAStyle.ButtonFontBold;

            // These calls replace the German placeholder texts set in InitializeComponent, so they
            // must run after it.
            lHeader.Text = Lang.Get("ActivationFailed");
            lInfoText.Text = Lang.Get("ActivationFailedInfo");
            bBack.Text = Lang.Get("GoBack");
            bRetry.Text = Lang.Get("Retry");

            // Both buttons take their width from the localized text, so the pair is centred
            // afterwards.
            int gap = 20;
            // For example, with a client width of 635 and buttons 120 and 200 wide: bBack.Left =
            // (635 - 120 - 20 - 200) / 2 = 147, and bRetry.Left = 147 + 120 + 20 = 287.
            bBack.Left = (ClientSize.Width - bBack.Width - gap - bRetry.Width) / 2;
            bRetry.Left = bBack.Right + gap;
        }

        private void BRetry_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void BBack_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.pbFailed = new System.Windows.Forms.PictureBox();
            this.lHeader = new System.Windows.Forms.Label();
            this.lInfoText = new System.Windows.Forms.Label();
            this.bBack = new DorleriaTextButton();
            this.bRetry = new DorleriaTextButton();
            this.SuspendLayout();

            this.pbFailed.Image = global::obtenia.Properties.Resources.NoConnection;
            this.pbFailed.Location = new System.Drawing.Point(290, 160);
            this.pbFailed.Name = "pbFailed";
            this.pbFailed.Size = new System.Drawing.Size(55, 55);
            this.pbFailed.TabStop = false;

            this.lHeader.Location = new System.Drawing.Point(30, 240);
            this.lHeader.Size = new System.Drawing.Size(575, 30);
            this.lHeader.Name = "lHeader";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeader.UseMnemonic = false;
            this.lHeader.Text = "Aktivierung fehlgeschlagen";

            this.lInfoText.Location = new System.Drawing.Point(30, 280);
            this.lInfoText.Size = new System.Drawing.Size(575, 100);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Ihr Internetschutz konnte nicht aktiviert werden.";

            this.bBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bBack.Location = new System.Drawing.Point(180, 400);
            this.bBack.Size = new System.Drawing.Size(120, DORLERIAStyle.buttonHeight);
            this.bBack.Name = "bBack";
            this.bBack.TabIndex = 1;
            this.bBack.Type = DorleriaTextButton.Button_Type.SECONDARY_Arrow;
            this.bBack.UseVisualStyleBackColor = true;
            this.bBack.Text = "Zurück";
            this.bBack.Click += new System.EventHandler(this.BBack_Click);

            this.bRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bRetry.Location = new System.Drawing.Point(320, 400);
            this.bRetry.Size = new System.Drawing.Size(200, DORLERIAStyle.buttonHeight);
            this.bRetry.Name = "bRetry";
            this.bRetry.TabIndex = 0;
            this.bRetry.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bRetry.UseVisualStyleBackColor = true;
            this.bRetry.Text = "Erneut versuchen";
            this.bRetry.Click += new System.EventHandler(this.BRetry_Click);

            this.Controls.Add(this.pbFailed);
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.bBack);
            this.Controls.Add(this.bRetry);

            this.AcceptButton = this.bRetry;
            this.CancelButton = this.bBack;
            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.Name = "ActivationFailed";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pbFailed;
        private System.Windows.Forms.Label lHeader;
        private System.Windows.Forms.Label lInfoText;
        private DorleriaTextButton bBack;
        private DorleriaTextButton bRetry;
    }
}
