/*
 * A RadioButton that draws all of its own content. Each paint clears the control to a fixed grey,
 * draws the image for the current btnState at its top-left corner, adds a warning badge when
 * Warning is set, and places TitelText near the bottom centre. Mouse enter and leave, checked
 * changes and the Warning setter move btnState between Normal, MouseOver and Checked, then call
 * Invalidate, so the next OnPaint picks the matching image and text colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace velletec
{
	public class DorleriaNaviButton : RadioButton
	{

		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose(bool).
		/// </summary>
		private IContainer components;
		private Image _ImageNormal;
		private Image _ImageMouseOver;
		private Image _ImageWarning;
		private Image _ImageChecked;
		[Category("MyNaviImages")]
		[Description("Button befindet sich im Status Warnung")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Warning
		{
			get { return this._Warning; }
			set
			{
				// Only a real change recomputes the state and repaints; setting the same value
				// does nothing.
				if (_Warning != value)
				{
					this._Warning = value;
					OnWarningChanged();
				}
			}
		}
		[Category("MyTitelText")]
		[Description("Überschrift des Buttons")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string TitelText
		{
			get { return this._TitelText; }
			set
			{
				this._TitelText = value;
				// Invalidate makes the new text show right away, unlike the image setters below.
				this.Invalidate();
			}
		}
		[Category("MyTitelText")]
		[Description("Font des TitelTextes des Buttons")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Font TitelFont
		{
			get { return this._TitelFont; }
			set
			{
				this._TitelFont = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The image setters do not invalidate, so a new image appears only at the next repaint.
		/// </summary>
		[Browsable(true)]
		[Category("MyNaviImages")]
		[Description("Image das Angezeigt wird wenn sich der Button im Normal-Zustand befindet")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image ImageNormal
		{
			get { return this._ImageNormal; }
			set { this._ImageNormal = value; }
		}
		[Browsable(true)]
		[Category("MyNaviImages")]
		[Description("Image das Angezeigt wird wenn sich der Button im MouseOver-Zustand befindet")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image ImageMouseOver
		{
			get { return this._ImageMouseOver; }
			set { this._ImageMouseOver = value; }
		}
		[Browsable(true)]
		[Category("MyNaviImages")]
		[Description("Symbol das in der rechten oberen Ecke im Warning - Zustand angezeigt wird.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image ImageWarning
		{
			get { return this._ImageWarning; }
			set { this._ImageWarning = value; }
		}
		[Browsable(true)]
		[Category("MyNaviImages")]
		[Description("Symbol das in der rechten oberen Ecke im Warning - Zustand angezeigt wird.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image ImageChecked
		{
			get { return this._ImageChecked; }
			set { this._ImageChecked = value; }
		}
		/// <summary>
		/// _TextColor is overwritten from the three state colours on every Paint_Text, so its start
		/// value never reaches the screen.
		/// </summary>
		private Color _TextColor = DORLERIAStyle.ProductForeColor;
		private Color _TextColorChecked = DORLERIAStyle.White;
		private Color _TextColorUnchecked = DORLERIAStyle.ProductForeColor;
		private Color _TextColorMouseOver = DORLERIAStyle.CoolBlue;
		private Font _TitelFont = DORLERIAStyle.NaviFont;
		private string _TitelText = "";

		private bool _Warning;
		/// <summary>
		/// Starts as Normal (0) until a mouse or check event changes it.
		/// </summary>
		private BtnState btnState;
		/// <summary>
		/// When true, OnMouseLeave keeps the current state instead of falling back to Normal.
		/// </summary>
		private bool CapturingMouse;

		public DorleriaNaviButton()
			: base()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The order matters: Paint_Image clears the whole surface, which wipes out what the
			// base drew, so the text has to be drawn after the image.
			base.OnPaint(e);

			Paint_Image(e);
			Paint_Text(e);
		}

		private void Paint_Text(PaintEventArgs e)
		{
			if (e == null || e.Graphics == null)
			{
				return;
			}

			// The control's own Font is stored in the field, so later paints reuse it.
			if (_TitelFont == null)
			{
				// catches missing fonts in toolbox and title change.
				_TitelFont = this.Font;
			}

			// color depending on button state
			if (btnState == BtnState.MouseOver)
			{
				// MouseOver is tested before Checked. OnMouseEnter never sets MouseOver on a
				// checked button, so a checked button keeps its checked colour while hovered.
				_TextColor = _TextColorMouseOver;
			}
			else if (this.Checked)
			{
				_TextColor = _TextColorChecked;
			}
			else
			{
				_TextColor = _TextColorUnchecked;
			}
			
			// calculate position by button size
			Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
			Size size = TextRenderer.MeasureText(_TitelText, _TitelFont);
			// Example: a 120x80 button with a 60x16 text and Padding(10) gives X = (120-60)/2 + 10
			// - 10 = 30 and Y = 80 - 16 - 5 - 10 = 49.
			Point pos = Program.Calculate_LeftEdgeTopEdge(ContentAlignment.BottomCenter, 
				r, size.Width, size.Height, new Padding(10));

			// draw
			using (SolidBrush brush = new SolidBrush(_TextColor))
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

				e.Graphics.DrawString(_TitelText, _TitelFont, brush, pos.X, pos.Y);
			}
		}

		private void Paint_Image(PaintEventArgs e)
		{
			if (e == null || e.Graphics == null)
			{
				return;
			}
			Image img = GetCurrentImage(btnState);

			Graphics G = e.Graphics;
			// Clear fills the whole drawing area with the background colour before anything else
			// is drawn.
			G.Clear(DORLERIAStyle.LightGrey);

			if (img != null)
			{
				using (var attr = new System.Drawing.Imaging.ImageAttributes())
				{
					// Pixels whose red is 190–255, green 0–90 and blue 190–255 are drawn
					// transparent.
					attr.SetColorKey(Color.FromArgb(190, 0, 190), Color.FromArgb(255, 90, 255));

					// The image is drawn at its own pixel size from the top-left corner, not
					// stretched to the button.
					G.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height),
						0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);
				}
			}

			if (Warning && (_ImageWarning != null))
			{
				// The badge sits 10 px below the top, with its right edge 10 px from the control's
				// right edge. It is drawn unscaled and clipped to 20x20. Example: Width 120 and a
				// 16 px badge give x = 94.
				G.DrawImageUnscaledAndClipped(_ImageWarning, new System.Drawing.Rectangle(this.Width - _ImageWarning.Width - 10, 10, 20, 20));
			}
		}


		private Image GetCurrentImage(BtnState btnState)
		{
			switch (btnState)
			{
				case BtnState.MouseOver:
					return _ImageMouseOver;
				case BtnState.Checked:
					return _ImageChecked;
				default:
					// Normal, and any value not listed, falls back to ImageNormal.
					return this.ImageNormal;

			}

		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			// A checked button keeps its Checked state when the pointer leaves.
			if (!CapturingMouse)
			{
				if (!this.Checked)
				{
					btnState = BtnState.Normal;
					Invalidate();
				}
			}
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!this.Checked)
			{
				btnState = BtnState.MouseOver;
				Invalidate();
			}
		}
		protected override void OnCheckedChanged(EventArgs e)
		{
			// A RadioButton raises this on losing the check too, for example when a sibling in the
			// same container is checked, so this button drops back to Normal.
			base.OnCheckedChanged(e);

			if (this.Checked)
			{
				btnState = BtnState.Checked;
			}
			else
			{
				btnState = BtnState.Normal;
			}
			Invalidate();
		}
		protected void OnWarningChanged()
		{
			// The state is rebuilt from Checked only, so a hover state is replaced by Normal here.
			if (this.Checked)
			{
				btnState = BtnState.Checked;
			}
			else
			{
				btnState = BtnState.Normal;
			}
			Invalidate();
		}
		public enum BtnState
		{
			Normal = 0,
			MouseOver = 1,
			Checked = 2
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
