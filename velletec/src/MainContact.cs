using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// The Contact page: the support contact and the product details the service reports
    /// (Program.InitializeProductInfos), the dealer from the licence when there is one, and a
    /// button that saves the support file through MainForm's save dialog.
    /// </summary>
    public class MainContact : UserControl
    {
        private System.ComponentModel.IContainer components;
        private DorleriaPanel pHeader;
        private DorleriaLabel lTitle;

        private DorleriaTableLayoutPanel tlpContact;
        private Label lContactName;
        private Label lAddressCaption;
        private Label lAddress;
        private Label lPhoneCaption;
        private Label lPhone;
        private Label lOfficeCaption;
        private Label lOffice;
        private Label lWebshopCaption;
        private DorleriaLinkLabel llWebshop;

        private DorleriaTableLayoutPanel tlpProduct;
        private Label lProductName;
        private Label lProductType;
        private Label lLabCaption;
        private Label lLab;
        private Label lDealerCaption;
        private Label lDealerName;
        private DorleriaLinkLabel llDealerUrl;

        private Panel pSeparator;
        private Label lSupport;
        private Label lSupportInfo;
        private DorleriaTextButton bSupportFile;

        public MainContact()
        {
            SuspendLayout();
            InitializeComponent();
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lTitle.Font = DORLERIAStyle.MainTitleFont;
            foreach (Label heading in new[] { lContactName, lProductName, lDealerCaption, lSupport })
            {
                heading.Font = DORLERIAStyle.ProductFontBold;
                heading.ForeColor = DORLERIAStyle.TitleForeColor;
            }
            UpdateControls();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Reads all texts again (after a language switch) and the contact values.
        /// </summary>
        public void UpdateControls()
        {
            lTitle.AntiAliasingText = Lang.Get("NaviButtonContact");
            lAddressCaption.Text = Lang.Get("ContactAddress");
            lPhoneCaption.Text = Lang.Get("ContactPhone");
            lOfficeCaption.Text = Lang.Get("ContactOffice");
            lWebshopCaption.Text = Lang.Get("ContactWebshop");
            lLabCaption.Text = Lang.Get("ContactAnalysisLab");
            lDealerCaption.Text = Lang.Get("ContactDealer");
            lSupport.Text = Lang.Get("ContactSupportInfo");
            lSupportInfo.Text = Lang.Get("ContactSupportInfoText");
            bSupportFile.Text = Lang.Get("ContactSupportFileSave");
            SetValues();
        }

        /// <summary>
        /// The dealer comes from the licence, which Program.LoadLicense may have changed since the
        /// page was last shown.
        /// </summary>
        public override void loadScreen()
        {
            SetValues();
        }

        /// <summary>
        /// Copies the values from Program. A row whose value is empty is hidden, and so is the
        /// dealer block without a dealer name.
        /// </summary>
        private void SetValues()
        {
            tlpContact.SuspendLayout();
            tlpProduct.SuspendLayout();

            SetValue(lContactName, null, Program.ContactName);
            SetValue(lAddress, lAddressCaption, Program.ContactAddress);
            SetValue(lPhone, lPhoneCaption, Program.ContactPhone);
            SetValue(lOffice, lOfficeCaption, Program.ContactOffice);
            SetValue(llWebshop, lWebshopCaption, Program.ContactWebshop);

            SetValue(lProductName, null, Program.ProductName);
            SetValue(lProductType, null, Program.ProductType);
            SetValue(lLab, lLabCaption, Program.AnalyselabCompanyName);

            bool hasDealer = !string.IsNullOrEmpty(Program.DealerName);
            lDealerCaption.Visible = hasDealer;
            SetValue(lDealerName, null, hasDealer ? Program.DealerName : null);
            SetValue(llDealerUrl, null, hasDealer ? Program.DealerUrl : null);

            tlpProduct.ResumeLayout(true);
            tlpContact.ResumeLayout(true);
        }

        private static void SetValue(Label value, Label caption, string text)
        {
            bool visible = !string.IsNullOrEmpty(text);
            value.Text = text ?? "";
            value.Visible = visible;
            if (caption != null)
            {
                caption.Visible = visible;
            }
        }

        private void llWebshop_Click(object sender, EventArgs e)
        {
            // Window mode 1 opens the page in the default browser in a normal window.
            Program.ShellExecuteA(IntPtr.Zero, "open", Program.ContactWebshop, null, null, 1);
        }

        private void llDealerUrl_Click(object sender, EventArgs e)
        {
            Program.ShellExecuteA(IntPtr.Zero, "open", Program.DealerUrl, null, null, 1);
        }

        /// <summary>
        /// MainForm's saveSupportFile dialog asks for the file; its FileOk handler has the service
        /// write the support archive there and reports a failure.
        /// </summary>
        private void bSupportFile_Click(object sender, EventArgs e)
        {
            Program.mainForm.ShowSaveSupportFile();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label NewCaption(string name)
        {
            Label caption = new Label();
            caption.Name = name;
            caption.AutoSize = true;
            caption.Margin = new Padding(0, 3, 10, 3);
            caption.UseMnemonic = false;
            return caption;
        }

        private static Label NewValue(string name, int maxWidth)
        {
            Label value = new Label();
            value.Name = name;
            value.AutoSize = true;
            value.MaximumSize = new Size(maxWidth, 0);
            value.Margin = new Padding(0, 3, 0, 3);
            value.UseMnemonic = false;
            return value;
        }

        private static DorleriaLinkLabel NewLink(string name, int maxWidth, EventHandler click)
        {
            DorleriaLinkLabel link = new DorleriaLinkLabel();
            link.Name = name;
            link.AutoSize = true;
            link.MaximumSize = new Size(maxWidth, 0);
            link.Margin = new Padding(0, 3, 0, 3);
            link.UseMnemonic = false;
            link.Click += click;
            return link;
        }

        /// <summary>
        /// Two columns, a caption of fixed width and its value; every row takes the height of its
        /// content, so a hidden row takes none.
        /// </summary>
        private static DorleriaTableLayoutPanel NewTable(string name, Point location, int rows)
        {
            DorleriaTableLayoutPanel table = new DorleriaTableLayoutPanel();
            table.Name = name;
            table.Location = location;
            table.Size = new Size(450, 220);
            table.BackColor = DORLERIAStyle.White;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.RowCount = rows;
            for (int i = 0; i < rows; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }
            return table;
        }

        private void InitializeComponent()
        {
            pHeader = new DorleriaPanel();
            lTitle = new DorleriaLabel();

            tlpContact = NewTable("tlpContact", new Point(45, 110), 5);
            lContactName = NewValue("lContactName", 450);
            lAddressCaption = NewCaption("lAddressCaption");
            lAddress = NewValue("lAddress", 310);
            lPhoneCaption = NewCaption("lPhoneCaption");
            lPhone = NewValue("lPhone", 310);
            lOfficeCaption = NewCaption("lOfficeCaption");
            lOffice = NewValue("lOffice", 310);
            lWebshopCaption = NewCaption("lWebshopCaption");
            llWebshop = NewLink("llWebshop", 310, llWebshop_Click);

            tlpProduct = NewTable("tlpProduct", new Point(530, 110), 6);
            lProductName = NewValue("lProductName", 450);
            lProductType = NewValue("lProductType", 450);
            lLabCaption = NewCaption("lLabCaption");
            lLab = NewValue("lLab", 310);
            lDealerCaption = NewValue("lDealerCaption", 450);
            lDealerName = NewValue("lDealerName", 450);
            llDealerUrl = NewLink("llDealerUrl", 450, llDealerUrl_Click);

            pSeparator = new Panel();
            lSupport = new Label();
            lSupportInfo = new Label();
            bSupportFile = new DorleriaTextButton();

            SuspendLayout();
            pHeader.SuspendLayout();
            tlpContact.SuspendLayout();
            tlpProduct.SuspendLayout();

            // pHeader: the grey band with the page title, as on the other pages.
            pHeader.BackColor = DORLERIAStyle.BackgroundGrey;
            pHeader.Location = new Point(0, 0);
            pHeader.Name = "pHeader";
            pHeader.Size = new Size(DORLERIAStyle.panelContentWidth, 90);
            pHeader.Controls.Add(lTitle);

            // lTitle
            lTitle.ForeColor = DORLERIAStyle.Black;
            lTitle.BackColor = DORLERIAStyle.BackgroundGrey;
            lTitle.Location = new Point(0, 38);
            lTitle.Name = "lTitle";
            lTitle.Padding = new Padding(45, 0, 0, 15);
            lTitle.Size = new Size(DORLERIAStyle.panelContentWidth, 36);
            lTitle.TextAlign = ContentAlignment.MiddleLeft;

            // tlpContact: contact name, then address, phone, office hours and web shop.
            lContactName.Margin = new Padding(0, 0, 0, 8);
            tlpContact.Controls.Add(lContactName, 0, 0);
            tlpContact.SetColumnSpan(lContactName, 2);
            tlpContact.Controls.Add(lAddressCaption, 0, 1);
            tlpContact.Controls.Add(lAddress, 1, 1);
            tlpContact.Controls.Add(lPhoneCaption, 0, 2);
            tlpContact.Controls.Add(lPhone, 1, 2);
            tlpContact.Controls.Add(lOfficeCaption, 0, 3);
            tlpContact.Controls.Add(lOffice, 1, 3);
            tlpContact.Controls.Add(lWebshopCaption, 0, 4);
            tlpContact.Controls.Add(llWebshop, 1, 4);

            // tlpProduct: product name and type, analysis lab, then the dealer block.
            lProductName.Margin = new Padding(0, 0, 0, 3);
            tlpProduct.Controls.Add(lProductName, 0, 0);
            tlpProduct.SetColumnSpan(lProductName, 2);
            lProductType.Margin = new Padding(0, 3, 0, 8);
            tlpProduct.Controls.Add(lProductType, 0, 1);
            tlpProduct.SetColumnSpan(lProductType, 2);
            tlpProduct.Controls.Add(lLabCaption, 0, 2);
            tlpProduct.Controls.Add(lLab, 1, 2);
            lDealerCaption.Margin = new Padding(0, 20, 0, 3);
            tlpProduct.Controls.Add(lDealerCaption, 0, 3);
            tlpProduct.SetColumnSpan(lDealerCaption, 2);
            tlpProduct.Controls.Add(lDealerName, 0, 4);
            tlpProduct.SetColumnSpan(lDealerName, 2);
            tlpProduct.Controls.Add(llDealerUrl, 0, 5);
            tlpProduct.SetColumnSpan(llDealerUrl, 2);

            // pSeparator
            pSeparator.BackColor = DORLERIAStyle.BorderColor;
            pSeparator.Location = new Point(45, 345);
            pSeparator.Name = "pSeparator";
            pSeparator.Size = new Size(DORLERIAStyle.panelContentWidth - 90, 1);

            // lSupport
            lSupport.Location = new Point(45, 365);
            lSupport.Name = "lSupport";
            lSupport.Size = new Size(900, 20);
            lSupport.UseMnemonic = false;

            // lSupportInfo
            lSupportInfo.Location = new Point(45, 390);
            lSupportInfo.Name = "lSupportInfo";
            lSupportInfo.Size = new Size(700, 40);
            lSupportInfo.UseMnemonic = false;

            // bSupportFile: its width follows the text (Autosize).
            bSupportFile.Cursor = Cursors.Hand;
            bSupportFile.Location = new Point(45, 440);
            bSupportFile.Name = "bSupportFile";
            bSupportFile.Height = DORLERIAStyle.buttonHeight;
            bSupportFile.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            bSupportFile.TabIndex = 0;
            bSupportFile.UseVisualStyleBackColor = false;
            bSupportFile.Click += new EventHandler(bSupportFile_Click);

            // MainContact: white like the window behind it (MainForm sets White for this page).
            AutoScaleMode = AutoScaleMode.None;
            BackColor = DORLERIAStyle.White;
            Name = "MainContact";
            Size = new Size(DORLERIAStyle.panelContentWidth, DORLERIAStyle.panelContentHeigth);
            Controls.Add(pHeader);
            Controls.Add(tlpContact);
            Controls.Add(tlpProduct);
            Controls.Add(pSeparator);
            Controls.Add(lSupport);
            Controls.Add(lSupportInfo);
            Controls.Add(bSupportFile);

            tlpProduct.ResumeLayout(false);
            tlpContact.ResumeLayout(false);
            pHeader.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
