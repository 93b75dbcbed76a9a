/*
 * Shows a borderless license-status dialog and returns the user's choice as a DialogResult. On
 * load it reads the license state and days left from Program, picks localized heading and body
 * texts, fills their placeholders and turns the shop address inside the text into a clickable
 * link. The title bar's mouse handlers share startPoint and drag to move the window, and WndProc
 * makes the form's own surface behave like a caption. Session-end messages and a custom close
 * message set Program.closeWithoutAsking and close only this dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using velletec;

namespace velletec
{
    public class LicenseDialog : Form
    {
        /// <summary>
        /// Hit-test message and its client and caption answers; HT_CLIENT is not read by the shown
        /// code.
        /// </summary>
        const int WM_NCHITTEST = 0x84;
        const int HT_CLIENT = 0x1;
        const int HT_CAPTION = 0x2;
        /// <summary>
        /// startPoint holds the grab point relative to the title bar, set on mouse down; drag stays
        /// true from mouse down until mouse up.
        /// </summary>
        Point startPoint = new Point(0, 0);
        bool drag;
        private IContainer components;
        private DorleriaTitleBar tbbTitleBar;
        private Panel pLogo;
        private PictureBox pbLogo;
        private Panel pTitleContainer;
        private Panel pTitle;
        private DorleriaLabel lTitle;
        private DorleriaLabel lHeading;
        private DorleriaTextButton bCancel;
        private DorleriaTextButton bAddLicense;
        private DorleriaLinkLabel lInfoText;

        protected override void WndProc(ref Message m)
        {
			// WM_QUERYENDSESSION: "System is going to shut down or restart"
			// WM_ENDSESSION: "We shut down"
            switch(m.Msg)
            {
                // Returning 1 lets the session end, and the Abort result ends the modal dialog so
                // its caller sees Abort.
                case MainForm.WM_QUERYENDSESSION:
                    // Allow shutdown/restart
                    m.Result = (IntPtr) 1;
                    Program.closeWithoutAsking = true;

                    // Only cancel license messageboxdialog, not program
                    this.DialogResult = DialogResult.Abort; 
                    break;
				case MainForm.WM_ENDSESSION:
                    m.Result = (IntPtr) 0;
                    Program.closeWithoutAsking = true;

                    // Only cancel license messageboxdialog, not program
                    this.Close();
					break;
            }

            // User/Windows want to close program
            // Cancel licensedialog to enable close of program
            if (m.Msg == MainForm.WM_INFOPIPE_CLOSEWINDOW_DORLERIA || m.Msg == MainForm.WM_QUERYENDSESSION || m.Msg == MainForm.WM_ENDSESSION)
            {
                // Reached for the custom close message as well as both session messages, so every
                // one of them sets the flag and closes the dialog.
                Program.closeWithoutAsking = true;

                // Only cancel license messageboxdialog, not program
                this.Close();
            }
            

            // The base handler runs first so the default hit-test result exists; replacing it with
            // HT_CAPTION lets a press on the form's bare surface drag the window like a title bar.
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        public LicenseDialog()
        {
            InitializeComponent();

            // These values are set after InitializeComponent, so they replace designer defaults,
            // e.g. the button text "Abbrechen" becomes the localized "Cancel" string.
            SuspendLayout();

            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;

            lTitle.Font = DORLERIAStyle.TitleFont;
            lHeading.Font = DORLERIAStyle.TitleFont;

            lTitle.AntiAliasingText = GuardxCsLib.Lang.Get("A1_Titel");

            bCancel.Text = GuardxCsLib.Lang.Get("Cancel");
            bAddLicense.Text = GuardxCsLib.Lang.Get("OK");

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Three cases: no license, more than 7 days left, or 1 to 7 days left. With a license and
        /// 0 days left no branch runs, so the body text stays empty and the heading is never set.
        /// </summary>
        private void CLicenseDialog_Load(object sender, System.EventArgs e)
        {
            // Multi language

            uint DaysLeft = (uint)Program.DaysLeft;
            string InfoText = "";
            string ContactPhone = Program.ContactPhone;
            string ContactWebshop = Program.ContactWebshop;

            if (!Program.HasLicense)
            {
                lHeading.AntiAliasingText = GuardxCsLib.Lang.Get("InvalidLicense");

                InfoText = GuardxCsLib.Lang.Get("SoapclientInvalidLicense");

                InfoText = InfoText + "\n\n" + GuardxCsLib.Lang.Get("SystemNotProtected");
            }
            else if (DaysLeft > 7)
            {
                lHeading.AntiAliasingText = GuardxCsLib.Lang.Get("LicenseExpires");

                InfoText = GuardxCsLib.Lang.Get("LicenseExpires7Days");
                
                string Dates = "";
				string Days = "";
                
                // Fills Dates with localized text for the day count (Days is not used here); %s1,
                // %s2 and %s3 then take that text, the contact phone and the webshop.
                Program.GetDaysLeftMultiLang((uint)DaysLeft, ref Dates, ref Days);

                InfoText = InfoText.Replace("%s1", Dates);
                InfoText = InfoText.Replace("%s2", ContactPhone);
                InfoText = InfoText.Replace("%s3", ContactWebshop);
            }
            else if (DaysLeft > 0)
            {
                lHeading.AntiAliasingText = GuardxCsLib.Lang.Get("LicenseExpires");

                InfoText = GuardxCsLib.Lang.Get("LicenseExpiresLess7Days");

                string Dates = "";
                string Days = "";

                Program.GetDaysLeftMultiLang((uint)DaysLeft, ref Dates, ref Days);

                InfoText = InfoText.Replace("%s1", Dates);
                InfoText = InfoText.Replace("%s2", ContactPhone);
                InfoText = InfoText.Replace("%s3", ContactWebshop);
            }
            

            string url = @"https://shop.provider.example/virenschutz";

            // Both strings are lowercased, so the match ignores case; -1 means the address is
            // absent and the label keeps the designer's empty LinkArea.
            int sIndex = InfoText.ToLower().IndexOf(url.ToLower(), 0);

            lInfoText.Text = InfoText;

            if (sIndex != -1)
            {
                // Setting LinkArea leaves exactly one link, so Links[0] is the one whose data the
                // click handler opens.
                lInfoText.LinkArea = new LinkArea( sIndex, url.Length);
                lInfoText.Links[0].LinkData = url;
                lInfoText.LinkClicked += new LinkLabelLinkClickedEventHandler(lInfoTextLinkClicked);
            }
            
        }

        // Dragging the title bar moves the borderless dialog.
        private void Title_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            startPoint = e.Location;
            drag = true;
        }

        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                // Example: grabbed at (40,10), if the cursor's point maps to screen (440,210) the
                // form moves to (400,200), keeping the grab point under the cursor; the title bar
                // sits at (0,0), so its coordinates match the form's.
                Point screenPoint = this.PointToScreen(e.Location);
                this.Location = new Point(screenPoint.X - startPoint.X, screenPoint.Y - startPoint.Y);
            }

            // Repaints on every move, dragging or not.
            this.Refresh();
        }

        private void bAddLicense_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void lInfoTextLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // If the link carries no string, nothing is opened.
            string lUrl = e.Link.LinkData as string;
            if (lUrl != null)
            {
                System.Diagnostics.Process.Start(lUrl);
            }
        }
        private void CLicenseDialog_Paint(object sender, PaintEventArgs e)
        {
            using (var linePen = new Pen(DORLERIAStyle.LineDrawColor))
            {
                // For the 400-pixel-high form the separator lies at y=325, above the buttons at
                // y=340.
                int lineHeight = this.Height - 75;

                e.Graphics.DrawLine(linePen, new Point(0, lineHeight), new Point(this.Width, lineHeight));
            }
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && lInfoText != null)
            {
                // A new delegate for the same method and instance compares equal, so this removes
                // the handler added in Load; if Load never added it, nothing changes.
                lInfoText.LinkClicked -= new LinkLabelLinkClickedEventHandler(lInfoTextLinkClicked);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout from top: title bar at 0–30, title strip at 30–106 with the logo over it, heading
        /// at 135, info text at 185 (up to 110 high), buttons at 340. CancelButton and AcceptButton
        /// tie Esc and Enter to the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbbTitleBar = new velletec.DorleriaTitleBar();
            this.pLogo = new velletec.DorleriaPanel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pTitleContainer = new velletec.DorleriaPanel();
            this.pTitle = new velletec.DorleriaPanel();
            this.lTitle = new velletec.DorleriaLabel();
            this.lHeading = new velletec.DorleriaLabel();
            this.bCancel = new velletec.DorleriaTextButton();
            this.bAddLicense = new velletec.DorleriaTextButton();
            this.lInfoText = new velletec.DorleriaLinkLabel();

            this.SuspendLayout();
            // 
            // tbbTitleBar
            //
            this.tbbTitleBar.BackColor = DORLERIAStyle.Black;
            this.tbbTitleBar.Location = new System.Drawing.Point(0, 0);
            this.tbbTitleBar.Name = "tbbTitleBar";
            this.tbbTitleBar.Size = new System.Drawing.Size(500, 30);
            this.tbbTitleBar.CloseIcon = true;
            this.tbbTitleBar.TabIndex = 0;
            this.tbbTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Title_MouseDown);
            this.tbbTitleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Title_MouseMove);
            this.tbbTitleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Title_MouseUp);
            //
            // pLogo
            //
            this.pLogo.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.pLogo.Controls.Add(this.pbLogo);
            this.pLogo.Location = new System.Drawing.Point(30, 0);
            this.pLogo.Name = "pLogo";
            this.pLogo.Padding = new System.Windows.Forms.Padding(1);
            this.pLogo.Size = new System.Drawing.Size(106, 106);
            this.pLogo.TabIndex = 1;
            //
            // pbLogo
            //
            this.pbLogo.Image = global::velletec.Properties.Resources.Logo;
            this.pbLogo.Location = new System.Drawing.Point(1, 1);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(104, 104);
            this.pbLogo.TabIndex = 1;
            this.pbLogo.TabStop = false;
            //
            // pTitleContainer
            //
            this.pTitleContainer.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.pTitleContainer.Controls.Add(this.pTitle);
            this.pTitleContainer.Location = new System.Drawing.Point(0, 30);
            this.pTitleContainer.Name = "pTitleContainer";
            this.pTitleContainer.Size = new System.Drawing.Size(540, 76);
            this.pTitleContainer.TabIndex = 2;
            //
            // pTitle
            //
            this.pTitle.BackColor = DORLERIAStyle.White;
            this.pTitle.Controls.Add(this.lTitle);
            this.pTitle.Location = new System.Drawing.Point(0, 1);
            this.pTitle.Name = "pTitle";
            this.pTitle.Size = new System.Drawing.Size(540, 74);
            this.pTitle.TabIndex = 0;
            //
            // lTitle
            //
            this.lTitle.Location = new System.Drawing.Point(175, 0);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(250, 70);
            this.lTitle.TabIndex = 2;
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lHeading
            //
            this.lHeading.Location = new System.Drawing.Point(30, 135);
            this.lHeading.Name = "lHeading";
            this.lHeading.Size = new System.Drawing.Size(440, 35);
            this.lHeading.TabIndex = 2;
            this.lHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lInfoText
            //
            this.lInfoText.AutoSize = true;
            this.lInfoText.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.lInfoText.Location = new System.Drawing.Point(30, 185);
            this.lInfoText.MaximumSize = new System.Drawing.Size(440, 110);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.Size = new System.Drawing.Size(440, 13);
            this.lInfoText.TabIndex = 3;
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lInfoText.UseMnemonic = false;
            //
            // bCancel
            //
            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(320, 340);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bCancel.Autosize = false;
            this.bCancel.Type = velletec.DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = @"Abbrechen";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            //
            // bAddLicense
            //
            this.bAddLicense.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bAddLicense.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bAddLicense.Location = new System.Drawing.Point(150, 340);
            this.bAddLicense.Name = "bAddLicense";
            this.bAddLicense.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bAddLicense.Autosize = false;
            this.bAddLicense.Type = velletec.DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bAddLicense.TabIndex = 1;
            this.bAddLicense.Text = @"OK";
            this.bAddLicense.UseVisualStyleBackColor = true;
            this.bAddLicense.Click += new System.EventHandler(this.bAddLicense_Click);
            //
            // LicenseDialog
            //

            this.BackColor = System.Drawing.Color.White;

            this.CancelButton = bCancel;
            this.AcceptButton = bAddLicense;

            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Controls.Add(this.pLogo);
            this.Controls.Add(this.tbbTitleBar);
            this.Controls.Add(this.pTitleContainer);
            this.Controls.Add(this.lHeading);
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.bAddLicense);
            this.Controls.Add(this.bCancel);
            this.KeyPreview = true;
            this.Icon = velletec.Program.MainIcon;
            this.Name = "CLicenseDialog";
            this.Text = @"LICENSE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Load += new System.EventHandler(this.CLicenseDialog_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CLicenseDialog_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
