/*
 * Draws an alarm-aware round dial onto a caller's Graphics. Draw sizes a face rectangle from the
 * given bounds and paints either a colour-keyed image or a filled ellipse with an optional border.
 * It then draws the alarm bands, minor ticks, major ticks and labels, each over the last. Ticks,
 * bands and labels all step clockwise from m_minAngle across m_range, which the full constructor
 * derives from the start and stop positions. Draw caches the centre and radii it computes for the
 * internal properties, and settings are plain fields read at draw time, so changes show on the
 * next Draw.
 */
namespace Dratalin.HMI
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Collections;

	public class AlarmedCircularScale : CircularScale
	{
		private bool m_bLowAlarmEnable;
		private bool m_bHighAlarmEnable;
		private double m_lowAlarmValue;
		private double m_highAlarmValue;
		private Color m_lowAlarmColor;
		private Color m_highAlarmColor;

		private Color m_TickLabelColor = Color.Black;
		private Color m_majorTickColor;
		private Color m_minorTickColor;
		/// <summary>
		/// Centre, scale radius and tick radius are recomputed by each Draw call, and hold
		/// Point.Empty and 0 until the first one.
		/// </summary>
		private Point m_centerPoint;
		private int m_radius;
		private int m_tickRadius;
		/// <summary>
		/// When non-null, Draw paints this image instead of the back-colour fill and border, so
		/// m_UseBackColorOnMeterFace and m_MeterFaceBorder only matter while it is null.
		/// </summary>
		private System.Drawing.Image m_MeterFaceImage;
		private Color m_MeterFaceTransparentColor = Color.White;
		private bool m_UseBackColorOnMeterFace = true;
		/// <summary>
		/// Starts at Line, unlike default(MeterFaceBorder), which is None.
		/// </summary>
		private MeterFaceBorder m_MeterFaceBorder = MeterFaceBorder.Line;
		private bool m_MajorTicksVisible = true; 


		public AlarmedCircularScale()
		{
			m_minorTickColor = Color.Black;
			m_majorTickColor = Color.Black;

			m_lowAlarmColor  = Color.Blue;
			m_highAlarmColor = Color.Red;

			m_centerPoint	 = Point.Empty;

			m_bLowAlarmEnable = false; 
			m_bHighAlarmEnable = false; 
			m_lowAlarmValue   = 2.5;	
			m_highAlarmValue  = 7.5;	
		}

		public AlarmedCircularScale( decimal minValue,
									 decimal maxValue, 
									 int majorTickCount, 
									 int minorTickCount,
									 Font	labelFont,
									 int	precision,
									 int startPosition,
									 int stopPosition, 
									 Color majorTickColor,
									 Color minorTickColor,
									 bool lowAlarmEnable,
									 bool highAlarmEnable,
									 double lowAlarmValue,
									 double highAlarmValue,
									 Color lowAlarmColor,
									 Color highAlarmColor
		)
		{
			m_minValue         = minValue;
			m_maxValue         = maxValue;
			// The stored count is two more than the argument, so passing 3 yields 5 major ticks, 5
			// labels and 4 angle steps in every draw routine.
			m_majorTickCount   = majorTickCount + 2;
			m_minorTickCount   = minorTickCount;
			m_startPosition	   = startPosition;
			m_stopPosition	   = stopPosition;
			m_majorTickColor   = majorTickColor;
			m_minorTickColor   = minorTickColor;
			m_bLowAlarmEnable  = lowAlarmEnable;
			m_bHighAlarmEnable = highAlarmEnable;
			m_lowAlarmValue    = lowAlarmValue;
			m_highAlarmValue   = highAlarmValue;
			m_lowAlarmColor	   = lowAlarmColor;
			m_highAlarmColor   = highAlarmColor;

			// Each position step is 30 degrees, and subtracting 90 puts position 0 straight up in
			// FillArc's screen convention; position 8 gives 150 and position 4 gives 30.
			m_minAngle		   = (30.0f*m_startPosition - 90.0f);
			m_maxAngle         = (30.0f*m_stopPosition - 90.0f);
			// The clockwise sweep from the start to the stop angle: 150 to 30 above gives 240 and
			// -90 to 0 (top to right) gives 90; equal positions give a full 360.
			m_range			   = 360.0f - ((m_minAngle - m_maxAngle + 360.0f) % 360.0f);

			m_font			   = labelFont;
			m_labelPrecision   = precision;

			m_defaultLabels    = new ArrayList(m_majorTickCount);
			m_customLabels     = new ArrayList(m_majorTickCount);

			m_labelFormat      = LabelFormat.Default;
			UpdateLabels();
		}


		/// <summary>
		/// Only rc's width sets the radii, so rc is expected to be square. The radius argument goes
		/// only to DrawLabels, color is the border colour and BackColor the face fill.
		/// </summary>
		public bool Draw( Graphics g, int radius, Rectangle rc, Color color, Color BackColor )
		{
			int labelSpace	  = (int)(GetMaxLabelSize(g)/2f);
			Rectangle rcInflated = rc;
			rcInflated.Inflate(-labelSpace,-labelSpace);
			int tickSpace	  = (int)(0.1 * rc.Width );

			rcInflated.Inflate(-(tickSpace/4), -(tickSpace/4));

			// For rc 200 wide with labelSpace 10: shrink to 180, tickSpace = 20, shrink by 5 to
			// 170, so m_tickRadius is 85 and m_radius is (int)63.75 = 63.
			m_tickRadius      = rcInflated.Width/2;
			m_radius		  = (int)(0.75*m_tickRadius);

			m_centerPoint.X	   = rcInflated.X + rcInflated.Width/2;
			m_centerPoint.Y	   = rcInflated.Y + rcInflated.Height/2;
			
			if(m_MeterFaceImage != null) 
			{
				DrawMeterImage(g, m_centerPoint);
			}
			else 
			{
				// Draw Background
				if(m_UseBackColorOnMeterFace) 
				{
					// Draw Background
					SolidBrush faceBrush = new SolidBrush( BackColor );
					g.FillEllipse( faceBrush, rcInflated);
					faceBrush.Dispose();
				}

				// Draw Border
				if(m_MeterFaceBorder == MeterFaceBorder.Line) 
				{
					Pen borderPen = new Pen( color, 2 );
					g.DrawEllipse( borderPen, rcInflated);
					borderPen.Dispose();
				}
			}

			// Draw Alarms
			DrawAlarms( g, 0.75*m_tickRadius + tickSpace/2, rcInflated, m_centerPoint, tickSpace/2 );
		
			// Draw Minor Ticks
			if( m_minorTickCount > 0)
				DrawMinorTicks( g, m_tickRadius, rcInflated, m_centerPoint, tickSpace/2 );

			// Draw Major ticks
 			if(m_MajorTicksVisible) 
			{
				// Minor ticks and alarm bands both span from 0.75 * m_tickRadius to tickSpace/2
				// beyond it. Major ticks start there but reach a full tickSpace out, and because
				// they are drawn later they cover both.
				DrawMajorTicks( g, m_tickRadius, rcInflated, m_centerPoint, tickSpace );
			}

			Rectangle rc2 = rc;
			rc2.Inflate(-labelSpace, -labelSpace);
			DrawLabels( g, radius, m_centerPoint, rc2 );

			return true;
		}

		/// <summary>
		/// Draws the image at its own pixel size centred on Center, with no scaling to the dial;
		/// pixels exactly matching m_MeterFaceTransparentColor are left out by the colour key.
		/// </summary>
		protected void DrawMeterImage(Graphics g, Point Center) 
		{
			ImageAttributes imgattr = new ImageAttributes();
			
			// Set ColorKey to the transparent Color
			imgattr.SetColorKey(m_MeterFaceTransparentColor, m_MeterFaceTransparentColor);

			int destX = Center.X - (m_MeterFaceImage.Width/2);
			int destY = Center.Y - (m_MeterFaceImage.Height/2);
			
			Rectangle destRect = new Rectangle(destX, destY, m_MeterFaceImage.Width, m_MeterFaceImage.Height);
			g.DrawImage(m_MeterFaceImage, destRect, 0, 0, m_MeterFaceImage.Width, m_MeterFaceImage.Height, GraphicsUnit.Pixel, imgattr);
			imgattr.Dispose();
		}

		protected void DrawMinorTicks( Graphics g, int radius, Rectangle rc, Point centerPoint, int tickLength )
		{
			float scaleRadius = 0.75f * radius;
		
			// One tick per minor slot across every major interval, plus a closing tick. With 5
			// major and 4 minor ticks that is 5 * 4 + 1 = 21, spaced m_range/20, so every fifth
			// tick lands on a major tick.
			int totalMinorTicks = (m_minorTickCount+1)*(m_majorTickCount-1)+1;
			float angle       = m_minAngle;
			float   angleInc    = m_range/(totalMinorTicks-1);

			Pen tickPen = new Pen( m_minorTickColor );

			for(int i=0;i<totalMinorTicks;i++)
			{
				Point inner = CalculatePointOnScale( scaleRadius, angle, centerPoint );
				Point outer = CalculatePointOnScale( scaleRadius + tickLength, angle, centerPoint );
				g.DrawLine( tickPen, inner.X, inner.Y, outer.X, outer.Y );
				angle += angleInc;
			}
			tickPen.Dispose();
		}

		protected void DrawMajorTicks( Graphics g, int radius, Rectangle rc, Point centerPoint, int tickLength)
		{
			float scaleRadius = 0.75f * radius;
		
			float angle       = m_minAngle;
			float   angInc      = m_range/(m_majorTickCount-1);

			Pen tickPen = new Pen( m_majorTickColor );

			for(int i=0;i<m_majorTickCount;i++)
			{
				Point inner = CalculatePointOnScale( scaleRadius, angle, centerPoint );
				Point outer = CalculatePointOnScale( scaleRadius + tickLength, angle, centerPoint );
				g.DrawLine( tickPen, inner.X, inner.Y, outer.X, outer.Y );
				angle += angInc;
			}
			tickPen.Dispose();
		}

		/// <summary>
		/// Draws one label per major tick at the same angles DrawMajorTicks uses, always taken from
		/// m_defaultLabels; an empty list draws nothing.
		/// </summary>
		protected override void DrawLabels(  Graphics g, int radius, Point centerPoint, Rectangle rc )
		{
			if(m_defaultLabels.Count > 0)
			{
				float scaleRadius = radius;
				Rectangle r       = Rectangle.Empty;

				float angInc      = m_range/(m_majorTickCount-1);
				float angle       = m_minAngle;

				Point  labelPos;
				SizeF  size        = GetMaxLabelSizeF(g);
				// For a widest label of 40 the clipping width is 44. A 20-wide label is centred 12
				// inside the radius and the widest label 2 inside, so the inner edges of both sit
				// 22 inside, measured horizontally.
				float  clipping	   = size.Width * 1.1f;

				SolidBrush brush   = new SolidBrush( m_TickLabelColor );

				for(int i=0;i<m_majorTickCount;i++)
				{					
					// Requires m_defaultLabels to hold at least m_majorTickCount entries, each a
					// TickLabel.
					TickLabel tl = (TickLabel)m_defaultLabels[i];
					string txt = tl.Label;

					size.Width  = GraphicsHelper.GetLabelSize( g, txt, m_font ).Width;

					labelPos    = CalculatePointOnScale( (scaleRadius-((clipping-size.Width)/2f)), angle, centerPoint );
					r.X         =  (int)(labelPos.X - size.Width /2f);
					r.Y         =  (int)(labelPos.Y - size.Height /2);
					r.Width     =  (int)(size.Width);
					r.Height    =  (int)(size.Height);
					
					GraphicsHelper.DrawStringCenter( g, brush, r, txt , m_font );
					angle += angInc;
				}

				brush.Dispose();
			}
		}

		/// <summary>
		/// The low band runs from m_minAngle up to the low value, and the high band from the high
		/// value to m_maxAngle. Low needs low &lt; high and low &gt; min; high needs high &gt; low
		/// and high &lt; max. Each check compares against the other threshold even when that alarm
		/// is disabled, so a disabled low of 8 hides an enabled high of 7.5.
		/// </summary>
		protected virtual void DrawAlarms( Graphics g, double radius, Rectangle rc, Point centerPoint, int tickLength )
		{
			// lowAlarm
			if(m_bLowAlarmEnable && (m_lowAlarmValue < m_highAlarmValue) && 
				(m_lowAlarmValue >( double) m_minValue))
			{
				// Fraction of the value span: with min 0, max 10 and low 2.5 it is 0.25, so over a
				// 240 range the band sweeps 60 degrees.
				float percent = (float)Math.Abs(
					(m_lowAlarmValue - ( double) m_minValue)/
					((double) (m_maxValue - m_minValue)));
			
				float angle = m_minAngle + percent * m_range;

				SolidBrush alarmBrush = new SolidBrush( m_lowAlarmColor );

				float importantAngleSpace = angle - m_minAngle;

				if(importantAngleSpace < 0)
					importantAngleSpace +=360.0f;

				int estimatedTickVisible = (int)(percent * (double) m_majorTickCount);
				// Uses at least 11 polygon points, and more for wider bands or denser minor ticks;
				// with percent 0.25, 5 major and 4 minor ticks this gives max(11, 25, 1 * 4) = 25.
				int pointCount = (int)Math.Max( Math.Max( 11.0f, 100 * percent ), estimatedTickVisible * m_minorTickCount );

				FillArc( g, alarmBrush, centerPoint, m_minAngle, importantAngleSpace, tickLength, radius, pointCount );
				alarmBrush.Dispose();
			}
			// highAlarm
			if(m_bHighAlarmEnable && ( m_highAlarmValue > m_lowAlarmValue) && (m_highAlarmValue < (double) m_maxValue))
			{
				float percent = (float)Math.Abs(
					(m_highAlarmValue - (double) m_minValue)/
					((double) (m_maxValue - m_minValue)));
			
				float angle = m_minAngle + percent * m_range;

				SolidBrush alarmBrush = new SolidBrush( m_highAlarmColor );

				// Find out what percentage of free space is being stolen by this high alarm
				float importantAngleSpace = m_maxAngle - angle;

				// Wraps the sweep when the arc crosses the 360 seam. With m_minAngle 150, range
				// 240 and a high of 7.5 out of 10, the alarm sits at 330, and 30 - 330 = -300
				// becomes 60.
				if(importantAngleSpace < 0)
					importantAngleSpace +=360.0f;

				// Find out what percentage of major tick space is being stolen by this high alarm
				float percentTickSpace = ((1.0f - percent) * m_majorTickCount );
				
				int pointCount = (int)Math.Max( Math.Max( 11.0f, 100 * (1.0f - percent) ), percentTickSpace*m_minorTickCount );

				FillArc( g, alarmBrush, centerPoint, angle, importantAngleSpace, tickLength, radius, pointCount );
				alarmBrush.Dispose();
			}
		}

		/// <param name="points">The more points, the smoother the surface will be drawn</param>
		internal static void FillArc( Graphics g, SolidBrush brush, Point center, double startAngle, double sweepAngle, 
										   double width, double radius, int points )
		{
			// Fills a ring segment as one polygon. The first points entries trace the outer arc
			// forward from startAngle, and the rest trace the inner arc, at radius - width, back
			// again, so the outline closes without crossing. Angles are in degrees, with 0 along
			// +X, growing clockwise on screen because Y increases downward.
			Point[] pts = new Point[points*2];
			// points must be at least 2 for a finite step; points - 1 steps put the last outer
			// point exactly on startAngle + sweepAngle.
			double step = sweepAngle / (points-1);
			double angleToRadians = Math.PI/180;

			double angle = startAngle;

			// outer radius
			for(int i=0;i<points;i++)
			{
				pts[i].X = (int)( center.X + ( Math.Cos( angle * angleToRadians ) * radius ) );
				pts[i].Y = (int)( center.Y + ( Math.Sin( angle * angleToRadians ) * radius ) );
				angle += step;
			}

			angle = startAngle + sweepAngle;
			radius -= width;

			// inner radius
			for(int i=points;i<2*points;i++)
			{
				pts[i].X = (int)( center.X + ( Math.Cos( angle * angleToRadians ) * radius ) );
				pts[i].Y = (int)( center.Y + ( Math.Sin( angle * angleToRadians ) * radius ) );
				angle -= step;
			}

			g.FillPolygon( brush, pts );		
		}

		internal override string[] GetNames()
		{
			// Builds a new array on every call, so a caller that edits the result cannot affect
			// later calls.
			return new string[] 
			{
				"MinValue",
				"MaxValue",
				"StartPosition",
				"StopPosition",
				"MajorTickCount",
				"MinorTickCount",
				"MajorTickColor",
				"MinorTickColor",
				"LowAlarmEnable",
				"LowAlarmValue",
				"LowAlarmColor",
				"HighAlarmEnable",
				"HighAlarmValue",
				"HighAlarmColor",
				"LabelPrecision",
				"LabelFont"
			};
		}

		#region Properties
		public override int MinorTickCount
		{
			get 
			{
				return m_minorTickCount;
			}
			set	
			{
				m_minorTickCount = value;
			}
		}

		public bool LowAlarmEnable
		{
			get 
			{
				return m_bLowAlarmEnable;
			}
			set	
			{
				m_bLowAlarmEnable = value;
			}
		}

		public bool HighAlarmEnable
		{
			get 
			{
				return m_bHighAlarmEnable;
			}
			set	
			{
				m_bHighAlarmEnable = value;
			}
		}

		public double LowAlarmValue
		{
			get 
			{
				return m_lowAlarmValue;
			}
			set	
			{
				// Accepted without checks; DrawAlarms applies its own conditions at draw time, so,
				// for example, a low value at or below m_minValue draws no band.
				m_lowAlarmValue = value;
			}
		}

		public double HighAlarmValue
		{
			get 
			{
				return m_highAlarmValue;
			}
			set	
			{
				m_highAlarmValue = value;
			}
		}

		public Color LowAlarmColor
		{
			get 
			{
				return m_lowAlarmColor;
			}
			set	
			{
				m_lowAlarmColor = value;
			}
		}

		public Color HighAlarmColor
		{
			get 
			{
				return m_highAlarmColor;
			}
			set	
			{
				m_highAlarmColor = value;
			}
		}

		public Color MinorTickColor
		{
			get 
			{
				return m_minorTickColor;
			}
			set	
			{
				m_minorTickColor = value;
			}
		}

		public Color MajorTickColor
		{
			get 
			{
				return m_majorTickColor;
			}
			set	
			{
				m_majorTickColor = value;
			}
		}

		public Color TickLabelColor
		{
			get 
			{
				return m_TickLabelColor;
			}
			set	
			{
				m_TickLabelColor = value;
			}
		}

		internal Point CenterPoint
		{
			get 
			{
				return m_centerPoint;
			}
		}

		internal int Radius
		{
			get 
			{
				return m_radius;
			}
		}

		internal int TickRadius
		{
			get 
			{
				return m_tickRadius;
			}
		}

		internal Image MeterFaceImage
		{
			get 
			{
				return m_MeterFaceImage;
			}
			set 
			{
				m_MeterFaceImage = value;
			}
		}
		
		internal Color MeterFaceTransparentColor
		{
			get 
			{
				return m_MeterFaceTransparentColor;
			}
			set 
			{
				m_MeterFaceTransparentColor = value;
			}
		}
		
		internal bool UseBackColorOnMeterFace 
		{
			get 
			{
				return m_UseBackColorOnMeterFace;
			}
			set
			{
				m_UseBackColorOnMeterFace = value;
			}
		}

		internal MeterFaceBorder MeterFaceBorder
		{
			get 
			{
				return m_MeterFaceBorder;
			}
			set 
			{
				m_MeterFaceBorder = value;
			}
		}
		
		internal bool MajorTicksVisible
		{
			get 
			{
				return m_MajorTicksVisible;
			}
			set 
			{
				m_MajorTicksVisible = value;
			}
		}


		#endregion
	}

}
