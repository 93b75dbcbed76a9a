using System;
using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// Asks a yes/no question. Yes returns DialogResult.Yes, No returns DialogResult.No; Escape
    /// closes the dialog with Cancel, which callers treat as neither answer.
    /// </summary>
    public class DorleriaYesNoDialog : DorleriaDialog
    {
        private const int WM_NCHITTEST = 0x84;
        private const int HT_CAPTION = 0x2;

        private const int MESSAGE_LEFT = 75;
        private const int MESSAGE_TOP = 85;
        private const int MIN_MESSAGE_WIDTH = 365;
        private const int MAX_MESSAGE_WIDTH = 600;

        private System.ComponentModel.IContainer components;
        private PictureBox pbQuestion;
        private Label lMessage;
        private DorleriaTextButton bNo;
        private DorleriaTextButton bYes;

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

        public DorleriaYesNoDialog(string header, string title, string question)
        {
            InitializeComponent();

            SuspendLayout();
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            lHeader.Font = DORLERIAStyle.TitleFont;
            lTitle.Font = DORLERIAStyle.TitleFont;
            lTitle.ForeColor = DORLERIAStyle.TitleForeColor;

            Text = " " + header;
            lHeader.AntiAliasingText = header;
            lTitle.AntiAliasingText = title;
            lMessage.Text = question;
            bYes.Text = Lang.Get("Yes");
            bNo.Text = Lang.Get("No");

            FitToText(header, title, question);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Escape gives Cancel, not No: there is no CancelButton, because No is an answer.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Widens the dialog for a long header, title or question line (up to MAX_MESSAGE_WIDTH for
        /// the question), wraps the question at that width and places the buttons below it.
        /// </summary>
        private void FitToText(string header, string title, string question)
        {
            int widest = Math.Max(TextRenderer.MeasureText(header ?? "", lHeader.Font).Width,
                                  TextRenderer.MeasureText(title ?? "", lTitle.Font).Width);
            // Header and title run from x 30 to 30 before the right edge; the question from
            // MESSAGE_LEFT to 30 before it.
            int messageWidth = TextRenderer.MeasureText(question ?? "", lMessage.Font).Width + 10;
            messageWidth = Math.Max(messageWidth, widest + 60 - (MESSAGE_LEFT + 30) + 10);
            messageWidth = Math.Min(Math.Max(messageWidth, MIN_MESSAGE_WIDTH), MAX_MESSAGE_WIDTH);

            Size wrapped = TextRenderer.MeasureText(question ?? "", lMessage.Font, new Size(messageWidth, int.MaxValue),
                                                    TextFormatFlags.WordBreak);
            int messageHeight = Math.Max(pbQuestion.Height, wrapped.Height + 4);
            lMessage.SetBounds(MESSAGE_LEFT, MESSAGE_TOP, messageWidth, messageHeight);

            int clientWidth = MESSAGE_LEFT + messageWidth + 30;
            int buttonTop = lMessage.Bottom + 30;
            bYes.Location = new Point(clientWidth - 30 - bYes.Width, buttonTop);
            bNo.Location = new Point(bYes.Left - 10 - bNo.Width, buttonTop);
            ClientSize = new Size(clientWidth, buttonTop + bYes.Height + 25);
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
            pbQuestion = new PictureBox();
            lMessage = new Label();
            bNo = new DorleriaTextButton();
            bYes = new DorleriaTextButton();

            ((System.ComponentModel.ISupportInitialize)(pbQuestion)).BeginInit();
            SuspendLayout();

            // pbQuestion
            pbQuestion.Location = new Point(30, MESSAGE_TOP);
            pbQuestion.Name = "pbQuestion";
            pbQuestion.ClientSize = new Size(40, 40);
            pbQuestion.TabIndex = 5;
            pbQuestion.TabStop = false;
            pbQuestion.Image = Properties.Resources.warning_icon;

            // lMessage
            lMessage.BackColor = DORLERIAStyle.White;
            lMessage.Location = new Point(MESSAGE_LEFT, MESSAGE_TOP);
            lMessage.Name = "lMessage";
            lMessage.Size = new Size(MIN_MESSAGE_WIDTH, 40);
            lMessage.TabIndex = 3;
            lMessage.TextAlign = ContentAlignment.MiddleLeft;
            lMessage.UseMnemonic = false;

            // bNo (the buttons' DialogResult closes the modal dialog with that result)
            bNo.Autosize = false;
            bNo.Cursor = Cursors.Hand;
            bNo.DialogResult = DialogResult.No;
            bNo.Name = "bNo";
            bNo.Size = new Size(94, DORLERIAStyle.buttonHeight);
            bNo.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            bNo.TabIndex = 0;
            bNo.UseVisualStyleBackColor = false;

            // bYes
            bYes.Autosize = false;
            bYes.Cursor = Cursors.Hand;
            bYes.DialogResult = DialogResult.Yes;
            bYes.Name = "bYes";
            bYes.Size = new Size(94, DORLERIAStyle.buttonHeight);
            bYes.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            bYes.TabIndex = 1;
            bYes.UseVisualStyleBackColor = false;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(470, 245);
            Controls.Add(pbQuestion);
            Controls.Add(lMessage);
            Controls.Add(bNo);
            Controls.Add(bYes);

            Name = "DorleriaYesNoDialog";
            ((System.ComponentModel.ISupportInitialize)(pbQuestion)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
