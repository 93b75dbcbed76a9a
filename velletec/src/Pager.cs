/*
 * Builds a row of paging buttons for a sidebar list. PopulatePager gets the page count from
 * GetTotalPages using PageSize, picks a window of at most three page numbers around the current
 * page, and wraps it in first, previous, next and last entries held as Page objects. Each entry
 * then becomes a flat 30 by 30 button in pContainer, replacing the buttons of the previous call.
 * PageSize must be set before PopulatePager runs; while it is 0 the total is 0 and no numbered
 * buttons appear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Der Pager wird für Listen in der Sidebar benötigt. Er kalkuliert die Anzahl der Seiten und erstellt für jede Seite und Vorherige und Nächste einen Link.
    /// </summary>
    public class Pager : UserControl
    {
        private int _PageSize;
        /// <summary>
        /// Anzahl der Einträge pro Seite
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        private IContainer components;
        private Panel pContainer;

        /// <summary>
        /// Texte für die Pager Links
        /// </summary>
        private string firstPage = char.ConvertFromUtf32(0x276E) + char.ConvertFromUtf32(0x276E);
        /// <summary>
        /// lastPage doubles the nextPage glyph, just as firstPage doubles previousPage.
        /// </summary>
        private string lastPage = char.ConvertFromUtf32(0x276F) + char.ConvertFromUtf32(0x276F);
        private string previousPage = char.ConvertFromUtf32(0x276E);
        private string nextPage = char.ConvertFromUtf32(0x276F);

        public Pager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prüft die Anzahl an Einträgen in der Liste pro Seite.
        /// </summary>
        /// <param name="itemCount"></param>
        /// <param name="currentPage"></param>
        public void PopulatePager(int itemCount, int currentPage)
        {
            List<Page> pages = new List<Page>();
            int firstPageIndex;
            int lastPageIndex;
            int maxPages = 3;
            int totalPages = this.GetTotalPages(itemCount, this.PageSize);

            // The window starts one page before the current page and spans maxPages pages; if it
            // runs past the end it is shifted back, but never below 1. Page 5 of 10 shows 4 to 6.
            // Page 10 of 10 first gives 9 to 11, then 8 to 10. Page 1 of 2 gives 1 to 3, then 1 to
            // 2. With 0 pages lastPageIndex becomes 0 and the loop adds no numbers.
            firstPageIndex = currentPage > 1 ? currentPage - 1 : 1;
            lastPageIndex = firstPageIndex + maxPages - 1;
            if (lastPageIndex > totalPages) { lastPageIndex = totalPages; firstPageIndex = (lastPageIndex - maxPages + 1) > 0 ? (lastPageIndex - maxPages + 1) : 1; }

            //Add the First page.

            if (currentPage > 1)
            {
                pages.Add(new Page() { Text = this.firstPage, Value = "1", Enabled = true });
            }
            else
            {
                pages.Add(new Page() { Text = this.firstPage, Value = "1", Enabled = false });
            }

            //Add the Previous page.

            if (currentPage > 1)
            {
                pages.Add(new Page() { Text = this.previousPage, Value = (currentPage - 1).ToString(), Enabled = true });
            }
            else
            {
                // Value is computed even when the entry is disabled, so on page 1 it is "0"; only
                // Enabled differs from the branch above.
                pages.Add(new Page() { Text = this.previousPage, Value = (currentPage - 1).ToString(), Enabled = false });
            }

            for (int i = firstPageIndex; i <= lastPageIndex; i++)
            {
                pages.Add(new Page() { Text = i.ToString(), Value = i.ToString(), Selected = (i == currentPage), Enabled = true });
            }

            //Add the Next page.
            if (currentPage < totalPages)
            {
                pages.Add(new Page() { Text = this.nextPage, Value = (currentPage + 1).ToString(), Enabled = true });
            }
            else
            {
                pages.Add(new Page() { Text = this.nextPage, Value = (currentPage + 1).ToString(), Enabled = false });
            }

            //Add the Last page.

            if (currentPage < totalPages)
            {
                pages.Add(new Page() { Text = this.lastPage, Value = totalPages.ToString(), Enabled = true });
            }
            else
            {
                pages.Add(new Page() { Text = this.lastPage, Value = totalPages.ToString(), Enabled = false });
            }

            // Clears the old buttons before adding new ones, so repeated calls do not stack
            // buttons. Each button and the font made for it are disposed.
            for (int old = pContainer.Controls.Count - 1; old >= 0; old--)
            {
                // Each button's font is disposed along with the button, because every call below
                // creates a new Font for each button.
                pContainer.Controls[old].Font.Dispose();
                pContainer.Controls[old].Dispose();
            }
            pContainer.Controls.Clear();
            int buttonIndex = 0;
            foreach (Page page in pages)
            {
                // Buttons are placed left to right at x = 30 × index and y = 5, so seven entries
                // make a row 210 pixels wide inside the auto-sized, right-docked pContainer.
                Button btn = new Button() { Size = new Size(30, 30) };
                if (page.Enabled)
                    btn.ForeColor = DORLERIAStyle.CoolBlue;
                else
                    btn.ForeColor = DORLERIAStyle.DarkGrey;

                // This compares the button text with the current page number, so only the matching
                // numbered button turns black; the arrow texts never match.
                if (page.Text == currentPage.ToString())
                {
                    btn.ForeColor = DORLERIAStyle.Black;
                }

                btn.Font = new Font(DORLERIAStyle.ProductFont.FontFamily, 15f, FontStyle.Bold, GraphicsUnit.Pixel, 0);

                btn.TextAlign = ContentAlignment.MiddleCenter;
                btn.BackColor = DORLERIAStyle.White;
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.Location = new Point(30 * (buttonIndex), 5);

                // Name holds the target page number and Text the visible label.
                btn.Name = page.Value;
                btn.Text = page.Text;
                btn.Enabled = page.Enabled;
                btn.Click += new EventHandler(Page_Click);

                pContainer.Controls.Add(btn);
                buttonIndex++;
            }
        }

        /// <summary>
        /// Funktion zum kalkulieren wie viele Seiten benötigt werden.
        /// </summary>
        /// <param name="itemCount"></param>
        /// <param name="maxItems"></param>
        /// <returns></returns>
        public int GetTotalPages(int itemCount, int maxItems)
        {
            // Rounds up: 25 items at 10 per page give 2, plus 1 for the remainder, so 3 pages. A
            // page size of 0 returns 0 and skips the division.
            int pageCount = 0;
            if (maxItems != 0)
            {
                pageCount = itemCount / maxItems;
                if (itemCount % maxItems > 0)
                {
                    pageCount++;
                }
            }
            return pageCount;
        }

        private void Page_Click(object sender, EventArgs e)
        {
            // Only changes the clicked button's colour; it does not rebuild the pager or change
            // the current page.
            Button btn = sender as Button;          
            btn.ForeColor = Color.Black;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates pContainer as a DorleriaPanel; the constructor runs this first because
        /// PopulatePager uses pContainer.
        /// </summary>
        private void InitializeComponent()
        {
            this.pContainer = new DorleriaPanel();
            this.SuspendLayout();
            // 
            // pContainer
            // 
            this.pContainer.Dock = DockStyle.Right;
            this.pContainer.Location = new Point(831, 0);
            this.pContainer.Name = "pContainer";
            this.pContainer.Size = new Size(137, 55);
            this.pContainer.AutoSize = true;
            this.pContainer.TabIndex = 0;
            // 
            // Pager
            // 
            this.Controls.Add(this.pContainer);
            this.Name = "Pager";
            this.Size = new Size(968, 60);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Holds one pager entry: its label, the page number it points to as a string, and whether it
    /// is the current page and whether it can be clicked.
    /// </summary>
    public class Page
    {
        public string Text { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
        public bool Enabled { get; set; }
    }
}
