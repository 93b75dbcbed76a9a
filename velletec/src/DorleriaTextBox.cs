using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Text box in the product style: a frame around a borderless TextBox, a grey hint while the
    /// box is empty and, with AddSymbol, a "+" icon at the right. With EnablePermanentWatermark the
    /// hint stays visible in small type above the text (meant for the 50 px high boxes).
    /// </summary>
    public class DorleriaTextBox : System.Windows.Forms.UserControl
    {
        private const int TEXT_LEFT = 10;
        private const int ICON_WIDTH = 30;

        // Created before the base constructor runs, so the Text override always has its box.
        private readonly TextBox tbInput = new TextBox();
        private readonly Label lWatermark = new Label();
        private readonly PictureBox pbAdd = new PictureBox();

        private Color _BorderColor = DORLERIAStyle.DarkGrey;
        private bool _EnablePermanentWatermark;
        private bool _SettingText;

        public event EventHandler AddIconClicked;
        public event EventHandler PressEnter;

        /// <summary>
        /// Raised on every change the user makes to the text. Setting Text or calling ResetText
        /// in code does not raise it, so loading a page does not count as an edit.
        /// </summary>
        public event EventHandler TextEntered;

        public DorleriaTextBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;
            Size = new Size(200, DORLERIAStyle.buttonHeight);

            tbInput.Name = "tbInput";
            tbInput.BorderStyle = BorderStyle.None;
            tbInput.TextChanged += tbInput_TextChanged;
            tbInput.KeyDown += tbInput_KeyDown;
            tbInput.GotFocus += delegate { UpdateWatermark(); };
            tbInput.LostFocus += delegate { UpdateWatermark(); };
            tbInput.Click += delegate { OnClick(EventArgs.Empty); };

            lWatermark.Name = "lWatermark";
            lWatermark.ForeColor = DORLERIAStyle.WatermarkGrey;
            lWatermark.Font = DORLERIAStyle.WatermarkFont;
            lWatermark.TextAlign = ContentAlignment.MiddleLeft;
            lWatermark.AutoEllipsis = true;
            lWatermark.UseMnemonic = false;
            lWatermark.Cursor = Cursors.IBeam;
            // The hint covers the text box, so a press on it moves the caret into the box.
            lWatermark.MouseDown += delegate
            {
                tbInput.Focus();
                OnClick(EventArgs.Empty);
            };

            pbAdd.Name = "pbAdd";
            pbAdd.Image = Properties.Resources.Plus;
            pbAdd.SizeMode = PictureBoxSizeMode.CenterImage;
            pbAdd.Cursor = Cursors.Hand;
            pbAdd.Visible = false;
            pbAdd.Paint += pbAdd_Paint;
            pbAdd.Click += delegate
            {
                if (AddIconClicked != null)
                {
                    AddIconClicked(this, EventArgs.Empty);
                }
            };

            // The hint comes first, so it lies above the text box.
            Controls.Add(lWatermark);
            Controls.Add(tbInput);
            Controls.Add(pbAdd);
            LayoutParts();
            UpdateWatermark();
        }

        /// <summary>
        /// Grey hint shown while the box is empty and has no focus.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("")]
        public string WaterMarkText
        {
            get { return lWatermark.Text; }
            set
            {
                lWatermark.Text = value;
                UpdateWatermark();
            }
        }

        /// <summary>
        /// Shows the hint in small type at the top at all times, with the text below it.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool EnablePermanentWatermark
        {
            get { return _EnablePermanentWatermark; }
            set
            {
                _EnablePermanentWatermark = value;
                lWatermark.Font = value ? DORLERIAStyle.WatermarkFontSmall : DORLERIAStyle.WatermarkFont;
                LayoutParts();
                UpdateWatermark();
            }
        }

        /// <summary>
        /// Shows the "+" icon at the right; a click on it raises AddIconClicked.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool AddSymbol
        {
            get { return pbAdd.Visible; }
            set
            {
                pbAdd.Visible = value;
                LayoutParts();
            }
        }

        [Category("Appearance")]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return tbInput.Text; }
            set
            {
                _SettingText = true;
                try
                {
                    tbInput.Text = value;
                }
                finally
                {
                    _SettingText = false;
                }
            }
        }

        [Category("Behavior")]
        [DefaultValue('\0')]
        public char PasswordChar
        {
            get { return tbInput.PasswordChar; }
            set { tbInput.PasswordChar = value; }
        }

        [Category("Behavior")]
        [DefaultValue(32767)]
        public int MaxLength
        {
            get { return tbInput.MaxLength; }
            set { tbInput.MaxLength = value; }
        }

        /// <summary>
        /// Puts the caret into the text box.
        /// </summary>
        public new bool Focus()
        {
            return tbInput.Focus();
        }

        private void tbInput_TextChanged(object sender, EventArgs e)
        {
            UpdateWatermark();
            OnTextChanged(e);
            if (!_SettingText && TextEntered != null)
            {
                TextEntered(this, EventArgs.Empty);
            }
        }

        private void tbInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // No beep from the single-line box.
                e.SuppressKeyPress = true;
                if (PressEnter != null)
                {
                    PressEnter(this, EventArgs.Empty);
                }
            }
        }

        private void UpdateWatermark()
        {
            if (_EnablePermanentWatermark)
            {
                lWatermark.Visible = lWatermark.Text.Length > 0;
            }
            else
            {
                lWatermark.Visible = lWatermark.Text.Length > 0 && tbInput.TextLength == 0 && !tbInput.Focused;
            }
        }

        /// <summary>
        /// The text box keeps the height its font gives it; it is centred in the space below the
        /// small hint, or in the whole box.
        /// </summary>
        private void LayoutParts()
        {
            int iconSpace = pbAdd.Visible ? ICON_WIDTH : 0;
            int width = Math.Max(0, Width - TEXT_LEFT - iconSpace - 5);
            pbAdd.SetBounds(Width - ICON_WIDTH - 1, 1, ICON_WIDTH, Math.Max(0, Height - 2));

            if (_EnablePermanentWatermark)
            {
                int hintHeight = lWatermark.Font.Height + 2;
                lWatermark.SetBounds(TEXT_LEFT, 4, width, hintHeight);
                int top = lWatermark.Bottom + (Height - lWatermark.Bottom - tbInput.Height) / 2;
                tbInput.SetBounds(TEXT_LEFT, top, width, tbInput.Height);
            }
            else
            {
                tbInput.SetBounds(TEXT_LEFT, (Height - tbInput.Height) / 2, width, tbInput.Height);
                // As high as the frame allows: Mono draws no text in a label lower than its font.
                lWatermark.SetBounds(TEXT_LEFT, 1, width, Math.Max(0, Height - 2));
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutParts();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            tbInput.Focus();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            tbInput.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            tbInput.ForeColor = ForeColor;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate(true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen border = new Pen(Enabled ? _BorderColor : DORLERIAStyle.BorderColor))
            {
                e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            }
        }

        /// <summary>
        /// Draws a "+" over the Plus image, so the icon shows even where the image is blank.
        /// </summary>
        private void pbAdd_Paint(object sender, PaintEventArgs e)
        {
            int x = pbAdd.Width / 2;
            int y = pbAdd.Height / 2;
            using (Pen plus = new Pen(Enabled ? DORLERIAStyle.DarkGrey : DORLERIAStyle.WatermarkGrey, 2))
            {
                e.Graphics.DrawLine(plus, x - 6, y, x + 6, y);
                e.Graphics.DrawLine(plus, x, y - 6, x, y + 6);
            }
        }
    }
}
