/*
 * Draws a scrolling linear scale. The tick marks and labels shift with the current value so that
 * the value lands at the middle of the drawing area, and the same rectangle is then handed to a
 * Pointer. Draw paints the background and border, clips to the inner area, and dispatches to
 * DrawVertical or DrawHorizontal. Those two share the same tick arithmetic along different axes.
 * Each property setter calls NotifyControl from ViComponent, so the owning control hears of every
 * change.
 */
using System;
using System.Drawing;  


namespace Dratalin.HMI {
	///<summary>
	///<para>
	///RotaryScale class</para>
	///</summary>


	public class RotaryScale : ViComponent {

		#region Member Variables


		protected Color		m_backColor = Color.White;
		protected Gradient	m_BackgroundGradient;
		protected Color		m_BackgroundGradientColor = Color.White;
		/// <summary>
		/// By default there are 5 major intervals of 10 units, so 50 units are in view, with 4
		/// minor ticks between neighbouring majors.
		/// </summary>
		protected double	m_majorTickIncrement = 10;
		protected int		m_majorTickCount = 5;
		protected int		m_minorTickCount = 4;
		protected Color		m_minorTickColor = System.Drawing.Color.Red;
		protected Color		m_majorTickColor = System.Drawing.Color.Black;
		protected Color		m_tickLabelColor = System.Drawing.Color.Black;
		protected bool		m_tickLabelsVisible = true;
		protected Font		m_tickLabelFont = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Regular);
		/// <summary>
		/// Decimal places shown in tick labels; the default 0 gives whole numbers.
		/// </summary>
		protected int		m_labelPrecision;

		#endregion

		#region Constructors

		/// <summary>
		/// Keeps every field initializer above, including the Arial 8 label font.
		/// </summary>
		public RotaryScale() {
		}

		public RotaryScale(Color backColor, double majorTickIncrement, int majorTickCount, 
			 Color majorTickColor, int minorTickCount, Color minorTickColor, Color tickLabelColor, 
			 bool tickLabelsVisible, Font tickLabelFont, int labelPrecision) {
			m_backColor = backColor;
			m_majorTickIncrement = majorTickIncrement;
			m_majorTickCount = majorTickCount;
			m_majorTickColor = majorTickColor;
			m_minorTickCount = minorTickCount;
			m_minorTickColor = minorTickColor;
			m_tickLabelColor = tickLabelColor;
			m_tickLabelsVisible = tickLabelsVisible;
			m_tickLabelFont = tickLabelFont;
			m_labelPrecision = labelPrecision;
		}
	  
		/// <summary>
		/// Same as the constructor above, plus the background gradient color and style.
		/// </summary>
		public RotaryScale(Color backColor, double majorTickIncrement, int majorTickCount, 
			Color majorTickColor, int minorTickCount, Color minorTickColor, Color tickLabelColor, 
			bool tickLabelsVisible, Font tickLabelFont, int labelPrecision, Color backgroundGradientColor, Gradient backgroundGradient) 
		{
		
		m_backColor = backColor;
			m_majorTickIncrement = majorTickIncrement;
			m_majorTickCount = majorTickCount;
			m_majorTickColor = majorTickColor;
			m_minorTickCount = minorTickCount;
			m_minorTickColor = minorTickColor;
			m_tickLabelColor = tickLabelColor;
			m_tickLabelsVisible = tickLabelsVisible;
			m_tickLabelFont = tickLabelFont;
			m_labelPrecision = labelPrecision;
			m_BackgroundGradientColor = backgroundGradientColor;
			m_BackgroundGradient = backgroundGradient;
	
		}

		#endregion

		#region Properties

		/// <summary>
		/// Every setter in this region stores the value and then calls NotifyControl, passing this
		/// component's type to the owning control.
		/// </summary>
		public Color BackColor {
			get { return m_backColor; }
			set {
				m_backColor = value;
				NotifyControl();
			}
		}
		public Color BackgroundGradientColor {
			get { return m_BackgroundGradientColor; }
			set {
				m_BackgroundGradientColor = value;
				NotifyControl();
			}
		}

