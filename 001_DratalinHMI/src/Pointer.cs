using System;
using System.Drawing;

namespace Dratalin.HMI {
	///<summary>
	///The fixed marker of a RotaryScale: the scale slides past it, so it always stands at the
	///middle of the scale, across it. Size is the length of its arrows, which the scale also
	///uses for the length of its ticks.
	///</summary>
	public class Pointer : ViComponent {

		#region Member Variables
		protected Color			m_color = Color.Red;
		protected int			m_size = 8;
		protected PointerStyle	m_style = PointerStyle.DualArrow;
		#endregion

		#region Properties
		public Color Color {
			get { return m_color; }
			set {
				m_color = value;
				NotifyControl();
			}
		}

		public int Size {
			get { return m_size; }
			set {
				m_size = value;
				NotifyControl();
			}
		}

		public PointerStyle Style {
			get { return m_style; }
			set {
				m_style = value;
				NotifyControl();
			}
		}
		#endregion

		/// <summary>
		/// Draws a line across the middle of the scale; DualArrow adds an arrow pointing inward
		/// from both edges, Arrow one from the left or top edge only.
		/// </summary>
		internal void Draw(Graphics g, Rectangle rectangle, bool vertical) {
			Pen pen = new Pen(m_color);
			SolidBrush brush = new SolidBrush(m_color);
			int middle = vertical ? rectangle.Top + rectangle.Height / 2 : rectangle.Left + rectangle.Width / 2;
			int start = vertical ? rectangle.Left : rectangle.Top;
			int end = vertical ? rectangle.Right : rectangle.Bottom;

			if (vertical)
				g.DrawLine(pen, start, middle, end, middle);
			else
				g.DrawLine(pen, middle, start, middle, end);

			if (m_style != PointerStyle.Line)
				g.FillPolygon(brush, Arrow(vertical, middle, start, start + m_size));
			if (m_style == PointerStyle.DualArrow)
				g.FillPolygon(brush, Arrow(vertical, middle, end, end - m_size));

			pen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// A triangle with its base on the edge at 'from' and its tip at 'to'.
		/// </summary>
		protected Point[] Arrow(bool vertical, int middle, int from, int to) {
			int half = m_size / 2;
			if (vertical)
				return new Point[] { new Point(from, middle - half), new Point(from, middle + half), new Point(to, middle) };
			return new Point[] { new Point(middle - half, from), new Point(middle + half, from), new Point(middle, to) };
		}
	}
}
