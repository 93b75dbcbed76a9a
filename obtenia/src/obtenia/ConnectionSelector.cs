/*
 * Lets the user pick one of two activation paths and runs each through modal child dialogs, hiding
 * itself while one is open. The phone button hands over to MobileAuthentication. The internet
 * button runs CheckConnection, which repeats through ConnectionFailed while
 * Program.CheckConnection returns -34, and then Connect, which repeats through ActivationFailed
 * while Program.Connect returns -22. A final status of 0 exits the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using velletec;
using GuardxCsLib;


namespace obtenia
{
    public class ConnectionSelector : A1Dialog
    {
        private PipeCommands _pipeClient;

        public ConnectionSelector(PipeCommands pipeClient)
        {
            _pipeClient = pipeClient;
            // Constructor
            InitializeComponent();
            lHeader.Font = DORLERIAStyle.MainHeaderFont;
            bInternet.Font = DORLERIAStyle.ButtonFontBold;
            bHandy.Font = DORLERIAStyle.ButtonFontBold;
            lHeader.Text = Lang.Get("ActivateA1Internetschutz");
            lInfoText.Text = Lang.Get("ActivateA1InternetschutzInfo");
            bHandy.Text = Lang.Get("Select");
            bInternet.Text = Lang.Get("Select");
            lHelp.Text = Lang.Get("AdditionalHelp");
            lAdditionalInfo.Text = Lang.Get("AdditionalInfo");
            // The link covers the whole translated text. The click is handled through Click rather
            // than LinkClicked, so any click on the label opens the help page in the default
            // browser.
            lAdditionalInfo.LinkArea = new LinkArea(0, lAdditionalInfo.Text.Length);
        }

        private void BHandy_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            MobileAuthentication dialog = new MobileAuthentication();
            DialogResult dialogResult = dialog.ShowDialog();

            // Only Cancel brings the selector back; every other result closes it.
            if (dialogResult == DialogResult.Cancel)
            {
                this.Visible = true;
                return;
            }

            this.Close();
        }

        private void BInternet_Click(object sender, EventArgs e)
        {
            // The code from CheckConnection is passed unchanged into Connect as its argument,
            // whether or not the user retried.
            int connectionCode = CheckConnection();
            int activationStatus = Connect(connectionCode);

            // Status 0 exits the whole application. For any other status the selector stays open,
            // and its visibility is whatever Connect left.
            if (activationStatus == 0)
            {
                Application.Exit();
            }
        }

        private void LAdditionalInfo_Click(object sender, EventArgs e)
        {
            Process.Start("https://activation-help.example/virenschutz-aktivierung");
        }

        public int CheckConnection()
        {
            int connectionCode = Program.CheckConnection();

            // Each Retry recurses, so the check repeats until the code is not -34. If
            // ConnectionFailed closes any other way, -34 is returned as is and the selector is
            // still hidden.
            if (connectionCode == -34 /*NO_CONNECTION*/)
            {
                this.Visible = false;
                ConnectionFailed connectionDialog = new ConnectionFailed();
                DialogResult connectionResult = connectionDialog.ShowDialog();
                connectionDialog.Dispose();

                if (connectionResult == DialogResult.Retry)
                {
                    this.Visible = true;
                    return CheckConnection();
                }
            }
            return connectionCode;
        }

        /// <summary>
        /// Status -22 opens ActivationFailed. Retry re-checks the connection and calls Connect
        /// again. Cancel shows the selector again, and Abort closes it with Abort; both return
        /// -22.
        /// </summary>
        public int Connect(int licenseType)
        {
            // Any status other than -22, including 0, is returned without showing a dialog.
            int resultStatus = Program.Connect(licenseType);

            if (resultStatus == -22)
            { // activation soap call failed!
                Program.Log("connection check failed! No connection to the internet", common.LogLevel.Info);
                this.Visible = false;
                ActivationFailed activationDialog = new ActivationFailed();
                DialogResult dialogResult = activationDialog.ShowDialog();
                activationDialog.Dispose();
                if (dialogResult == DialogResult.Retry)
                {
                    // Shown again first: a retry that ends other than with 0 or -22 leaves it so.
                    this.Visible = true;
                    // The retry first runs the connection check again, so a lost connection shows
                    // ConnectionFailed before Connect repeats. The final status of that chain is
                    // what this call returns.
                    return Connect(CheckConnection());
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    this.Visible = true;
                }
                else if (dialogResult == DialogResult.Abort)
                {
                    // Its close button ends the whole activation, as the selector's own does.
                    DialogResult = DialogResult.Abort;
                }
                // Cancel, Abort and any other result of ActivationFailed all end here with -22,
                // which BInternet_Click does not treat as success.
                return -22;
            }
            return resultStatus;
        }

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

        /// <summary>
        /// The constructor replaces every Text and the header and button fonts set here, so it must
        /// call this first.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbInternet = new System.Windows.Forms.PictureBox();
            this.pbHandy = new System.Windows.Forms.PictureBox();
            this.lHeader = new System.Windows.Forms.Label();
            this.lInfoText = new System.Windows.Forms.Label();
            this.bInternet = new DorleriaTextButton();
            this.bHandy = new DorleriaTextButton();
            this.lHelp = new System.Windows.Forms.Label();
            this.lAdditionalInfo = new velletec.DorleriaLinkLabel();

            this.SuspendLayout();

            this.lHeader.Location = new System.Drawing.Point(30, 170);
            this.lHeader.Size = new System.Drawing.Size(575, 30);
            this.lHeader.Name = "lHeaderText";
            this.lHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHeader.UseMnemonic = false;
            this.lHeader.Text = "Aktivieren Sie Ihren A1 Virenschutz";

            this.lInfoText.Location = new System.Drawing.Point(30, 200);
            this.lInfoText.Size = new System.Drawing.Size(575, 30);
            this.lInfoText.Name = "lInfoText";
            this.lInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lInfoText.UseMnemonic = false;
            this.lInfoText.Text = "Für welches A1 Produkt haben Sie Ihren A1 Virenschutz gekauft?";

            this.pbInternet.Image = global::obtenia.Properties.Resources.A1Internet;
            this.pbInternet.Location = new System.Drawing.Point(165, 260);
            this.pbInternet.Name = "pbInternet";
            this.pbInternet.Size = new System.Drawing.Size(120, 120);
            this.pbInternet.TabIndex = 0;
            this.pbInternet.TabStop = false;
            this.pbInternet.BorderStyle = BorderStyle.FixedSingle;


            this.pbHandy.Image = global::obtenia.Properties.Resources.A1Handy;
            this.pbHandy.Location = new System.Drawing.Point(335, 260);
            this.pbHandy.Name = "pbHandy";
            this.pbHandy.Size = new System.Drawing.Size(120, 120);
            this.pbHandy.TabIndex = 0;
            this.pbHandy.TabStop = false;
            this.pbHandy.BorderStyle = BorderStyle.FixedSingle;


            this.bInternet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bInternet.Location = new System.Drawing.Point(165, 390);
            this.bInternet.Size = new Size(120, DORLERIAStyle.buttonHeight);
            this.bInternet.Name = "bInternet";
            this.bInternet.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bInternet.UseVisualStyleBackColor = true;
            this.bInternet.Text = "Auswählen";
            this.bInternet.Click += new System.EventHandler(this.BInternet_Click);

            this.bHandy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bHandy.Location = new System.Drawing.Point(335, 390);
            this.bHandy.Size = new Size(120, DORLERIAStyle.buttonHeight);
            this.bHandy.Name = "bHandy";
            this.bHandy.Type = DorleriaTextButton.Button_Type.PRIMARY;
            this.bHandy.UseVisualStyleBackColor = true;
            this.bHandy.Text = "Auswählen";
            this.bHandy.Click += new System.EventHandler(this.BHandy_Click);

            this.lHelp.Location = new System.Drawing.Point(30, 440);
            this.lHelp.Size = new System.Drawing.Size(575, 30);
            this.lHelp.Name = "lHelp";
            this.lHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lHelp.UseMnemonic = false;
            this.lHelp.Text = "Sie sind sich nicht sicher?";

            this.lAdditionalInfo.AutoSize = false;
            this.lAdditionalInfo.Location = new System.Drawing.Point(30, 465);
            this.lAdditionalInfo.Size = new System.Drawing.Size(575, 30);
            this.lAdditionalInfo.Name = "lAdditionalInfo";
            this.lAdditionalInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lAdditionalInfo.Text = "Weitere Informationen";
            this.lAdditionalInfo.Click += new EventHandler(LAdditionalInfo_Click);

            //// 
            //// ConnectionSelector
            //// 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lInfoText);
            this.Controls.Add(this.lHeader);
            this.Controls.Add(this.pbInternet);
            this.Controls.Add(this.pbHandy);
            this.Controls.Add(this.bInternet);
            this.Controls.Add(this.bHandy);
            this.Controls.Add(this.lAdditionalInfo);
            this.Controls.Add(this.lHelp);

            this.Icon = global::obtenia.Properties.Resources.big_main_icon;
            this.Name = "ConnectionSelector";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbInternet;
        private System.Windows.Forms.PictureBox pbHandy;
        private System.Windows.Forms.Label lHeader;
        private System.Windows.Forms.Label lInfoText;
        private DorleriaTextButton bInternet;
        private DorleriaTextButton bHandy;
        private System.Windows.Forms.Label lHelp;
        private DorleriaLinkLabel lAdditionalInfo;


        #endregion

    }
}
