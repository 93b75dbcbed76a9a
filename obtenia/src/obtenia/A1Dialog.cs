using System;
using System.Drawing;
using System.Windows.Forms;
using velletec;

namespace obtenia
{
    /// <summary>
    /// Base of the activation dialogs: a borderless white window, 635 px wide, with the logo band
    /// at the top and a close button at the top right. Derived dialogs place their own controls
    /// from y 150 on, between x 30 and 605.
    /// </summary>
    public class A1Dialog : Form
    {
        private const int BAND_HEIGHT = 130;

        private PictureBox pbLogo;
        private PictureBox pbClose;

        public A1Dialog()
        {
            pbLogo = new PictureBox();
            pbClose = new PictureBox();
            SuspendLayout();

            pbLogo.Image = global::obtenia.Properties.Resources.Logo;
            pbLogo.Location = new Point(30, 25);
            pbLogo.Size = new Size(240, 80);
            pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            pbLogo.Name = "pbLogo";
            pbLogo.TabStop = false;

            pbClose.Image = global::obtenia.Properties.Resources.close;
            pbClose.Location = new Point(635 - 15 - 30, 15);
            pbClose.Size = new Size(30, 30);
            pbClose.SizeMode = PictureBoxSizeMode.CenterImage;
            pbClose.Cursor = Cursors.Hand;
            pbClose.Name = "pbClose";
            pbClose.TabStop = false;
            pbClose.Paint += new PaintEventHandler(PbClose_Paint);
            pbClose.Click += new EventHandler(PbClose_Click);

            // Added before the derived dialogs' controls, so both stay on top of them.
            Controls.Add(pbClose);
            Controls.Add(pbLogo);

            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            ClientSize = new Size(635, 560);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ResumeLayout(false);
        }

        /// <summary>
        /// Abort ends the whole activation: Program.Main turns it into exit code -23.
        /// </summary>
        private void PbClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// The cross is drawn over the close bitmap, so the button shows even while that bitmap is
        /// blank.
        /// </summary>
        private void PbClose_Paint(object sender, PaintEventArgs e)
        {
            int inset = 9;
            int size = pbClose.Width - 2 * inset;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen cross = new Pen(DORLERIAStyle.DarkGrey, 2))
            {
                e.Graphics.DrawLine(cross, inset, inset, inset + size, inset + size);
                e.Graphics.DrawLine(cross, inset, inset + size, inset + size, inset);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen line = new Pen(DORLERIAStyle.BorderColor))
            {
                e.Graphics.DrawLine(line, 0, BAND_HEIGHT, ClientSize.Width, BAND_HEIGHT);
                e.Graphics.DrawRectangle(line, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
