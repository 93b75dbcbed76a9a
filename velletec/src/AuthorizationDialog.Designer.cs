using System;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    public partial class AuthorizationDialog : DorleriaDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lInfo;
        private DorleriaTextButton bOK;
        private DorleriaTextButton bCancel;
        private DorleriaTextBox tbPassword;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lInfo = new System.Windows.Forms.Label();
            this.tbPassword = new DorleriaTextBox();
            this.bOK = new DorleriaTextButton();
            this.bCancel = new DorleriaTextButton();
            this.SuspendLayout();
            // 
            // lInfo
            // 
            this.lInfo.AutoEllipsis = true;
            this.lInfo.Location = new System.Drawing.Point(30, 90);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(350, 30);
            this.lInfo.TabIndex = 3;
            this.lInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tbPassword
            //
            this.tbPassword.BackColor = DORLERIAStyle.White;
            this.tbPassword.Location = new System.Drawing.Point(30, 130);
            this.tbPassword.MaxLength = 250;
            this.tbPassword.Name = "tbNewPassword";
            this.tbPassword.Size = new System.Drawing.Size(350, DORLERIAStyle.buttonHeight);
            this.tbPassword.PasswordChar = '*';
            //
            // bOK
            //
            this.bOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.bOK.Location = new System.Drawing.Point(230, 210);
            this.bOK.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(90, DORLERIAStyle.buttonHeight);
            this.bOK.Autosize = false;
            this.bOK.TabIndex = 5;
            this.bOK.UseVisualStyleBackColor = false;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.bCancel.Location = new System.Drawing.Point(330, 210);
            this.bCancel.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(110, DORLERIAStyle.buttonHeight);
            this.bCancel.Autosize = false;
            this.bCancel.TabIndex = 5;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // AuthorizationDialog
            // 
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(470, 260);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.tbPassword);
            this.Name = "cMessagebox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
