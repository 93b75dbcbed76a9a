using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Path bar: the pushed controls stand left to right inside the padding, vertically centred,
    /// with a small arrow between each two. The controls stay the caller's, with their own Click.
    /// </summary>
    public class DorleriaBreadcrumbs : Panel
    {
        private const int SEPARATOR_WIDTH = 24;

        private readonly List<Control> crumbs = new List<Control>();

        public DorleriaBreadcrumbs()
        {
            DoubleBuffered = true;
            Font = DORLERIAStyle.BreadcrumbsFont;
            ForeColor = DORLERIAStyle.ProductForeColor;
        }

        /// <summary>
        /// Removes every crumb. The controls are not disposed.
        /// </summary>
        public void clear()
        {
            SuspendLayout();
            foreach (Control c in crumbs)
            {
                Controls.Remove(c);
            }
            crumbs.Clear();
            ResumeLayout();
            Invalidate();
        }

        /// <summary>
        /// Adds c as the last crumb. It is sized to its text, so later text changes are followed.
        /// </summary>
        public void push(Control c)
        {
            c.AutoSize = true;
            crumbs.Add(c);
            Controls.Add(c);
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Removes the last pushed crumb, if any. The control is not disposed.
        /// </summary>
        public void pop()
        {
            if (crumbs.Count == 0)
            {
                return;
            }
            Control last = crumbs[crumbs.Count - 1];
            crumbs.RemoveAt(crumbs.Count - 1);
            Controls.Remove(last);
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = Padding.Left;
            foreach (Control c in crumbs)
            {
                Point location = new Point(x, Padding.Top + (Height - Padding.Vertical - c.Height) / 2);
                if (c.Location != location)
                {
                    c.Location = location;
                }
                x = c.Right + SEPARATOR_WIDTH;
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen arrow = new Pen(DORLERIAStyle.DarkGrey, 2))
            {
                for (int i = 0; i + 1 < crumbs.Count; i++)
                {
                    int x = crumbs[i].Right + SEPARATOR_WIDTH / 2 - 2;
                    int y = Height / 2;
                    e.Graphics.DrawLines(arrow, new[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
                }
            }
        }
    }
}
