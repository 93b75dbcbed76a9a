using System.ComponentModel;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Label that draws its text smoothed with DORLERIAStyle.ProductTextRendering.
    /// </summary>
    public class DorleriaLabel : Label
    {
        public DorleriaLabel()
        {
            UseCompatibleTextRendering = true;
        }

        /// <summary>
        /// The label's Text; it is drawn anti-aliased.
        /// </summary>
        [Category("Appearance")]
        public string AntiAliasingText
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = DORLERIAStyle.ProductTextRendering;
            base.OnPaint(e);
        }
    }
}
