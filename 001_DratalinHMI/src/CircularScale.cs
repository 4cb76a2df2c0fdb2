using System;
using System.Collections;
using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// The settings of a round dial that a derived scale draws: decimal limits, start and stop
	/// positions on the clock face, tick counts, and one TickLabel per major tick. The stored major
	/// tick count is two more than the MajorTickCount property, which counts the ticks between the
	/// two end ticks. Angles are in degrees, 0 along +X and growing clockwise on screen.
	/// </summary>
	public abstract class CircularScale
	{
		#region Data Members

		protected decimal	m_minValue;
		protected decimal	m_maxValue;
		protected int		m_majorTickCount;	// includes the two end ticks
		protected int		m_minorTickCount;	// minor ticks between two major ticks
		protected int		m_startPosition;	// a Position value
		protected int		m_stopPosition;		// a Position value
		protected int		m_labelPrecision;
		protected float		m_minAngle;			// angle of the first tick
		protected float		m_maxAngle;			// angle of the last tick
		protected float		m_range;			// clockwise sweep from m_minAngle to m_maxAngle
		protected Font		m_font;
		protected ArrayList	m_defaultLabels;
		protected ArrayList	m_customLabels;
		protected LabelFormat m_labelFormat;

		#endregion

		#region Constructors

		protected CircularScale()
		{
			m_minValue		 = 0;
			m_maxValue		 = 10;
			m_majorTickCount = 5;
			m_minorTickCount = 4;
			m_startPosition	 = (int) Position.EightOClock;
			m_stopPosition	 = (int) Position.FourOClock;
			m_labelPrecision = 0;
			m_font			 = new Font("Arial", 8, FontStyle.Regular);
			m_defaultLabels	 = new ArrayList(m_majorTickCount);
			m_customLabels	 = new ArrayList(m_majorTickCount);
			m_labelFormat	 = LabelFormat.Default;
			UpdateAngles();
			UpdateLabels();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Kept only while it stays below MaxValue; otherwise the old value stays.
		/// </summary>
		public decimal MinValue
		{
			get { return m_minValue; }
			set
			{
				if (value < m_maxValue)
					m_minValue = value;
				UpdateLabels();
			}
		}

		/// <summary>
		/// Kept only while it stays above MinValue; otherwise the old value stays.
		/// </summary>
		public decimal MaxValue
		{
			get { return m_maxValue; }
			set
			{
				if (value > m_minValue)
					m_maxValue = value;
				UpdateLabels();
			}
		}

		public Position StartPosition
		{
			get { return (Position) m_startPosition; }
			set
			{
				m_startPosition = (int) value;
				UpdateAngles();
			}
		}

		public Position StopPosition
		{
			get { return (Position) m_stopPosition; }
			set
			{
				m_stopPosition = (int) value;
				UpdateAngles();
			}
		}

		/// <summary>
		/// The ticks between the first and the last one; a negative count is taken as 0.
		/// </summary>
		public int MajorTickCount
		{
			get { return m_majorTickCount - 2; }
			set
			{
				m_majorTickCount = Math.Max(0, value) + 2;
				UpdateLabels();
			}
		}

		public virtual int MinorTickCount
		{
			get { return m_minorTickCount; }
			set { m_minorTickCount = value; }
		}

		public Font LabelFont
		{
			get { return m_font; }
			set { m_font = value; }
		}

		/// <summary>
		/// Decimal places of the labels, kept between 0 and 5.
		/// </summary>
		public int LabelPrecision
		{
			get { return m_labelPrecision; }
			set
			{
				m_labelPrecision = Math.Max(0, Math.Min(value, 5));
				UpdateLabels();
			}
		}

		internal float MinAngle
		{
			get { return m_minAngle; }
		}

		internal float Range
		{
			get { return m_range; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Each Position step is half an hour, 15 degrees, and subtracting 90 puts twelve o'clock
		/// straight up: EightOClock gives 150 and FourOClock 30, a 240 degree sweep. Equal
		/// positions give a full turn.
		/// </summary>
		protected void UpdateAngles()
		{
			m_minAngle = 15.0f * (m_startPosition + 1) - 90.0f;
			m_maxAngle = 15.0f * (m_stopPosition + 1) - 90.0f;
			m_range	   = m_maxAngle - m_minAngle;
			if (m_range <= 0)
				m_range += 360.0f;
		}

		/// <summary>
		/// Rebuilds the default labels, evenly spaced from MinValue to MaxValue, one per major
		/// tick; custom labels, or a range that is not above MinValue, leave the list as it is.
		/// </summary>
		protected void UpdateLabels()
		{
			if (m_labelFormat == LabelFormat.Default && m_maxValue > m_minValue)
			{
				string format = "{0:f" + m_labelPrecision.ToString() + "}";
				decimal gap = (m_maxValue - m_minValue) / (m_majorTickCount - 1);

				m_defaultLabels.Clear();
				for (int i = 0; i < m_majorTickCount; i++)
				{
					decimal value = (i == m_majorTickCount - 1) ? m_maxValue : m_minValue + i * gap;
					m_defaultLabels.Add(new TickLabel((double) value, string.Format(format, value)));
				}
			}
		}

		/// <summary>
		/// The width of the widest label, with ten percent extra room.
		/// </summary>
		internal float GetMaxLabelSize(Graphics g)
		{
			return GetMaxLabelSizeF(g).Width * 1.1f;
		}

		/// <summary>
		/// The width of the widest label and the height of the tallest, as measured.
		/// </summary>
		internal SizeF GetMaxLabelSizeF(Graphics g)
		{
			return GraphicsHelper.GetMaxLabelSize(g, m_defaultLabels, m_font);
		}

		/// <summary>
		/// The point at radius from center in the direction of angle, in degrees.
		/// </summary>
		protected Point CalculatePointOnScale(float radius, float angle, Point center)
		{
			double rad = DegreesToRadians(angle);
			return new Point(center.X + (int) (Math.Cos(rad) * radius), center.Y + (int) (Math.Sin(rad) * radius));
		}

		internal float DegreesToRadians(float degrees)
		{
			return (float) (degrees * Math.PI / 180.0);
		}

		internal float RadiansToDegrees(float radians)
		{
			return (float) (radians * 180.0 / Math.PI);
		}

		protected abstract void DrawLabels(Graphics g, int radius, Point centerPoint, Rectangle rc);

		internal virtual string[] GetNames()
		{
			return new string[] { "MinValue", "MaxValue", "StartPosition", "StopPosition", "MajorTickCount", "MinorTickCount", "LabelPrecision", "LabelFont" };
		}

		#endregion
	}
}
