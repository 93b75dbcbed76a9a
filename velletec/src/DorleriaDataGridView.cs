using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Read-only table in the product style: white, no row headers, whole rows selected, only
    /// horizontal lines between rows. The header is 40 px high with its texts at the bottom, rows
    /// are 60 px; callers may change both. Columns are generated from the bound list.
    /// </summary>
    public class DorleriaDataGridView : DataGridView
    {
        private const int GLYPH_SPACE = 16;

        private static readonly Bitmap NoImage = new Bitmap(1, 1);

        private readonly List<DataGridViewColumn> keptColumns = new List<DataGridViewColumn>();

        private bool clearingRows;

        private bool formatting;

        public DorleriaDataGridView()
        {
            DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            BorderStyle = BorderStyle.None;
            BackgroundColor = DORLERIAStyle.White;
            GridColor = DORLERIAStyle.BackgroundGrey;
            CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;

            EnableHeadersVisualStyles = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = 40;
            // Callers that give a header cell its own padding repeat the 10 px at the bottom.
            ColumnHeadersDefaultCellStyle.BackColor = DORLERIAStyle.White;
            ColumnHeadersDefaultCellStyle.ForeColor = DORLERIAStyle.DarkGrey;
            ColumnHeadersDefaultCellStyle.SelectionBackColor = DORLERIAStyle.White;
            ColumnHeadersDefaultCellStyle.SelectionForeColor = DORLERIAStyle.DarkGrey;
            ColumnHeadersDefaultCellStyle.Font = DORLERIAStyle.DataGridViewFont;
            ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomLeft;
            ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 0, 0, 10);

            RowTemplate.Height = 60;
            DefaultCellStyle.BackColor = DORLERIAStyle.White;
            DefaultCellStyle.ForeColor = DORLERIAStyle.ProductForeColor;
            DefaultCellStyle.SelectionBackColor = DORLERIAStyle.DatagridViewBackColorSelected;
            DefaultCellStyle.SelectionForeColor = DORLERIAStyle.ProductForeColor;
            DefaultCellStyle.Font = DORLERIAStyle.DataGridViewFont;
        }

        /// <summary>
        /// Paint handler that joins header cells: a visible column whose header text is empty
        /// shares one header cell with the column before it, so the dividers inside the group go
        /// and the first column's text may run across the whole group. It redraws the header row.
        /// </summary>
        public void PaintJoinedColumns(object sender, PaintEventArgs e)
        {
            if (!ColumnHeadersVisible)
            {
                return;
            }

            DataGridViewColumn head = null;
            Rectangle group = Rectangle.Empty;
            // Mono's Columns.GetFirstColumn returns null, so the display order is taken by hand.
            foreach (DataGridViewColumn column in Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex))
            {
                Rectangle cell = GetCellDisplayRectangle(column.Index, -1, false);
                if (cell.IsEmpty)
                {
                    continue;
                }
                if (head != null && string.IsNullOrEmpty(column.HeaderText))
                {
                    group = Rectangle.Union(group, cell);
                    continue;
                }
                if (head != null)
                {
                    PaintHeader(e.Graphics, head, group);
                }
                head = column;
                group = cell;
            }
            if (head != null)
            {
                PaintHeader(e.Graphics, head, group);
            }
        }

        /// <summary>
        /// Header cells are drawn here, because Mono ignores their Alignment and Padding. A
        /// caller's own CellPainting handler comes first.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (!e.Handled && e.RowIndex == -1 && e.ColumnIndex >= 0)
            {
                PaintHeader(e.Graphics, Columns[e.ColumnIndex], e.CellBounds);
                e.Handled = true;
            }
        }

        /// <summary>
        /// An image cell without a value shows its column's Image, and one a caller set to null
        /// shows nothing, as on .NET. Mono would draw its "missing image" cross in both cases.
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewImageColumn imageColumn = null;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                imageColumn = Columns[e.ColumnIndex] as DataGridViewImageColumn;
            }
            if (imageColumn != null && e.Value == null)
            {
                e.Value = imageColumn.Image;
            }
            formatting = true;
            base.OnCellFormatting(e);
            formatting = false;
            if (imageColumn != null && e.Value == null)
            {
                e.Value = NoImage;
            }
        }

        /// <summary>
        /// Mono repaints the grid whenever it is laid out, and painting formats the cells again.
        /// So a layout a CellFormatting handler asks for (CMainViruslist does) is skipped, or the
        /// grid would repaint without end and starve the rest of the window.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            if (!formatting)
            {
                base.OnLayout(e);
            }
        }

        protected override DataGridViewRowCollection CreateRowsInstance()
        {
            return new RowCollection(this);
        }

        /// <summary>
        /// Mono deselects rows it is about to drop while they are still in the grid and raises
        /// SelectionChanged for it: in Rows.Clear (also run when a bound list resets) and when the
        /// bound list has already lost their items. Handlers then meet rows without DataBoundItem,
        /// and rows they select again stay in Mono's selected rows once removed, so the next
        /// ClearSelection throws. .NET raises the event only after such rows are gone.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            System.Collections.IList list = DataSource as System.Collections.IList;
            if (!clearingRows && (list == null || Rows.Count - (NewRowIndex >= 0 ? 1 : 0) <= list.Count))
            {
                base.OnSelectionChanged(e);
            }
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            KeepBoundColumns();
            base.OnDataBindingComplete(e);
        }

        /// <summary>
        /// Callers set new lists into DataSource and expect the generated columns to keep their
        /// widths, texts and places, as on .NET. Mono drops generated columns whenever it binds
        /// again and appends fresh ones behind the caller's own. So each generated column is
        /// swapped once for a plain column of the same kind, which later bindings keep and bind
        /// again by DataPropertyName.
        /// </summary>
        private void KeepBoundColumns()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                DataGridViewColumn column = Columns[i];
                if (!column.IsDataBound || keptColumns.Contains(column))
                {
                    continue;
                }
                DataGridViewColumn copy = (DataGridViewColumn)Activator.CreateInstance(column.GetType());
                copy.Name = column.Name;
                copy.DataPropertyName = column.DataPropertyName;
                copy.HeaderText = column.HeaderText;
                copy.ValueType = column.ValueType;
                // Inserted before the old one is removed, so the grid never runs out of columns
                // (Mono then drops every row).
                Columns.Insert(i, copy);
                Columns.Remove(column);
                keptColumns.Add(copy);
            }
        }

        /// <summary>
        /// Draws the header of column over bounds (one cell or a joined group): background, text
        /// with the cell's padding and alignment, sort glyph, and a line at the right and bottom.
        /// </summary>
        private void PaintHeader(Graphics g, DataGridViewColumn column, Rectangle bounds)
        {
            DataGridViewCellStyle style = column.HeaderCell.InheritedStyle;
            using (SolidBrush back = new SolidBrush(style.BackColor))
            {
                g.FillRectangle(back, bounds);
            }
            using (Pen line = new Pen(GridColor))
            {
                g.DrawLine(line, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(line, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }

            SortOrder sort = column.HeaderCell.SortGlyphDirection;
            Rectangle text = new Rectangle(bounds.X + style.Padding.Left, bounds.Y + style.Padding.Top,
                bounds.Width - style.Padding.Horizontal - (sort == SortOrder.None ? 0 : GLYPH_SPACE),
                bounds.Height - style.Padding.Vertical);
            TextRenderer.DrawText(g, column.HeaderText, style.Font, text, style.ForeColor, TextFlags(style.Alignment));

            if (sort != SortOrder.None)
            {
                int x = text.Right + 4;
                int y = text.Bottom - style.Font.Height / 2;
                Point[] glyph = sort == SortOrder.Ascending
                    ? new[] { new Point(x, y + 2), new Point(x + 8, y + 2), new Point(x + 4, y - 2) }
                    : new[] { new Point(x, y - 2), new Point(x + 8, y - 2), new Point(x + 4, y + 2) };
                using (SolidBrush brush = new SolidBrush(style.ForeColor))
                {
                    g.FillPolygon(brush, glyph);
                }
            }
        }

        private static TextFormatFlags TextFlags(DataGridViewContentAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
            }
            switch (alignment)
            {
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom;
                    break;
            }
            return flags;
        }

        private class RowCollection : DataGridViewRowCollection
        {
            public RowCollection(DorleriaDataGridView grid) : base(grid)
            {
            }

            public override void Clear()
            {
                DorleriaDataGridView grid = (DorleriaDataGridView)DataGridView;
                grid.clearingRows = true;
                try
                {
                    base.Clear();
                }
                finally
                {
                    grid.clearingRows = false;
                }
            }
        }
    }
}
