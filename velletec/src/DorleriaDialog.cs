using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Base of the product's dialogs: a borderless white window with a thin frame, the header text
    /// at the top and a title line below it. Derived dialogs place their controls from y 80 on.
    /// </summary>
    public class DorleriaDialog : Form
    {
        protected DorleriaLabel lHeader;
        protected DorleriaLabel lTitle;

        public DorleriaDialog()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            KeyPreview = true;
            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            // Anchored on both sides, so the labels follow the width the derived dialog sets.
            lHeader = new DorleriaLabel();
            lHeader.Name = "lHeader";
            lHeader.Font = DORLERIAStyle.TitleFont;
            lHeader.Location = new Point(30, 15);
            lHeader.Size = new Size(ClientSize.Width - 60, 30);
            lHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lHeader.TextAlign = ContentAlignment.MiddleLeft;

            lTitle = new DorleriaLabel();
            lTitle.Name = "lTitle";
            lTitle.Font = DORLERIAStyle.TitleFont;
            lTitle.Location = new Point(30, 45);
            lTitle.Size = new Size(ClientSize.Width - 60, 30);
            lTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lTitle.TextAlign = ContentAlignment.MiddleLeft;

            Controls.Add(lHeader);
            Controls.Add(lTitle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen frame = new Pen(DORLERIAStyle.BorderColor))
            {
                e.Graphics.DrawRectangle(frame, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
