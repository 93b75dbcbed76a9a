/*
 * Draws a grid cell's text and, at its right edge, a checkbox with a tick. The column only
 * installs the cell as its template, and the cell does all the work in Paint. Paint first draws
 * the normal text cell. It then places a 21 by 20 pixel box, fills and outlines it with the cell's
 * colours, and draws a three-point tick when Checked is true. Checked is a plain property that the
 * paint code reads directly.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace velletec
{
    /// <summary>
    /// Spalte für die DataGridView mit Checkboxen
    /// 
    /// </summary>
    public class DataGridViewCheckboxColumn : DataGridViewColumn
    {
        /// <summary>
        /// The template makes each cell created for this column a DataGridViewCheckboxCell, so
        /// every row gets the box drawn by its Paint.
        /// </summary>
        public DataGridViewCheckboxColumn()
        {
            this.CellTemplate = new DataGridViewCheckboxCell();
        }
    }
    
    /// <summary>
    /// Aktivierbare Checkboxen 
    /// </summary>
    public class DataGridViewCheckboxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Paint reads only this field, never the value or formattedValue it receives, so the data
        /// bound to the cell does not decide whether the tick appears.
        /// </summary>
        private Boolean _checked;
        /// <summary>
        /// The box size is used both to place the box (x from the right edge, y centred) and to
        /// draw it, so changing it moves and resizes the box together.
        /// </summary>
        private int _checkBoxWidth = 21;
        private int _checkBoxHeight = 20;
        private System.Drawing.Color _checkColor;
        private System.Drawing.Color _backcolor;
        private System.Drawing.Color _outlineColor;

        /// <summary>
        /// The tick is drawn inside a 14 by 12 area, offset 4 pixels from the box's top left
        /// corner.
        /// </summary>
        private int tickHeight = 12;
        private int tickWidth = 14;

        public DataGridViewCheckboxCell()
        {
            checkedColor = DORLERIAStyle.CoolBlue;
            BackColor = DORLERIAStyle.White;
            outlineColor = DORLERIAStyle.DarkGrey;
        }

        /// <summary>
        /// bestimmt ob die Checkbox aktiviert ist true oder false
        /// </summary>
        public Boolean Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
            }
        }

        /// <summary>
        /// Die Farbe der Markierung
        /// </summary>
        public System.Drawing.Color checkedColor
        {
            set
            {
                // White and Transparent are stored as Color.Empty, which has zero alpha, so the
                // pen draws nothing visible rather than a white mark.
                if ((value == Color.White) || (value == Color.Transparent))
                {
                    this._checkColor = Color.Empty;
                }
                else
                {
                    this._checkColor = value;
                }
            }
            get
            {

                return this._checkColor;
            }
        }

        /// <summary>
        /// Die Farbe des Hintergrundes
        /// </summary>
        public new System.Drawing.Color BackColor
        {
            set
            {
                // The same rule applies to the fill: with white or transparent chosen, the box
                // interior lets the painted cell background show through.
                if ((value == Color.White) || (value == Color.Transparent))
                {
                    this._backcolor = Color.Empty;
                }
                else
                {
                    this._backcolor = value;
                }
            }
            get
            {

                return this._backcolor;
            }
        }
        /// <summary>
        /// Die Farbe des Kastenrandes
        /// </summary>
        public System.Drawing.Color outlineColor
        {
            set
            {
                this._outlineColor = value;
            }
            get
            {

                return this._outlineColor;
            }
        }

        protected override void Paint(Graphics graphics,
            Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState,
            object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            //Checkbox x Position
            Int32 boxX = cellBounds.X + cellBounds.Width - _checkBoxWidth - cellStyle.Padding.Right;

            // Checkbox y Position
            Int32 boxY = cellBounds.Y + (cellBounds.Height - _checkBoxHeight) / 2;

            // Kastenhintergrund
            using (Brush backColorBrush = new SolidBrush(this.BackColor))
            {
                graphics.FillRectangle(backColorBrush, boxX, boxY, _checkBoxWidth, _checkBoxHeight);
            }

            //Kastenrand zeichnen
            using (Pen outlinePen = new Pen(outlineColor))
            {
                // GDI+ DrawRectangle covers width + 1 by height + 1 pixels, so the outline spans
                // 22 by 21 pixels around the filled 21 by 20 area.
                graphics.DrawRectangle(outlinePen, boxX, boxY, _checkBoxWidth, _checkBoxHeight);
            }

            // Markierung
            if (Checked == true)
            {
                int offsetY = 4;
                int offsetX = 4;

                // With these offsets the second point is (boxX + 14/3 + 4, boxY + 15) = (boxX + 8,
                // boxY + 15) and the third is (boxX + 17, boxY + 4), all inside the box.
                float weight = 3.5f;

                // Three points form the tick: left middle, bottom at one third of the width, top
                // right; with height 12 the first point lies 4 + 8 - 1 = 11 pixels below boxY.
                Point[] tickMarkLines = new Point[3] {
                    new Point(boxX+offsetX, boxY + offsetY + (2 * (tickHeight/3)) - 1),
                    new Point(boxX + (tickWidth / 3) + offsetX, boxY + tickHeight + offsetY - 1),
                    new Point(boxX + tickWidth + offsetX - 1, boxY + offsetY)
                };

                // Anti-aliasing is switched on only for the thick tick lines.
                graphics.SmoothingMode = SmoothingMode.HighQuality;

                using (Pen pen = new Pen(this.checkedColor, weight))
                {
                    graphics.DrawLines(pen, tickMarkLines);
                }

                // The Graphics object is shared with the rest of the grid's painting, so the
                // smoothing mode is set back to Default for later drawing.
                graphics.SmoothingMode = SmoothingMode.Default;
            }
        }
    }
}
