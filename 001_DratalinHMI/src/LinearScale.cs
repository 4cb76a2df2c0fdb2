using System;
using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// A straight scale for the bar controls (Tank, Thermometer): decimal limits, labels that can
	/// be hidden, and the left and top placements. Left puts the labels right-aligned in the left
	/// part of the rectangle and the ticks against its right edge; Top puts the labels along the
	/// top and the ticks against the bottom edge. The other placements are drawn by Axis.
	/// </summary>
	public class LinearScale : Axis
	{
		#region Data Members

		protected bool m_bShowLabels;	// draw the tick labels or only the ticks

		#endregion

		#region Constructors

		public LinearScale()
		{
			m_bShowLabels = true;
		}

		public LinearScale(AxisPlacement placement) : base(placement)
		{
			m_bShowLabels = true;
		}

		public LinearScale(decimal minValue,
			decimal maxValue,
			int majTickCount,
			int minTickCount,
			Color majTickColor,
			Color minTickColor,
			Color tickLabelColor,
			Font font,
			int labelPrecision)
			: base((double) minValue, (double) maxValue, majTickCount, minTickCount, majTickColor,
			minTickColor, tickLabelColor, font, labelPrecision, string.Empty, AxisPlacement.Left)
		{
			m_bShowLabels = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The lower limit as a decimal; the Axis rules apply (it must stay below MaxValue).
		/// </summary>
		public new decimal MinValue
		{
			get { return (decimal) m_minValue; }
			set { base.MinValue = (double) value; }
		}

		/// <summary>
		/// The upper limit as a decimal; the Axis rules apply (it must stay above MinValue).
		/// </summary>
		public new decimal MaxValue
		{
			get { return (decimal) m_maxValue; }
			set { base.MaxValue = (double) value; }
		}

		public bool LabelsVisible
		{
			get { return m_bShowLabels; }
			set
			{
				m_bShowLabels = value;
				NotifyControl();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The width of the widest label and the height of a label, as measured, with no extra
		/// room; the hosts add their own margins.
		/// </summary>
		internal SizeF GetMaxLabelSizeF(Graphics g)
		{
			return GraphicsHelper.GetMaxLabelSize(g, m_labels, m_font);
		}

		internal override void Draw(Graphics g, Rectangle rc)
		{
			if (m_placement == AxisPlacement.Top)
			{
				DrawTop(g, rc);
			}
			else
			{
				base.Draw(g, rc);
			}
		}

		/// <summary>
		/// Ticks reach in from the right edge, minor ones a quarter and major ones half a label
		/// height; labels run from MinValue at the bottom to MaxValue at the top.
		/// </summary>
		protected override void DrawLeft(Graphics g, Rectangle rc)
		{
			int majorDivisions = m_majorTickCount + 1;
			int totalDivisions = (m_minorTickCount + 1) * majorDivisions;
			int labelHeight = (int) GraphicsHelper.GetLabelSize(g, ((TickLabel) m_labels[0]).Label, m_font).Height;
			float maxLabelWidth = GetMaxLabelSize(g);
			int i;

			Pen minorPen = new Pen(m_minorTickColor);
			float gap = (float) rc.Height / totalDivisions;
			m_minorTickYValues = new float[totalDivisions + 1];
			for (i = 0; i <= totalDivisions; i++)
			{
				m_minorTickYValues[i] = rc.Top + i * gap;
				g.DrawLine(minorPen, rc.Right, (int) m_minorTickYValues[i], rc.Right - labelHeight / 4, (int) m_minorTickYValues[i]);
			}

			Pen majorPen = new Pen(m_majorTickColor);
			gap = (float) rc.Height / majorDivisions;
			m_majorTickYValues = new float[majorDivisions + 1];
			for (i = 0; i <= majorDivisions; i++)
			{
				m_majorTickYValues[i] = rc.Top + i * gap;
				g.DrawLine(majorPen, rc.Right, (int) m_majorTickYValues[i], rc.Right - labelHeight / 2, (int) m_majorTickYValues[i]);
			}

			if (m_bShowLabels)
			{
				SolidBrush br = new SolidBrush(m_tickLabelColor);
				for (i = 0; i <= majorDivisions; i++)
				{
					Rectangle rect = new Rectangle(rc.Left, (int) (rc.Bottom - i * gap) - labelHeight / 2, (int) maxLabelWidth, labelHeight);
					GraphicsHelper.DrawStringRight(g, br, rect, ((TickLabel) m_labels[i]).Label, m_font);
				}
				br.Dispose();
			}
			minorPen.Dispose();
			majorPen.Dispose();
		}

		/// <summary>
		/// Ticks rise from the bottom edge, minor ones a quarter and major ones half a label
		/// height; labels run along the top from MinValue at the left, centred on their ticks.
		/// </summary>
		protected virtual void DrawTop(Graphics g, Rectangle rc)
		{
			int majorDivisions = m_majorTickCount + 1;
			int totalDivisions = (m_minorTickCount + 1) * majorDivisions;
			int labelHeight = (int) GraphicsHelper.GetLabelSize(g, ((TickLabel) m_labels[0]).Label, m_font).Height;
			float maxLabelWidth = GetMaxLabelSize(g);
			int i;

			Pen minorPen = new Pen(m_minorTickColor);
			float gap = (float) rc.Width / totalDivisions;
			m_minorTickXValues = new float[totalDivisions + 1];
			for (i = 0; i <= totalDivisions; i++)
			{
				m_minorTickXValues[i] = rc.Left + i * gap;
				g.DrawLine(minorPen, (int) m_minorTickXValues[i], rc.Bottom, (int) m_minorTickXValues[i], rc.Bottom - labelHeight / 4);
			}

			Pen majorPen = new Pen(m_majorTickColor);
			gap = (float) rc.Width / majorDivisions;
			m_majorTickXValues = new float[majorDivisions + 1];
			for (i = 0; i <= majorDivisions; i++)
			{
				m_majorTickXValues[i] = rc.Left + i * gap;
				g.DrawLine(majorPen, (int) m_majorTickXValues[i], rc.Bottom, (int) m_majorTickXValues[i], rc.Bottom - labelHeight / 2);
			}

			if (m_bShowLabels)
			{
				SolidBrush br = new SolidBrush(m_tickLabelColor);
				for (i = 0; i <= majorDivisions; i++)
				{
					Rectangle rect = new Rectangle((int) (m_majorTickXValues[i] - maxLabelWidth / 2), rc.Top, (int) maxLabelWidth, labelHeight);
					GraphicsHelper.DrawStringCenter(g, br, rect, ((TickLabel) m_labels[i]).Label, m_font);
				}
				br.Dispose();
			}
			minorPen.Dispose();
			majorPen.Dispose();
		}

		#endregion
	}
}
