using System.Drawing;
using System.Windows.Forms;
using velletec;

namespace obtenia
{
    partial class MobileAuthenticationTan
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Label lHeader;
        private Label lInfoText;
        private DorleriaTextButton bSend;
        private DorleriaTextButton bBack;
        private DorleriaTextBox txtTan;
        private Label lError;
        private DorleriaLinkLabel lNoCodeReceived;
        private DorleriaLinkLabel lSteps;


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
            this.bSend = new DorleriaTextButton();
            this.bBack = new DorleriaTextButton();
            this.lInfoText = new System.Windows.Forms.Label();
            this.txtTan = new DorleriaTextBox();
            this.lError = new System.Windows.Forms.Label();
            this.lSteps = new DorleriaLinkLabel();
            this.lNoCodeReceived = new DorleriaLinkLabel();
            this.SuspendLayout();


            this.lHeader.Location = new System.Drawing.Point(30, 150);
            this.lHeader.Size = new System.Drawing.Size(575, 30);
            this.lHeader.Name = "lHeader";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeader.UseMnemonic = false;
            this.lHeader.Text = "Bestätigungs-Code eingeben";


            this.lInfoText.Location = new System.Drawing.Point(30, 180);
            this.lInfoText.Size = new System.Drawing.Size(575, 50);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Der Bestätigungs-Code wurde an +43 664 12 34 567 versandt.";


            this.bSend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSend.Location = new System.Drawing.Point(320, 360);
            this.bSend.Name = "bSend";
            this.bSend.Size = new System.Drawing.Size(120, DORLERIAStyle.buttonHeight);
            this.bSend.TabIndex = 3;
            this.bSend.Text = "Bestätigen";
            this.bSend.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bSend.UseCompatibleTextRendering = true;
            this.bSend.UseVisualStyleBackColor = true;
            this.bSend.Click += new System.EventHandler(this.bSend_Click);


            this.bBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bBack.Location = new System.Drawing.Point(180, 360);
            this.bBack.Size = new System.Drawing.Size(120, DORLERIAStyle.buttonHeight);
            this.bBack.Name = "bBack";
            this.bBack.Type = DorleriaTextButton.Button_Type.SECONDARY_Arrow;
            this.bBack.UseVisualStyleBackColor = true;
            this.bBack.Text = "Zurück";
            this.bBack.Click += new System.EventHandler(this.BBack_Click);


            this.txtTan.AddSymbol = false;
            this.txtTan.AutoSize = true;
            this.txtTan.BackColor = DORLERIAStyle.White;
            this.txtTan.BorderColor = DORLERIAStyle.DarkGrey;
            this.txtTan.EnablePermanentWatermark = false;
            this.txtTan.Location = new System.Drawing.Point(145, 255);
            this.txtTan.MaxLength = 32767;
            this.txtTan.Name = "txtTan";
            this.txtTan.Size = new System.Drawing.Size(340, DORLERIAStyle.buttonHeight);
            this.txtTan.TabIndex = 2;
            this.txtTan.TabStop = false;
            this.txtTan.WaterMarkText = "Bestätigungs-Code eingeben";
            

            this.lError.AutoSize = false;
            this.lError.Location = new System.Drawing.Point(145, 300);
            this.lError.Size = new System.Drawing.Size(340, 50);
            this.lError.Name = "lError";
            this.lError.TabIndex = 4;
            this.lError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lError.Text = "Bestätigungs-Code ungültig: Bitte überprüfen Sie Ihre Eingabe.";


            this.lNoCodeReceived.Location = new System.Drawing.Point(80, 430);
            this.lNoCodeReceived.Size = new System.Drawing.Size(460, 20);
            this.lNoCodeReceived.Name = "lNoCodeReceived";
            this.lNoCodeReceived.TextAlign = ContentAlignment.TopLeft;
            this.lNoCodeReceived.Text = "Keinen Bestätigungs-Code erhalten?  Code erneut senden";
            this.lNoCodeReceived.LinkClicked += LNoCodeReceived_LinkClicked;

            this.lSteps.AutoSize = false;
            this.lSteps.Location = new System.Drawing.Point(90, 450);
            this.lSteps.Size = new System.Drawing.Size(460, 80);
            this.lSteps.Name = "lSteps";
            this.lSteps.TextAlign = ContentAlignment.TopLeft;
            this.lSteps.Text = "1. Überprüfen Sie die angegeben Rufnummer.\r\n2. Stellen Sie sicher, dass der A1 Virenschutz für die Rufnummer gekauft wurde.\r\n3. Weitere Informationen holen";
            this.lSteps.LinkClicked += LSteps_Click;


            #region Form Control Declarations
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.txtTan);
            this.Controls.Add(this.bSend);
            this.Controls.Add(this.bBack);
            this.Controls.Add(this.lError);
            this.Controls.Add(this.lSteps);
            this.Controls.Add(this.lNoCodeReceived);

            this.AcceptButton = this.bSend;
            this.CancelButton = this.bBack;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.KeyPreview = true;
            this.Name = "MobileAuthenticationTAN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            #endregion


            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
        #endregion
    }
}
