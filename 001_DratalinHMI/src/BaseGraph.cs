/*
 * BaseGraph is the base of BarChart, StripChart and XYGraph. It paints through a PaintBuffer: the
 * background, the caption strip (DrawCaption), the Y axis at the left, the X axis under the plot
 * area (DrawXAxis) and then the plot area itself (DrawPlots), each step narrowing PlotRectangle.
 * Data errors are stored in m_exceptionNotification, and RunBlock, called after new data, decides
 * what the derived chart invalidates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	public class BaseGraph : Control
	{
		/// <summary>The colours given to the series in order.</summary>
		protected static readonly Color[] c_DefaultColors = new Color[] {
			Color.Red, Color.Blue, Color.Green, Color.Orange,
			Color.Magenta, Color.Cyan, Color.Brown, Color.Purple };

		protected Axis m_xAxis;
		protected Axis m_yAxis;
		protected Grid m_xGrid = new Grid();
		protected Grid m_yGrid = new Grid();
		protected int m_plotCount;
		protected int m_sampleCount;		// samples written by the last Value assignment (StripChart)
		protected AutoScale m_autoScale = AutoScale.None;
		protected bool m_bScaling;
		protected string m_caption = String.Empty;
		protected Color m_plotBackground = Color.White;
		protected Rectangle m_plotRectangle;
		protected Rectangle m_xAxisRectangle;
		protected Rectangle m_yAxisRectangle;
		protected ExceptionNotification m_exceptionNotification = new ExceptionNotification();
		internal PaintBuffer m_paintBuffer;

		public BaseGraph()
		{
			m_xGrid.ControlRef = this;
			m_yGrid.ControlRef = this;
		}

		/// <summary>
		/// Called by the axes and grids (through ViComponent) when a property changes; the axis
		/// limits that auto-scaling sets while painting ask for no second paint.
		/// </summary>
		public void SubComponentChanged(object componentType)
		{
			if (!m_bScaling)
				Invalidate();
		}

		/// <summary>The last data error, or none.</summary>
		public ExceptionNotification ExceptionNotification
		{
			get { return m_exceptionNotification; }
		}

		/// <summary>Text drawn centred above the plot area.</summary>
		public string Caption
		{
			get { return m_caption; }
			set { m_caption = (value == null) ? String.Empty : value; Invalidate(); }
		}

		/// <summary>Which Y axis limits follow the data when painting.</summary>
		public AutoScale AutoScale
		{
			get { return m_autoScale; }
			set { m_autoScale = value; Invalidate(); }
		}

		public Color PlotBackground
		{
			get { return m_plotBackground; }
			set { m_plotBackground = value; Invalidate(); }
		}

		public Grid XGrid
		{
			get { return m_xGrid; }
		}

		public Grid YGrid
		{
			get { return m_yGrid; }
		}

		protected Rectangle PlotRectangle
		{
			get { return m_plotRectangle; }
			set { m_plotRectangle = value; }
		}

		protected Rectangle XRectangle
		{
			get { return m_xAxisRectangle; }
		}

		protected Rectangle YRectangle
		{
			get { return m_yAxisRectangle; }
		}

		/// <summary>Decides what to repaint after new data; the derived charts narrow it.</summary>
		protected virtual void RunBlock()
		{
			Invalidate();
		}

		/// <summary>Fits the axes to the data when AutoScale asks for it.</summary>
		protected virtual void ApplyAutoScaling()
		{
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (m_paintBuffer == null)
				m_paintBuffer = new PaintBuffer(e, ClientRectangle);
			else
				m_paintBuffer.Init(e.Graphics, ClientRectangle);
			Graphics g = m_paintBuffer.Graphics;
			SolidBrush back = new SolidBrush(BackColor);
			g.FillRectangle(back, ClientRectangle);
			back.Dispose();

			if (!m_bScaling)
				ApplyAutoScaling();

			m_plotRectangle = ClientRectangle;
			m_plotRectangle.Inflate(-4, -4);
			DrawCaption(g);

			// The Y axis takes the widest label plus a margin at the left; the X axis strip, two
			// label lines high, is kept free under it.
			int xHeight = (int)GraphicsHelper.GetLabelSize(g, "0", m_xAxis.LabelFont).Height * 2;
			int yWidth = (int)m_yAxis.GetMaxLabelSize(g) + 12;
			Rectangle plot = m_plotRectangle;
			m_yAxisRectangle = new Rectangle(plot.X, plot.Y, yWidth, plot.Height - xHeight);
			m_plotRectangle = new Rectangle(plot.X + yWidth, plot.Y, plot.Width - yWidth, plot.Height - xHeight);
			m_yAxis.Draw(g, m_yAxisRectangle);
			DrawXAxis(g);
			DrawPlots(g);
			m_paintBuffer.Flush(true);
			m_paintBuffer = null;
		}

		/// <summary>Draws the caption at the top of PlotRectangle and moves the plot area below it.</summary>
		protected virtual void DrawCaption(Graphics g)
		{
			if (m_caption != String.Empty)
			{
				int h = (int)GraphicsHelper.GetLabelSize(g, m_caption, Font).Height;
				SolidBrush sb = new SolidBrush(ForeColor);
				GraphicsHelper.DrawStringCenter(g, sb, new Rectangle(m_plotRectangle.X, m_plotRectangle.Y, m_plotRectangle.Width, h), m_caption, Font);
				sb.Dispose();
				m_plotRectangle.Y += h;
				m_plotRectangle.Height -= h;
			}
		}

		/// <summary>Draws the X axis in the strip under the Y axis, as wide as the plot area.</summary>
		protected virtual void DrawXAxis(Graphics g)
		{
			int h = (int)GraphicsHelper.GetLabelSize(g, "0", m_xAxis.LabelFont).Height * 2;
			m_xAxisRectangle = new Rectangle(m_plotRectangle.X, m_yAxisRectangle.Bottom, m_plotRectangle.Width, h);
			m_xAxis.Draw(g, m_xAxisRectangle);
		}

		protected virtual void DrawPlots(Graphics g)
		{
		}

		/// <summary>Draws the visible grids at the axes' major tick positions.</summary>
		protected void DrawGrids(Graphics g, Rectangle rc)
		{
			if (m_xGrid.Visible && m_xAxis.MajorTickXValues != null)
			{
				Pen p = new Pen(m_xGrid.Color);
				foreach (float x in m_xAxis.MajorTickXValues)
					g.DrawLine(p, (int)x, rc.Top, (int)x, rc.Bottom);
				p.Dispose();
			}
			if (m_yGrid.Visible && m_yAxis.MajorTickYValues != null)
			{
				Pen p = new Pen(m_yGrid.Color);
				foreach (float y in m_yAxis.MajorTickYValues)
					g.DrawLine(p, rc.Left, (int)y, rc.Right, (int)y);
				p.Dispose();
			}
		}
	}
}
