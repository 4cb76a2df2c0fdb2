/*
 * Draws a vertical tank gauge for Windows Forms: a bordered background, a caption, a linear scale,
 * a cylindrical bar whose fill height follows a numeric value, and that value as text. Value
 * accepts anything convertible to double, or a one-dimensional array whose mean is used. It clamps
 * the result to the scale range and invalidates only the bar and value-text area. OnPaint draws
 * into an off-screen buffer and compares the paint clip with that stored area to choose between a
 * full repaint and a value-only update. Layout is rebuilt on each paint, and CalculateBarPosition
 * reads the rectangles DrawVerticalBar stores.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// Control for displaying a quantity in bar graph display.
	/// </summary>
	[DefaultProperty("Value"),
		DefaultEvent("ValueChanged")]
	public class Tank : System.Windows.Forms.Control
	{
		#region constructor
		/// <summary>
		/// The caption, value display and scale are all created here, before any property setter
		/// can reach them. The starting value is the scale's minimum, so the tank first paints
		/// empty.
		/// </summary>
		public Tank ( )
		{
			InitializeComponent ( );

			// captions
			m_caption = new Caption ( );

			// The display value
			m_displayValue = new ReadOnlyDisplay ( );
			m_displayValue.Visible = true;

			// The scale
			m_scale = new LinearScale ( AxisPlacement.Left );
			m_scale.LabelsVisible = true;
			m_scale.LabelPrecision = 0;
			m_scale.LabelFont = new System.Drawing.Font ( "Arial" , 8F , System.Drawing.FontStyle.Regular );
			// The bar color starts as Aqua to match the FillColor default. The back color comes
			// from the field initializer (Silver).
			m_barColor = Color.Aqua;
			// value
			m_value = m_internalValue = (double)m_scale.MinValue;

			// message...
			Message.Show();
		}

		/// <summary>
		/// The buffer bitmap is disposed along with the designer container, since OnPaint keeps it
		/// alive between paints.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
				if ( m_bitmap != null )
				{
					m_bitmap.Dispose() ;
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Any size other than 200 by 200 marks the size as chosen, so the first paint keeps it
		/// instead of forcing 80 by 200.
		/// </summary>
		protected override void OnResize ( EventArgs e )
		{
			if ( Height != 200 || Width != 200 )
			{
				m_sizeInit = true;
			}

			base.OnResize ( e );
			// Dropping the bitmap makes the next OnPaint rebuild the buffer at the new client size
			// rather than reuse one of the old size.
			if ( m_bitmap != null )
			{
				m_bitmap.Dispose() ;
			}
			m_bitmap = null ;
			Refresh ( );
		}

		// Disable flickering!
		protected override void OnPaintBackground ( PaintEventArgs e )
		{
		}

		/// <summary>
		/// Layout is recomputed on every paint. The border, caption and value text are taken from
		/// the client rectangle in that order, and what is left, minus a 6 by 12 pixel margin, goes
		/// to DrawVerticalBar.
		/// </summary>
		protected override void OnPaint ( System.Windows.Forms.PaintEventArgs e)
		{
			// A control that has only ever been sized 200 by 200 is forced to 80 by 200 on its
			// first paint. That resize runs OnResize, which also sets the flag.
			if ( ! m_sizeInit )
			{
				Size = new Size ( 80 , 200 );
				m_sizeInit = true;
			}

			Rectangle clRect = ClientRectangle;

			// Flicker-free rendering...
			m_rcInvalidate = m_barRectangle;
			// This rebuilds the area the Value setter invalidates, using the bar and value
			// rectangles from the previous paint.
			if ( m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty )
				m_rcInvalidate = Rectangle.Union ( m_barRectangle , m_displayValue.Rectangle );
			// When the clip equals that area, the paint was caused by a value change. m_repaint is
			// then false, and the background, border, caption and scale are left as they are in
			// the buffer. Refresh from the property setters repaints the whole client area, so its
			// clip differs and everything is redrawn.
			m_repaint = ( e.ClipRectangle != m_rcInvalidate );

			// On the first paint the buffer is created and its bitmap kept. After a resize the
			// bitmap is null, so the buffer is re-initialised at the new size. Otherwise the kept
			// bitmap is reused, which preserves the unchanged parts for value-only updates.
			if ( m_paintBuffer == null ) 
			{
				m_paintBuffer = new PaintBuffer ( e , ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap ;
			} 
			if ( m_bitmap == null ) 
			{
				m_paintBuffer.Init ( e.Graphics , ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap ;
			} 
			else 
				m_paintBuffer.Init ( e , ClientRectangle , m_bitmap );

			Graphics grfx = m_paintBuffer.Graphics;

			// Initial background color... transparency, etc.
			SolidBrush brs = new SolidBrush( this.BackColor );

			// If any drawing step throws, the catch fills the whole buffer with BackColor, so an
			// empty control is shown instead of a half-drawn one.
			try
			{
				// Repaint the whole control only when the clip rectangle differs from the invalidated area...
				if ( m_repaint )
				{
					// The full background fill also erases the old bar, caption and text.
					GradientHelper.FillGradientRectangle ( grfx , clRect , BackColor , m_BackgroundGradientColor , m_BackgroundGradient , this.Site );
				}
				else
				{
					// In a value-only update, only the text area is cleared, clipped to the old
					// value rectangle. The bar needs no clearing because DrawVerticalBar fills its
					// full backing each time.
					if ( m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty )
					{
						Region oldClip = grfx.Clip;
						grfx.Clip = new Region ( m_displayValue.Rectangle );
						GradientHelper.FillGradientRectangle ( grfx , clRect , BackColor , m_BackgroundGradientColor , m_BackgroundGradient , this.Site );
						grfx.Clip = oldClip ;
					}
				}

				// cache rectangle
				Rectangle fullRectangle = clRect ;
				Rectangle drawingRectangle = clRect ;

				// 3D effects below, override the BorderColor parameter.
				//set the colour for the left up and right edge lines
				if ( m_BorderStyle != System.Windows.Forms.BorderStyle.None )
				{
					// Top and left strips use BorderColor. For Fixed3D the bottom and right strips
					// switch to the shadow color; for FixedSingle all four strips use BorderColor.
					if ( m_repaint )
					{
						brs.Dispose();
						brs = new SolidBrush( m_BorderColor );
						grfx.FillRectangle( brs , fullRectangle.Left , fullRectangle.Top , fullRectangle.Width , m_BorderSize );
						grfx.FillRectangle( brs , fullRectangle.Left , fullRectangle.Top , m_BorderSize , fullRectangle.Height );

						if ( m_BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D )
						{
							brs.Dispose();
							brs = new SolidBrush(this.m_BorderShadowColor);
						}

						grfx.FillRectangle( brs , fullRectangle.Left , fullRectangle.Bottom - m_BorderSize , fullRectangle.Width , m_BorderSize );
						grfx.FillRectangle( brs , fullRectangle.Right - m_BorderSize , fullRectangle.Top + m_BorderSize , m_BorderSize , fullRectangle.Height - m_BorderSize );
					}

					// The inset is applied even when the border is not redrawn, so that both paint
					// paths share one layout. With BorderSize 1 and an 80 by 200 client area, the
					// drawing rectangle becomes (1, 1, 78, 198).
					drawingRectangle.Inflate( -m_BorderSize , -m_BorderSize );
				}

				// Now we draw caption
				if ( m_caption.Visible )
				{
					// Calculate caption rectangle...
					m_caption.Rectangle = CalculateCaptionRectangle ( grfx , drawingRectangle ) ;

					// draw caption
					if ( m_repaint )
						m_caption.Draw( grfx , m_caption.Rectangle ) ;

					// Resize draw rect to accomodate caption...
					drawingRectangle.Height -= m_caption.Rectangle.Height ;
					// A top caption pushes the remaining area down by its height. A bottom caption
					// only shortens it.
					if ( m_caption.Placement == CaptionPlacement.Top )
						drawingRectangle.Offset(0, m_caption.Rectangle.Height );
				}

				// The text uses m_internalValue while the bar uses m_value. The setters keep the
				// two equal.
				string formattedValue = GetDisplayValue(m_internalValue);
				if ( m_displayValue.Visible )
				{
					// Calculate rectangle and draw value...
					m_displayValue.Rectangle = CalculateValueRectangle ( grfx , drawingRectangle , m_caption.Rectangle , formattedValue );
					// This lifts the text 2 pixels. The stored rectangle is the shifted one, so
					// the next paint clears and invalidates exactly where the text was drawn.
					m_displayValue.Rectangle.Offset(0 , -2);

					// Resize draw rect to accomodate value...
					drawingRectangle.Height -= m_displayValue.Rectangle.Height ;
				}

				// Allow a little buffering for the bar content...
				drawingRectangle.Inflate ( -6 , -12 ) ;

				// Draw Gauge Area
				DrawVerticalBar ( grfx, drawingRectangle ) ;

				// Must draw value after the bar, value is transparent...
				if ( m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty )
					m_displayValue.Draw ( grfx , m_displayValue.Rectangle , formattedValue );
			}
			catch
			{
				// The brush may already hold a border color at this point, so it is replaced
				// before the fallback fill.
				brs.Dispose();
				brs = new SolidBrush ( this.BackColor );
				grfx.FillRectangle ( brs , ClientRectangle );
			}

			// Release used resources.
			brs.Dispose();

			// Flicker-free rendering...
			m_paintBuffer.Flush ( false ) ;
			// After each paint the state returns to a full repaint, so a paint not caused by Value
			// draws everything.
			m_repaint = true ;
			m_rcInvalidate = Rectangle.Empty ;
		}
		#endregion

		#region Value Property
		[Category("Quantity") ,
			Description("The quantity to be displayed by the control.") ,
			DefaultValue(typeof(Double),"0.0")]
		public object Value
		{
			get
			{
				return m_value ;
			}

			set
			{
				// A null value is ignored completely: nothing changes and nothing is invalidated.
				if ( value != null )
				{
					Type t = value.GetType ( ) ;

					// An array with a rank other than one leaves the value unchanged but still
					// invalidates the area below.
					if ( t.IsArray )
					{
						Array a = value as Array;

						int dims = a.Rank;

						// Only works with one dimension!!!
						if ( dims == 1 )
						{
							int length = a.Length;
							double total = 0.0;
							for ( int i = 0 ; i < length ; i ++ )
							{
								try
								{
									total += (double) Convert.ChangeType( a.GetValue(i) , TypeCode.Double );
								}
								catch
								{
									total = double.NaN ;
									break;
								}
							}
							// The array is reduced to the mean of its elements, clamped to the
							// scale range like a scalar, and that mean is what the tank shows. An
							// element that fails to convert, or an empty array (0/0), gives NaN and
							// leaves m_value unchanged.
							total /= length ;
							if ( !double.IsNaN ( total ) )
								m_value = Math.Min ( Math.Max ( total , (double)m_scale.MinValue ) , (double)m_scale.MaxValue ) ;
						}
					}
					else
					{
						// A value that Convert.ChangeType cannot turn into a double throws before
						// the assignment, so m_value keeps its previous value. A string such as
						// "12.5" is parsed with the current culture. Whatever the input type, the
						// getter returns a boxed double, so assigning int 5 reads back as 5.0.
						try
						{
							m_value = (double) Convert.ChangeType ( value , TypeCode.Double );
							if ( m_value < (double)m_scale.MinValue )
							{
								m_value = (double) m_scale.MinValue ;
							}
							if ( m_value > (double)m_scale.MaxValue )
							{
								m_value = (double) m_scale.MaxValue ;
							}

						}
						catch
						{
						}
					}
					// Only the bar and value-text union is invalidated. OnPaint recognises that
					// clip and takes the partial-repaint path.
					m_internalValue = m_value ;
					m_rcInvalidate = m_barRectangle;
					if ( m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty )
						m_rcInvalidate = Rectangle.Union ( m_barRectangle , m_displayValue.Rectangle );
					// The rectangles used are those from the last paint. Before the first paint
					// they are empty, and Invalidate receives an empty rectangle.
					Invalidate(m_rcInvalidate);
				}
			}
		}
		#endregion

		#region Background Properties
		[Category("Background") ,
			Description("The second gradient color of the background gradient.") ,
			DefaultValue(typeof(System.Drawing.Color),"White")]
		public System.Drawing.Color BackgroundGradientColor
		{
			get
			{
				return m_BackgroundGradientColor ;
			}

			set
			{
				// Like the other appearance setters, this calls Refresh, which repaints the whole
				// control at once rather than waiting for a later paint message.
				m_BackgroundGradientColor = value ;
				Refresh();
			}
		}

		[Category("Background") ,
			Description("Computed values will use these values to build the background gradient.") ,
			DefaultValue(null)]
		public Gradient BackgroundGradient
		{
			get
			{
				return m_BackgroundGradient ;
			}

			set
			{
				m_BackgroundGradient = value ;
				Refresh();
			}
		}

		[Category("Border") ,
			Description("The border style of the control.") ,
			DefaultValue(typeof(System.Windows.Forms.BorderStyle),"Fixed3D")]
		public System.Windows.Forms.BorderStyle BorderStyle
		{
			get
			{
				return m_BorderStyle ;
			}

			set
			{
				m_BorderStyle = value ;
				Refresh();
			}
		}

		[Category("Border") ,
			Description("The border color used when the BorderStyle property is Set to FixedSingle.") ,
			DefaultValue(typeof(System.Drawing.Color),"Black")]
		public System.Drawing.Color BorderColor
		{
			get
			{
				return m_BorderColor ;
			}

			set
			{
				m_BorderColor = value ;
				Refresh();
			}
		}

		[Category("Border") ,
			Description("The border shadow color used when the BorderStyle property is Set to Fixed3D.") ,
			DefaultValue(typeof(System.Drawing.Color),"LightGray")]
		public System.Drawing.Color BorderShadowColor
		{
			get
			{
				return m_BorderShadowColor ;
			}

			set
			{
				m_BorderShadowColor = value ;
				Refresh();
			}
		}

		[Category("Border") ,
			Description("The border size in pixels.") ,
			DefaultValue(typeof(Int16),"1")]
		public Int16 BorderSize
		{
			get
			{
				return m_BorderSize ;
			}

			set
			{
				// The size both insets the drawing area and sets the thickness of each border
				// strip. Zero leaves no visible border even when BorderStyle is set.
				m_BorderSize = value ;
				Refresh();
			}
		}
		#endregion

		#region Font Properties
		[Category("Fonts"),
			Description("The control's font")]
		public override System.Drawing.Font Font
		{
			get
			{
				return base.Font;
			}

			set
			{
				// The ratio is taken against 9 points: a 9 pt font gives 1.0, and a 12 pt font
				// gives about 1.33.
				base.Font = value;
				GraphicsHelper.SetFontRatio( base.Font.Size/9d );
			}
		}
		#endregion

		#region Caption Properties
		[Category("Caption"),
			Description("The caption's color")]
		public System.Drawing.Color CaptionColor
		{
			get
			{
				return m_caption.Color ;
			}

			set
			{
				m_caption.Color = value ;
				Refresh();
			}
		}

		[Category("Caption"),
			Description("The caption's font")]
		public System.Drawing.Font CaptionFont
		{
			get
			{
				return m_caption.Font ;
			}

			set
			{
				m_caption.Font = value ;
				Refresh();
			}
		}

		[Category("Caption"),
			Description("The caption's placement")]
		public CaptionPlacement CaptionPlacement
		{
			get
			{
				return m_caption.Placement ;
			}

			set
			{
				m_caption.Placement = value ;
				Refresh();
			}
		}

		[Category("Caption"),
			Description("The caption's text")]
		public string CaptionText
		{
			get
			{
				return m_caption.Text ;
			}

			set
			{
				m_caption.Text = value ;
				Refresh();
			}
		}

		[Category("Caption"),
			Description("The caption's visibility")]
		public bool CaptionVisible
		{
			get
			{
				return m_caption.Visible ;
			}

			set
			{
				m_caption.Visible = value ;
				Refresh();
			}
		}
		#endregion

		#region Display Value Properties
		[Category("DisplayValue"),
			Description("The display value's color")]
		public System.Drawing.Color DisplayValueColor
		{
			get
			{
				return m_displayValue.Color ;
			}

			set
			{
				m_displayValue.Color = value ;
				Refresh();
			}
		}

		[Category("DisplayValue"),
			Description("The display value's font")]
		public System.Drawing.Font DisplayValueFont
		{
			get
			{
				return m_displayValue.Font ;
			}

			set
			{
				m_displayValue.Font = value ;
				Refresh();
			}
		}

		[Category("DisplayValue"),
			Description("The gauge display value's precision"),
			DefaultValue(typeof(Int32), "0") ]
		public Int32 DisplayValuePrecision
		{
			get
			{
				return m_displayValue.Precision ;
			}

			set
			{
				m_displayValue.Precision = value ;
				Refresh();
			}
		}

		[Category("DisplayValue"),
			Description("The display value's visibility")]
		public bool DisplayValueVisible
		{
			get
			{
				return m_displayValue.Visible ;
			}

			set
			{
				m_displayValue.Visible = value ;
				Refresh();
			}
		}
		#endregion

		#region Scale Properties
		[Category("Scale"),
			Description("The maximum value of the scales in the gauge.")
			]
		public decimal MaxValue
		{
			get
			{
				return m_scale.MaxValue ;
			}

			set
			{
				// Lowering the maximum below the current value pulls the value down to it. For
				// example, value 80 with a new MaxValue of 50 becomes 50. The minimum is not
				// checked here.
				m_scale.MaxValue = value ;
				if ( m_value > (double) m_scale.MaxValue )
				{
					m_value = m_internalValue = (double) m_scale.MaxValue ;
				}
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The minimum value of the scales in the gauge.")
			]
		public decimal MinValue
		{
			get
			{
				return m_scale.MinValue ;
			}

			set
			{
				// Raising the minimum above the current value lifts the value up to it. The
				// maximum is not checked here.
				m_scale.MinValue = value ;
				if ( m_value < (double) m_scale.MinValue )
				{
					m_value = m_internalValue = (double) m_scale.MinValue ;
				}
				Refresh();
			}
		}

		[Category("Scale"),
			DefaultValue(typeof(System.Drawing.Font),"Arial, 8.25pt"),
			Description("The scales' labels font")
		]
		public System.Drawing.Font LabelFont
		{
			get
			{
				return m_scale.LabelFont ;
			}

			set
			{
				m_scale.LabelFont = value ;
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The precision of the numbers printed in the legends of the scale."),
			DefaultValue(typeof(Int32),"0")
		]
		public Int32 LabelPrecision
		{
			get
			{
				return m_scale.LabelPrecision ;
			}

			set
			{
				m_scale.LabelPrecision = value ;
				Refresh();
			}
		}


		[Category("Scale"),
			Description("The scales' label color"),
			DefaultValue(typeof(Color),"Black")
		]
		public Color TickLabelColor
		{
			get
			{
				return m_scale.TickLabelColor ;
			}

			set
			{
				m_scale.TickLabelColor = value ;
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The number of major ticks."),
			DefaultValue(typeof(Int32),"6")]
		public Int32 MajorTickCount
		{
			get
			{
				return m_scale.MajorTickCount ;
			}

			set
			{
				m_scale.MajorTickCount = value ; 
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The number of minor ticks."),
			DefaultValue(typeof(Int32),"4")]
		public Int32 MinorTickCount
		{
			get
			{
				return m_scale.MinorTickCount;
			}

			set
			{
				m_scale.MinorTickCount = value;
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The color used to draw the major ticks."),
			DefaultValue(typeof(Color),"Black")]
		public Color MajorTickColor
		{
			get
			{
				return m_scale.MajorTickColor;
			}

			set
			{
				m_scale.MajorTickColor = value;
				Refresh();
			}
		}

		[Category("Scale"),
			Description("The color used to draw the minor ticks."),
			DefaultValue(typeof(Color),"Black")]
		public Color MinorTickColor
		{
			get
			{
				return m_scale.MinorTickColor;
			}

			set
			{
				m_scale.MinorTickColor = value;
				Refresh();
			}
		}
		#endregion

		#region Display Style Properties
		[Category("Bar"),
			Description("The width of the Tank (select 0 for automatic width)."),
			DefaultValue(typeof(Int32),"60")]
		public Int32 TankWidth
		{
			get
			{
				return m_barWidth ;
			}

			// A value of zero or less makes DrawVerticalBar fill all the width left beside the
			// scale. The field starts at 0, so the width is automatic until this is set.
			set
			{
				m_barWidth = value ;
				Refresh();
			}
		}

		[Category("Bar") ,
			Description("The fill color of the Tank."),
			DefaultValue(typeof(Color),"Aqua")]
		public Color FillColor
		{
			get
			{
				return m_barColor ;
			}

			set
			{
				m_barColor = value ;	
				Refresh();
			}
		}

		[Category("Fill") , 
			Description("The fillBack color of the Tank."),
			DefaultValue(typeof(Color),"Silver")]
		public Color FillBackColor
		{
			get
			{
				return m_barBackColor ;
			}

			set
			{
				m_barBackColor = value ;	
				Refresh();
			}
		}
		#endregion


		#region Protected Methods
		/// <summary>
		/// The height is the caption text height plus 2, with a 1 pixel gap from the edge. For a
		/// text height of 14.3 and a client bottom of 200, the height is 16, and a bottom caption
		/// gets Y = 200 - 16 - 1 = 183.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle( Graphics g, Rectangle clientRectangle )
		{
			/* Dimensions of the Gauge control are determined by the font being used 
			 * to display the various second level labels... FUN!  (Or at least new since
			 * we are doing our own gdi+ drawing...
			 */

			SizeF	labelSize ;
			int		haveThisMuchSpace ;

			labelSize = GraphicsHelper.GetLabelSize( g ,  m_caption.Text , m_caption.Font );
			haveThisMuchSpace = (int)(labelSize.Height) + 2 ;

			Rectangle captionRectangle = Rectangle.Empty;
			captionRectangle.X = clientRectangle.X;
			captionRectangle.Y = clientRectangle.Y;
			captionRectangle.Width = clientRectangle.Width;

			if ( m_caption.Placement == CaptionPlacement.Top )
			{
				captionRectangle.Offset ( 0 , 1 );
			}
			else
			{
				captionRectangle.Y = clientRectangle.Bottom - haveThisMuchSpace;
				captionRectangle.Offset ( 0 , -1 );
			}
			captionRectangle.Height = haveThisMuchSpace;

			return captionRectangle;
		}

		protected string GetDisplayValue( double value )
		{
			// This builds a composite format from the precision. Precision 2 gives "{0:f2}", so
			// 3.14159 is shown as "3.14" using the current culture's decimal separator.
			string formatSpecifier = String.Format ( "0:f{0}" , m_displayValue.Precision );
				
			string formatString = "{" + formatSpecifier + "}";

			return String.Format ( formatString , value );
		}

		/// <summary>
		/// The method sets m_scaleRectangle, m_barRectangle and m_barPosition, which
		/// CalculateBarPosition, the Value setter and the next OnPaint all read. It must run before
		/// them in each paint.
		/// </summary>
		protected void DrawVerticalBar ( Graphics g , Rectangle drawingRectangle )
		{
			m_scale.Placement = AxisPlacement.Left;
			m_scaleRectangle = drawingRectangle;

			float	scaleWidth ;
			// Label Size...
			SizeF labelSize = m_scale.GetMaxLabelSizeF( g ) ;
			// With labels shown, the scale width is 1.1 times the widest label plus half a label
			// height. A label 20 wide and 12 high gives (int)(22 + 6) = 28 pixels.
			if ( m_scale.LabelsVisible )
				scaleWidth = 1.1f * labelSize.Width ;
			else
				scaleWidth = 2.0f ;

			m_scaleRectangle.Width = (int)( scaleWidth + 0.5 * labelSize.Height ) ;
			m_scaleRectangle.Inflate ( 0 , -7 ) ;

			m_barRectangle = drawingRectangle;
			// With automatic width, the bar starts 2 pixels right of the scale and takes the rest.
			// With a fixed width, the bar is right-aligned and the scale is moved to sit 2 pixels
			// to its left.
			if ( m_barWidth <= 0 )
			{
				m_barRectangle.X = m_scaleRectangle.Right + 2 ;
				m_barRectangle.Width = drawingRectangle.Width - m_scaleRectangle.Width - 2;
			}
			else
			{
				m_barRectangle.X = drawingRectangle.Right - m_barWidth ;
				m_barRectangle.Width = m_barWidth ;
				m_scaleRectangle.X = m_barRectangle.Left - 2 - m_scaleRectangle.Width;
			}
			// The bar is inset 5 pixels vertically and the scale 7, so the minimum value lands 2
			// pixels above the bar's bottom edge.
			m_barRectangle.Inflate(0 , -5);

			if ( m_repaint )
				m_scale.Draw ( g , m_scaleRectangle ) ;

			// Get all the rectangles all aligned (accomodate value carying oval at top and bottom)
			int tankHeight = 6 ;

			Pen p = new Pen ( m_BorderColor ) ;
			SolidBrush b = new SolidBrush ( m_barBackColor ) ;

			// Backing fill
			g.FillRectangle ( b , m_barRectangle ) ;

			// Background...
			int red = Math.Max ( 0 , m_barBackColor.R - m_shade ) ;
			int green = Math.Max ( 0 , m_barBackColor.G - m_shade ) ;
			int blue = Math.Max ( 0 , m_barBackColor.B - m_shade ) ;
			// Each channel is darkened by m_shade and floored at 0, so Silver (192, 192, 192)
			// becomes (150, 150, 150). FromArgb with three arguments makes the color fully opaque.
			// This darker ellipse forms the tank's top lid.
			b.Color = Color.FromArgb ( red , green , blue );
			g.FillEllipse ( b , m_barRectangle.Left , m_barRectangle.Top - tankHeight , m_barRectangle.Width , 2 * tankHeight ) ;

			// Bar
			m_barPosition = CalculateBarPosition ( m_value ) ;
			// The fill box runs from the value's y position down to the bar bottom, starting 2
			// pixels inside the left edge.
			int dataTop = m_barPosition.Y ;
			int left = m_barRectangle.Left + 2;
			int width = m_barRectangle.Right - left;
			int bottom = m_barRectangle.Bottom;

			// determine the color of the bar
			b.Color	= m_barColor ;

			// Draw box part of bar.
			g.FillRectangle ( b , left , dataTop , width , bottom - dataTop ) ;

			// Framework
			g.DrawLine ( p , m_barRectangle.Left , m_barRectangle.Top , m_barRectangle.Left , m_barRectangle.Bottom ) ;
			// The left edge uses BorderColor and the right edge uses the shadow color, which gives
			// the same lit and shaded look as the Fixed3D border.
			p.Color = m_BorderShadowColor ;
			g.DrawLine ( p , m_barRectangle.Right, m_barRectangle.Top , m_barRectangle.Right , m_barRectangle.Bottom ) ;

			g.DrawEllipse ( p , m_barRectangle.Left , m_barRectangle.Bottom - tankHeight + 1 , m_barRectangle.Width , 2 * tankHeight ) ;

			// Bar base ellipses...
			b.Color = m_barColor ;
			g.FillEllipse ( b , m_barRectangle.Left , m_barRectangle.Bottom - tankHeight , m_barRectangle.Width , 2 * tankHeight ) ;
			red = Math.Max ( 0 , m_barColor.R - m_shade ) ;
			green = Math.Max ( 0 , m_barColor.G - m_shade ) ;
			blue = Math.Max ( 0 , m_barColor.B - m_shade ) ;
			b.Color = Color.FromArgb ( red , green , blue );
			// A darker ellipse centred on the value line forms the liquid surface. The same
			// clamped darkening applies, so Aqua (0, 255, 255) becomes (0, 213, 213).
			g.FillEllipse ( b , m_barRectangle.Left + 1 , dataTop - tankHeight , m_barRectangle.Width - 1 , 2 * tankHeight ) ;

			// The bottom ellipse reaches 6 pixels below the bar. Growing the stored rectangle
			// makes the Value setter's invalidation and OnPaint's clip comparison cover it.
			m_barRectangle.Height += tankHeight ;

			// Cleanup GDI
			b.Dispose();
			p.Dispose();
		}

		/// <summary>
		/// This fills a plain rectangle from the value line to the bar bottom, using a 2 pixel
		/// inset. It draws no ellipses or frame. It relies on m_scaleRectangle from the last
		/// DrawVerticalBar and overwrites m_barPosition.
		/// </summary>
		protected void DrawQuickBarV ( Graphics g , Rectangle barRectangle , double value , Color normalColor )
		{
			barRectangle.Inflate(0 , -2);

			// determine the (new) position of the bar
			m_barPosition = CalculateBarPosition ( value ) ;

			// draw the (new) value
			int dataTop = m_barPosition.Y ;
			int left = barRectangle.Left + 2;
			int width = barRectangle.Right - left;
			int bottom = barRectangle.Bottom;

			SolidBrush b = new SolidBrush ( normalColor ) ;

			// Draw box part of bar.
			g.FillRectangle ( b , left , dataTop , width , bottom - dataTop ) ;
			b.Dispose();
		}

		protected void DrawDisplayValue ( Graphics g , Rectangle rc )
		{
		}

		protected Rectangle CalculateValueRectangle ( Graphics g , Rectangle clientRectangle , Rectangle captionRectangle , string value )
		{
			/* Dimensions of the Gauge control are determined by the font being used 
			 * to display the various second level labels... FUN!  (Or at least new since
			 * we are doing our own gdi+ drawing...
			 */

			Rectangle valueRectangle = Rectangle.Empty ;

			SizeF labelSize = GraphicsHelper.GetLabelSize ( g , value , m_displayValue.Font );
			int height = (int)( labelSize.Height ) + 2 ;

			valueRectangle.X = clientRectangle.X;
				
			if ( m_caption.Visible && captionRectangle != Rectangle.Empty )
			{
				if ( m_caption.Placement == CaptionPlacement.Bottom )
					valueRectangle.Y = captionRectangle.Top - height;
				else
					valueRectangle.Y = clientRectangle.Bottom - height;
			}
			else
				valueRectangle.Y = clientRectangle.Bottom - height;

			valueRectangle.Width = clientRectangle.Width;
			valueRectangle.Height = height;

			return valueRectangle;
		}

		/// <summary>
		/// The value is mapped linearly onto the scale rectangle, not the bar rectangle. If the
		/// minimum equals the maximum, the ratio is forced to 0, which avoids a division by zero
		/// and places the level at the bottom.
		/// </summary>
		protected Point CalculateBarPosition(double barValue)
		{
			double valueMin = (double)m_scale.MinValue;
			double valueMax = (double)m_scale.MaxValue;
			double barRange ;

			// New bar position
			if ( ( valueMax - valueMin ) != 0 )
			{
				// With a range of 0 to 100 and a value of 25, the ratio is 0.25. For a scale
				// running from y 20 to y 180, this gives 180 - 0.25 × 160 = 140.
				barRange = ( barValue - valueMin ) / ( valueMax - valueMin );
			}
			else
			{
				barRange = 0;
			}

			// Larger values give smaller y, because screen coordinates grow downward. The cast to
			// int truncates fractional pixels.
			double valueY = m_scaleRectangle.Bottom - barRange * ( m_scaleRectangle.Bottom - m_scaleRectangle.Top );

			Point barPoint = Point.Empty ;
			barPoint.X = ( m_barRectangle.Left + m_barRectangle.Right ) / 2 ;
			barPoint.Y = (int) valueY ;
			return barPoint ;
		}

		#endregion


		#region Fields
		private System.ComponentModel.Container components ;

		/// <summary>
		/// This is the clamped value that sets the bar level. The Value getter returns it boxed.
		/// </summary>
		protected double m_value ;
		/// <summary>
		/// This is the value formatted for the text display. Every setter shown assigns it together
		/// with m_value.
		/// </summary>
		protected double m_internalValue ;
		protected Caption m_caption;
		protected Region m_updateRgn ;

		protected ReadOnlyDisplay m_displayValue ;
		protected LinearScale m_scale;
		protected Rectangle m_scaleRectangle ;
		protected Rectangle m_barRectangle;
		protected Orientation	m_orientation ;
		protected Point m_barPosition ;

		/// <summary>
		/// Zero or less means automatic width (see TankWidth).
		/// </summary>
		protected Int32 m_barWidth ;
		protected Color m_barColor;
		protected Color m_barBackColor = Color.Silver ;
	
		/// <summary>
		/// This becomes true once the control has been sized to anything other than 200 by 200, or
		/// after the first paint has applied the 80 by 200 default.
		/// </summary>
		protected bool m_sizeInit ;

		// Background gradient...
		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor = Color.Black;
		protected Color m_BorderShadowColor = Color.LightGray;
		protected Int16 m_BorderSize = 1 ;
		protected Color m_BackgroundGradientColor = Color.White;

		protected Gradient m_BackgroundGradient = Gradient.None;

		// Components for flicker-free-rendering...
		protected bool m_repaint = true;	// Use to determine wether we need to render background all the time...
		/// <summary>
		/// This holds the bar and value-text union last invalidated by Value or rebuilt in OnPaint.
		/// It is reset to empty after each paint.
		/// </summary>
		protected Rectangle m_rcInvalidate = Rectangle.Empty ;
		internal PaintBuffer		m_paintBuffer ;
		/// <summary>
		/// The buffer bitmap is kept between paints so that value-only updates can reuse it.
		/// OnResize and Dispose release it.
		/// </summary>
		protected Bitmap			m_bitmap ;

		// Tank shading factor.
		protected int m_shade = 42 ;
		#endregion

	}
}
