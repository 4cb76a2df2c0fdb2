/*
 * Shows a double as a row of seven-segment digit cells, one LedSegment per digit, with optional
 * caption and units strips and a bordered, optionally gradient background. Assigning Value formats
 * the number into m_ValueString, SetSegmentValues spreads that text over the segments, and Refresh
 * triggers OnPaint. OnPaint draws into a PaintBuffer and caches the background in m_bitmap. It
 * redraws the background, border and captions only when m_repaint is true or on the first paint,
 * but draws the segments on every paint. SizeSegments does the layout; it runs on resize and
 * whenever a caption or units setting changes the space left for the digits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Dratalin.HMI
{
	/// <summary>
    /// A Seven Segment LED emulation control.
	/// </summary>
	public class LedDisplay : System.Windows.Forms.Control
	{
		#region Members ----------------------------------

        private System.ComponentModel.Container components = null;

        // Controls
        internal LedSegment[] m_Segments;

        // data
        protected double m_Value;
        /// <summary>
        /// Set by the first paint; until then OnPaint draws the background even when m_repaint is
        /// false.
        /// </summary>
        protected bool m_init;

        // background
        protected Color m_OnColor = Color.LimeGreen;
        protected Color m_OffColor = Color.FromArgb(0, 64, 64);
        protected Gradient m_BackgroundGradient;

        // values
        protected Resolution m_Resolution = Resolution.ThreeAndHalf;
        /// <summary>
        /// Number of decimals in the "f" format built by the Value setter, so a change shows at the
        /// next Value assignment.
        /// </summary>
        protected int m_Precision = 7;
        /// <summary>
        /// Overload limits indexed by (int)m_Resolution - 1, so the resolution's integer value must
        /// lie between 1 and 8.
        /// </summary>
        private static readonly double[] TenToThePowerOf = new double[] { 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000 };

        /// <summary>
        /// Text currently shown, one character per segment, except that a decimal separator shares
        /// the segment before it.
        /// </summary>
        protected string m_ValueString = " 0.00000";
        /// <summary>
        /// When false, the next paint reuses the cached background bitmap and draws only the
        /// segments; OnPaint sets it back to true after every paint.
        /// </summary>
        protected bool m_repaint = true;

        // buffer support
        internal PaintBuffer m_paintBuffer = null;
        /// <summary>
        /// Cached background; disposed and cleared on resize and whenever a full repaint is
        /// requested.
        /// </summary>
        protected Bitmap m_bitmap = null;
        /// <summary>
        /// False until the control has a size other than the initial one; the first paint then
        /// applies 160 by 60.
        /// </summary>
        protected bool m_sizeInit;

        // border style
        protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
        protected Color m_BorderColor = Color.White;
        protected Color m_BorderShadowColor = Color.DarkGray;
        protected short m_BorderSize = 2;

        // caption
        protected Caption m_caption = new Caption(false, CaptionPlacement.Top, "", new Font("Arial", 8, FontStyle.Regular), Color.LimeGreen);
        protected Caption m_units = new Caption(false, CaptionPlacement.Bottom, "", new Font("Arial", 8, FontStyle.Regular), Color.LimeGreen);

        // rectangles
        protected Rectangle m_MeterRectangle = Rectangle.Empty;
        protected Color m_BackgroundGradientColor = Color.White;

		#endregion

		#region - Constructors -

		/// <summary>
		/// Constructs the LedDisplay
		/// </summary>
		public LedDisplay()
		{
			// required as using the designer
            InitializeComponent();

			// defaults
			this.BackColor = Color.Black;

            CreateSegments();
            Message.Show();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (m_bitmap != null)
					m_bitmap.Dispose();

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		#region - Methods -

		//--------------- Methods ------------------------
		protected override void OnResize(System.EventArgs e)
		{
			// A client size other than 200 by 200 counts as a real size, so the first paint will
			// not replace it with the default.
			if (this.Height != 200 || this.Width != 200)
				m_sizeInit = true;

			// invalidate background
			if (m_bitmap != null)
				m_bitmap.Dispose();
			// Dropping the cached bitmap makes the next paint allocate a buffer of the new size.
			m_bitmap = null;

			base.OnResize(e);

			// Recomputes the segment rectangles for the new client area before the refresh draws
			// them.
			SizeSegments(this.ClientRectangle);
			m_repaint = true;
			this.Refresh();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// While the control still has its initial size, the first paint resizes it to 160 by
			// 60, which raises OnResize again.
			if (!m_sizeInit)
			{
				Size = new System.Drawing.Size(160, 60);
				m_sizeInit = true;
			}

			Rectangle rc = this.ClientRectangle;

			// A full repaint rebuilds the background, so the old bitmap is discarded and a fresh
			// one taken from the buffer below.
			if (m_repaint)
			{
				// destroy background bitmap
				if (m_bitmap != null)
					m_bitmap.Dispose();
				m_bitmap = null;
			}

			// initialize double-buffer
			if (m_paintBuffer == null)
			{
				// The first paint creates the buffer and adopts its bitmap as the cached
				// background.
				m_paintBuffer = new PaintBuffer(e, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			if (m_bitmap == null)
			{
				// With no cached bitmap the buffer allocates a new one; otherwise it draws over
				// the kept bitmap, which still holds the last background.
				m_paintBuffer.Init(e.Graphics, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			}

			Graphics g = m_paintBuffer.Graphics;
			SolidBrush sb = new SolidBrush(this.BackColor);

			try
			{
				// background, borders, captions
				if (m_repaint || !m_init)
				{
					m_init = true;

					GradientHelper.FillGradientRectangle(g, rc, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);

					Rectangle r = rc;

					// Top and left edges use BorderColor; for Fixed3D the bottom and right edges
					// switch to BorderShadowColor, otherwise all four share BorderColor. The right
					// strip starts below the top strip.
					if (m_BorderStyle != BorderStyle.None)
					{
						sb.Dispose();
						sb = new SolidBrush(m_BorderColor);
						g.FillRectangle(sb, r.Left, r.Top, r.Width, m_BorderSize);
						g.FillRectangle(sb, r.Left, r.Top, m_BorderSize, r.Height);

						if (m_BorderStyle == BorderStyle.Fixed3D)
						{
							sb.Dispose();
							sb = new SolidBrush(m_BorderShadowColor);
						}

						g.FillRectangle(sb, r.Left, r.Bottom - m_BorderSize, r.Width, m_BorderSize);
						g.FillRectangle(sb, r.Right - m_BorderSize, r.Top + m_BorderSize, m_BorderSize, r.Height - m_BorderSize);
					}


					if (m_caption.Visible)
					{
						// Caption rectangles come from SizeSegments, so captions draw where the
						// last layout placed them.
						m_caption.Draw(g, m_caption.Rectangle);
					}

					if (m_units.Visible)
					{
						m_units.Draw(g, m_units.Rectangle);
					}
				}

				// segments
                DrawSegments(g);

			}
			catch
			{
				// Any drawing failure leaves the whole control filled with BackColor instead of a
				// partial image.
				sb.Dispose();
				sb = new SolidBrush(this.BackColor);
				g.FillRectangle(sb, this.ClientRectangle);
			}
			sb.Dispose();

			m_paintBuffer.Flush(false);
			// Restores full repainting so that only a paint right after a setter that clears the
			// flag reuses the background.
			m_repaint = true;
		}


		/// <summary>
		/// Calculates the rectangle of a caption at the top or bottom of the given rectangle.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle, Caption caption)
		{
			// calc size
			SizeF szCaption = GraphicsHelper.GetLabelSize(g, caption.Text, caption.Font);
			// Height is the measured text height plus 2 pixels; the width spans the full given
			// rectangle.
			int nHeight = (int)szCaption.Height + 2;

			// calc caption rectangle
			Rectangle c = Rectangle.Empty;
			c.X = clientRectangle.X;
			c.Y = clientRectangle.Y;
			c.Width = clientRectangle.Width;

			// A top caption starts 1 pixel below the rectangle's top; a bottom caption is first
			// aligned to the bottom edge, then also moved down 1 pixel. Example: bottom 56 and
			// text height 13 give height 15, Y 41, then 42.
			if (caption.Placement == CaptionPlacement.Top)
			{
				c.Offset(0, 1);
			}
			else
			{
				c.Y = clientRectangle.Bottom - nHeight;
				c.Offset(0, 1);
			}
			c.Height = nHeight;

			return c;
		}

		#endregion

        #region - Properties -

		//---------------- Properties ---------------------
		/// <summary>
		/// The LED's Value.
		/// </summary>
		public double Value
		{
			get { return m_Value; }
			set
			{
				// Magnitudes at or above 10 to the power (int)Resolution - 1 show " OL"; for
				// example a resolution worth 4 overloads at 1000 and above, whatever the sign.
				m_Value = value;

				// ensure the value fits into the current resolution
                if (System.Math.Abs(m_Value) >= TenToThePowerOf[(int)m_Resolution - 1])
					m_ValueString = " OL      ";
				else
				{
                    // Builds a format such as "{0:f2}" from Precision.
                    string format = "{0:f" + m_Precision.ToString() + "}";
					// Negative values get no leading space; the minus sign takes a segment of its
					// own.
					if (m_Value >= 0)
					{
						m_ValueString = String.Format(" " + format, m_Value);
						int nLength = m_ValueString.Length;

                        if (m_ValueString.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) != -1)
							nLength--;

						// The leading space is dropped when the digits alone fill more than the
						// segments. With a resolution worth 4 and precision 2, 1.5 gives " 1.50",
						// 4 segments with the separator not counted, so the space stays; 12.5
						// gives " 12.50", 5 segments, leaving "12.50".
						if (nLength > (int)m_Resolution)
							m_ValueString = m_ValueString.Remove(0, 1);
					}
					else
						m_ValueString = String.Format(format, m_Value);
				}

				// update the segments
				SetSegmentValues(m_ValueString);

                // False makes the triggered paint skip the background and redraw only the
                // segments.
                m_repaint = false;
				this.Refresh();
			}
		}

		/// <summary>
		/// The LED's resolution.
		/// </summary>
		public Resolution Resolution
		{
			get
			{
				return m_Resolution;
			}
			set
			{
				// A new resolution rebuilds the segment array at the new length and lays it out
				// again. It then reassigns Value so the text is reformatted against the new
				// overload limit before a full repaint.
				if (m_Resolution != value)
				{
					m_Resolution = value;
					CreateSegments();
					SizeSegments(this.ClientRectangle);

					// update the value to fit the new resolution
					this.Value = m_Value;

					m_repaint = true;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The LED's precision.
		/// </summary>
		public int Precision
		{
			get
			{
				return m_Precision;
			}
			set
			{
				m_Precision = value;
				this.Refresh();
			}
		}

		//---- Overridden Properties -----

		/// <summary>
		/// The LED's Background Color.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				// The new color is pushed into each segment so their backgrounds match; if no
				// segments exist yet, they are created with it.
				if (value != base.BackColor)
				{
					base.BackColor = value;
					if (m_Segments != null)
					{
						for (int t = 0; t < m_Segments.Length; t++)
							m_Segments[t].BackColor = this.BackColor;
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The second color of the gradient background of the control (if the gradient is specified).
		/// </summary>
		public Color BackgroundGradientColor
		{
			get { return m_BackgroundGradientColor; }
			set
			{
				if (value != m_BackgroundGradientColor)
				{
					m_BackgroundGradientColor = value;
					if (m_Segments != null)
					{
						for (int t = 0; t < m_Segments.Length; t++)
							m_Segments[t].BackgroundGradientColor = this.m_BackgroundGradientColor;
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					this.Refresh();
				}
			}
		}


		public Gradient BackgroundGradient
		{
			get { return m_BackgroundGradient; }
			set 
			{
				if (value != m_BackgroundGradient)
				{
					m_BackgroundGradient = value;
					if (m_Segments != null)
					{
						for (int t = 0; t < m_Segments.Length; t++)
							m_Segments[t].BackgroundGradient = this.m_BackgroundGradient;
					}
					else
					{
						CreateSegments();
					}

					m_repaint = true;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The LED's On Color.
		/// </summary>
		public Color OnColor
		{
			get { return m_OnColor; }
			set 
			{
				if (value != m_OnColor)
				{
					m_OnColor = value;
					if (m_Segments != null)
					{
						for (int t = 0; t < m_Segments.Length; t++)
							m_Segments[t].OnColor = this.m_OnColor;
					}
					else
					{
						CreateSegments();
					}

					// Only segment colors change, so the paint keeps the cached background.
					m_repaint = false;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The LED's Off Color.
		/// </summary>
		public Color OffColor
		{
			get { return m_OffColor; }
			set 
			{
				if (value != m_OffColor)
				{
					m_OffColor = value;
					if (m_Segments != null)
					{
						for (int t = 0; t < m_Segments.Length; t++)
							m_Segments[t].OffColor = this.m_OffColor;
					}
					else
					{
						CreateSegments();
					}

					m_repaint = false;
					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The LED's border style.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			set 
			{
				m_BorderStyle = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The LED's border color.
		/// </summary>
		public Color BorderColor
		{
			get { return m_BorderColor; }
			set 
			{
				m_BorderColor = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The LED's border shadow color.
		/// </summary>
		public Color BorderShadowColor
		{
			get { return m_BorderShadowColor; }
			set
			{
				m_BorderShadowColor = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The LED's border size.
		/// </summary>
		public short BorderSize
		{
			get { return m_BorderSize; }
			set
			{
				m_BorderSize = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// This control's font.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set 
			{
				base.Font = value;
				// Passes the font size relative to 9 points; for example 12 points gives about
				// 1.33.
				GraphicsHelper.SetFontRatio(base.Font.Size / 9.0);
			}
		}

		#region - Fit Panel Properties

		/// <summary>
		/// The Caption's color.
		/// </summary>
		public Color CaptionColor
		{
			get { return m_caption.Color; }
			set
			{
				m_caption.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Caption's font.
		/// </summary>
		public Font CaptionFont
		{
			get { return m_caption.Font; }
			set
			{
				m_caption.Font = value;

				// The caption font sets the caption strip height, so the segments are laid out
				// again.
				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}


		/// <summary>
		/// The Caption's placement.
		/// </summary>
		public CaptionPlacement CaptionPlacement
		{
			get { return m_caption.Placement; }
			set 
			{
				m_caption.Placement = value;

				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Caption's text.
		/// </summary>
		public string CaptionText
		{
			get { return m_caption.Text; }
			set 
			{
				m_caption.Text = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Caption's visibility.
		/// </summary>
		public bool CaptionVisible
		{
			get { return m_caption.Visible; }
			set 
			{
				m_caption.Visible = value;

				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}


		/// <summary>
		/// The Units's color.
		/// </summary>
		public Color UnitsColor
		{
			get { return m_units.Color; }
			set
			{
				m_units.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Units's font.
		/// </summary>
		public Font UnitsFont
		{
			get { return m_units.Font; }
			set
			{
				m_units.Font = value;

				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}


		/// <summary>
		/// The Units's placement.
		/// </summary>
		public CaptionPlacement UnitsPlacement
		{
			get { return m_units.Placement; }
			set 
			{
				m_units.Placement = value;

				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Units's text.
		/// </summary>
		public string UnitsText
		{
			get { return m_units.Text; }
			set 
			{
				m_units.Text = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		/// <summary>
		/// The Units's visibility.
		/// </summary>
		public bool UnitsVisible
		{
			get { return m_units.Visible; }
			set 
			{
				m_units.Visible = value;

				SizeSegments(this.ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		#endregion

        #region - HMI Control Methods -

		protected void CreateSegments()
		{
			m_Segments = new LedSegment[(int)m_Resolution];
			for(int t = 0; t < (int)m_Resolution; t++)
			{
				// Each segment starts showing "8" with no decimal point and copies the current
				// colors and gradient; the designer flag comes from the control's Site.
				bool isDesigner = ((this.Site != null) && (this.Site.DesignMode));
				m_Segments[t] = new LedSegment("8", false, m_OnColor, m_OffColor, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient, isDesigner);
			}
		}

		protected void SizeSegments (Rectangle rc)
		{
			// The border is removed from all sides first; for example 160 by 60 with border 2
			// leaves 156 by 56.
			if( m_BorderStyle != BorderStyle.None )
				rc.Inflate( -m_BorderSize, -m_BorderSize );

			if (m_units.Visible || m_caption.Visible)
			{
				Graphics g = this.CreateGraphics();
		
				// The caption is carved off first, then units from what remains; a top strip also
				// shifts the remaining area down, a bottom strip only shortens it, so two top
				// strips stack caption over units.
				if (m_caption.Visible)
				{
					m_caption.Rectangle = this.CalculateCaptionRectangle(g, rc, m_caption);
					rc.Height -= m_caption.Rectangle.Height;
					if (m_caption.Placement == CaptionPlacement.Top)
						rc.Offset(0, m_caption.Rectangle.Height);
				}

				if (m_units.Visible)
				{
					m_units.Rectangle = this.CalculateCaptionRectangle(g, rc, m_units);
					rc.Height -= m_units.Rectangle.Height;
					if (m_units.Placement == CaptionPlacement.Top)
						rc.Offset(0, m_units.Rectangle.Height);
				}
				g.Dispose();
			}

			// Integer division: width 156 over 4 segments gives 39 each, and any remainder pixels
			// stay empty at the right.
			int nWidth = rc.Width / (int)m_Resolution;
			Rectangle rcSeg = new Rectangle(rc.Left, rc.Top, nWidth, rc.Height);

			if (m_Segments == null)
				CreateSegments();

			for(int t = 0; t < m_Segments.Length; t++)
			{
				m_Segments[t].Resize(rcSeg);
				rcSeg.X += nWidth;
			}
		}

		protected void DrawSegments(Graphics g)
		{
            // Creates and sizes the segments on demand when a paint comes before any layout.
            if (m_Segments == null)
            {
                CreateSegments();
                SizeSegments(this.ClientRectangle);
            }
			for(int t = 0; t < m_Segments.Length; t++)
				m_Segments[t].Draw(g, m_repaint);
		}

		/// <summary>
		/// Sets the values of all segments from the given string, one character
		/// per segment; a decimal separator lights the preceding segment's point.
		/// </summary>
		protected void SetSegmentValues(string values)
		{
			if (m_Segments == null)
				CreateSegments();

			// The separator is not counted because it shares a segment.
			int nLength = values.Length;
            if (values.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) != -1)
				nLength--;

			// blank fill
			int nChar = 0;

            char decimalCharacter;

			int nZeroFill = 0;

			// Shorter text is right-aligned by blanking the leading segments. Example: "1.50" on 4
			// segments counts 3, so segment 0 is blank and "1" goes to segment 1.
			if (nLength < m_Segments.Length)
			{
				nZeroFill = m_Segments.Length - nLength;
				for(int t = 0; t < nZeroFill; t++)
					m_Segments[t].Value = " ";
			}

			// fill segments
			for(int t = nZeroFill; t < m_Segments.Length; t++)
			{
				// Each segment takes one character; if the next character is the separator, it
				// lights this segment's point and is skipped. Example: in "12.50", the segment
				// showing "2" gets the point. Characters left over once every segment is filled
				// are not shown.
				m_Segments[t].Value = values[nChar].ToString();

                // Only the first character of the culture's separator is matched.
                decimalCharacter = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];

				if (nChar+1 < values.Length && values[nChar+1] == decimalCharacter)
				{
					m_Segments[t].DecimalPoint = true;
					nChar++;
				}
				else
					m_Segments[t].DecimalPoint = false;

				nChar++;
			}
		}

		#endregion

		#endregion
	}
}
