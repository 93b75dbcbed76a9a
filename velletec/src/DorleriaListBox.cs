using System;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// List box whose selected row shows a small delete icon at the right. A click on that icon,
    /// or the Delete key, raises ItemRemoved; the handler removes the selected item itself.
    /// </summary>
    public class DorleriaListBox : ListBox
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int ICON_SIZE = 16;
        private const int TEXT_LEFT = 5;

        private readonly Image deleteImage = Properties.Resources.delete_small;
        private int _SelectedAtMouseDown = -1;

        /// <summary>
        /// Raised only while an item is selected, so SelectedIndex is valid in the handler.
        /// </summary>
        public event EventHandler ItemRemoved;

        public DorleriaListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 24;
            // Keeps the height the caller sets, even if the last row shows only in part.
            IntegralHeight = false;
            BorderStyle = BorderStyle.FixedSingle;
            Font = DORLERIAStyle.ProductFont;
            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.ProductForeColor;
        }

        private Rectangle GetDeleteIconBounds(Rectangle item)
        {
            return new Rectangle(item.Right - ICON_SIZE - 4, item.Y + (item.Height - ICON_SIZE) / 2, ICON_SIZE, ICON_SIZE);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            Graphics g = e.Graphics;
            using (SolidBrush back = new SolidBrush(selected ? DORLERIAStyle.LightBlue : BackColor))
            {
                g.FillRectangle(back, e.Bounds);
            }

            // Long paths are shortened in the middle ("C:\...\file.exe") instead of scrolling,
            // and the text stops short of the icon.
            Rectangle textArea = new Rectangle(e.Bounds.X + TEXT_LEFT, e.Bounds.Y, e.Bounds.Width - TEXT_LEFT - ICON_SIZE - 8, e.Bounds.Height);
            TextRenderer.DrawText(g, GetItemText(Items[e.Index]), Font, textArea, Enabled ? ForeColor : DORLERIAStyle.WatermarkGrey,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis | TextFormatFlags.NoPrefix);

            if (selected && Enabled)
            {
                Rectangle icon = GetDeleteIconBounds(e.Bounds);
                g.DrawImage(deleteImage, icon);
                using (Pen cross = new Pen(DORLERIAStyle.DarkGrey, 2))
                {
                    g.DrawLine(cross, icon.Left + 4, icon.Top + 4, icon.Right - 4, icon.Bottom - 4);
                    g.DrawLine(cross, icon.Left + 4, icon.Bottom - 4, icon.Right - 4, icon.Top + 4);
                }
            }
            base.OnDrawItem(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Taken before the press changes the selection: only an icon that was already shown
            // may be clicked.
            if (m.Msg == WM_LBUTTONDOWN)
            {
                _SelectedAtMouseDown = SelectedIndex;
            }
            base.WndProc(ref m);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = SelectedIndex;
            if (e.Button == MouseButtons.Left && index >= 0 && index == _SelectedAtMouseDown
                && GetDeleteIconBounds(GetItemRectangle(index)).Contains(e.Location))
            {
                RaiseItemRemoved();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete && SelectedIndex >= 0)
            {
                e.Handled = true;
                RaiseItemRemoved();
            }
        }

        private void RaiseItemRemoved()
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(this, EventArgs.Empty);
            }
        }
    }
}
