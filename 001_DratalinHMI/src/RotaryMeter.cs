/*
 * A Windows Forms control that paints a rotary meter into an off-screen PaintBuffer and then
 * flushes it to the screen. Each paint fills a gradient background, draws a border, lays out an
 * optional caption and value readout inside the frame, and hands the remaining rectangle to
 * RotaryScale.Draw with the current value and Pointer. The cached bitmap lives across paints and
 * is dropped on every resize, so the next paint allocates one that matches the new size.
 * Sub-objects receive this control through ControlRef, and most property setters repaint the whole
 * control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for RotaryMeter.
	/// </summary>
	public class RotaryMeter : Control
	{
		private Container components;

		#region Private Members
		protected Orientation m_orientation;
		protected double m_value;
		protected Region m_updateRgn;
		protected Pointer m_pointer = new Pointer();
		protected RotaryScale m_scale = new RotaryScale();
		protected Caption m_caption = new Caption(false,
			CaptionPlacement.Top, "", new Font("Arial", 8, FontStyle.Regular),
			Color.Black);
		protected ReadOnlyDisplay m_displayValue = new ReadOnlyDisplay(false,
			new Font("Arial", 8, FontStyle.Regular), Color.Black, 1);
		protected BorderStyle m_borderStyle = BorderStyle.Fixed3D;
		protected Color m_borderColor = Color.Black;
		protected Color m_borderShadowColor= Color.LightGray;
		protected short m_borderSize = 1;
		protected Rectangle m_meterRectangle = Rectangle.Empty;
		protected bool m_sizeInit;
		internal PaintBuffer m_paintBuffer = null;
		protected Bitmap m_bitmap = null;
		protected Color m_BackgroundGradientColor = Color.White;
		protected Gradient m_BackgroundGradient;
		#endregion
		#region Designer code
		public RotaryMeter()
		{
			InitializeComponent();
			m_scale.ControlRef = this;
			m_caption.ControlRef = this;
			m_displayValue.ControlRef = this;
		}
		
		/// <summary>
		/// Releases the cached bitmap along with the designer container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (m_bitmap != null)
				{
					m_bitmap.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			// 
			// RotaryMeter
			// 
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#region Overrides
		protected override void OnResize(EventArgs e)
		{
			// must track if size has changed since using default size for 
			// fonts in drawing operations, font size is
			// fixed while control is resized.
			if( Height != 200 || Width != 200)
			{
				m_sizeInit = true;
			}

			// Must clear buffer so we get a new one
			if (m_bitmap != null)
				m_bitmap.Dispose();
			// Setting the field to null makes the next OnPaint call PaintBuffer.Init with the
			// Graphics to build a new bitmap instead of reusing this one.
			m_bitmap = null;

			base.OnResize (e);
			Refresh();
		}

		/// <summary>
		/// Left empty because OnPaint covers the whole client area itself, starting with the
		/// gradient or solid background fill.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// A control that has never been resized away from 200 by 200 is set to 156 by 68 on
			// its first paint.
			if( !m_sizeInit )
			{
				this.Size = new System.Drawing.Size(156,68);
				m_sizeInit = true;
			}

			Rectangle rcClient = this.ClientRectangle;

			// The buffer object is created once; later paints reuse it, either with the cached
			// bitmap or, after a resize, with a freshly allocated one.
			if (m_paintBuffer == null)
			{
				m_paintBuffer = new PaintBuffer(e, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			// Do not use cached bitmap if width or height of control has changed
			if (m_bitmap == null)
			{
				m_paintBuffer.Init(e.Graphics, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			
			Graphics graph = m_paintBuffer.Graphics;

			// Clear with background color
			SolidBrush brush = new SolidBrush(this.BackColor);

			try
			{
				// Gradient-fill background
				GradientHelper.FillGradientRectangle(graph, rcClient, BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);

				Rectangle rc = rcClient;
				Rectangle rcFrame = rcClient;

				// Draw frame when size > 0
				if (m_borderStyle != BorderStyle.None)
				{
					// Draw sides
					brush.Dispose();
					brush = new SolidBrush(m_borderColor);
					// Top and left edges use BorderColor; bottom and right use BorderShadowColor
					// only for Fixed3D and otherwise the same border color.
					graph.FillRectangle(brush, rc.Left, rc.Top, rc.Width, m_borderSize);
					graph.FillRectangle(brush, rc.Left, rc.Top, m_borderSize, rc.Height);

					//create ComboBox Border Style
					if( BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
					{
						brush.Dispose();
						brush = new SolidBrush(m_borderShadowColor);
					}


					graph.FillRectangle(brush, rc.Left, rc.Bottom - m_borderSize, rc.Width, m_borderSize);
					graph.FillRectangle(brush, rc.Right - m_borderSize, rc.Top + m_borderSize, m_borderSize, rc.Height - m_borderSize);

					// The frame shrinks by BorderSize on every side, so 156 by 68 with size 1
					// becomes 154 by 66.
					rcFrame.Inflate(-m_borderSize, -m_borderSize);
				}
			
				m_meterRectangle = rcFrame;

				// Caption
				if (m_caption.Visible)
				{
					m_caption.Rectangle = this.CalculateCaptionRectangle(graph, rcFrame);
					m_caption.Draw(graph, m_caption.Rectangle);
					
					// The caption's height comes off the meter area, and a top caption also pushes
					// the meter area down by that height.
					m_meterRectangle.Height -= m_caption.Rectangle.Height;
					if (m_caption.Placement == CaptionPlacement.Top)
						m_meterRectangle.Offset(0,m_caption.Rectangle.Height);
				}

				string value = GetDisplayValue(m_value);

				// Display value
				if (m_displayValue.Visible)
				{
					m_displayValue.Rectangle = this.CalculateValueRectangle(graph, rcFrame, m_caption.Rectangle, value);
					m_displayValue.Rectangle.Offset(0, -2);

					// Only the height is taken here, since the value rectangle sits at the frame's
					// bottom or directly above a bottom caption.
					m_meterRectangle.Height -= m_displayValue.Rectangle.Height;
					if (m_displayValue.Rectangle != Rectangle.Empty)
						m_displayValue.Draw(graph, m_displayValue.Rectangle, value);
				}

				// Inflate to account for font sizes
				if( m_orientation == Orientation.Vertical )
					m_meterRectangle.Inflate(-6,-6);
				else
					m_meterRectangle.Inflate(-12,-6);
			
				// Draw the scale & pointer
				DrawMeter(graph, m_meterRectangle);
			}
			catch
			{
				// Clear with background color
				brush.Dispose();
				// Any exception while drawing leaves the buffer filled with the plain back color,
				// and the flush below still shows it.
				brush = new SolidBrush(this.BackColor);
				graph.FillRectangle(brush, this.ClientRectangle);
			}
			brush.Dispose();
			
			// flush the memory
			m_paintBuffer.Flush(false);
		}
		#endregion
		#region Public Properties

		public double Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;

				// Only the meter area and, when shown, the value area are invalidated, so the
				// caption and border are not redrawn for a new value.
				Invalidate(m_meterRectangle);
				
				// Invalidate display rectangle
				if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
					Invalidate(m_displayValue.Rectangle);

			}
		}

		public Color BackgroundGradientColor
		{
			get{ return m_BackgroundGradientColor; }
			set
			{
				m_BackgroundGradientColor = value;
				Refresh();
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
				m_BackgroundGradient = value;
				Refresh();
			}
		}

		public Orientation Orientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				m_orientation = value;
				this.Refresh();
			}
		}

		public Pointer Pointer
		{
			get
			{
				return m_pointer;
			}
			set
			{
				m_pointer = value;
				this.Refresh();
			}
		}

		public RotaryScale RotaryScale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
				// The replacement scale gets this control as its ControlRef, as the constructor
				// does for the original.
				m_scale.ControlRef = this;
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
				// The font ratio is the size relative to 9 points: 9 gives 1.0 and 12 gives about
				// 1.33.
				GraphicsHelper.SetFontRatio(base.Font.Size/9.0);
			}
		}

		public Caption Caption
		{
			get
			{
				return m_caption;
			}
			set
			{
				m_caption = value;
				m_caption.ControlRef = this;
				this.Refresh();
			}
		}

		public ReadOnlyDisplay DisplayValue
		{
			get
			{
				return m_displayValue;
			}
			set
			{
				m_displayValue = value;
				m_displayValue.ControlRef = this;
				this.Refresh();
			}
		}

		public BorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				m_borderStyle = value;
				this.Refresh();
			}
		}

		public Color BorderColor
		{
			get
			{
				return m_borderColor;
			}
			set
			{
				m_borderColor = value;
				this.Refresh();
			}
		}

		public Color BorderShadowColor
		{
			get
			{
				return m_borderShadowColor;
			}
			set
			{
				m_borderShadowColor = value;
				this.Refresh();
			}
		}

		public short BorderSize
		{
			get
			{
				return m_borderSize;
			}
			set
			{
				m_borderSize = value;
				this.Refresh();
			}
		}
		#endregion
		#region Public method (for SubComponents)
		/// <summary>
		/// The argument is ignored; any sub-object change repaints the whole control.
		/// </summary>
		public void SubComponentChanged(Type type)
		{
			this.Refresh();
		}
		#endregion
		#region Protected methods
		protected Rectangle CalculateCaptionRectangle(Graphics g,
			Rectangle clientRectangle)
		{
			SizeF rectSize = GraphicsHelper.GetLabelSize(g, m_caption.Text,
				m_caption.Font);
			// Height is the measured text height plus 2; a top caption starts 1 pixel below the
			// frame top and a bottom caption ends 1 pixel above the frame bottom.
			int height = (int)rectSize.Height + 2;
			Rectangle rc = Rectangle.Empty;
			rc.X = clientRectangle.X;
			rc.Y = clientRectangle.Y;
			rc.Width = clientRectangle.Width;

			if (m_caption.Placement == CaptionPlacement.Top)
				rc.Offset(0, 1);
			else
			{
				rc.Y = clientRectangle.Bottom - height;
				rc.Offset(0, -1);
			}

			rc.Height = height;

			return rc;
		}

		protected string GetDisplayValue(double value)
		{
			// Format Value
			string format = string.Format("0:f{0}", m_displayValue.Precision);
			// With Precision 1 this yields "{0:f1}", so 3.14159 is shown as "3.1".
			string nformat = "{" + format + "}";
			return string.Format(nformat,value);
		}
		
		protected void DrawDisplayValue(Graphics g, Rectangle rc)
		{
			Rectangle rcValue = Rectangle.Empty;
		}

		protected Rectangle CalculateValueRectangle(Graphics g,
			Rectangle clientRectangle, Rectangle captionRectangle, string value)
		{
			Rectangle rc = Rectangle.Empty;
			SizeF rectSize = GraphicsHelper.GetLabelSize(g, value,
				m_displayValue.Font);
			int height = (int)rectSize.Height + 2;
			rc.X = clientRectangle.X;
			rc.Y = clientRectangle.Bottom - height;
			rc.Width = clientRectangle.Width;
			rc.Height = height;

			// Overlapping with caption?
			if (m_caption.Visible &&
				captionRectangle != Rectangle.Empty &&
				m_caption.Placement == CaptionPlacement.Bottom)
			{
				// A bottom caption occupies the frame's bottom, so the value is stacked directly
				// above it.
				rc.Y = captionRectangle.Top - height;
			}
			return rc;
		}
		
		protected void DrawMeter(Graphics g, Rectangle rectangle)
		{
			// Together with the inflate in OnPaint, a horizontal 154 by 66 frame with no caption
			// or value becomes 130 by 54 and then 120 by 44 here.
			rectangle.Inflate(-5,-5);
			bool vertical = false;
			// Any orientation other than Horizontal is drawn as vertical.
			if (this.m_orientation != Orientation.Horizontal)
				vertical = true;
			m_scale.Draw(g, rectangle, vertical, m_value, m_borderColor, m_borderShadowColor, m_pointer);

		}
		#endregion
	}
}
