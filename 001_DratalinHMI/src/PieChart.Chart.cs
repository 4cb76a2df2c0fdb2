using System;
using System.Drawing;

namespace Dratalin.HMI
{
	public partial class PieChart
	{
		/// <summary>
		/// Draws the pie in the middle of rc: each value gets a slice of 360 * value / total
		/// degrees, clockwise from the positive X axis, in SliceColors order (repeating), and
		/// m_SliceAngles keeps the ascending end angles for the hit test in OnMouseDown. With no
		/// values, or a total of 0, only the outline is drawn and there are no slice angles. Each
		/// slice is labelled at the middle of its arc with its data label, value and percentage,
		/// as ShowDataLabels, ShowValues and ShowPercentValues ask.
		/// </summary>
		protected void DrawChart(Graphics g, Rectangle rc)
		{
			int radius = Math.Max(Math.Min(rc.Width, rc.Height) / 2 - 4, 1);
			m_Radius = radius;
			m_PieCenter = new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
			m_SliceAngles = null;

			Pen pen = new Pen(m_BorderColor);
			double total = 0;
			if (m_values != null)
			{
				foreach (double value in m_values)
				{
					total += value;
				}
			}
			if (total == 0)
			{
				g.DrawEllipse(pen, m_PieCenter.X - radius, m_PieCenter.Y - radius, 2 * radius, 2 * radius);
				pen.Dispose();
				return;
			}

			m_SliceAngles = new double[m_values.Length];
			double start = 0;
			for (int i = 0; i < m_values.Length; i++)
			{
				double sweep = 360 * m_values[i] / total;
				SolidBrush brush = new SolidBrush(m_SliceColors[i % m_SliceColors.Length]);
				// About one arc point per 3 degrees, and never fewer than the 2 FillSlice needs.
				FillSlice(g, brush, pen, m_PieCenter, radius, start, sweep, Math.Max(2, (int) (Math.Abs(sweep) / 3) + 2));
				brush.Dispose();
				start += sweep;
				m_SliceAngles[i] = start;
			}
			pen.Dispose();

			SolidBrush labelBrush = new SolidBrush(m_LabelColor);
			start = 0;
			for (int i = 0; i < m_values.Length; i++)
			{
				double sweep = 360 * m_values[i] / total;
				string text = string.Empty;
				if (m_ShowDataLabels && m_DataLabels != null && i < m_DataLabels.Length && m_DataLabels[i] != null)
					text = m_DataLabels[i];
				if (m_ShowValues)
					text = (text + " " + m_values[i].ToString()).Trim();
				if (m_ShowPercentValues)
					text = (text + " " + string.Format("{0:f1}%", 100 * m_values[i] / total)).Trim();
				if (text != string.Empty)
				{
					// The label is centred two thirds of the way out along the middle of the slice.
					double middle = (start + sweep / 2) * Math.PI / 180;
					SizeF size = GraphicsHelper.GetLabelSize(g, text, m_LabelFont);
					float x = (float) (m_PieCenter.X + Math.Cos(middle) * radius * 2 / 3 - size.Width / 2);
					float y = (float) (m_PieCenter.Y + Math.Sin(middle) * radius * 2 / 3 - size.Height / 2);
					GraphicsHelper.DrawString(g, text, m_LabelFont, labelBrush, x, y);
				}
				start += sweep;
			}
			labelBrush.Dispose();
		}
	}
}
