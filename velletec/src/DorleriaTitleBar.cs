using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Black bar across the top of a borderless window. With CloseIcon a white "x" at the right
    /// end closes the form the bar sits on. Dragging is left to the form, which listens to the
    /// bar's MouseDown, MouseMove and MouseUp; the icon itself is not a drag handle.
    /// </summary>
    public class DorleriaTitleBar : Panel
    {
        private const int CROSS_SIZE = 10;

        private readonly Panel pClose;
        private bool _CloseIcon;

        public DorleriaTitleBar()
        {
            DoubleBuffered = true;
            BackColor = DORLERIAStyle.Black;

            pClose = new Panel();
            pClose.Name = "pClose";
            pClose.Cursor = Cursors.Hand;
            pClose.Visible = false;
            pClose.Paint += new PaintEventHandler(this.pClose_Paint);
            pClose.MouseEnter += new EventHandler(this.pClose_MouseEnter);
            pClose.MouseLeave += new EventHandler(this.pClose_MouseLeave);
            pClose.Click += new EventHandler(this.pClose_Click);
            Controls.Add(pClose);
        }

        /// <summary>
        /// Shows the close icon; a click on it closes the form, so that form's FormClosing runs.
        /// </summary>
        [Category("Appearance")]
        public bool CloseIcon
        {
            get { return _CloseIcon; }
            set
            {
                _CloseIcon = value;
                pClose.Visible = value;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // A square as high as the bar at its right end.
            pClose.SetBounds(Width - Height, 0, Height, Height);
        }

        private void pClose_Paint(object sender, PaintEventArgs e)
        {
            int x = (pClose.Width - CROSS_SIZE) / 2;
            int y = (pClose.Height - CROSS_SIZE) / 2;
            using (Pen cross = new Pen(DORLERIAStyle.White, 2))
            {
                e.Graphics.DrawLine(cross, x, y, x + CROSS_SIZE, y + CROSS_SIZE);
                e.Graphics.DrawLine(cross, x, y + CROSS_SIZE, x + CROSS_SIZE, y);
            }
        }

        private void pClose_MouseEnter(object sender, EventArgs e)
        {
            pClose.BackColor = DORLERIAStyle.DarkGrey;
        }

        private void pClose_MouseLeave(object sender, EventArgs e)
        {
            pClose.ResetBackColor();
        }

        private void pClose_Click(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (form != null)
            {
                form.Close();
            }
        }
    }
}
