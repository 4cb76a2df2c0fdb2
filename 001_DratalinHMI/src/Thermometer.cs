/*
 * Draws a vertical thermometer: a tick scale on the left, a striped or solid bar with a round bulb
 * at its foot, an optional caption and an optional numeric readout, all painted into an off-screen
 * bitmap held by m_paintBuffer. The Value setter converts and clamps its input to the scale's
 * MinValue..MaxValue range, then invalidates only the union of the bar and readout rectangles.
 * OnPaint compares its clip rectangle with that same union to choose between a full redraw and a
 * partial one that skips the background, border, caption and scale. DrawVerticalBar recomputes
 * m_scaleRectangle and m_barRectangle on every paint, and CalculateBarPosition reads them, so bar
 * positions and Value invalidations depend on the layout of the last paint. Most appearance
 * setters store a field or forward to m_scale, m_caption or m_displayValue and then call Refresh
 * for a full redraw.
 */
namespace Dratalin.HMI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Security.Permissions;


	/// <summary>
	/// Summary description for Thermometer.
	/// </summary>
	public class Thermometer : System.Windows.Forms.Control
	{
		/// <summary>
		/// Created in InitializeComponent and disposed in Dispose.
		/// </summary>
		private System.ComponentModel.Container components;

		// Bar properties
		protected Color m_barColor = Color.Aqua;
		protected Color m_barGradientColor = Color.DarkTurquoise;
		protected Color m_barBackColor = Color.Silver;
		protected Color m_barBackGradientColor = Color.White;
		protected Color m_lowAlarmGradientColor = Color.Green;
		protected Color m_highAlarmGradientColor = Color.DarkRed;

		/// <summary>
		/// m_value is the clamped value the bar is drawn from; m_internalValue is the copy
		/// formatted into the readout text. Both start at the scale minimum and change together.
		/// </summary>
		protected double m_value = 0;
		protected double m_internalValue = 0;
		protected Caption m_caption = null;
		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color m_BorderColor       = Color.Black;
		protected Color m_BorderShadowColor = Color.LightGray;
		/// <summary>
		/// Thickness in pixels of each border edge; OnPaint also shrinks the drawing frame by this
		/// amount on every side.
		/// </summary>
		protected short m_BorderSize        = 1;
		protected Color m_BackgroundGradientColor = Color.White;
		protected Region m_updateRgn = null;
		protected ReadOnlyDisplay m_displayValue = null;
		protected AlarmedLinearScale m_scale = null;
		/// <summary>
		/// Both rectangles are rebuilt by DrawVerticalBar on each paint and stay Empty until the
		/// first paint.
		/// </summary>
		protected Rectangle m_scaleRectangle = Rectangle.Empty;
		protected Rectangle    m_barRectangle   = Rectangle.Empty;
		/// <summary>
		/// Top point of the filled part of the bar, set by DrawBarV or DrawQuickBarV from m_value.
		/// </summary>
		protected Point        m_barPosition    = Point.Empty;
		protected Gradient     m_barGradient    = Gradient.None;
		protected Gradient     m_barBackgroundGradient = Gradient.None;
		protected Gradient     m_lowAlarmGradient = Gradient.None;
		protected Gradient     m_highAlarmGradient = Gradient.None;
		protected bool         m_QuickDrawMode   = false;
		/// <summary>
		/// Stays false while the control is exactly 200 by 200, so the first OnPaint replaces that
		/// size with 60 by 200.
		/// </summary>
		protected bool         m_sizeInit        = false;
		protected Gradient     m_BackgroundGradient = Gradient.None;
		/// <summary>
		/// True means a full redraw; OnPaint clears it only when the clip rectangle equals
		/// m_rcInvalidate, the bar-plus-readout area the Value setter invalidates.
		/// </summary>
		protected bool			m_repaint	     = true;
		protected Rectangle	   m_rcInvalidate	 = Rectangle.Empty;
		/// <summary>
		/// The control owns m_bitmap: OnResize drops it so OnPaint builds one of the new size, and
		/// Dispose releases it. m_paintBuffer is created on the first paint and then reused.
		/// </summary>
		protected Bitmap       m_bitmap          = null;
		internal PaintBuffer   m_paintBuffer     = null;

		protected enum Orientation
		{
			Horizontal,
			Vertical
		};
	/// <summary>
	/// Configures a default scale of 9 major and 4 minor ticks, whole-number labels, a top of 100,
	/// and alarms at 30 (low) and 70 (high), then starts the value at the scale's minimum.
	/// </summary>
	public Thermometer() : base()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();

		m_caption = new Caption();

		m_displayValue        = new ReadOnlyDisplay();
		m_displayValue.Visible = true;

		m_scale              = new AlarmedLinearScale(AxisPlacement.Left);
		m_scale.MajorTickCount = 9;
		m_scale.MinorTickCount = 4;
		m_scale.LabelsVisible = true;
		m_scale.LabelPrecision = 0;
		m_scale.LabelFont     = new Font("Arial",8.0f,FontStyle.Regular);
		m_scale.LowAlarmColor = Color.Lime;
		m_scale.HighAlarmColor = Color.Red;
		m_scale.MaxValue = 100.0m;
		m_scale.LowAlarmValue = 30;
		m_scale.HighAlarmValue = 70;

		// Both copies start at the minimum so the bar begins empty and the readout agrees with it.
		m_value  = m_internalValue = (double)m_scale.MinValue;
		Message.Show();
	}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed objects are released only on an explicit Dispose, not during finalization.
			if ( disposing )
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
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Thermometer
			// 
			this.components = new System.ComponentModel.Container();
		}
			#endregion

