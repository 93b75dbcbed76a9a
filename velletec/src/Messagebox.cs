using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// The product's message box: header and title at the top, an icon for the kind of message, the
    /// message and one OK button. The dialog grows with its text. Enter and Escape both close it;
    /// the result is always OK.
    /// </summary>
    public class Messagebox : DorleriaDialog
    {
        public enum MessageType { Error, OK, Warning }

        private const int WM_NCHITTEST = 0x84;
        private const int HT_CAPTION = 0x2;

        private const int MESSAGE_LEFT = 75;
        private const int MESSAGE_TOP = 85;
        private const int MIN_MESSAGE_WIDTH = 365;
        private const int MAX_MESSAGE_WIDTH = 600;

        private System.ComponentModel.IContainer components;
        private PictureBox pbIcon;
        private Label lMessage;
        protected DorleriaTextButton bOK;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Every hit test on the dialog surface is reported as caption, so the window can be
            // dragged from any point.
            if (m.Msg == WM_NCHITTEST)
            {
                m.Result = (IntPtr)HT_CAPTION;
            }
        }

        public Messagebox(string header, string title, string message, MessageType type)
        {
            InitializeComponent();

            SuspendLayout();
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lHeader.Font = DORLERIAStyle.TitleFont;
            lTitle.Font = DORLERIAStyle.TitleFont;
            lTitle.ForeColor = DORLERIAStyle.TitleForeColor;

            // The window title is " " + header: MainForm closes the pipe-error box by the title
            // " " + ProductName.
            Text = " " + header;
            lHeader.AntiAliasingText = header;
            lTitle.AntiAliasingText = title;
            lMessage.Text = message;
            pbIcon.Image = IconOf(type);
            bOK.Text = Lang.Get("OK");

            FitToText(header, title, message);
            ResumeLayout(false);
            PerformLayout();
        }

        private static Image IconOf(MessageType type)
        {
            switch (type)
            {
                case MessageType.OK:
                    return Properties.Resources.OK;
                case MessageType.Warning:
                    return Properties.Resources.warning_icon;
                default:
                    return Properties.Resources.Error;
            }
        }

        /// <summary>
        /// Widens the dialog for a long header, title or message line (up to MAX_MESSAGE_WIDTH for
        /// the message), wraps the message at that width and places the button below it.
        /// </summary>
        private void FitToText(string header, string title, string message)
        {
            int widest = Math.Max(TextRenderer.MeasureText(header ?? "", lHeader.Font).Width,
                                  TextRenderer.MeasureText(title ?? "", lTitle.Font).Width);
            // Header and title run from x 30 to 30 before the right edge; the message from
            // MESSAGE_LEFT to 30 before it.
            int messageWidth = TextRenderer.MeasureText(message ?? "", lMessage.Font).Width + 10;
            messageWidth = Math.Max(messageWidth, widest + 60 - (MESSAGE_LEFT + 30) + 10);
            messageWidth = Math.Min(Math.Max(messageWidth, MIN_MESSAGE_WIDTH), MAX_MESSAGE_WIDTH);

            Size wrapped = TextRenderer.MeasureText(message ?? "", lMessage.Font, new Size(messageWidth, int.MaxValue),
                                                    TextFormatFlags.WordBreak);
            int messageHeight = Math.Max(pbIcon.Height, wrapped.Height + 4);
            lMessage.SetBounds(MESSAGE_LEFT, MESSAGE_TOP, messageWidth, messageHeight);

            int clientWidth = MESSAGE_LEFT + messageWidth + 30;
            int buttonTop = lMessage.Bottom + 30;
            bOK.Location = new Point(clientWidth - 30 - bOK.Width, buttonTop);
            ClientSize = new Size(clientWidth, buttonTop + bOK.Height + 25);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pbIcon = new PictureBox();
            lMessage = new Label();
            bOK = new DorleriaTextButton();

            ((System.ComponentModel.ISupportInitialize)(pbIcon)).BeginInit();
            SuspendLayout();

            // pbIcon
            pbIcon.Location = new Point(30, MESSAGE_TOP);
            pbIcon.Name = "pbIcon";
            pbIcon.ClientSize = new Size(40, 40);
            pbIcon.TabIndex = 5;
            pbIcon.TabStop = false;

            // lMessage
            lMessage.BackColor = DORLERIAStyle.White;
            lMessage.Location = new Point(MESSAGE_LEFT, MESSAGE_TOP);
            lMessage.Name = "lMessage";
            lMessage.Size = new Size(MIN_MESSAGE_WIDTH, 40);
            lMessage.TabIndex = 3;
            lMessage.TextAlign = ContentAlignment.MiddleLeft;
            lMessage.UseMnemonic = false;

            // bOK
            bOK.Autosize = false;
            bOK.Cursor = Cursors.Hand;
            bOK.DialogResult = DialogResult.OK;
            bOK.Name = "bOK";
            bOK.Size = new Size(94, DORLERIAStyle.buttonHeight);
            bOK.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            bOK.TabIndex = 0;
            bOK.UseVisualStyleBackColor = false;

            AcceptButton = bOK;
            CancelButton = bOK;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(470, 245);
            Controls.Add(pbIcon);
            Controls.Add(lMessage);
            Controls.Add(bOK);

            Name = "Messagebox";
            ((System.ComponentModel.ISupportInitialize)(pbIcon)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