		public Gradient BackgroundGradient {
			get { return m_BackgroundGradient; }
			set {
				m_BackgroundGradient = value;
				NotifyControl();
			}
		}

		public double MajorTickIncrement {
			get { return m_majorTickIncrement; }
			set {
				m_majorTickIncrement = value;
				NotifyControl();
			}
		}

		public int MajorTickCount {
			get { return m_majorTickCount; }
			set {
				m_majorTickCount = value;
				NotifyControl();
			}
		}

		public Color MajorTickColor {
			get { return m_majorTickColor; }
			set {
				m_majorTickColor = value;
				NotifyControl();
			}
		}

		public int MinorTickCount {
			get { return m_minorTickCount; }
			set {
				m_minorTickCount = value;
				NotifyControl();
			}
		}

		public Color MinorTickColor {
			get { return m_minorTickColor; }
			set {
				m_minorTickColor = value;
				NotifyControl();
			}
		}

		public Color TickLabelColor {
			get { return m_tickLabelColor; }
			set {
				m_tickLabelColor = value;
				NotifyControl();
			}
		}

		public bool TickLabelsVisible {
			get { return m_tickLabelsVisible; }
			set {
				m_tickLabelsVisible = value;
				NotifyControl();
			}
		}

		public Font TickLabelFont {
			get { return m_tickLabelFont; }
			set {
				m_tickLabelFont = value;
				NotifyControl();
			}
		}
		public int LabelPrecision {
			get { return m_labelPrecision; }
			set {
				m_labelPrecision = value;
				NotifyControl();
			}
		}
		#endregion

