using System;
using System.Windows.Forms;
using System.Drawing;
using GuardxCsLib;

namespace velletec
{
    public class DorleriaExpander : Panel
    {
        private String _ExpandedText;
        private String _CollapsedText;
        /// <summary>
        /// The height while expanded, kept while collapsed so that expanding restores it.
        /// </summary>
        private int _ExpandedHeight;
        /// <summary>
        /// The content panel's Visible also reads false while a parent is hidden, so the state is
        /// kept here. The content panel starts visible.
        /// </summary>
        private bool _Expanded = true;

        private System.ComponentModel.IContainer components = null;
        private Panel pHeader;
        private Panel pContent;
        private Label lHeaderText;
        private PictureBox pbExpanderSymbol;

        /// <summary>
        /// Text an den Buttons/Panels wenn das Control aufgeklappt ist
        /// </summary>
        public String ExpandedText
        {
            get { return _ExpandedText; }
            set { _ExpandedText = value; }
        }

        /// <summary>
        /// Text an den Buttons/Panels wenn das Control zugeklappt ist
        /// </summary>
        public String CollapsedText
        {
            get { return _CollapsedText; }
            set { _CollapsedText = value; }
        }

        /// <summary>
        /// Fügt der Kontrolle ein weiteres Control an
        /// </summary>
        /// <param name="c">Das Control welches angefügt werden soll, ex: CPanel oder CButton</param>
        public void Add(Control c)
        {
            this.pContent.Controls.Add(c);
        }

        /// <summary>
        /// Ist das Control gerade aufgeklappt?
        /// </summary>
        /// <returns>True wenn Ja, False wenn Nein</returns>
        public bool isExpanded()
        {
            return _Expanded;
        }

        public event EventHandler ControlExpanded;
        public event EventHandler ControlCollapsed;

        #region EventHandler

        private void Header_Click(object sender, EventArgs e)
        {
            ToggleCollapsed();
        }

        #endregion

        #region Konstruktor   
        public DorleriaExpander()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
            // At this point ExpandedText has not been assigned yet, so the header stays empty
            // until SetText or ToggleCollapsed runs. The content starts shown, so the symbol is the
            // expanded one.
            lHeaderText.Text = _ExpandedText;
            pbExpanderSymbol.Image = Properties.Resources.CollapsedIcon;
            pbExpanderSymbol.Top = (this.Height - pbExpanderSymbol.Height) / 2;
        }
        #endregion

       /// <summary>
       /// Call after changing ExpandedText or CollapsedText, because the setters do not update the
       /// header label.
       /// </summary>
       public void SetText()
        {
            if (isExpanded())
            {
                lHeaderText.Text = ExpandedText;
            }
            else
            {
                lHeaderText.Text = CollapsedText;
            }
        }

        /// <summary>
        /// Wechselt zwischen eingeklappt und aufgeklappt
        /// Ruft jeweils die Events ControlCollapsed bzw. ControlExpanded auf
        /// </summary>
        public void ToggleCollapsed()
        {
            if (isExpanded())
            {
                //zuklappen
                this.pContent.Visible = false;
                _Expanded = false;
                _ExpandedHeight = this.Height;
                lHeaderText.Text = _CollapsedText;
                // When collapsed, the header takes the full width at a height of 50, and the
                // expander shrinks to that height.
                pHeader.Size = new Size(Width, 50);
                lHeaderText.Size = new Size(pHeader.Width - pbExpanderSymbol.Width, pHeader.Height);
                pbExpanderSymbol.Image = Properties.Resources.ExpandedIcon;

                this.Height = pHeader.Height;

                if (ControlCollapsed != null)
                    ControlCollapsed(this, EventArgs.Empty);
            }
            else
            {
                //aufklappen
                this.pContent.Visible = true;
                _Expanded = true;
                this.Height = _ExpandedHeight;
                this.lHeaderText.Text = _ExpandedText;
                // When expanded, the header is narrowed to 250 pixels so the content panel
                // starting at x = 250 sits beside it; the expander gets back the height it had
                // before it collapsed.
                this.lHeaderText.Size = new Size(235, this.Height);
                pHeader.Size = new Size(250, this.Height);
                pbExpanderSymbol.Image = Properties.Resources.CollapsedIcon;

                this.Height = pHeader.Height;

                if (ControlExpanded != null)
                    ControlExpanded(this, EventArgs.Empty);
            }
            // Centres the symbol vertically in the header, e.g. (50 - 15) / 2 = 17.
            pbExpanderSymbol.Top = (pHeader.Height - pbExpanderSymbol.Height) / 2;
        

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
            this.components = new System.ComponentModel.Container();
            this.pHeader = new DorleriaPanel();
            this.pContent = new DorleriaPanel();
            this.lHeaderText = new Label();
            this.pbExpanderSymbol = new PictureBox();
            // 
            // pHeader
            // 
            this.pHeader.Name = "pHeader";
            this.pHeader.Location = new Point(0, 0);
            this.pHeader.Size = new Size(this.Width, 20);
            this.pHeader.Controls.Add(this.lHeaderText);
            this.pHeader.Controls.Add(this.pbExpanderSymbol);
            this.pHeader.Click += new EventHandler(this.Header_Click);
            // 
            // lHeaderText
            // 
            this.lHeaderText.Name = "lHeaderText";
            this.lHeaderText.TextAlign = ContentAlignment.MiddleLeft;
            this.lHeaderText.Location = new Point(20, 0);
            this.lHeaderText.Size = new Size(500, 50);
            this.lHeaderText.Click += new EventHandler(this.Header_Click);
            // 
            // pbExpanderSymbol
            // 
            this.pbExpanderSymbol.Name = "pbExpander";
            this.pbExpanderSymbol.Size = new Size(15, 15);
            this.pbExpanderSymbol.Location = new Point(0, 0);
            this.pbExpanderSymbol.Click += new EventHandler(this.Header_Click);
            // 
            // pContent
            // 
            this.pContent.Name = "pContent";
            this.pContent.Location = new Point(250, 0);
            this.pContent.Size = new Size(750, this.Height);
            // 
            // DorleriaExpander
            // 
            this.Name = "CMyExpander";
            this.BackColor = DORLERIAStyle.White;
            this.Controls.Add(this.pContent);
            this.Controls.Add(this.pHeader);
        }
    }
}
