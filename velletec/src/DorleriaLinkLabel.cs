using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Link in the product's link colour; with DrawArrow a small arrow follows the text.
    /// </summary>
    public class DorleriaLinkLabel : LinkLabel
    {
        private bool _DrawArrow;

        public DorleriaLinkLabel()
        {
            LinkColor = DORLERIAStyle.LinkForeColor;
            ActiveLinkColor = DORLERIAStyle.HoverBlue;
            VisitedLinkColor = DORLERIAStyle.LinkForeColor;
            LinkBehavior = LinkBehavior.HoverUnderline;
            Cursor = Cursors.Hand;
        }

        [Category("Appearance")]
        public bool DrawArrow
        {
            get { return _DrawArrow; }
            set
            {
                _DrawArrow = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_DrawArrow)
            {
                // LinkLabel leaves the clip on its link text.
                e.Graphics.ResetClip();
                int x = Padding.Left + TextRenderer.MeasureText(e.Graphics, Text, Font).Width + 2;
                int y = Height / 2;
                using (Pen arrow = new Pen(Enabled ? LinkColor : DisabledLinkColor, 2))
                {
                    e.Graphics.DrawLines(arrow, new[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
                }
            }
        }
    }
}
