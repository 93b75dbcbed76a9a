/*
 * Asks the user to confirm deleting a named scan profile and reports the answer through
 * DialogResult. The constructor builds the controls, styles labels inherited from the base dialog,
 * and fills localized texts with the profile name in the title. Delete sets OK and Cancel sets
 * Cancel before closing, so the caller can read the choice once the dialog has closed.
 */
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// Confirmation dialog for deleting a scan profile. Delete returns OK; Cancel or Escape returns
    /// Cancel.
    /// </summary>
    public class DeleteScan : DorleriaDialog
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pbWarning;
        private Label lMessage;
        private DorleriaTextButton bCancel;
        private DorleriaTextButton bDelete;
        private const int WM_NCHITTEST = 0x84;
        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        protected override void WndProc(ref Message m)
        {
            // Runs first so the default handling produces its result, which the check below then
            // overwrites.
            base.WndProc(ref m);
            // Every hit test on the dialog surface is reported as caption, so the window can be
            // dragged from any point. Child controls answer their own hit tests, so the buttons
            // still get clicks.
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (System.IntPtr)HT_CAPTION;
            }

        }


        /// <summary>
        /// profilename is only shown in the title. This dialog deletes nothing itself.
        /// </summary>
        public DeleteScan(string profilename)
        {
            InitializeComponent();

            SuspendLayout();
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            lTitle.ForeColor = DORLERIAStyle.TitleForeColor;
            lTitle.Font = DORLERIAStyle.TitleFont;
            lHeader.Font = DORLERIAStyle.TitleFont;


            GetTexts(profilename);
            ResumeLayout(false);
            PerformLayout();
        }
        private void GetTexts(string profilename)
        {
            lHeader.AntiAliasingText = Lang.Get("DeleteProfileDialog");
            // The profile name follows the localized label, separated by a single space.
            lTitle.AntiAliasingText = Lang.Get("ScanProfile") + " " + profilename;
            lMessage.Text = Lang.Get("DeleteProfileQuery");
            bCancel.Text = Lang.Get("Cancel");
            bDelete.Text = Lang.Get("DeleteIt");
        }
        private void bCancel_Click(object sender, System.EventArgs e)
        {
            // Set before Close so the result is already in place when the dialog closes.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK means the deletion was confirmed.
        /// </summary>
        private void bDelete_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel is wired three ways: its Click handler, its DialogResult property, and
        /// CancelButton, which makes Escape act as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            pbWarning = new System.Windows.Forms.PictureBox();
            lMessage = new System.Windows.Forms.Label();
            bCancel = new DorleriaTextButton();
            bDelete = new DorleriaTextButton();

            ((System.ComponentModel.ISupportInitialize)(pbWarning)).BeginInit();

            SuspendLayout();

            // pbWarning
            pbWarning.Location = new System.Drawing.Point(30, 85);
            pbWarning.Name = "pbWarning";
            pbWarning.ClientSize = new System.Drawing.Size(40, 40);
            pbWarning.TabIndex = 5;
            pbWarning.TabStop = false;
            pbWarning.Image = Properties.Resources.warning_icon;

            // lMessage
            lMessage.AutoEllipsis = true;
            lMessage.BackColor = System.Drawing.Color.White;
            lMessage.Location = new System.Drawing.Point(75, 110);
            lMessage.Name = "lMessage";
            lMessage.Size = new System.Drawing.Size(365, 40);
            lMessage.TabIndex = 3;
            lMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // bCancel
            bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            bCancel.Location = new System.Drawing.Point(200, 180);
            bCancel.Name = "bCancel";
            bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            bCancel.TabIndex = 0;
            bCancel.UseVisualStyleBackColor = false;
            bCancel.Click += new System.EventHandler(bCancel_Click);

            // bDelete
            bDelete.Cursor = System.Windows.Forms.Cursors.Hand;
            bDelete.Location = new System.Drawing.Point(340, 180);
            bDelete.Visible = true;
            bDelete.Name = "bDelete";
            bDelete.Size = new System.Drawing.Size(143, 42);
            bDelete.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            bDelete.TabIndex = 33;
            bDelete.UseVisualStyleBackColor = false;
            bDelete.Click += new System.EventHandler(bDelete_Click);


            CancelButton = bCancel;

            Size = new System.Drawing.Size(470, 245);
            Controls.Add(pbWarning);
            Controls.Add(bCancel);
            Controls.Add(bDelete);
            Controls.Add(lMessage);

            Name = "CDeleteScan";
            ((System.ComponentModel.ISupportInitialize)(pbWarning)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
