using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Drop-down list painted in the product style, DORLERIAStyle.comboboxHeight high, with the
    /// item texts indented by TextPadding. Items may come from Items or from a DataSource with
    /// DisplayMember/ValueMember.
    /// </summary>
    public class DorleriaCombobox : ComboBox
    {
        private const int WM_PAINT = 0x000F;

        private int _TextPadding;

        public DorleriaCombobox()
        {
            // Windows makes the box the item height plus 6, 39 px in all. Mono takes the height
            // from the font and ignores this.
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = DORLERIAStyle.comboboxHeight - 6;
            // Callers only pick from the list, never type.
            DropDownStyle = ComboBoxStyle.DropDownList;
            FlatStyle = FlatStyle.Flat;
            Font = DORLERIAStyle.ProductFont;
            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.ProductForeColor;
        }

        /// <summary>
        /// Space in pixels left of each item text.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(0)]
        public int TextPadding
        {
            get { return _TextPadding; }
            set
            {
                _TextPadding = value;
                Invalidate();
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The closed box is drawn as an item too (state ComboBoxEdit); only open list rows
            // show the selection colour.
            bool highlight = (e.State & DrawItemState.Selected) != 0 && (e.State & DrawItemState.ComboBoxEdit) == 0;
            using (SolidBrush back = new SolidBrush(highlight ? DORLERIAStyle.LightBlue : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                Rectangle textArea = new Rectangle(e.Bounds.X + _TextPadding, e.Bounds.Y, e.Bounds.Width - _TextPadding, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, textArea,
                    Enabled ? ForeColor : DORLERIAStyle.WatermarkGrey,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            base.OnDrawItem(e);
        }

        /// <summary>
        /// Draws the grey frame of the text boxes over the one the system paints.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                using (Graphics g = Graphics.FromHwnd(Handle))
                using (Pen border = new Pen(Enabled ? DORLERIAStyle.DarkGrey : DORLERIAStyle.BorderColor))
                {
                    g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
                }
            }
        }
    }
}
