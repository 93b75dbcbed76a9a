/*
 * Shows four boxes on the order page: license, smart home, mobile security and cyber security.
 * Each has a heading, an info text and a link with a caption before it. The constructor sets fonts
 * and colors, then UpdateControls fills every text through Lang.Get and shows the license link
 * only when Program.HasLicense is false. Clicking a link passes a fixed web address to
 * Program.ShellExecuteA, and loadScreen repaints the control from any thread.
 */
using GuardxCsLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace velletec
{
    public partial class MainBuy : UserControl
    {
        public MainBuy()
        {
            // The outer SuspendLayout keeps layout off across InitializeComponent and the font
            // changes below, so layout runs once at the end and not after each font change.
            this.SuspendLayout();
            InitializeComponent();
            this.ForeColor = DORLERIAStyle.ProductForeColor;
            this.Font = DORLERIAStyle.ProductFont;
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            lMobileSecurity.ForeColor = DORLERIAStyle.TitleForeColor;
            lMobileSecurity.Font = DORLERIAStyle.ProductFontBold;
            lMobileSecurityInfo.Font = DORLERIAStyle.ProductFont;
            lCyberSecurity.ForeColor = DORLERIAStyle.TitleForeColor;
            lCyberSecurity.Font = DORLERIAStyle.ProductFontBold;
            lCyberSecurityInfo.Font = DORLERIAStyle.ProductFont;
            lLicense.Font = DORLERIAStyle.ProductFontBold;
            lLicense.ForeColor = DORLERIAStyle.TitleForeColor;
            lLicenseInfo.Font = DORLERIAStyle.ProductFont;
            lSmartHome.ForeColor = DORLERIAStyle.TitleForeColor; lSmartHome.Font = DORLERIAStyle.ProductFontBold;
            lStatus.Font = DORLERIAStyle.DialogFont;
            lDescription.Font = DORLERIAStyle.TitleFont;
            // Runs only after InitializeComponent, because the labels it writes to exist only once
            // that method has created them.
            UpdateControls();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Public and safe to call again. Program.HasLicense is read on every call, so the license
        /// box and its link's visibility reflect the state at the time of the call.
        /// </summary>
        public void UpdateControls()
        {
            lTitle.AntiAliasingText = Lang.Get("Order");
            lDescription.AntiAliasingText = Lang.Get("Buy_MainDescription");
            // License
            lLicense.Text = Lang.Get("A1_ProductName");
            if (!Program.HasLicense)
            {
                lLicenseInfo.Text = Lang.Get("DORLERIA_inactiv");

                // With no license, the caption and the subscribe link are both shown. The else
                // branch hides both, leaving only the status text.
                lLicenseInfoLinkText.Visible = true;
                lLicenseInfoLink.Text = Lang.Get("DORLERIA_Subscribe");
                lLicenseInfoLink.Visible = true;
                lLicenseInfoLinkText.Text = Lang.Get("InfoLink");
            }
            else
            {
                lLicenseInfo.Text = Lang.Get("A1_active");
                lLicenseInfoLinkText.Visible = false;
                lLicenseInfoLink.Visible = false;
            }

            lSmartHome.Text = Lang.Get("SmartHome_Header");
            lSmartHomeInfo.Text = Lang.Get("SmartHomeInfo");
            lSmartHomeInfoLink.Text = Lang.Get("SmartHomeLink");
            lSmartHomeInfoLinkText.Text = Lang.Get("InfoLink");

            // Mobile Security
            lMobileSecurity.UseMnemonic = false;
            lMobileSecurity.Text = Lang.Get("MobileSecurity_Header");
            lMobileSecurityInfo.Text = Lang.Get("MobileSecurityInfo");
            lMobileSecurityInfoLink.Text = Lang.Get("MobileSecurityLink");
            lMobileSecurityInfoLinkText.Text = Lang.Get("InfoLink");

            // CyberSecurity
            lCyberSecurity.Text = Lang.Get("CyberSecurity_Header");
            lCyberSecurityInfo.UseMnemonic = false;
            lCyberSecurityInfo.Text = Lang.Get("CyberSecurityInfo");
            lCyberSecurityInfoLink.Text = Lang.Get("CyberSecurityLink");
            lCyberSecurityInfoLinkText.Text = Lang.Get("InfoLink");
        }

        public override void loadScreen()
        {
            // A call from another thread is posted to the UI thread with BeginInvoke, and this
            // call returns without waiting for the repaint.
            if (this.InvokeRequired)
            {
                BeginInvoke((MethodInvoker)loadScreen);
                return;
            }

            // A posted call can run after the control has been disposed, and then there is nothing
            // to repaint.
            if (this.IsDisposed)
                return;

            // Invalidate marks the control for repainting, and Update then paints it at once
            // instead of waiting for the message queue.
            Invalidate();
            Update();
        }

        /// <summary>
        /// The designer wires each of these handlers to its link's Click event. Each opens its own
        /// fixed address with the "open" verb.
        /// </summary>
        private void lLicenseLink_Click(object sender, EventArgs e)
        {
            Program.ShellExecuteA(IntPtr.Zero, "open", "http://www.provider.example/virenschutz", null, null, 1);
        }

        private void lMobileLink_Click(object sender, EventArgs e)
        {
            Program.ShellExecuteA(IntPtr.Zero, "open", "https://www.provider.example/digitale-produkte/sicher-surfen", null, null, 1);
        }

        private void lCyberSecurityLink_Click(object sender, EventArgs e)
        {
            Program.ShellExecuteA(IntPtr.Zero, "open", "https://www.provider.example/cyber-versicherung", null, null, 1);
        }

        private void lSmartHomeLink_Click(object sender, EventArgs e)
        {
            Program.ShellExecuteA(IntPtr.Zero, "open", "https://www.provider.example/digitale-produkte/identitaetsschutz", null, null, 1);
        }

        /// <summary>
        /// Bound in the designer to pStatusContainer.Paint, it draws a one-pixel frame in
        /// BorderColor. The pen is disposed after every paint.
        /// </summary>
        private void pStatusContainer_Paint(object sender, PaintEventArgs e)
        {
            // The border follows the panel's edges, also when only part of it is repainted.
            Rectangle r = ((Control)sender).ClientRectangle;
            // DrawRectangle with a 1-pixel pen covers Width+1 by Height+1 pixels. Shrinking by one
            // keeps the right and bottom edges inside the panel; a 964x75 panel draws columns 0 to
            // 963.
            r.Width--;
            r.Height--;
            using (Pen p = new Pen(DORLERIAStyle.BorderColor, 1.0f))
            {
                e.Graphics.DrawRectangle(p, r);
            }
        }
    }
}