#region Control Event handlers

		/// <summary>
		/// Enforces a minimum size of 20 by 20 and throws away the cached bitmap so the next paint
		/// allocates one that matches the new client area.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Any size other than exactly 200 by 200 counts as a deliberate size, so OnPaint will
			// not force its default 60 by 200.
			if(this.Height!=200 || this.Width!=200)
			{
				m_sizeInit=true;
			}

			base.OnResize(e);

			// Setting Height or Width here triggers another resize when the value actually
			// changes; a second pass finds the size already valid.
			this.Height = Math.Max(this.Height,20);
			this.Width = Math.Max(this.Width,20);

			if (m_bitmap != null)
			{
				m_bitmap.Dispose();
			}

			// A null bitmap makes OnPaint call the Init overload that allocates a new bitmap.
			m_bitmap = null;

			this.Refresh();
		}

		/// <summary>
		/// Left empty so the background is not erased separately; OnPaint fills the whole client
		/// area itself through the paint buffer.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
		// Applies the 60 by 200 default on the first paint unless a resize already marked the size
		// as set.
		if(!m_sizeInit)
		{
			this.Size = new Size(60,200);
			m_sizeInit=true;
		}

			Rectangle rectangle    = this.ClientRectangle;
			// Rebuilds the region the Value setter invalidates from the previous layout. An exact
			// match with the clip means only the value changed, so m_repaint becomes false. Any
			// other clip, for example from Refresh, gives a full redraw.
			m_rcInvalidate = m_barRectangle;

			if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
			{
				m_rcInvalidate = Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
			}

			m_repaint = e.ClipRectangle != m_rcInvalidate;

			if (m_paintBuffer == null) 
			{
				m_paintBuffer = new PaintBuffer(e, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			// After a resize m_bitmap is null and Init allocates a new one. Otherwise the existing
			// bitmap is passed back in, which lets a partial repaint draw over the previous frame
			// without redrawing what did not change.
			if (m_bitmap == null)
			{
				m_paintBuffer.Init(e.Graphics, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			}

			Graphics graphics = m_paintBuffer.Graphics;  
			// One brush is reused for the background and both border colours, replaced as the
			// colour changes, and disposed once after the try block.
			SolidBrush brush  = new SolidBrush(this.BackColor);

            // Fill in the client area of the control with the background colour.
			try 
			{
            Region rgn;
			// A full repaint fills the whole client area. A partial one clips to the readout
			// rectangle and refills only that area, so the previous number is erased; the bar area
			// is refilled later by DrawVerticalBar.
			if (m_repaint) 
			{
				GradientHelper.FillGradientRectangle(graphics, rectangle, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);            
			}
			else
			{
				if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
				{
					rgn = graphics.Clip;
					graphics.Clip = new Region(m_displayValue.Rectangle);
					GradientHelper.FillGradientRectangle(graphics, rectangle, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);            
					// Restores the original clip so the rest of the drawing is not confined to the
					// readout box.
					graphics.Clip = rgn;
				}
			}

	        Rectangle borderRect = rectangle;
			Rectangle frameRect = rectangle;

            // Top and left edges use BorderColor. Bottom and right use BorderShadowColor only for
            // Fixed3D, otherwise BorderColor too. The frame shrinks even on a partial repaint so
            // the layout matches the full one; a 60 by 200 client with size 1 gives a 58 by 198
            // frame at (1,1).
            if (m_BorderStyle != BorderStyle.None) 
			{
				if (m_repaint) 
				{
					brush.Dispose();
					brush = new SolidBrush(m_BorderColor);
					graphics.FillRectangle(brush, borderRect.Left, borderRect.Top, borderRect.Width, m_BorderSize);
					graphics.FillRectangle(brush, borderRect.Left, borderRect.Top, m_BorderSize, borderRect.Height);
					if (m_BorderStyle == BorderStyle.Fixed3D)
					{
						brush.Dispose();
						brush = new SolidBrush(m_BorderShadowColor);
					}
					graphics.FillRectangle(brush, borderRect.Left, borderRect.Bottom - m_BorderSize, 
						borderRect.Width, m_BorderSize);
					graphics.FillRectangle(brush, borderRect.Right - m_BorderSize, borderRect.Top + m_BorderSize, 
						m_BorderSize, borderRect.Height - m_BorderSize);
				}
				frameRect.Inflate(-m_BorderSize, -m_BorderSize);
			}

            // The caption rectangle is recomputed even when it is not drawn, because its height is
            // taken out of the frame. A top caption also moves the frame down by that height.
            if (m_caption.Visible) 
			{
				m_caption.Rectangle = CalculateCaptionRectangle(graphics, frameRect);
				if (m_repaint) 
				{
					m_caption.Draw(graphics, m_caption.Rectangle);
				}
				frameRect.Height -= m_caption.Rectangle.Height;
				if (m_caption.Placement == CaptionPlacement.Top) 
				{
					frameRect.Offset(0, m_caption.Rectangle.Height);
				}
			}

			// The readout text is built before layout because CalculateValueRectangle measures it
			// to size the readout box.
			string valueText = GetDisplayValue(m_internalValue);
			if (m_displayValue.Visible)
			{
				m_displayValue.Rectangle = this.CalculateValueRectangle(graphics, frameRect, m_caption.Rectangle, valueText);
				m_displayValue.Rectangle.Offset(0, -2);
				// The readout strip is taken from the bottom of the remaining frame.
				frameRect.Height -= m_displayValue.Rectangle.Height;
			}

			// A 6-pixel margin on each side separates the scale and bar from the border and text.
			frameRect.Inflate(-6, -6);
			DrawVerticalBar(graphics, frameRect);
			if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
			{
				m_displayValue.Draw(graphics, m_displayValue.Rectangle, valueText);
			}
			}
			catch 
			{
				// If any drawing step throws, the whole client area is filled with BackColor, so a
				// blank control is shown instead of a half-drawn one.
				brush.Dispose();
				brush = new SolidBrush(this.BackColor);
				graphics.FillRectangle(brush, this.ClientRectangle);
			}
			
			brush.Dispose();
			m_paintBuffer.Flush(false);

			// Restores the defaults; the next OnPaint recomputes both from its own clip rectangle.
			m_repaint = true;	
			m_rcInvalidate = Rectangle.Empty;
		}
#endregion

#region Properties

    /// <summary>
    /// The getter returns the clamped double, boxed. A null assignment returns at once without
    /// invalidating.
    /// </summary>
    public object Value 
	{
        get 
		{
            return m_value;
        }
        set {
			if (value == null)
			{
				return;
			}
			Type type = value.GetType();
			// A one-dimensional array sets the value to the average of its elements; {10, 20, 60}
			// gives 30. Arrays of higher rank change nothing but still invalidate the display.
			if (type.IsArray)
			{
				Array arrayValue = value as Array;
				int iRank = arrayValue.Rank;
				if (iRank == 1)
				{
					// An element that fails to convert, or an empty array (0/0), gives NaN and
					// leaves m_value unchanged, as for a scalar. The average is clamped to the
					// MinValue..MaxValue range like a scalar.
					int iPoints = arrayValue.Length;
					double tempValue = 0.0;
					for (int i=0; i<iPoints; i++)
					{
						try 
						{
							tempValue += (double)System.Convert.ChangeType(arrayValue.GetValue(i), TypeCode.Double, null);
						}
						catch
						{
							tempValue = double.NaN;
							break;
						}
					}
					tempValue /= iPoints;
					if (!double.IsNaN(tempValue))
					{
						m_value = Math.Min(Math.Max(tempValue, (double)m_scale.MinValue), (double)m_scale.MaxValue);
					}
				}
			}
			else
			{
				try 
				{
					// Convert.ChangeType handles numeric types and numeric strings; a string uses
					// the current culture. A failed conversion leaves m_value as it was.
					// Out-of-range results are clamped; with MaxValue 100, an input of 150 is
					// stored as 100.
					m_value = (double)System.Convert.ChangeType(value, TypeCode.Double, null);

					if (m_value < (double)m_scale.MinValue) 
					{
						m_value = (double)m_scale.MinValue;
					}
					if (m_value > (double)m_scale.MaxValue) 
					{
						m_value = (double)m_scale.MaxValue;
					}
				}
				catch
				{
				}
			}
			// The readout copy is refreshed even when a failed conversion kept the old value.
			m_internalValue = m_value;

			// Invalidates exactly the region that OnPaint tests against its clip rectangle, so a
			// value change takes the partial-repaint path. The rectangles come from the last
			// paint.
			m_rcInvalidate = m_barRectangle;
			if (m_displayValue.Visible && m_displayValue.Rectangle != Rectangle.Empty)
			{
				m_rcInvalidate = Rectangle.Union(m_barRectangle, m_displayValue.Rectangle);
			}

			this.Invalidate(m_rcInvalidate);   
		}
    }

        
		/// <summary>
        /// Gets/Sets the border style on the control, ranging from fixed 3D to none.
        /// </summary>
        public BorderStyle BorderStyle 
		{
            get 
			{
                return m_BorderStyle;
            }
            set 
			{
                m_BorderStyle = value;
                Refresh();
            }
        }


		/// <summary>
        /// Gets/Sets the border colour around the control.
        /// </summary>
        public Color BorderColor 
		{
            get 
			{
                return m_BorderColor;
            }
            set 
			{
                m_BorderColor = value;
                Refresh();
            }
        }


		/// <summary>
        /// Gets/Sets the border shadow colour around the control.
        /// </summary>
        public Color BorderShadowColor 
		{
            get 
			{
                return m_BorderShadowColor;
            }
            set 
			{
                m_BorderShadowColor = value;
                Refresh();
            }
        }


		/// <summary>
        /// Gets/Sets the border size around the control.
        /// </summary>
        public short BorderSize 
		{
            get 
			{
                return m_BorderSize;
            }
            // A larger size takes more pixels from every side of the frame on the next full paint.
            set 
			{
                m_BorderSize = value;
                Refresh();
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
				// Passes the new size relative to 9 points; a 12-point font gives a ratio of about
				// 1.33.
				GraphicsHelper.SetFontRatio(base.Font.Size / 9d);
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
				Refresh();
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
				Refresh();
			}
		}

        
		public CaptionPlacement CaptionPlacement 
		{
			get 
			{
				return m_caption.Placement;
			}
			set 
			{
				m_caption.Placement = value;
				Refresh();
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
				Refresh();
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
				Refresh();
			}
		}

        
		public Color DisplayValueColor 
		{
			get 
			{
				return m_displayValue.Color;
			}
			set 
			{
				m_displayValue.Color = value;
				Refresh();
			}
		}

        
		public Font DisplayValueFont 
		{
			get 
			{
				return m_displayValue.Font;
			}
			set 
			{
				m_displayValue.Font = value;
				Refresh();
			}
		}


		public int DisplayValuePrecision 
		{
			get 
			{
				return m_displayValue.Precision;
			}
			set 
			{
				m_displayValue.Precision = value;
				Refresh();
			}
		}


		public bool DisplayValueVisible 
		{
			get 
			{
				return m_displayValue.Visible;
			}
			set 
			{
				m_displayValue.Visible = value;
				Refresh();
			}
		}


		/// <summary>
        /// Gets or Sets the maximum value permitted for the raw analog signal.
        /// </summary>
        public decimal MaxValue 
		{
            get 
			{
                return m_scale.MaxValue;
            }
            // Lowering the maximum below the current value pulls both value copies down to it
            // (value 80, new maximum 50, value becomes 50). Raising it leaves the value alone, and
            // the new maximum is not checked against MinValue.
            set 
			{
                m_scale.MaxValue = value;

                if (m_value > (double)m_scale.MaxValue) 
				{
                    m_value = m_internalValue = (double)m_scale.MaxValue;
                }

                Refresh();
            }
        }


		/// <summary>
        /// Gets or Sets the minimum value permitted for the raw analog signal.
        /// </summary>
        public decimal MinValue 
		{
            get 
			{
                return m_scale.MinValue;
            }
            set 
			{
                // Raising the minimum above the current value lifts both copies up to it; lowering
                // it leaves the value unchanged.
                m_scale.MinValue = value;

                if (m_value < (double)m_scale.MinValue) 
				{
                    m_value = m_internalValue = (double)m_scale.MinValue;
                }

                Refresh();
            }
        }


		/// <summary>
        /// Gets/Sets whether the bar is drawn as filled blocks instead of separate lines.
        /// </summary>
        public bool QuickDrawMode 
		{
            get 
			{
                return m_QuickDrawMode;
            }
            set 
			{
                // Switches the bar between DrawQuickBarV, which uses filled gradient rectangles,
                // and DrawBarV, which uses coloured line stripes.
                m_QuickDrawMode = value;

                Refresh();
            }
        }


		public Font LabelFont 
		{
			get 
			{
				return m_scale.LabelFont;
			}
			set 
			{
				m_scale.LabelFont = value;
				Refresh();
			}
		}

        
		public int LabelPrecision 
		{
			get 
			{
				return m_scale.LabelPrecision;
			}
			set 
			{
				m_scale.LabelPrecision = value;
				Refresh();
			}
		}

        
		public Color TickLabelColor 
		{
			get 
			{
				return m_scale.TickLabelColor;
			}
			set 
			{
				m_scale.TickLabelColor = value;
				Refresh();
			}
		}

        
		public int MajorTickCount 
		{
			get 
			{
				return m_scale.MajorTickCount;
			}
			set 
			{
				m_scale.MajorTickCount = value;
				Refresh();
			}
		}

        
		public int MinorTickCount 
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

		/// <summary>
		/// Defines the gradient colour to use for the background of the control.
		/// </summary>
		public Color BackgroundGradientColor 
		{
			get 
			{
				return m_BackgroundGradientColor;
			}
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

        
		public Color BarColor 
		{
			get 
			{
				return m_barColor;
			}
			set 
			{
				m_barColor = value;
				Refresh();
			}
		}

        
		public Color BarGradientColor 
		{
			get 
			{
				return m_barGradientColor;
			}
			set 
			{
				m_barGradientColor = value;
				Refresh();
			}
		}

        
		public Gradient BarGradient 
		{
			get 
			{
				return m_barGradient;
			}
			set 
			{
				m_barGradient = value;
				Refresh();
			}
		}

        
		public Color BarBackColor 
		{
			get 
			{
				return m_barBackColor;
			}
			set 
			{
				m_barBackColor = value;
				Refresh();
			}
		}

        
		public Color BarBackGradientColor 
		{
			get 
			{
				return m_barBackGradientColor;
			}
			set 
			{
				m_barBackGradientColor = value;
				Refresh();
			}
		}

        
		public Gradient BarBackgroundGradient 
		{
			get 
			{
				return m_barBackgroundGradient;
			}
			set 
			{
				m_barBackgroundGradient = value;
				Refresh();
			}
		}


		public bool LowAlarmEnable 
		{
			get 
			{
				return m_scale.LowAlarmEnable;
			}
			set 
			{
				m_scale.LowAlarmEnable = value;
				Refresh();
			}
		}


		public bool HighAlarmEnable 
		{
			get 
			{
				return m_scale.HighAlarmEnable;
			}
			set 
			{
				m_scale.HighAlarmEnable = value;
				Refresh();
			}
		}


		public double LowAlarmValue 
		{
			get 
			{
				return m_scale.LowAlarmValue;
			}
			set 
			{
				m_scale.LowAlarmValue = value;
				Refresh();
			}
		}


		public double HighAlarmValue 
		{
			get 
			{
				return m_scale.HighAlarmValue;
			}
			set 
			{
				m_scale.HighAlarmValue = value;
				Refresh();
			}
		}


		public Color LowAlarmColor 
		{
			get 
			{
				return m_scale.LowAlarmColor;
			}
			set 
			{
				m_scale.LowAlarmColor = value;
				Refresh();
			}
		}

        
		public Color LowAlarmGradientColor 
		{
			get 
			{
				return m_lowAlarmGradientColor;
			}
			set 
			{
				m_lowAlarmGradientColor = value;
				Refresh();
			}
		}

        
		public Gradient LowAlarmGradient 
		{
			get 
			{
				return m_lowAlarmGradient;
			}
			set 
			{
				m_lowAlarmGradient = value;
				Refresh();
			}
		}

        
		public Color HighAlarmColor 
		{
			get 
			{
				return m_scale.HighAlarmColor;
			}
			set 
			{
				m_scale.HighAlarmColor = value;
				Refresh();
			}
		}

        
		public Color HighAlarmGradientColor 
		{
			get 
			{
				return m_highAlarmGradientColor;
			}
			set 
			{
				m_highAlarmGradientColor = value;
				Refresh();
			}
		}

        
		public Gradient HighAlarmGradient 
		{
			get 
			{
				return m_highAlarmGradient;
			}
			set 
			{
				m_highAlarmGradient = value;
				Refresh();
			}
		}

        
		internal AlarmedLinearScale LinearScale 
		{
			get 
			{
				return m_scale;
			}
			// Replacing the scale does not refresh the control or re-clamp the current value; the
			// new scale is used from the next paint.
			set 
			{
				m_scale = value;
			}
		}

#endregion
		/// <summary>
		/// Calculates a rectangle within the given client rectangle where the caption should be drawn.
		/// </summary>
		/// <param name="g">A Graphics object which is used to measure the size of the caption text.</param>
		/// <param name="clientRectangle">A client rectangle of the control.</param> 
		/// <returns>A rectangle where the caption should be drawn.</returns> 
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle) 
		{
			// The caption is one text line high plus 2 pixels and spans the full frame width.
			SizeF sizeF = GraphicsHelper.GetLabelSize(g, m_caption.Text, m_caption.Font);
			int captionHeight = (int)sizeF.Height + 2;

			Rectangle rectangle = Rectangle.Empty;
			rectangle.X  = clientRectangle.X;
			rectangle.Y  = clientRectangle.Y;
			rectangle.Width = clientRectangle.Width;

			if (m_caption.Placement == CaptionPlacement.Top) 
			{
				rectangle.Offset(0,1);
			}
			else 
			{
				// A bottom caption ends one pixel above the frame's bottom; with a 15-pixel
				// caption and a frame bottom of 199, Y is 199 - 15 - 1 = 183.
				rectangle.Y = clientRectangle.Bottom - captionHeight;
				rectangle.Offset(0,-1);
			}

			rectangle.Height = captionHeight;			
			return rectangle;
		}


		protected string GetDisplayValue(double value) 
		{
			// Builds a format such as "{0:f2}", so with Precision 2 a value of 23.456 reads
			// "23.46". The current culture decides the decimal separator.
			string format = string.Format("0:f{0}", m_displayValue.Precision);
			string formatString = "{"+format+"}";
			return string.Format(formatString, value);
		}


		/// <summary>
		/// Lays out the scale and bar inside drawingRectangle, draws the scale (full repaints
		/// only), the bar background and outline, and the bulb, then fills the bar from m_value.
		/// </summary>
		protected void DrawVerticalBar(Graphics g, Rectangle drawingRectangle) 
		{
			m_scale.Placement = AxisPlacement.Left;

			m_scaleRectangle = drawingRectangle;

			float labelSpacing;
			SizeF labelSize = m_scale.GetMaxLabelSizeF(g);
			if (m_scale.LabelsVisible)
			{
				// With labels, the scale column is 1.1 times the widest label plus half a label
				// height; without labels it is 2 pixels plus half a label height.
				labelSpacing = 1.1f * labelSize.Width;
			}
			else
			{
				labelSpacing = 2.0f;
			}
			m_scaleRectangle.Width = (int)(labelSpacing + 0.5 * labelSize.Height);
			m_scaleRectangle.Inflate(0,-7);

			// reduce is the width left after the scale and a 2-pixel gap; it is the bar's starting
			// width and the bulb's diameter. With a 46-pixel-wide area and a 20-pixel scale,
			// reduce is 24, the scale shifts right 6 and loses 18 pixels of height to make room
			// for the bulb.
			int reduce = drawingRectangle.Width - m_scaleRectangle.Width - 2;
			m_scaleRectangle.Offset(reduce/4,0);
			m_scaleRectangle.Height -= 3 * reduce / 4;

			if (m_repaint)
			{
				m_scale.Draw(g, m_scaleRectangle);
			}

		// The bar sits 2 pixels right of the scale, 5 pixels shorter at each end, and loses three
		// quarters of reduce in height like the scale.
		m_barRectangle = drawingRectangle;
		m_barRectangle.X = m_scaleRectangle.Right + 2;
		m_barRectangle.Width = reduce;
		m_barRectangle.Inflate(0,-5);
		m_barRectangle.Height -= 3 * reduce / 4;
		// Inflate narrows the bar by reduce/4 on each side (24 becomes 12), and the next line puts
		// its left edge back against the scale. The bulb then extends reduce/4 past each side of
		// the bar.
		m_barRectangle.Inflate(-(reduce/4),0);
		m_barRectangle.X = m_scaleRectangle.Right + 2;

            Pen pen = new Pen(m_BorderColor);
			// The bar background is refilled on every paint, including partial ones, which erases
			// the previous fill level before the new one is drawn.
			GradientHelper.FillGradientRectangle(g, m_barRectangle, m_barBackColor, m_barBackGradientColor, m_barBackgroundGradient, this.Site);
            g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Top);
            g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Top, m_barRectangle.Left, m_barRectangle.Bottom);
            pen.Dispose();
            pen = new Pen(m_BorderShadowColor);
            g.DrawLine(pen, m_barRectangle.Left, m_barRectangle.Bottom, m_barRectangle.Right, m_barRectangle.Bottom);
            g.DrawLine(pen, m_barRectangle.Right, m_barRectangle.Top, m_barRectangle.Right, m_barRectangle.Bottom);

		// The bulb's left edge is reduce/4 left of the bar and its top is a quarter of the bar
		// width above the bar's bottom, so the bar appears to rise out of it.
		Rectangle bulbRectangle = new Rectangle(drawingRectangle.X+m_scaleRectangle.Width+2,
			m_barRectangle.Bottom-m_barRectangle.Width/4,
			reduce,
			reduce);

		SolidBrush bulbBrush;
            // The bulb takes the low-alarm colour only when that alarm is enabled and its
            // threshold lies above the scale minimum; otherwise it uses the bar colour.
            if (m_scale.LowAlarmEnable && (double)m_scale.MinValue < m_scale.LowAlarmValue) 
			{
                bulbBrush = new SolidBrush(m_scale.LowAlarmColor);
            } 
			else 
			{
                bulbBrush = new SolidBrush(m_barColor);
            }

            g.FillEllipse(bulbBrush, bulbRectangle);

            pen.Dispose();
            pen = new Pen(m_BorderColor);
            g.DrawEllipse(pen, bulbRectangle);

            if (m_QuickDrawMode) 
			{
                DrawQuickBarV(g, m_barRectangle, m_value);
            } 
			else 
			{
                DrawBarV(g, m_barRectangle, m_value, m_scale.LowAlarmColor, m_scale.HighAlarmColor, m_barColor);
            }
            pen.Dispose();
            bulbBrush.Dispose();
        }

		/// <summary>
		/// Fills the bar upward from its bottom in 3-pixel steps: a 1-pixel line in the zone
		/// colour, then a 1-pixel black line, then a 1-pixel gap that leaves the bar background
		/// showing. Lines are inset 2 pixels from each side.
		/// </summary>
		protected void DrawBarV(Graphics g, Rectangle barRectangle, double value, Color lowColor, Color highColor, Color normalColor) 
		{
            barRectangle.Inflate(0, -2);
            m_barPosition = CalculateBarPosition(value);
            // Alarm thresholds are mapped to screen Y; a larger Y is lower on screen and means a
            // smaller value.
            int lowAlarmPosition  = CalculateBarPosition(m_scale.LowAlarmValue).Y;
            int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).Y;

            Point leftPoint = Point.Empty;
            Point rightPoint = Point.Empty;
            leftPoint.X = barRectangle.Left + 2;
            leftPoint.Y = barRectangle.Bottom;
            rightPoint.X = barRectangle.Right - 2;
            rightPoint.Y = leftPoint.Y;

            Pen spacePen = new Pen(Color.Black);
            Pen normalPen = new Pen(normalColor);
            Pen lowAlarmPen = new Pen(lowColor);
            Pen highAlarmPen = new Pen(highColor);
            // The loop continues while the current line is at or below the fill top, so the last
            // stripe can end up to 2 pixels above it.
            while (leftPoint.Y >= m_barPosition.Y) 
			{
                // The low zone is checked first, so where the low and high zones overlap the low
                // colour is used. Each disabled alarm falls through to the next case.
                if (m_scale.LowAlarmEnable && (leftPoint.Y >= lowAlarmPosition)) 
				{
                    g.DrawLine(lowAlarmPen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 1; rightPoint.Y -= 1;
                    g.DrawLine(spacePen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 2; rightPoint.Y -= 2;
                } 
				else if (m_scale.HighAlarmEnable && (leftPoint.Y <= highAlarmPosition)) 
				{
                    g.DrawLine(highAlarmPen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 1; rightPoint.Y -= 1;
                    g.DrawLine(spacePen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 2; rightPoint.Y -= 2;
                } 
				else 
				{
                    g.DrawLine(normalPen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 1; rightPoint.Y -= 1;
                    g.DrawLine(spacePen, leftPoint.X, leftPoint.Y, rightPoint.X, rightPoint.Y);
                    leftPoint.Y -= 2; rightPoint.Y -= 2;
                }
            }

            spacePen.Dispose();
            normalPen.Dispose();
            lowAlarmPen.Dispose();
            highAlarmPen.Dispose();
        }


		/// <summary>
		/// Fills the bar with up to three stacked gradient rectangles (low zone, normal zone, high
		/// zone) instead of line stripes, choosing the pieces from which alarms are enabled and
		/// where the value lies.
		/// </summary>
		protected void DrawQuickBarV(Graphics g, Rectangle barRectangle, double value) 
		{
            barRectangle.Inflate(0, -2);
            m_barPosition = CalculateBarPosition(value);
            int barPosition = m_barPosition.Y;
            int lowAlarmPosition = CalculateBarPosition(m_scale.LowAlarmValue).Y;
            int highAlarmPosition = CalculateBarPosition(m_scale.HighAlarmValue).Y;

            int left = barRectangle.Left + 2;
            // The fill starts 2 pixels in from the left but reaches the right edge of the inflated
            // bar rectangle.
            int width = barRectangle.Right - left;
            int bottom = barRectangle.Bottom;

            Color normalColor = m_barColor;
            Color lowColor    = m_scale.LowAlarmColor;
            Color highColor   = m_scale.HighAlarmColor;

            // With no alarms enabled, a single normal-colour gradient runs from the value down to
            // 2 pixels below the inflated bottom.
            if (!m_scale.LowAlarmEnable && !m_scale.HighAlarmEnable) 
			{
                Rectangle rc = new Rectangle(left, barPosition, width, bottom - barPosition + 2);
				GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
                return;
            }

            if (m_scale.LowAlarmEnable) 
			{
                // When the value has reached the low threshold, the whole low zone is painted in
                // the low colour, and the part above it is normal up to the value, or normal up to
                // the high threshold with the high colour above that.
                if (value >= m_scale.LowAlarmValue) 
				{
                    {
                        Rectangle rc = new Rectangle(left, lowAlarmPosition, width, bottom - lowAlarmPosition + 2);
						GradientHelper.FillGradientRectangle(g, rc, lowColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
                    }
                    if (value > m_scale.HighAlarmValue) 
					{
                        if (m_scale.HighAlarmEnable) 
						{
							Rectangle rc = new Rectangle(left, highAlarmPosition, width, lowAlarmPosition-highAlarmPosition);
							GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
							rc = new Rectangle(left, barPosition, width, highAlarmPosition - barPosition);
							GradientHelper.FillGradientRectangle(g, rc, highColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
                        } 
						else 
						{
							Rectangle rc = new Rectangle(left, barPosition, width, lowAlarmPosition - barPosition);
							GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
                        }
                    } 
					else 
					{
						Rectangle rc = new Rectangle(left, barPosition, width, lowAlarmPosition - barPosition);
						GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
                    }
                } 
				else 
				{
					// Below the low threshold the entire fill takes the low-alarm colour.
					Rectangle rc = new Rectangle(left, barPosition, width, bottom - barPosition + 2);
					GradientHelper.FillGradientRectangle(g, rc, lowColor, m_lowAlarmGradientColor, m_lowAlarmGradient, this.Site);
                }
            }
            else 
			{
                // With only the high alarm enabled, the part up to the high threshold is normal
                // and the part above it takes the high colour; a value at or below the threshold
                // is all normal.
                if (value > m_scale.HighAlarmValue) 
				{
					Rectangle rc = new Rectangle(left, highAlarmPosition, width, bottom - highAlarmPosition);
					GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
					rc = new Rectangle(left, barPosition, width, highAlarmPosition - barPosition);
					GradientHelper.FillGradientRectangle(g, rc, highColor, m_highAlarmGradientColor, m_highAlarmGradient, this.Site);
                } 
				else 
				{
					Rectangle rc = new Rectangle(left, barPosition, width, bottom - barPosition + 2);
					GradientHelper.FillGradientRectangle(g, rc, normalColor, m_barGradientColor, m_barGradient, this.Site);
                }
            }
        }


		protected void DrawDisplayValue(Graphics g, Rectangle rc) 
		{
			Rectangle rectangle = Rectangle.Empty;
		}

		/// <summary>
		/// The readout strip is one text line plus 2 pixels high and sits at the bottom of
		/// clientRectangle. When a bottom caption is visible it is placed directly above the
		/// caption's top, which is one pixel higher than the frame's bottom after OnPaint removes
		/// the caption height.
		/// </summary>
		protected Rectangle CalculateValueRectangle(Graphics g, Rectangle clientRectangle, Rectangle captionRectangle, string value) 
		{
			Rectangle rectangle = Rectangle.Empty;

			SizeF sizeF = GraphicsHelper.GetLabelSize(g, value, m_displayValue.Font);
			int displayHeight = (int)sizeF.Height + 2;

			rectangle.X  = clientRectangle.X;
			rectangle.Y  = clientRectangle.Bottom - displayHeight;
			rectangle.Width = clientRectangle.Width;
			rectangle.Height = displayHeight;

			if (m_caption.Visible && (captionRectangle != Rectangle.Empty) && (m_caption.Placement == CaptionPlacement.Bottom)) 
			{
				rectangle.Y = captionRectangle.Top - displayHeight;
			}
			return rectangle;
		}

		/// <summary>
		/// Maps a value linearly onto the scale rectangle's vertical span, not the bar's, and
		/// returns the bar's horizontal centre with that Y. With a range of 0..100 and a scale from
		/// Y 20 to 170, the value 30 gives 170 - 0.3 × 150 = 125.
		/// </summary>
		protected Point CalculateBarPosition(double barValue) 
		{
			double minValue = (double)m_scale.MinValue;
			double maxValue = (double)m_scale.MaxValue;

			double fraction;
			// A zero-width range maps every value to the scale bottom instead of dividing by zero.
			if ((maxValue - minValue) != 0)
			{
				fraction = (barValue - minValue) / (maxValue - minValue);
			}
			else
			{
				fraction = 0;
			}

			// Values outside the range, such as alarm thresholds set past MinValue or MaxValue,
			// give positions above or below the scale rectangle; the int cast truncates toward
			// zero.
			double barPosition = m_scaleRectangle.Bottom -	fraction * (m_scaleRectangle.Bottom - m_scaleRectangle.Top);

			Point point = Point.Empty;
			point.X = (m_barRectangle.Left + m_barRectangle.Right) / 2;
			point.Y = (int)barPosition;

			return point;
		}
	}
}
