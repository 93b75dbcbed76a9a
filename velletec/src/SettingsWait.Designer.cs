namespace velletec
{
  partial class SettingsWait
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.pbWarning = new System.Windows.Forms.PictureBox();
      this.lText = new System.Windows.Forms.Label();
      this.lTitle = new System.Windows.Forms.Label();
      this.bCancel = new DorleriaTextButton();
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
      this.SuspendLayout();
      // 
      // pbWarning
      // 
      this.pbWarning.Image = global::velletec.Properties.Resources.warning_icon;
      this.pbWarning.Location = new System.Drawing.Point(30, 90);
      this.pbWarning.Name = "pbWarning";
      this.pbWarning.Size = new System.Drawing.Size(40, 40);
      this.pbWarning.TabIndex = 30;
      this.pbWarning.TabStop = false;
      // 
      // lTitle
      // 
      base.lTitle.Visible = false;
      this.lTitle.Size = new System.Drawing.Size(290, 100);
      this.lTitle.Location = new System.Drawing.Point(75, 60);
      this.lTitle.Name = "lTitle";
      this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lText
      // 
      this.lText.BackColor = System.Drawing.Color.White;
      this.lText.Location = new System.Drawing.Point(30, 150);
      this.lText.Name = "lText";
      this.lText.Size = new System.Drawing.Size(340, 50);
      this.lText.TabIndex = 32;
      // 
      // bCancel
      // 
      this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancel.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
      this.bCancel.Location = new System.Drawing.Point(280, 240);
      this.bCancel.Name = "bCancel";
      this.bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
      this.bCancel.TabIndex = 0;
      this.bCancel.UseVisualStyleBackColor = false;
      this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
      // 
      // CSettingsWait
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.CancelButton = this.bCancel;
      this.ClientSize = new System.Drawing.Size(400, 300);
      this.Controls.Add(this.bCancel);
      this.Controls.Add(this.lText);
      this.Controls.Add(this.pbWarning);
      this.Controls.Add(this.lTitle);
      this.Name = "CSettingsWait";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingsWait_FormClosed);
      ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion


    private System.Windows.Forms.PictureBox pbWarning;
    private System.Windows.Forms.Label lText;
    private new System.Windows.Forms.Label lTitle;
    private DorleriaTextButton bCancel;
  }
}
