namespace velletec
{
    public partial class LanguageDialog : DorleriaDialog
    {

        #region Fields

        private System.ComponentModel.IContainer components = null;
        private DorleriaLabel lInfo;
        private DorleriaCombobox cbLanguage;
        private DorleriaTextButton bOk;
        private DorleriaTextButton bCancel;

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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lInfo = new velletec.DorleriaLabel();
            this.cbLanguage = new DorleriaCombobox();
            this.bOk = new velletec.DorleriaTextButton();
            this.bCancel = new velletec.DorleriaTextButton();
            // 
            // lInfo
            // 
            this.lInfo.Location = new System.Drawing.Point(30,80);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(340, 20);
            // 
            // cbLanguage
            // 
            this.cbLanguage.Location = new System.Drawing.Point(30, 120);
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Size = new System.Drawing.Size(340, DORLERIAStyle.comboboxHeight);
            this.cbLanguage.TabIndex = 8;
            // 
            // bOk
            // 
            this.bOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bOk.Location = new System.Drawing.Point(150, 180);
            this.bOk.Visible = true;
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(100, 42);
            this.bOk.Autosize = false;
            this.bOk.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bOk.TabIndex = 31;
            this.bOk.Text = "OK";
            this.bOk.UseVisualStyleBackColor = false;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(260, 180);
            this.bCancel.Visible = true;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(110, 42);
            this.bCancel.Autosize = false;
            this.bCancel.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bCancel.TabIndex = 31;
            this.bCancel.Text = "Schließen";
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // Language
            // 
            AcceptButton = bOk;
            CancelButton = bCancel;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.cbLanguage);
            this.Name = "LanguageDialog";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
