using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Link in the product's link colour; with DrawArrow a small arrow stands before the text.
    /// </summary>
    public class DorleriaLinkLabel : LinkLabel
    {
        private const int ARROW_SPACE = 14;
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
                Padding = new Padding(value ? ARROW_SPACE : 0, Padding.Top, Padding.Right, Padding.Bottom);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_DrawArrow)
            {
                int y = Height / 2;
                using (Pen arrow = new Pen(Enabled ? LinkColor : DisabledLinkColor, 2))
                {
                    e.Graphics.DrawLines(arrow, new[] { new Point(3, y - 4), new Point(7, y), new Point(3, y + 4) });
                }
            }
        }
    }
}
