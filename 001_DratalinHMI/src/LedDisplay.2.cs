/*
 * Shows a number as a row of seven-segment digits. The Value setter turns the number into a string
 * whose width fits the digit count given by Resolution, and SetSegmentValues hands one character
 * to each LedSegment, attaching a decimal separator to the digit before it. SizeSegments splits
 * the client area, less the border and any caption or units strip, into equal columns. OnPaint
 * draws through a PaintBuffer with a cached bitmap, and m_repaint decides whether background,
 * border and captions are redrawn or only the segments; OnPaint sets it back to true after every
 * paint, so a false value lasts for one paint.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;

#endregion

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for LedDisplay.
	/// 
	/// </summary>
	public class LedDisplay : System.Windows.Forms.Control
	{
		#region Member Data
		
		/// <summary>
		/// Indexed by digit count minus one, so the value limit for n digits is 10^(n-1); the table
		/// has eight entries, covering counts 1 through 8.
		/// </summary>
		private static readonly double[] TenToThePowerOf = { 1.0, 10.0, 100.0, 1000.0, 10000.0, 100000.0, 1000000.0, 10000000.0};

		private System.ComponentModel.Container components;

		// individual seven-segment LED controls
		internal LedSegment[] m_Segments;

		protected Color m_OnColor = Color.LimeGreen;
		protected Color m_OffColor = Color.FromArgb(0, 64, 64);

		protected double m_Value = 0.0;
		protected Resolution m_Resolution = Resolution.ThreeAndHalf;
		protected int m_Precision = 7;
		/// <summary>
		/// Formatted text of the current value, one character per segment plus an optional decimal
		/// separator.
		/// </summary>
		protected string m_ValueString = " 0.00000";
		/// <summary>
		/// Stays false until the first paint, which then always draws the full background even when
		/// m_repaint is false.
		/// </summary>
		protected bool m_init = false;
		protected Gradient m_BackgroundGradient;
		/// <summary>
		/// True makes the next paint throw away the cached bitmap and redraw background, border and
		/// captions; false keeps the bitmap and redraws only the segments.
		/// </summary>
		protected bool m_repaint = true;
		
		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor = Color.White;
		protected Color m_BorderShadowColor = Color.DarkGray;
		protected short m_BorderSize = 2;
		
		protected Caption m_caption = new Caption(false, CaptionPlacement.Top, "", new Font("Arial", 8.0f), Color.LimeGreen);
		protected Caption m_units = new Caption(false, CaptionPlacement.Bottom, "", new Font("Arial", 8.0f), Color.LimeGreen);		
		protected Rectangle m_MeterRectangle = Rectangle.Empty;

		protected Color m_BackgroundGradientColor = Color.White;
		internal PaintBuffer m_paintBuffer;
		protected Bitmap m_bitmap;

		/// <summary>
		/// Set once the control has any size other than 200x200; until then the first paint forces
		/// 160x60.
		/// </summary>
		protected bool m_sizeInit = false;
		
		#endregion

		#region Construction and Destruction

		public LedDisplay()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			BackColor = Color.Black;
			CreateSegments();
			// Every segment starts out showing "8" with no decimal point.
			Message.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_bitmap!=null)
				{
					m_bitmap.Dispose();					
				}
				if(components != null)
				{
					components.Dispose();				
				}
					
			}

			base.Dispose(disposing);
		}
		
		#endregion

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

		#region Event Handlers
		
		protected override void OnResize(EventArgs e)
		{
			// A resize to exactly 200x200 does not count as sizing the control.
			if(Height != 200 || Width != 200)
			{
				m_sizeInit = true;
			}

			if(m_bitmap != null)
			{
				// The cached image has the old size, so it is dropped and the next paint builds a
				// new one.
				m_bitmap.Dispose();
			}
			m_bitmap = null;

			base.OnResize(e);
			SizeSegments(ClientRectangle);
			m_repaint = true;
			this.Refresh();
		}

		/// <summary>
		/// Left empty so the buffered image is not erased before OnPaint covers the whole client
		/// area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(!m_sizeInit)
			{
				this.Size = new Size(160, 60);
				m_sizeInit = true;
			}
			Rectangle rc = ClientRectangle;
			if(m_repaint)
			{
				// A full repaint starts from a new bitmap; otherwise the buffer is reinitialized
				// over the kept bitmap so the earlier background stays.
				if(m_bitmap != null)
				{
					m_bitmap.Dispose();
				}
				m_bitmap = null;
			}

			if( m_paintBuffer==null )
			{
				m_paintBuffer = new PaintBuffer( e, ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap;
			}
			if( m_bitmap==null )
			{
				m_paintBuffer.Init(e.Graphics, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, ClientRectangle, m_bitmap);
			}
			Graphics g = m_paintBuffer.Graphics;
			SolidBrush brush = new SolidBrush(BackColor);
			try
			{
				if(m_repaint || !m_init)
				{
					m_init = true;
					
					GradientHelper.FillGradientRectangle(g, rc, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient,  this.Site);
					
					Rectangle r = rc;
					if(m_BorderStyle != BorderStyle.None)
					{
						brush.Dispose();
						brush = new SolidBrush(m_BorderColor);
						// Top and left strips use the border color; bottom and right use the
						// shadow color for Fixed3D and the border color otherwise, and the right
						// strip starts below the top one.
						g.FillRectangle(brush, r.Left, r.Top, r.Width, m_BorderSize);
						g.FillRectangle(brush, r.Left, r.Top, m_BorderSize, r.Height);
						if(m_BorderStyle == BorderStyle.Fixed3D)
						{
							brush.Dispose();
							brush = new SolidBrush(m_BorderShadowColor);
						}
						g.FillRectangle(brush, r.Left, r.Bottom-m_BorderSize, r.Width, m_BorderSize);
						g.FillRectangle(brush, r.Right-m_BorderSize, r.Top+m_BorderSize, m_BorderSize, r.Height-m_BorderSize);
					}

					if(m_caption.Visible)
					{
						m_caption.Draw(g, m_caption.Rectangle);
					}
					if(m_units.Visible)
					{
						m_units.Draw(g, m_units.Rectangle);
					}
				}

				DrawSegments(g);
			}
			catch
			{
				brush.Dispose();
				brush = new SolidBrush(BackColor);
				g.FillRectangle(brush, ClientRectangle);
			}
			brush.Dispose();
			m_paintBuffer.Flush(false);
			// Restores the default so only the paint that directly follows a Value, OnColor or
			// OffColor change skips the background.
			m_repaint = true;
		}
		#endregion
		
		#region Methods
		
		#endregion

		#region Properties

		public double Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				// Overload check: with 4 segments, any magnitude of 1000 or more shows OL.
				if(Math.Abs(m_Value) >= TenToThePowerOf[((int)m_Resolution)-1])
				{
					m_ValueString = " OL      ";
				}
				else
				{
					// Example with the default precision of 7 and a value of 1.5: " 1.5000000" has
					// 10 characters, 9 without the separator, and if that exceeds the digit count
					// the leading space is dropped, giving "1.5000000".
					string format = "{0:f" + m_Precision.ToString() + "}";
					if(m_Value >= 0)
					{
						m_ValueString = string.Format(" " + format, m_Value);
						int size = m_ValueString.Length;
						if(m_ValueString.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) != -1)
						{
							size--;		// don't count the decimal point
						}
						if(size > (int)m_Resolution)
						{
							m_ValueString = m_ValueString.Remove(0, 1);		// remove the leading space
						}
					}
					else
					{
						// Negative values keep the minus sign in the first character and get no
						// padding space.
						m_ValueString = string.Format(format, m_Value);
					}
				}

				SetSegmentValues(m_ValueString);
				// The new digits only need the segments redrawn, so the cached background is kept
				// for this paint.
				m_repaint = false;
				this.Refresh();
			}
		}
		
		public Resolution Resolution
		{
			get
			{
				return m_Resolution;
			}
			set
			{
				if(m_Resolution != value)
				{
					m_Resolution = value;
					// The segment array length follows Resolution, so it is rebuilt and resized
					// before the current value is formatted again for the new width.
					CreateSegments();
					SizeSegments(ClientRectangle);
					Value = m_Value;
					m_repaint = true;
					this.Refresh();
				}
			}
		}
		
		public int Precision
		{
			get
			{
				return m_Precision;
			}
			set
			{
				// Only stored here; the displayed text uses the new precision the next time Value
				// is set.
				m_Precision = value;
				this.Refresh();
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if(value != base.BackColor)
				{
					base.BackColor = value;
					
					// Existing segments get the new color; if none exist yet, CreateSegments
					// builds them with the current colors.
					if(m_Segments!=null)
					{
						for(int idx=0; idx<m_Segments.Length; idx++)
						{
							m_Segments[idx].BackColor = this.BackColor;
						}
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

		public Color BackgroundGradientColor
		{
			get
			{
				return m_BackgroundGradientColor;
			}
			set
			{
				if(value != m_BackgroundGradientColor)
				{
					m_BackgroundGradientColor = value;
					if(m_Segments!=null)
					{
						for(int idx=0; idx<m_Segments.Length; idx++)
						{
							m_Segments[idx].BackgroundGradientColor = m_BackgroundGradientColor;
						}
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
			get
			{
				return m_BackgroundGradient;
			}
			set
			{
				if(value != m_BackgroundGradient)
				{
					m_BackgroundGradient = value;
					if(m_Segments!=null)
					{
						for(int idx=0; idx<m_Segments.Length; idx++)
						{
							m_Segments[idx].BackgroundGradient = m_BackgroundGradient;
						}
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

		public Color OnColor
		{
			get
			{
				return m_OnColor;
			}
			set
			{
				if(value != m_OnColor)
				{
					m_OnColor = value;
					if(m_Segments!=null)
					{
						for(int idx=0; idx<m_Segments.Length; idx++)
						{
							m_Segments[idx].OnColor = m_OnColor;
						}
					}
					else
					{
						CreateSegments();
					}
					// Only segment colors change, so the background and border are not redrawn.
					m_repaint = false;
					this.Refresh();
				}
			}
		}
		
		public Color OffColor
		{
			get
			{
				return m_OffColor;
			}
			set
			{
				if(value != m_OffColor)
				{
					m_OffColor = value;
					if(m_Segments!=null)
					{
						for(int idx=0; idx<m_Segments.Length; idx++)
						{
							m_Segments[idx].OffColor = m_OffColor;
						}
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
		
		public BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle = value;
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
			set
			{
				m_BorderColor = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		public Color BorderShadowColor
		{
			get
			{
				return m_BorderShadowColor;
			}
			set
			{
				m_BorderShadowColor = value;
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public short BorderSize
		{
			get
			{
				return m_BorderSize;
			}
			set
			{
				m_BorderSize = value;
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				// Passes the font size relative to 9 points, e.g. a 12-point font gives 1.333.
				GraphicsHelper.SetFontRatio(base.Font.Size/9.0);
			}
		}

		public Color CaptionColor
		{
			get
			{
				return m_caption.Color;
			}
			set
			{
				m_caption.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public Font CaptionFont
		{
			get
			{
				return m_caption.Font;
			}
			set
			{
				m_caption.Font = value;
				// Font, placement and visibility change the strip height, so the segment area is
				// laid out again; text and color changes only need a repaint.
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		public CaptionPlacement CaptionPlacement
		{
			get
			{
				return this.m_caption.Placement;
			}
			set
			{
				m_caption.Placement = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public string CaptionText
		{
			get
			{
				return m_caption.Text;
			}
			set
			{
				m_caption.Text = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		public bool CaptionVisible
		{
			get
			{
				return m_caption.Visible;
			}
			set
			{
				m_caption.Visible = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		public Color UnitsColor
		{
			get
			{
				return m_units.Color;
			}
			set
			{
				m_units.Color = value;
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public Font UnitsFont
		{
			get
			{
				return m_units.Font;
			}
			set
			{
				m_units.Font = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}

		public CaptionPlacement UnitsPlacement
		{
			get
			{
				return this.m_units.Placement;
			}
			set
			{
				m_units.Placement = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}
		
		public string UnitsText
		{
			get
			{
				return m_units.Text;
			}
			set
			{
				m_units.Text = value;
				m_repaint = true;
				this.Refresh();
			}
		}

		public bool UnitsVisible
		{
			get
			{
				return m_units.Visible;
			}
			set
			{
				m_units.Visible = value;
				SizeSegments(ClientRectangle);
				m_repaint = true;
				this.Refresh();
			}
		}
		#endregion
		#region Utility Methods
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle, Caption caption)
		{
			// use the height of the font plus a bit to determine the caption height
			SizeF size = GraphicsHelper.GetLabelSize(g, caption.Text, caption.Font);
			// Strip height is the measured text height plus 2, e.g. 13.6 gives 15; a top strip
			// sits one pixel below the area's top, a bottom strip ends one pixel below its bottom
			// edge.
			int fontHeight = (int)size.Height + 2;
			Rectangle newRect = Rectangle.Empty;
			newRect.X = clientRectangle.X;
			newRect.Y = clientRectangle.Y;
			newRect.Width = clientRectangle.Width;
			if(caption.Placement == CaptionPlacement.Top)
			{
				newRect.Offset(0, 1);
			}
			else
			{
				newRect.Y = clientRectangle.Bottom - fontHeight;
				newRect.Offset(0, 1);
			}
			newRect.Height = fontHeight;
			return newRect;
		}
		protected void CreateSegments()
		{
			// The enum value of Resolution is used directly as the number of digits.
			m_Segments = new LedSegment[(int)m_Resolution];
			bool inDesignMode = (this.Site!=null) && this.Site.DesignMode;

			for (int idx = 0; idx < (int)m_Resolution; idx++)
			{
				m_Segments[idx] = new LedSegment("8", false, m_OnColor, m_OffColor, this.BackColor, this.m_BackgroundGradientColor, this.m_BackgroundGradient, inDesignMode);
			}
		}

		protected void SizeSegments(Rectangle rc)
		{

			if(m_BorderStyle !=BorderStyle.None)
			{
				// Segments sit inside the border, e.g. 160 wide with border 2 leaves 156.
				rc.Inflate(-m_BorderSize, -m_BorderSize);
			}

			if(m_units.Visible || m_caption.Visible)
			{					
				Graphics g = this.CreateGraphics();
				if(m_caption.Visible)
				{
					m_caption.Rectangle = this.CalculateCaptionRectangle(g, rc, m_caption);	
					rc.Height -= m_caption.Rectangle.Height;
					if(m_caption.Placement == CaptionPlacement.Top)
					{
						rc.Offset(0, m_caption.Rectangle.Height);
					}
				
				}
				if(m_units.Visible)
				{
					// The units strip is measured inside whatever the caption left, so with both
					// on the same side the units sit inside the caption.
					m_units.Rectangle = this.CalculateCaptionRectangle(g, rc, m_units);	
					rc.Height -= m_units.Rectangle.Height;
					if(m_units.Placement == CaptionPlacement.Top)
					{
						rc.Offset(0, m_units.Rectangle.Height);
					}
				}
				g.Dispose();
			}

			// Integer division: 156 pixels over 4 digits gives 39 each, and any remainder is left
			// unused at the right.
			int width = rc.Width / ((int)m_Resolution);
			Rectangle rect = new Rectangle(rc.Left, rc.Top, width, rc.Height);

			if(m_Segments==null)
			{
				CreateSegments();
			}
			for(int idx=0; idx < m_Segments.Length; idx++)
			{
				m_Segments[idx].Resize(rect);
				rect.X += width;
			}
		}
		
		protected void DrawSegments(Graphics g)
		{
			if(m_Segments==null)
			{
				CreateSegments();
				SizeSegments(ClientRectangle);
			}
			for(int idx=0; idx < m_Segments.Length; idx++)
			{
				// Passes the repaint flag so each segment knows whether a full redraw is under
				// way.
				m_Segments[idx].Draw(g, m_repaint);
			}
		}
		
		protected void SetSegmentValues(string values)
		{
			if(m_Segments==null)
			{
				CreateSegments();
			}

			// Counts displayed digits: "1.50" has 4 characters but fills 3 segments.
			int valueCount = values.Length;
			if(values.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) != -1)
			{
				// the decimal separator is displayed with the previous numeral, so
				// don't count it as a segment here
				valueCount--;
			}

			int j = 0;
			char separator;
			int numZeros = 0;
			// Shorter strings are right-aligned by blanking the leading segments; e.g. "1.50" on 4
			// segments leaves segment 0 blank and puts 1, 5, 0 in segments 1 to 3.
			if (valueCount < m_Segments.Length)
			{
				// if there are leading blanks then zero out their segments
				numZeros = m_Segments.Length - valueCount;
				for(int i = 0; i < numZeros; i++)
				{
					m_Segments[i].Value = " ";
				}
			}
			
			// Runs over the segments, not the string, so characters beyond the last segment are
			// not shown.
			for (int i = numZeros; i < m_Segments.Length; i++) //skip zeroed out segments
			{
				m_Segments[i].Value = values[j].ToString();
				separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
				
				// A separator right after this character lights this segment's decimal point and
				// is skipped, so "1.50" gives segment 1 the digit 1 with its point on.
				if (j + 1 < values.Length && values[j + 1] == separator)
				{
					m_Segments[i].DecimalPoint = true;
					j++; // skip decimal point character so counting is synched with segments
				}
				else
				{
					m_Segments[i].DecimalPoint = false;
				}
				j++;
			}
		}
		#endregion
	}
}
