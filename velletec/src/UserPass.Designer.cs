namespace velletec
{
  partial class UserPass
  {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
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
      this.lInfo = new System.Windows.Forms.Label();
      this.lError = new System.Windows.Forms.Label();
      this.tbUser = new DorleriaTextBox();
      this.tbPassword = new DorleriaTextBox();
      this.bOk = new DorleriaTextButton();
      this.bCancel = new DorleriaTextButton();
      this.SuspendLayout();
      // 
      // lTitle
      // 
      this.lTitle.Location = new System.Drawing.Point(30, 90);
      this.lTitle.Size = new System.Drawing.Size(500, 40);
      // 
      // lInfo
      // 
      this.lInfo.BackColor = DORLERIAStyle.White;
      this.lInfo.Location = new System.Drawing.Point(30, 136);
      this.lInfo.Name = "lInfo";
      this.lInfo.Size = new System.Drawing.Size(500, 60);
      this.lInfo.TabIndex = 31;
      this.lInfo.MouseDown += this.Focus_MouseDown;
      // 
      // lError
      // 
      this.lError.BackColor = DORLERIAStyle.White;
      this.lError.Name = "lError";
      this.lError.Location = new System.Drawing.Point(30, 194);
      this.lError.Size = new System.Drawing.Size(505, 45);
      this.lError.TextAlign = System.Drawing.ContentAlignment.TopLeft;
      // 
      // tbUser
      // 
      this.tbUser.Location = new System.Drawing.Point(30, 200);
      this.tbUser.Name = "tbUser";
      this.tbUser.Size = new System.Drawing.Size(510, DORLERIAStyle.textboxHeight);
      this.tbUser.TabIndex = 35;
      this.tbUser.EnablePermanentWatermark = true;
      // 
      // tbPassword
      // 
      this.tbPassword.Location = new System.Drawing.Point(30, 270);
      this.tbPassword.Name = "tbPassword";
      this.tbPassword.PasswordChar = '*';
      this.tbPassword.EnablePermanentWatermark = true;
      this.tbPassword.Size = new System.Drawing.Size(510, DORLERIAStyle.textboxHeight);
      this.tbPassword.TabIndex = 36;
      // 
      // bOk
      // 
      this.bOk.Type = DorleriaTextButton.Button_Type.PRIMARY;
      this.bOk.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bOk.Location = new System.Drawing.Point(409, 370);
      this.bOk.Name = "bOk";
      this.bOk.Size = new System.Drawing.Size(131, DORLERIAStyle.buttonHeight);
      this.bOk.Autosize = false;
      this.bOk.TabIndex = 0;
      this.bOk.UseVisualStyleBackColor = false;
      this.bOk.Click += new System.EventHandler(this.bOk_Click);
      // 
      // bCancel
      // 
      this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
      this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
      this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancel.Location = new System.Drawing.Point(277, 370);
      this.bCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.bCancel.Name = "bCancel";
      this.bCancel.Size = new System.Drawing.Size(111, DORLERIAStyle.buttonHeight);
      this.bCancel.Autosize = false;
      this.bCancel.TabIndex = 33;
      this.bCancel.UseVisualStyleBackColor = false;
      this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
      // 
      // CUserPass
      // 
      this.AcceptButton = this.bOk;
      this.CancelButton = this.bCancel;
      this.Size = new System.Drawing.Size(565, 435);
      this.Controls.Add(this.tbPassword);
      this.Controls.Add(this.tbUser);
      this.Controls.Add(this.bOk);
      this.Controls.Add(this.bCancel);
      this.Controls.Add(this.lInfo);
      this.Controls.Add(this.lError);
      this.Name = "CUserPass";
      this.Shown += new System.EventHandler(this.CUserPass_Shown);
      this.MouseDown += this.Focus_MouseDown;
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion


    private System.Windows.Forms.Label lInfo;
    private System.Windows.Forms.Label lError;
    private DorleriaTextButton bOk;
    private DorleriaTextButton bCancel;
    private MainForm mainForm;
    private MainSettings callingForm;
    private bool useSessionByUserPass;
    public DorleriaTextBox tbUser;
    public DorleriaTextBox tbPassword;
  }
}