		/// <summary>
		/// The order matters: fill, border, shrink, clip, ticks, then restore the clip. Every tick
		/// and label is drawn relative to the shrunken rectangle. The Pointer is drawn last so it
		/// sits on top of the ticks.
		/// </summary>
		internal virtual void Draw(Graphics g, Rectangle rectangle, bool vertical, double value, Color borderColor, Color borderShadowColor, Pointer pointer) {
			
			

			// background
			// ControlRef must be set before drawing, since its Site is read here.
			GradientHelper.FillGradientRectangle(g, rectangle, m_backColor ,m_BackgroundGradientColor, m_BackgroundGradient, ControlRef.Site); 

		    // border
			Pen borderPen =new Pen(borderColor);
			// The top and left edges use borderColor, and the bottom and right edges use
			// borderShadowColor.
			g.DrawLine(borderPen, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top);
			g.DrawLine(borderPen, rectangle.Left, rectangle.Top, rectangle.Left, rectangle.Bottom);
			borderPen.Dispose();
			borderPen = new Pen(borderShadowColor);
			g.DrawLine(borderPen, rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
			g.DrawLine(borderPen, rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
			// Shrinks the area by one pixel on each side, so the clipped tick drawing below cannot
			// paint over the border lines.
			rectangle.Inflate(-1,-1);

			borderPen.Dispose();

			// save clip and set new
			Region oldClip = g.Clip;
			// Ticks and labels are laid out past both ends of the area; the clip cuts them off at
			// the inner edge.
			g.SetClip(rectangle);

			if (vertical) {
				DrawVertical(g,rectangle,value,pointer);
			} else {
				DrawHorizontal(g,rectangle,value,pointer);
			}

			// restore clip
			g.Clip = oldClip;
			oldClip.Dispose();

		}

		protected void DrawVertical(Graphics g, Rectangle rectangle, double value, Pointer pointer) {

			double offset = 0;
			// Worked example: height 100, 5 majors and increment 10 give 20 px per interval. For
			// value 23, tickNum is 2, range is 3 and offset is 6 px. The odd count then subtracts
			// 10, giving -4. Labels start at 0, and label 20 sits 44 px above the bottom. Value 23
			// is 6 px higher still, at 50 px, which is the middle.
			double majorTickSpace = (double)rectangle.Height / m_majorTickCount;
			int tickNum = (int)(value / m_majorTickIncrement);
			double range = value - tickNum * m_majorTickIncrement;
			offset = range * majorTickSpace / m_majorTickIncrement;
			// With an odd count, no major tick falls on the center, so the grid shifts by half an
			// interval. With an even count such as 4, the offset alone centres the value.
			if (m_majorTickCount % 2 != 0) {
				offset -= majorTickSpace / 2;
			}

			// create tick point labels
			string [] ticks = new string [m_majorTickCount + 1];
			// The first label is half the visible span below the value's lower major tick. For
			// example, tickNum 2 and count 5 give 20 - 2*10 = 0.
			double start = tickNum * m_majorTickIncrement - (m_majorTickCount / 2)* m_majorTickIncrement;
			// For precision 2 this builds "{0:f2}", so each label shows two decimals.
			string label = string.Format("0:f{0}", m_labelPrecision);
			string format = "{" + label + "}";
			for (int k = 0; k <= m_majorTickCount; k++) {
				ticks[k] = string.Format(format, start + k * m_majorTickIncrement);
			}

			double labelHeight = GraphicsHelper.GetLabelSize(g, ticks[0], m_tickLabelFont).Height;
			GetMaxLabelSize(g, ticks);
			double minorTickSpace = majorTickSpace / (m_minorTickCount + 1);

			// ticks positions
			double tickPos = rectangle.Bottom + offset;
			
			// major ticks
			int majorTickStart = rectangle.Left;
			int majorTickEnd = majorTickStart + pointer.Size;
			int majorTickMiddle = majorTickStart + pointer.Size / 2;

			int rMajorTickStart = rectangle.Right;
			int rMajorTickEnd = rMajorTickStart - pointer.Size;
			int rMajorTickMiddle = rMajorTickStart - pointer.Size / 2;

			double tickOffset = tickPos;

			Rectangle tickLabel = new Rectangle(majorTickStart,0,rectangle.Width,(int)labelHeight);
			double tick;

			Pen majorPen = new Pen(m_majorTickColor);
			Pen minorPen = new Pen(m_minorTickColor);
			SolidBrush labelBrush = new SolidBrush(m_tickLabelColor);
			int i;
			// The first major tick can sit above the bottom edge, so this loop fills the gap below
			// it with minor ticks.
			for (i = 1; i <= m_minorTickCount; ++i) {
				tick = tickPos + i * minorTickSpace;
				g.DrawLine(minorPen, majorTickStart, (int)tick, majorTickMiddle, (int)tick);
				g.DrawLine(minorPen, rMajorTickStart, (int)tick, rMajorTickMiddle, (int)tick);
			}
			// Screen Y grows downward, so label values rise toward the top. Each major tick is
			// drawn at both the left and right edges, with length pointer.Size. Minor ticks are
			// half that length, and minorTickSpace is 20 / (4 + 1) = 4 px in the example.
			for (i = 0; i <= m_majorTickCount; ++i) {
				tickOffset = tickPos - i * majorTickSpace;
				g.DrawLine(majorPen, majorTickStart, (int)tickOffset, majorTickEnd, (int)tickOffset);
				g.DrawLine(majorPen, rMajorTickStart, (int)tickOffset, rMajorTickEnd, (int)tickOffset);

				double t;
				for (int j = 1; j <= m_minorTickCount; ++j) {
					t = tickOffset - j * minorTickSpace;
					g.DrawLine(minorPen, majorTickStart, (int)t, majorTickMiddle, (int)t);
					g.DrawLine(minorPen, rMajorTickStart, (int)t, rMajorTickMiddle, (int)t);
				}
				// The label box spans the full width and is centered vertically on its tick.
				tickLabel.Y = (int)(tickOffset - labelHeight / 2);
				GraphicsHelper.DrawStringCenter(g, labelBrush, tickLabel, ticks[i], m_tickLabelFont);
			}
			
			majorPen.Dispose();
			minorPen.Dispose();
			labelBrush.Dispose();

			// pointer
			pointer.Draw(g,rectangle,true);

		}

		protected void DrawHorizontal(Graphics g, Rectangle rectangle, double value, Pointer pointer) {

			double offset = 0;
			// Same arithmetic along X, but tickPos starts at Left minus the offset and moves
			// right, so values rise left to right. With width 100 and value 23, the first tick is
			// at Left+4, label 20 at Left+44, and 23 at Left+50.
			double majorTickSpace = (double)rectangle.Width / m_majorTickCount;
			int tickNum = (int)(value / m_majorTickIncrement);
			double range = value - tickNum * m_majorTickIncrement;
			offset = range * majorTickSpace / m_majorTickIncrement;
			if (m_majorTickCount % 2 != 0) {
				offset -= majorTickSpace / 2;
			}

			// create tick point labels
			string [] ticks = new string [m_majorTickCount + 1];
			double start = tickNum * m_majorTickIncrement - (m_majorTickCount / 2)* m_majorTickIncrement;
			string label = string.Format("0:f{0}", m_labelPrecision);
			string format = "{" + label + "}";
			for (int k = 0; k <= m_majorTickCount; k++) {
				ticks[k] = string.Format(format, start + k * m_majorTickIncrement);
			}

			double labelHeight = GraphicsHelper.GetLabelSize(g, ticks[0], m_tickLabelFont).Height;
			float labelWidth = GetMaxLabelSize(g, ticks);
			double minorTickSpace = majorTickSpace / (m_minorTickCount + 1);

			// ticks positions
			double tickPos = rectangle.Left - offset;
			
			// major ticks
			int majorTickStart = rectangle.Top;
			int majorTickEnd = majorTickStart + pointer.Size;
			int majorTickMiddle = majorTickStart + pointer.Size / 2;

			int rMajorTickStart = rectangle.Bottom;
			int rMajorTickEnd = rMajorTickStart - pointer.Size;
			int rMajorTickMiddle = rMajorTickStart - pointer.Size / 2;

			double tickOffset = tickPos;

			// The label box is as wide as the widest label and is centered vertically in the area;
			// its X is set per tick below.
			int tickLabelY = rectangle.Y + (int)((rectangle.Height - labelHeight) /2);
			Rectangle tickLabel = new Rectangle(0,tickLabelY,(int)labelWidth,(int)labelHeight);
			double tick;

			Pen majorPen = new Pen(m_majorTickColor);
			Pen minorPen = new Pen(m_minorTickColor);
			SolidBrush labelBrush = new SolidBrush(m_tickLabelColor);
			int i;
			// These minor ticks fill the part of the area left of the first major tick.
			for (i = 1; i <= m_minorTickCount; ++i) {
				tick = tickPos - i * minorTickSpace;
				g.DrawLine(minorPen, (int)tick, majorTickStart, (int)tick, majorTickMiddle);
				g.DrawLine(minorPen, (int)tick, rMajorTickStart, (int)tick, rMajorTickMiddle);
			}
			for (i = 0; i <= m_majorTickCount; ++i) {
				tickOffset = tickPos + i * majorTickSpace;
				g.DrawLine(majorPen, (int)tickOffset, majorTickStart,(int)tickOffset, majorTickEnd);
				g.DrawLine(majorPen, (int)tickOffset, rMajorTickStart,(int)tickOffset, rMajorTickEnd);

				double t;
				for (int j = 1; j <= m_minorTickCount; ++j) {
					t = tickOffset + j * minorTickSpace;
					g.DrawLine(minorPen, (int)t,  majorTickStart,(int)t, majorTickMiddle);
					g.DrawLine(minorPen, (int)t,  rMajorTickStart,(int)t, rMajorTickMiddle);
				}
				tickLabel.X = (int)(tickOffset - labelWidth / 2);
				GraphicsHelper.DrawStringCenter(g, labelBrush, tickLabel, ticks[i], m_tickLabelFont);
			}
			
			majorPen.Dispose();
			minorPen.Dispose();
			labelBrush.Dispose();
		

			// pointer
			pointer.Draw(g,rectangle,false);

		}	

		/// <summary>
		/// Returns the widest label width plus 10%, giving room around the text. For example, a
		/// widest label of 40 px returns 44. An empty array returns 0.
		/// </summary>
		internal float GetMaxLabelSize(Graphics g, String[] labels) {
			float max = 0;
			float width = 0;
			foreach (string label in labels) {
				width = GraphicsHelper.GetLabelSize(g, label, m_tickLabelFont).Width;
				if (width > max)
					max = width;
			}
			max *= 1.1f;
			return max;
		}
	}
}
