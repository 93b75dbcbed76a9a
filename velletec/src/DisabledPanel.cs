using System.Windows.Forms;
using System.Drawing;

namespace velletec
{
    /// <summary>
    /// Panel welches über alle Controls gelegt wird beim Ausführen von Programmen,
    /// um bei längeren Ausführungszeiten anzuzeigen, dass auf das UI nicht reagiert wird.
    /// </summary>
    public class DisabledPanel : Panel
    {
        private System.ComponentModel.IContainer components = null;

        public DisabledPanel()
	    {
	    }
        /// <summary>
        /// An alpha of 128 lets the controls beneath show through about half-covered in grey.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // fill the entire DisabledBox with semi transparent gray
            using (var brush = new SolidBrush(System.Drawing.Color.FromArgb(128, 90, 90, 90)))
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
        }

        /// <summary>
        /// Suppressing the background paint keeps the default fill from covering what lies below,
        /// which would defeat the semi-transparent grey.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // avoid default background painting which worth _nothing_
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
