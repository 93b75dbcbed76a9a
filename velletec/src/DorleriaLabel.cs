using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Label that draws its text smoothed with DORLERIAStyle.ProductTextRendering.
    /// </summary>
    public class DorleriaLabel : Label
    {
        /// <summary>
        /// The label's Text; it is drawn anti-aliased.
        /// </summary>
        [Category("Appearance")]
        public string AntiAliasingText
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// The text is drawn here, not by Label, which under Mono leaves out a line taller than the
        /// room inside the padding; as on Windows, it shows and may reach into the padding.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = DORLERIAStyle.ProductTextRendering;
            Rectangle area = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoClip))
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                format.Alignment = Align(TextAlign, ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter,
                    ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight);
                format.LineAlignment = Align(TextAlign, ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight,
                    ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight);
                format.Trimming = AutoEllipsis ? StringTrimming.EllipsisCharacter : StringTrimming.None;
                format.HotkeyPrefix = UseMnemonic ? HotkeyPrefix.Show : HotkeyPrefix.None;
                g.DrawString(Text, Font, brush, area, format);
            }
            if (BorderStyle != BorderStyle.None)
            {
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
            }
        }

        private static StringAlignment Align(ContentAlignment alignment, ContentAlignment center, ContentAlignment far)
        {
            return (alignment & center) != 0 ? StringAlignment.Center : (alignment & far) != 0 ? StringAlignment.Far : StringAlignment.Near;
        }
    }
}
