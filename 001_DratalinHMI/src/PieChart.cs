/*
 * A Windows Forms control that paints a pie chart into an off-screen PaintBuffer bitmap: it draws
 * the background gradient, then an optional border, an optional caption, and finally DrawChart in
 * whatever rectangle remains. OnResize discards the cached bitmap, and OnPaint then rebuilds it at
 * the new size. Mouse clicks are hit-tested against m_PieCenter, m_Radius and the cumulative end
 * angles in m_SliceAngles to set SliceIndex and raise SliceClicked. Most appearance setters store
 * the value and call Refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Dratalin.HMI
{
	public partial class PieChart : Control
	{
		private System.ComponentModel.Container components = null;

		#region Declarations
		protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
		protected Color       m_BorderColor = Color.Black;
		protected Color       m_BorderShadowColor = Color.LightGray;
		protected short       m_BorderSize = 1;
		protected Rectangle   m_ChartRectangle = Rectangle.Empty;

		/// <summary>
		/// Eight default slice colours, matched by eight empty data labels.
		/// </summary>
		protected Color[] m_SliceColors = new Color[] { Color.Red, Color.RoyalBlue, Color.Purple, Color.Turquoise, Color.Magenta, Color.Aqua, Color.CadetBlue, Color.LightSlateGray };
		protected string[] m_DataLabels = new string[] { "", "", "", "", "", "", "", "" };
		protected double[] m_values;

		protected Caption m_caption;
		protected Font m_LabelFont;
		protected Color m_LabelColor = Color.Black;
		/// <summary>
		/// m_SliceIndex stays -1 until a click lands inside the pie; m_sizeInit controls whether
		/// the first paint forces a 150x150 size.
		/// </summary>
		protected bool m_ShowDataLabels;
		protected bool m_ShowPercentValues = true;
		protected bool m_ShowValues;
		protected int  m_SliceIndex = -1;
		protected bool m_sizeInit = false;
		protected Point m_PieCenter = Point.Empty;
		/// <summary>
		/// Read by OnMouseDown as ascending end angles in degrees (0–360), one per slice; m_Radius
		/// and m_PieCenter define the clickable circle.
		/// </summary>
		protected double[] m_SliceAngles;
		protected double m_Radius = 0;

		internal PaintBuffer m_paintBuffer;
		protected Bitmap     m_bitmap;

		protected Color m_BackgroundGradientColor = Color.White;
		protected Gradient m_BackgroundGradient;
		#endregion

		#region Ctor/Dtor
		public PieChart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_caption = new Caption();
			m_caption.Visible = false;
			m_caption.Placement = CaptionPlacement.Top;
			m_caption.Text = "Pie Chart";
			m_LabelFont = new Font("Arial", 8.0f, FontStyle.Regular);
			Message.Show();
		}

		protected override  void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (m_bitmap != null) m_bitmap.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Events
		/// <summary>
		/// Any size other than 200x200 counts as a deliberate size, so OnPaint will not reset it to
		/// 150x150.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (this.Height != 200 || this.Width != 200)
				m_sizeInit = true;
			// Dropping the bitmap makes the next OnPaint allocate one that matches the new client
			// size.
			if (m_bitmap != null) m_bitmap.Dispose();
			m_bitmap = null;
			base.OnResize(e);
			// Enforces a 20x20 minimum; setting Height or Width to a new value fires OnResize
			// again.
			this.Height = Math.Max(this.Height, 20);
			this.Width = Math.Max(this.Width, 20);
			this.Refresh();
		}

		/// <summary>
		/// OnPaint fills the whole client area through the buffer, so no separate background erase
		/// is done.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//Thats right. Don't do a thing!
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!m_sizeInit) 
			{
				this.Size = new System.Drawing.Size(150, 150);
				m_sizeInit = true;
			}

			Rectangle ClientRend = this.ClientRectangle;

			// The first paint creates the buffer; after a resize the bitmap is null and the buffer
			// is set up again at the new size; otherwise the existing bitmap is reused.
			if (m_paintBuffer == null) 
			{
				m_paintBuffer = new PaintBuffer(e, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			if (m_bitmap == null) 
			{
				m_paintBuffer.Init(e.Graphics, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			} 
			else 
			{
				m_paintBuffer.Init(e, ClientRectangle, m_bitmap);
			}
			Graphics g = m_paintBuffer.Graphics;

			SolidBrush br = new SolidBrush(this.BackColor);

			try 
			{
				GradientHelper.FillGradientRectangle(g, ClientRend, this.BackColor, m_BackgroundGradientColor, m_BackgroundGradient, this.Site);
				Rectangle r = ClientRend;
				Rectangle rc = ClientRend;
				if (m_BorderStyle != BorderStyle.None) 
				{
					br.Dispose();
					br = new SolidBrush(m_BorderColor);
					// Top and left edges use the border colour; bottom and right use the shadow
					// colour only for Fixed3D, otherwise the border colour.
					g.FillRectangle(br, r.Left, r.Top, r.Width, m_BorderSize);
					g.FillRectangle(br, r.Left, r.Top, m_BorderSize, r.Height);

					if (m_BorderStyle == BorderStyle.Fixed3D) 
					{
						br.Dispose();
						br = new SolidBrush(m_BorderShadowColor);
					}
					g.FillRectangle(br, r.Left, r.Bottom - m_BorderSize, r.Width, m_BorderSize);
					// The right edge starts below the top strip, e.g. a 150x150 control with
					// BorderSize 1 leaves a 148x148 chart area at (1,1).
					g.FillRectangle(br, r.Right - m_BorderSize, r.Top + m_BorderSize, m_BorderSize, r.Height - m_BorderSize);
					rc.Inflate(-m_BorderSize, -m_BorderSize);
				}

				m_ChartRectangle = rc;

				if (m_caption.Visible) 
				{
					m_caption.Rectangle = CalculateCaptionRectangle(g, rc);
					m_caption.Draw(g, m_caption.Rectangle);
					// The caption's height is taken out of the chart area, and for top placement
					// the area also moves down by that height.
					m_ChartRectangle.Height -= m_caption.Rectangle.Height;
					if (m_caption.Placement == CaptionPlacement.Top) 
					{
						m_ChartRectangle.Offset(0, m_caption.Rectangle.Height);
					}
				}

				DrawChart(g, m_ChartRectangle);
			} 
			catch 
			{
				br.Dispose();
				br = new SolidBrush(this.BackColor);
				g.FillRectangle(br, ClientRectangle);
			}

			br.Dispose();

			m_paintBuffer.Flush(false);
		}

		/// <summary>
		/// Only the first click inside the circle selects a slice: the first slice whose end angle
		/// exceeds the click angle wins, e.g. angles {90, 200, 360} and a click at 150° give index
		/// 1. If no angle exceeds the click angle, the index keeps its old value.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_PieCenter != Point.Empty) 
			{
				Point Pt = new Point(e.X, e.Y); //Mouse Position
				if (GetLength(Pt, m_PieCenter) < m_Radius) 
				{
					if (m_SliceAngles != null) 
					{
						double Angle = GetAngle(Pt, m_PieCenter);
						for (int i = 0; i < m_SliceAngles.Length; i++) 
						{
							if (Angle < m_SliceAngles[i]) 
							{
								m_SliceIndex = i;
								break;
							}
						}
					} 
					else 
					{
						// No slice angles means a single slice, so index 0 is selected.
						m_SliceIndex = 0;
					}
					if (SliceClicked != null) SliceClicked(this, new EventArgs());
				}
			}
			base.OnMouseDown (e);
		}

		public event EventHandler SliceClicked;
		#endregion
		
		#region Public Properties
		public double[] Values 
		{
			get 
			{
				return m_values;
			}
			set 
			{
				// A null value is ignored, and only the chart rectangle is invalidated, not the
				// caption or border.
				if (value != null) 
				{
					m_values = value;
					Invalidate(m_ChartRectangle);
				}
			}
		}

		[Category("Appearance")]
		public Color BackgroundGradientColor
		{
			get { return m_BackgroundGradientColor; }
			set { m_BackgroundGradientColor = value; Refresh(); }
		}
		[Category("Appearance")]
		public Gradient BackgroundGradient
		{
			get { return m_BackgroundGradient; }
			set { m_BackgroundGradient = value; Refresh(); }
		}
		[Category("Appearance")]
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

		[Category("Appearance")]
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

		[Category("Appearance")]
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

		[Category("Appearance")]
		public short BorderSize 
		{
			get 
			{
				return m_BorderSize;
			}
			set 
			{
				m_BorderSize = value;
				Refresh();
			}
		}
		
		[Category("Appearance")]
		public override  Font Font 
		{
			get 
			{
				return base.Font;
			}
			set 
			{
				base.Font = value;
				// Sets a static ratio in GraphicsHelper, shared by every user of that class, e.g.
				// 12 pt gives 12/9 ≈ 1.33, so scaled text is drawn at 1.33 times its font size.
				GraphicsHelper.SetFontRatio(base.Font.Size / 9.0);
			}
		}

		[Category("Caption")]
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
		[Category("Caption")]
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
		[Category("Caption")]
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
		[Category("Caption")]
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
		[Category("Caption")]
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
		[Category("Label")]
		public Font LabelFont 
		{
			get 
			{
				return m_LabelFont;
			}
			set 
			{
				m_LabelFont = value;
				Refresh();
			}
		}
		[Category("Label")]
		public Color LabelColor 
		{
			get 
			{
				return m_LabelColor;
			}
			set 
			{
				m_LabelColor = value;
				Refresh();
			}
		}

		[Category("Appearance")]
		public Color[] SliceColors 
		{
			get 
			{
				return m_SliceColors;
			}
			set 
			{
				m_SliceColors = value;
				Refresh();
			}
		}

		[Category("")]
		public string[] DataLabels 
		{
			get 
			{
				return m_DataLabels;
			}
			set 
			{
				m_DataLabels = value;
				Refresh();
			}
		}

		[Category("Label")]
		public bool ShowDataLabels 
		{
			get 
			{
				return m_ShowDataLabels;
			}
			set 
			{
				m_ShowDataLabels = value;
				Refresh();
			}
		}

		[Category("Label")]
		public bool ShowPercentValues 
		{
			get 
			{
				return m_ShowPercentValues;
			}
			set 
			{
				m_ShowPercentValues = value;
				Refresh();
			}
		}

		[Category("Label")]
		public bool ShowValues 
		{
			get 
			{
				return m_ShowValues;
			}
			set 
			{
				m_ShowValues = value;
				Refresh();
			}
		}

		[Category("")]
		public int SliceIndex 
		{
			get 
			{
				return m_SliceIndex;
			}
		}
		#endregion
		
		#region Helpers
		/// <summary>
		/// Height is the measured text height truncated plus 2 (e.g. 13.6 gives 15); the box sits 1
		/// px inside the top or bottom edge of the given rectangle.
		/// </summary>
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle) 
		{
			SizeF Size = GraphicsHelper.GetLabelSize(g, m_caption.Text, m_caption.Font);
			int iHeight = (int) Size.Height + 2;

			Rectangle ret = Rectangle.Empty;
			ret.X = clientRectangle.X;
			ret.Y = clientRectangle.Y; 
			ret.Width = clientRectangle.Width; 
			if (m_caption.Placement == CaptionPlacement.Top) 
			{
				ret.Offset(0, 1);
			} 
			else 
			{
				ret.Y = clientRectangle.Bottom - iHeight;
				ret.Offset(0, -1);
			}
			ret.Height = iHeight;
			return ret;
		}

		/// <summary>
		/// Approximates the arc with count points from start to start + sweep in degrees, plus the
		/// centre, e.g. count 3, start 0, sweep 90 gives points at 0°, 45° and 90°. count must be
		/// at least 2 to give a finite step.
		/// </summary>
		protected void FillSlice(Graphics g, SolidBrush brush, Pen pen, Point center, int radius, double start, double sweep, int count) 
		{
			Point[] arc = new Point[count + 1];
			double delta = sweep / (count - 1);
			double toRadians = Math.PI / 180;
			for (int i = 0; i < count; i++) 
			{
				arc[i].X = (int)(center.X + Math.Cos(start * toRadians) * radius);
				arc[i].Y = (int)(center.Y + Math.Sin(start * toRadians) * radius);
				start += delta;
			}
			arc[count] = center;
			g.FillPolygon(brush, arc);
			g.DrawPolygon(pen, arc);
		}

		protected double GetLength(Point Point, Point Center) 
		{
			return Math.Sqrt(Math.Pow(Point.X - Center.X, 2) + Math.Pow(Point.Y - Center.Y, 2));
		}

		/// <summary>
		/// Returns degrees in the range 0 to 360 with screen Y pointing down, so 90 is straight
		/// below the centre. A vertical offset is handled without Atan2: below the centre gives 90,
		/// above it or at the centre gives 270.
		/// </summary>
		protected double GetAngle(Point Point, Point Center) 
		{
			double ret = 0;
			double DX = Point.X - Center.X;
			double DY = Point.Y - Center.Y;
			if (DX != 0) 
			{ 
				ret = Math.Atan2(DY, DX);
				ret *= 180 / Math.PI;
				if (ret < 0) ret += 360;
			} 
			else if (DY > 0) 
			{
				ret = 90;
			} 
			else 
			{
				ret = 270;
			}
			return ret;
		}
		#endregion
	}
}
