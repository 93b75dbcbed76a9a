using System.Drawing;
using System.Windows.Forms;
using velletec;

namespace obtenia
{
    public partial class ConnectionFailed 
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PictureBox pbNoConnection;
        private Label lHeaderText;
        private Label lInfoText;
        private DorleriaTextButton bRetry;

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
            this.pbNoConnection = new System.Windows.Forms.PictureBox();
            this.bRetry = new DorleriaTextButton();
            this.lInfoText = new System.Windows.Forms.Label();
            this.lHeaderText = new System.Windows.Forms.Label();
            this.SuspendLayout();


            this.pbNoConnection.Image = global::obtenia.Properties.Resources.NoConnection;
            this.pbNoConnection.Location = new System.Drawing.Point(273, 160);
            this.pbNoConnection.Name = "pbNoConnection";
            this.pbNoConnection.Size = new System.Drawing.Size(55, 55);
            this.pbNoConnection.TabIndex = 0;
            this.pbNoConnection.TabStop = false;


            this.lHeaderText.Location = new System.Drawing.Point(30, 240);
            this.lHeaderText.Size = new System.Drawing.Size(575, 30);
            this.lHeaderText.Name = "lHeaderText";
            this.lHeaderText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeaderText.UseMnemonic = false;
            this.lHeaderText.Text = "Stellen Sie eine Verbindung mit Ihrem Internet her!";


            this.lInfoText.Location = new System.Drawing.Point(30, 270);
            this.lInfoText.Size = new System.Drawing.Size(575, 100);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Es konnte keine Verbindung hergestellt werden.\r\n\r\nBitte stellen Sie sicher, dass Sie mit Ihrem Internet verbunden sind, um die Produktaktivierung durchzuführen.";

   
            this.bRetry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bRetry.Location = new System.Drawing.Point(210, 390);
            this.bRetry.Size = new Size(200, DORLERIAStyle.buttonHeight);
            this.bRetry.Name = "bRetry";
            this.bRetry.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bRetry.UseVisualStyleBackColor = true;
            this.bRetry.Text = "Erneut versuchen";
            this.bRetry.Click += new System.EventHandler(this.BRetry_Click);

            //// 
            //// ConnectionFailed
            //// 
            this.Controls.Add(this.pbNoConnection);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.bRetry);
            this.Controls.Add(this.lHeaderText);
            this.Name = "ConnectionFailed";
            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
