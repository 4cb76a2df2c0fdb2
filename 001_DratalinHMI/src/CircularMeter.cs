using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// Circular meter control with a pointer, an alarmed scale, a caption and a display value.
	/// </summary>
	public class CircularMeter : Control
	{
		// Required designer variable.
		private System.ComponentModel.Container components = null;

		private AlarmedCircularScale _scale;
		
		private Color m_pointerColor;
		private Point m_centerPoint;

		private int m_horizontalOffset;
		private int m_verticalOffset;
		private int m_scaleStretch;

		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor = Color.Black;
		protected Color m_BorderShadowColor = Color.LightGray;
		protected short m_BorderSize = 1;
		protected Rectangle m_MeterRectangle = Rectangle.Empty;

		
		private DisplayAlignment m_displayValueAlign;

		protected double m_value;
		protected double m_internalValue;
		protected Caption m_caption;

		protected Region m_updateRgn;
		
		protected Color m_BackgroundGradientColor = Color.White;

		protected ReadOnlyDisplay m_displayValue;

		protected Rectangle m_PointerCenterRectangle;

		protected Gradient m_BackgroundGradient;
		internal PaintBuffer m_paintBuffer;
		protected Bitmap m_bitmap;

		protected bool m_init = false;
		protected double m_oldValue;

		protected bool m_sizeInit = false;

		protected Image m_BackgroundImage;

		protected bool m_repaint = true;
		protected double m_fontRatio = 1;
		
		/// <summary>
		/// Default Construtor
		/// </summary>
		public CircularMeter()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_scale = new AlarmedCircularScale();
			_scale.StartPosition = Position.EightOClock;
			_scale.StopPosition = Position.FourOClock;
			_scale.MajorTickCount = 9;
			_scale.MinorTickCount = 4;
			_scale.LabelFont = new Font( "Arial", 8.0F, FontStyle.Regular );
			_scale.LabelPrecision = 0;

			m_pointerColor = Color.DarkRed;
			m_centerPoint = new Point(0,0);
			
			m_horizontalOffset = 0;
			m_verticalOffset = 0;
			m_scaleStretch = 0;

			m_displayValueAlign = DisplayAlignment.BottomCenter;
			
			m_displayValue = new ReadOnlyDisplay();
			m_displayValue.Precision = 0;
			m_displayValue.Visible = true;

			m_caption = new Caption();
			m_caption.Visible = false;
			m_caption.Placement = CaptionPlacement.Top;
			m_caption.Text = "Meter 1";

			m_value = m_internalValue = (double)_scale.MinValue;
			m_oldValue = m_value;

			// Runs on every construction, including when the control is created in the designer.
			Message.Show();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( m_bitmap != null )
					m_bitmap.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		
		/// <summary>
		/// On Resize, keep the control at a minimum size of 20 by 20.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			// An exact 200x200 size does not count as an explicit size, so OnPaint will still
			// apply the 150x150 default.
			if ( Height != 200 || Width != 200 )
				m_sizeInit = true;
			
			base.OnResize (e);


			// Keeps the control at least 20x20. Setting Height or Width can raise OnResize again,
			// but it stops once the values no longer change.
			Height = Math.Max ( Height, 20 );
			Width = Math.Max ( Width, 20 );

			Refresh();
		}
		
		/// <summary>
		/// Overidden onpaintbackground as we do all the work in onpaint.
		/// </summary>
		/// <param name="e">Paint Event Args</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// We do all our painting in onpaint, remembering to use the paintbuffer.
		/// </summary>
		/// <param name="e">Paint Event Args</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Until a resize away from 200x200 has been seen, the first paint forces a 150x150
			// default size. Setting Size raises OnResize, which sets m_sizeInit itself.
			if ( !m_sizeInit )
			{
				this.Size = new Size( 150, 150 );
				m_sizeInit = true;
			}

			Rectangle controlRect = this.ClientRectangle;

			// A full repaint discards the cached bitmap, so the buffer is re-initialised from
			// scratch instead of drawing over the previous frame.
			if ( m_repaint )
			{
				if ( m_bitmap != null )
					m_bitmap.Dispose();

				m_bitmap = null;
			}

			if ( m_paintBuffer == null )
			{
				m_paintBuffer = new PaintBuffer (e, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			// A null bitmap here means either the full repaint above dropped it or no frame exists
			// yet. Otherwise the kept bitmap is reused so that only the pointer changes.
			if ( m_bitmap == null )
			{
				m_paintBuffer.Init ( e.Graphics, ClientRectangle );
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
				m_paintBuffer.Init ( e, ClientRectangle, m_bitmap );
	
			Graphics g = m_paintBuffer.Graphics;
			SolidBrush sBrush = new SolidBrush ( BackColor );

			try 
			{

				Rectangle clientRect = controlRect;
				clientRect.Inflate (-m_BorderSize, -m_BorderSize);

				if ( m_repaint || !m_init )
				{
					GradientHelper.FillGradientRectangle (g, controlRect, BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site );

					if ( m_BackgroundImage != null )
						g.DrawImage ( m_BackgroundImage, controlRect, new Rectangle (0,0, m_BackgroundImage.Width, m_BackgroundImage.Height ), GraphicsUnit.Pixel );

					Rectangle borderRectangle = controlRect;

					if ( m_BorderStyle != BorderStyle.None )
					{
						sBrush.Dispose();
						sBrush = new SolidBrush(m_BorderColor);
						g.FillRectangle(sBrush, borderRectangle.Left, borderRectangle.Top, borderRectangle.Width, m_BorderSize);
						g.FillRectangle(sBrush, borderRectangle.Left, borderRectangle.Top, m_BorderSize, borderRectangle.Height);
               
						if ( m_BorderStyle == BorderStyle.Fixed3D )
						{
							sBrush.Dispose();
							sBrush = new SolidBrush( m_BorderShadowColor );
						}

						g.FillRectangle(sBrush, borderRectangle.Left, borderRectangle.Bottom - m_BorderSize, borderRectangle.Width, m_BorderSize);
						g.FillRectangle(sBrush, borderRectangle.Right - m_BorderSize, borderRectangle.Top + m_BorderSize, m_BorderSize, borderRectangle.Height - m_BorderSize);
					}


					m_MeterRectangle = clientRect;

					if ( m_caption.Visible )
					{
						m_caption.Rectangle = CalculateCaptionRectangle (g, clientRect);

						m_caption.Draw (g, m_caption.Rectangle);

						// Adjust Meter Rectangle by subtracting caption height, and also by offseting to allow caption at top of control.
						m_MeterRectangle.Height -= m_caption.Rectangle.Height;

						if ( m_caption.Placement == CaptionPlacement.Top )
							m_MeterRectangle.Offset (0, m_caption.Rectangle.Height );

					}

					m_centerPoint.X = m_MeterRectangle.X + m_MeterRectangle.Width / 2;
					m_centerPoint.Y	= m_MeterRectangle.Y + m_MeterRectangle.Height/2;
				}

				DrawMeter ( g, m_MeterRectangle );
				
				if ( m_displayValue.Visible )
					DrawDisplayValue (g, clientRect);	
			}
			catch
			{
				sBrush.Dispose();
				sBrush = new SolidBrush( BackColor );
				g.FillRectangle ( sBrush, this.ClientRectangle );
			}
			
			sBrush.Dispose();
			m_paintBuffer.Flush ( false );

			m_init = true;
			// Resets the flag so any paint not triggered by the Value setter, such as Refresh from
			// a property setter, rebuilds the full face, caption and border.
			m_repaint = true;
		}




		#region Properties

		/// <summary>
		/// Set or Get the value 
		/// </summary>
		public object Value
		{
			get { return m_value; }
			set
			{
				// A null value is ignored and does not trigger a redraw.
				if ( value != null )
				{
					Type type = value.GetType();

					// Arrays with rank other than 1 leave m_value unchanged but still trigger a
					// redraw.
					if ( type.IsArray )
					{
						Array arr = value as Array;

						int rank = arr.Rank;

						if ( rank == 1 )
						{
							// take the average
							int len = arr.Length;
							double sum = 0;

							for ( int i = 0; i < len; i ++ )
							{
								try { sum += (double)Convert.ChangeType ( arr.GetValue(i), TypeCode.Double, null ); }
								catch { sum = double.NaN; break; }
							}

							// An element that fails to convert, or an empty array, keeps m_value;
							// the average is clamped to the scale like a single value.
							if ( !double.IsNaN ( sum / len ) )
							{
								m_value = sum / len;
								if ( m_value < (double)_scale.MinValue ) m_value = (double)_scale.MinValue;
								if ( m_value > (double)_scale.MaxValue ) m_value = (double)_scale.MaxValue;
							}
						}
					}
					else
					{
						// A value that cannot be converted to double is ignored, and the previous
						// m_value is kept.
						try 
						{
							m_value = (double)Convert.ChangeType (value, TypeCode.Double, null); 
							
							if ( m_value < (double)_scale.MinValue ) m_value = (double)_scale.MinValue;
							if ( m_value > (double)_scale.MaxValue ) m_value = (double)_scale.MaxValue;
						
						}
						catch {}
					}
					
					m_internalValue = m_value;
					// With no gradient, the next paint may take the cheaper path that erases and
					// redraws only the pointer. With a gradient, overdrawing in BackColor would
					// leave visible streaks, so the whole face is rebuilt instead.
					m_repaint = BackgroundGradient == Gradient.None ? false : true;
					Invalidate ( m_MeterRectangle );

					// The old display-value rectangle is invalidated so the previous text is
					// cleared. On the first set it is still empty, and nothing extra is
					// invalidated.
					if ( m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty )
						Invalidate ( m_displayValue.Rectangle );
				}
			}
		}

		/// <summary>
		/// Get/Set The Back Gradient Color
		/// </summary>
		public Color BackgroundGradientColor
		{
			get { return m_BackgroundGradientColor; }
			set 
			{ 
				m_BackgroundGradientColor = value; 
				Refresh();
			}
		}

		public Gradient BackgroundGradient
		{
			get { return m_BackgroundGradient;}
			set
			{
				m_BackgroundGradient = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the back ground image
		/// </summary>
		public System.Drawing.Image BackgroundImage
		{
			get{ return m_BackgroundImage; }
			set
			{ 
				m_BackgroundImage = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the Meter Face image
		/// </summary>
		public Image MeterFaceImage
		{
			get { return _scale.MeterFaceImage; }
			set
			{
				_scale.MeterFaceImage = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the transparent color within the MeterFaceImage
		/// </summary>
		public Color MeterFaceTransparentColor
		{
			get { return _scale.MeterFaceTransparentColor; }
			set
			{
				_scale.MeterFaceTransparentColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Tells the image if it should use the Back Color, or the Transparent Color, in the MeterFaceImage
		/// </summary>
		public bool UseBackColorOnMeterFace
		{
			get { return _scale.UseBackColorOnMeterFace; }
			set
			{
				_scale.UseBackColorOnMeterFace = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the border of the meter face.
		/// </summary>
		public MeterFaceBorder MeterFaceBorder
		{
			get { return _scale.MeterFaceBorder; }
			set
			{
				_scale.MeterFaceBorder = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set/Get the appearance of the Control's border.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			set
			{
				m_BorderStyle = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the Border Color.
		/// </summary>
		public Color BorderColor
		{
			get { return m_BorderColor; }
			set 
			{ 
				m_BorderColor = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the Color of the shadow in a 3D Border
		/// </summary>
		public Color BorderShadowColor
		{
			get { return m_BorderShadowColor; }
			set
			{
				m_BorderShadowColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Set or Get the size of the border.
		/// </summary>
		public short BorderSize
		{
			get { return m_BorderSize; }
			set 
			{ 
				m_BorderSize = value; 
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color of the caption.
		/// </summary>
		public Color CaptionColor
		{
			get { return m_caption.Color; }
			set
			{
				m_caption.Color = value;
				Refresh();
			}
		}

		public override Font Font
		{
			get { return base.Font;	}
			set
			{
				base.Font = value;
				// Scales fonts relative to a 9-point base. An 18-point font gives a ratio of 2.0.
				// The ratio is passed to a shared helper, not stored per control.
				GraphicsHelper.SetFontRatio ( base.Font.Size/9d );
			}
		}

		/// <summary>
		/// Gets or sets caption font.
		/// </summary>
		public Font CaptionFont
		{
			get { return m_caption.Font; }
			set
			{
				m_caption.Font = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets caption placement.
		/// </summary>
		public CaptionPlacement CaptionPlacement
		{
			get { return m_caption.Placement; }
			set
			{
				m_caption.Placement = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets caption text.
		/// </summary>
		public string CaptionText
		{
			get { return m_caption.Text; }
			set
			{
				m_caption.Text = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets caption visibility.
		/// </summary>
		public bool CaptionVisible
		{
			get { return m_caption.Visible; }
			set
			{
				m_caption.Visible = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Gets or sets display color.
		/// </summary>
		public Color DisplayValueColor
		{
			get { return m_displayValue.Color; }
			set
			{
				m_displayValue.Color = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Gets or sets display font.
		/// </summary>
		public Font DisplayValueFont
		{
			get { return m_displayValue.Font; }
			set
			{
				m_displayValue.Font = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Gets or sets display precision.
		/// </summary>
		public int DisplayValuePrecision
		{
			get { return m_displayValue.Precision;	}
			set
			{
				m_displayValue.Precision = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Gets or sets display visibility.
		/// </summary>
		public bool DisplayValueVisible
		{
			get { return m_displayValue.Visible; }
			set
			{
				m_displayValue.Visible = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale start position.
		/// </summary>
		public Position StartPosition
		{
			get { return _scale.StartPosition; }
			set
			{
				_scale.StartPosition = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale stop position.
		/// </summary>
		public Position StopPosition
		{
			get { return _scale.StopPosition; }
			set
			{
				_scale.StopPosition = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale maximum value.
		/// </summary>
		public decimal MaxValue
		{
			get { return _scale.MaxValue; }
			set
			{
				// Only the current value is pulled back into range. The alarm values and MinValue
				// are not checked against the new maximum.
				_scale.MaxValue = value;

				if ( m_value > (double)_scale.MaxValue )
					m_value = m_internalValue = (double)_scale.MaxValue;

				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale minimum value.
		/// </summary>
		public decimal MinValue
		{
			get { return _scale.MinValue; }
			set
			{
				_scale.MinValue = value;

				if ( m_value < (double)_scale.MinValue )
					m_value = m_internalValue = (double)_scale.MinValue;

				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale label font.
		/// </summary>
		public Font LabelFont
		{
			get { return _scale.LabelFont; }
			set
			{
				_scale.LabelFont = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale label floating point precision.
		/// </summary>
		public int LabelPrecision
		{
			get { return _scale.LabelPrecision; }
			set
			{
				_scale.LabelPrecision = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets major tick count.
		/// </summary>
		public int MajorTickCount
		{
			get { return _scale.MajorTickCount; }
			set
			{
				_scale.MajorTickCount = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets minor tick count.
		/// </summary>
		public int MinorTickCount
		{
			get { return _scale.MinorTickCount;	}
			set
			{
				_scale.MinorTickCount = value;
				Refresh();
			}
		}

		/// <summary>
		/// Tells the scale whether to show the major ticks, and their labels.
		/// </summary>
		public bool MajorTicksVisible
		{
			get { return _scale.MajorTicksVisible; }
			set
			{
				_scale.MajorTicksVisible = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets the color of the scale labels
		/// </summary>
		public Color TickLabelColor
		{
			get { return _scale.TickLabelColor; }
			set
			{
				_scale.TickLabelColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets major tick color.
		/// </summary>
		public Color MajorTickColor
		{
			get { return _scale.MajorTickColor; }
			set
			{
				_scale.MajorTickColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets minor tick color.
		/// </summary>
		public Color MinorTickColor
		{
			get { return _scale.MinorTickColor; }
			set
			{
				_scale.MinorTickColor = value;
				Refresh();
			}
		}


		/// <summary>
		/// Gets or sets pointer color.
		/// </summary>
		public Color PointerColor
		{
			get { return m_pointerColor; }
			set
			{
				m_pointerColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets horizontal offset.
		/// </summary>
		public int HorizontalOffset
		{
			get { return m_horizontalOffset; }
			set
			{
				m_horizontalOffset = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets vertical offset.
		/// </summary>
		public int VerticalOffset
		{
			get { return m_verticalOffset; }
			set
			{
				m_verticalOffset = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets scale stretch.
		/// </summary>
		public int ScaleStretch
		{
			get { return m_scaleStretch; }
			set
			{
				m_scaleStretch = value;
				Refresh();
			}
		}

		/// <summary>
		/// Gets or sets display value alignment.
		/// </summary>
		public DisplayAlignment DisplayValueAlignment
		{
			get { return m_displayValueAlign; }
			set
			{
				m_displayValueAlign = value;
				Refresh();
			}
		}

		/// <summary>
		/// Whether or not The low alarm is Enabled
		/// </summary>
		public bool LowAlarmEnable
		{
			get { return _scale.LowAlarmEnable; }
			set
			{
				_scale.LowAlarmEnable = value;
				Refresh();
			}
		}

		/// <summary>
		/// Whether or not the high alarm is enabled
		/// </summary>
		public bool HighAlarmEnable
		{
			get { return _scale.HighAlarmEnable; }
			set
			{
				_scale.HighAlarmEnable = value;
				Refresh();
			}
		}

		/// <summary>
		/// The Low alarm value
		/// </summary>
		public double LowAlarmValue
		{
			get { return _scale.LowAlarmValue; }
			set
			{
				_scale.LowAlarmValue = value;
				Refresh();
			}
		}

		/// <summary>
		/// the high alarm value
		/// </summary>
		public double HighAlarmValue
		{
			get { return _scale.HighAlarmValue; }
			set
			{
				_scale.HighAlarmValue = value;
				Refresh();
			}
		}

		/// <summary>
		/// the color of tick when below the low alarm
		/// </summary>
		public Color LowAlarmColor
		{
			get { return _scale.LowAlarmColor; }
			set
			{
				_scale.LowAlarmColor = value;
				Refresh();
			}
		}

		/// <summary>
		/// the color of the tick after passing the high alarm point.
		/// </summary>
		public Color HighAlarmColor
		{
			get { return _scale.HighAlarmColor; }
			set
			{
				_scale.HighAlarmColor = value;	
				Refresh();
			}
		}

		internal AlarmedCircularScale CircularScale
		{
			get { return _scale;}
			set { _scale = value; }
		}

		#endregion

		#region Methods
		/// <summary>
		/// Calculates the rectangle required to draw the caption 
		/// </summary> 
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle)
		{
			SizeF szText = GraphicsHelper.GetLabelSize(g, m_caption.Text, m_caption.Font);
			// Two extra pixels of height. The caption is then nudged 1 pixel inward from whichever
			// edge it sits on.
			int height = (int)szText.Height + 2;

			Rectangle captionRect = Rectangle.Empty;

			captionRect.X = clientRectangle.X ;
			captionRect.Y = clientRectangle.Y;
			captionRect.Width = clientRectangle.Width;
						
			if (m_caption.Placement == CaptionPlacement.Top)
			{
				captionRect.Offset(0, 1);
			}
			else
			{
				captionRect.Y = clientRectangle.Bottom - height;
				captionRect.Offset(0, -1);
			}

			captionRect.Height = height;

			return captionRect;
		}

		/// <summary>
		/// Formats a display string from the given value, using a
		/// format based on display precision.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>String.</returns>
		protected string GetDisplayValue(double value)
		{
			// Builds a pattern like "{0:f2}" for Precision 2, so 3.14159 is shown as "3.14".
			string precision = string.Format("0:f{0}", m_displayValue.Precision);
			string format = '{' + precision + '}';
			return string.Format(format, value);
		}


		/// <summary>
		/// Draws the Meter
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="clientRectangle">the area in which to draw the meter.</param>
		protected void DrawMeter ( Graphics g, Rectangle clientRectangle )
		{
			Rectangle rc = clientRectangle;

			// A meter face image forces the full scale redraw on every paint, because erasing the
			// pointer with BackColor would damage the image.
			if ( m_repaint || !m_init || _scale.MeterFaceImage != null )
			{
				// Shrinks by 5 pixels on each side, then forces a square with even sides so
				// Width/2 gives an exact centre and radius. Example: 141x120 becomes 120x120;
				// 121x121 becomes 122x122.
				rc.Inflate(-5, -5);

				if (rc.Width > rc.Height)
				{
					rc.Width = rc.Height;
				}
				else if (rc.Height > rc.Width)
				{
					rc.Height = rc.Width;
				}

				if ((rc.Width % 2) != 0)
				{
					rc.Width += 1;
				}

				if ((rc.Height % 2) != 0)
				{
					rc.Height += 1;
				}

				// X is centred within the meter rectangle's width but does not add its Left. Y
				// keeps the value from Inflate.
				rc.X = (clientRectangle.Width - rc.Width) / 2;

				// Offsets and stretch are percentages of the meter area. A 200-pixel width with
				// HorizontalOffset 10 shifts the face 20 pixels. ScaleStretch 20 on a 120-pixel
				// face adds 24, which is 12 on each side.
				int horzOff = (int)(clientRectangle.Width * (m_horizontalOffset/100.0F ));
				int vertOff = (int)(clientRectangle.Height * (m_verticalOffset/100.0F ));
				rc.Offset( horzOff, vertOff );
				
				int stretch = (int)(rc.Width * ( m_scaleStretch /100.0F) );
				rc.Inflate ( stretch/2, stretch/2 );

				//Radius of Scale
				int Radius =  rc.Width/2 ;

				//Draw Scale
				_scale.Draw( g, Radius, rc, Color.Black, BackColor);

				m_oldValue = m_internalValue;

				float fAngle = CalculatePointerAngle ( m_internalValue );

				// The pointer reaches the radius the scale reports after drawing, not the local
				// Radius passed in.
				int pointerLength = _scale.Radius;

				// The angle is converted to degrees here and back to radians inside
				// CalculatePointOnMeter.
				Point coord = CalculatePointOnMeter ( pointerLength, _scale.RadiansToDegrees(fAngle));

				Point shdCoord = _scale.CenterPoint;
				Point shdTipCoord = coord;
				// A radian angle cannot be both at least 225 degrees and at most 45 degrees, so
				// this test never passes and the shadow is always offset by (-1, 1).
				if (fAngle >= _scale.DegreesToRadians(225) && fAngle <= _scale.DegreesToRadians(45))
				{
					shdCoord.Offset(1, 1);
					shdTipCoord.Offset(1, 1);
				}
				else
				{
					shdCoord.Offset(-1, 1);
					shdTipCoord.Offset(-1, 1);
				}

				Pen p = new Pen ( Color.Gray );
				g.DrawLine ( p, shdCoord.X, shdCoord.Y, shdTipCoord.X, shdTipCoord.Y);
				p.Dispose();
            
				//Draw Pointer
				p = new Pen( m_pointerColor );
				g.DrawLine( p, _scale.CenterPoint.X, _scale.CenterPoint.Y, coord.X, coord.Y );
				p.Dispose();

				//Draw Pointer Cover
				m_PointerCenterRectangle = new Rectangle( 
					rc.X + rc.Width / 2 - 5,
					rc.Y + rc.Height / 2 -5,
					10,
					10);

				SolidBrush sBrush = new SolidBrush ( this.ForeColor );

				g.FillEllipse ( sBrush, m_PointerCenterRectangle );
				sBrush.Dispose();
			}
			else
			{
				//Clear Pointer
				float fAngle = CalculatePointerAngle( m_oldValue );

				int pointerLength = _scale.Radius;

				Point coord = CalculatePointOnMeter( pointerLength , _scale.RadiansToDegrees( fAngle )) ;

				Point shdCoord = _scale.CenterPoint;
				Point shdTipCoord = coord;
				
				// The same always-false test as in the full redraw, so the shadow being erased is
				// always offset by (-1, 1), matching the one drawn earlier.
				if (fAngle >= _scale.DegreesToRadians(225) && fAngle <= _scale.DegreesToRadians(45))
				{
					shdCoord.Offset(1, 1);
					shdTipCoord.Offset(1, 1);
				}
				else
				{
					shdCoord.Offset(-1, 1);
					shdTipCoord.Offset(-1, 1);
				}

				Pen p = new Pen( BackColor );
				g.DrawLine( p, shdCoord.X, shdCoord.Y, shdTipCoord.X, shdTipCoord.Y);
				g.DrawLine( p, _scale.CenterPoint.X, _scale.CenterPoint.Y, coord.X, coord.Y );
				p.Dispose();

				//Draw Pointer
				m_oldValue = m_internalValue;
				fAngle = CalculatePointerAngle( m_internalValue );
				pointerLength = _scale.Radius;
				coord = CalculatePointOnMeter( pointerLength , _scale.RadiansToDegrees( fAngle ) );

				shdCoord = _scale.CenterPoint;
				shdTipCoord = coord;
				if (fAngle >= _scale.DegreesToRadians(225) && fAngle <= _scale.DegreesToRadians(45))
				{
					shdCoord.Offset(1, 1);
					shdTipCoord.Offset(1, 1);
				}
				else
				{
					shdCoord.Offset(-1, 1);
					shdTipCoord.Offset(-1, 1);
				}

				//Shadow
				p = new Pen(Color.Gray);
				g.DrawLine ( p, shdCoord.X, shdCoord.Y, shdTipCoord.X, shdTipCoord.Y );
				p.Dispose();

				//Normal
				p = new Pen( m_pointerColor );
				g.DrawLine( p, _scale.CenterPoint.X, _scale.CenterPoint.Y, coord.X, coord.Y );
				p.Dispose();

				//Pointer Cover
				SolidBrush sBrush = new SolidBrush( ForeColor );

				g.FillEllipse ( sBrush, m_PointerCenterRectangle);
				sBrush.Dispose();
			}
		}

		/// <summary>
		/// Draws the Display Value
		/// </summary>
		/// <param name="g">Graphics</param>
		/// <param name="rc">The rectangle within which to draw the display value area.</param>
		protected void DrawDisplayValue ( System.Drawing.Graphics g, System.Drawing.Rectangle rc )
		{
			// Clears the previous text area before resizing it, so a shorter new string leaves no
			// leftover characters.
			SolidBrush sBrush = new SolidBrush ( BackColor );
			g.FillRectangle ( sBrush, m_displayValue.Rectangle );
			sBrush.Dispose();

			string strVal = GetDisplayValue ( ( m_internalValue ) );
			SizeF sz = GraphicsHelper.GetLabelSize ( g, strVal, m_displayValue.Font );
			m_displayValue.Rectangle.Height= (int)sz.Height;
			m_displayValue.Rectangle.Width = (int)sz.Width;

			// Only the centred alignments use the horizontal offset, and the Top row ignores the
			// vertical offset. Middle and Bottom place the text at one third and two thirds of the
			// height. For example, with a height of 150, they sit at 50 and 100.
			int horzOff = (int)(rc.Width * (m_horizontalOffset/100.0F ));
			int vertOff = (int)(rc.Height * (m_verticalOffset/100.0F ));

			switch ( this.m_displayValueAlign )
			{
				case DisplayAlignment.TopLeft :
				{
					m_displayValue.Rectangle.X = rc.Left;
					m_displayValue.Rectangle.Y = rc.Top;
					break;
				}
				case DisplayAlignment.TopCenter :
				{
					m_displayValue.Rectangle.X = rc.Left + ( rc.Width - m_displayValue.Rectangle.Width ) / 2 + horzOff;
					m_displayValue.Rectangle.Y = rc.Top;
					break;
				}
				case DisplayAlignment.TopRight :
				{
					m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top;
					break;
				}
				case DisplayAlignment.MiddleLeft :
				{
					m_displayValue.Rectangle.X = rc.Left;
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vertOff;
					break;
				}
				case DisplayAlignment.MiddleCenter :
				{
					m_displayValue.Rectangle.X = rc.Left + ( rc.Width - m_displayValue.Rectangle.Width ) / 2 + horzOff;
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vertOff;
					break;
				}
				case DisplayAlignment.MiddleRight :
				{
					m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top + rc.Height/3 + vertOff;
					break;
				}
				case DisplayAlignment.BottomLeft :
				{
					m_displayValue.Rectangle.X = rc.Left;
					m_displayValue.Rectangle.Y = rc.Top + 2 * ( rc.Height / 3 ) + vertOff;
					break;
				}
				case DisplayAlignment.BottomRight :
				{
					m_displayValue.Rectangle.X = rc.Right - m_displayValue.Rectangle.Width;
					m_displayValue.Rectangle.Y = rc.Top + 2 * ( rc.Height / 3 ) + vertOff;
					break;
				}
				default :
				{
					m_displayValue.Rectangle.X = rc.Left + ( rc.Width - m_displayValue.Rectangle.Width )/2 + horzOff;
					m_displayValue.Rectangle.Y = rc.Top + 2 * ( rc.Height / 3 ) + vertOff;
					break;
				}
			}

			m_displayValue.Draw( g, m_displayValue.Rectangle, strVal );
		}

		/// <summary>
		/// Calculates the angle of the pointer
		/// </summary>
		/// <param name="value">the value to calculate the angle of the pointer for</param>
		/// <returns>the angle in radians</returns>
		protected float CalculatePointerAngle( double value )
		{
			// Maps the value linearly onto the scale arc. Example: MinValue 0, MaxValue 100, value
			// 25 gives percent 0.25, so degrees = 0.25 * Range + MinAngle. When MaxValue equals
			// MinValue the divisor is zero and percent becomes NaN or infinity.
			double percent = ( value - (double)_scale.MinValue )/( ( double)(_scale.MaxValue - _scale.MinValue) );
			float degrees = (float)percent*_scale.Range + _scale.MinAngle;

			return _scale.DegreesToRadians(degrees);
		}

		/// <summary>
		/// Calculates the point on the periphery of the scale
		/// </summary>
		/// <param name="radius">the radius of the scale</param>
		/// <param name="angle">the angle at which to plot the point</param>
		/// <returns>the co-ordinate</returns>
		protected Point CalculatePointOnMeter( int radius, float angle )
		{
			Point pnt = Point.Empty;
			float ang = angle;

			// Only one turn is removed, so angles up to 720 degrees are handled. Trigonometry
			// accepts any angle anyway.
			if (ang > 360)
			{
				ang -= 360;
			}

			float rad = _scale.DegreesToRadians(ang);

			//Calculate point on the circle
			float x = (float)System.Math.Cos( rad );
			float y = (float)System.Math.Sin( rad );

			pnt.X = _scale.CenterPoint.X + (int)(radius * x);
			pnt.Y = _scale.CenterPoint.Y + (int)(radius * y);

			return pnt;
		}
		#endregion
	}
}
