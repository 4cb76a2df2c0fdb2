using System;
using System.Drawing;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for ScrollableAxis.
	/// </summary>
	public class ScrollableAxis : Axis
	{

		#region Constructors, Destructor

		public ScrollableAxis()
		{
			// A scrolling axis counts back from the present: -100 up to 0.
			m_minValue			= -100.0;
			m_maxValue			= 0.0;
			m_majorTickCount	= 1;
			m_minorTickCount	= 4;

			UpdateLabels();
		}

		public ScrollableAxis(AxisPlacement placement) : base (placement)
		{
			m_minValue			= -100.0;
			m_maxValue			= 0.0;
			m_majorTickCount	= 1;
			m_minorTickCount	= 4;

			UpdateLabels();
		}

		public ScrollableAxis(	int majTickCount,						// # of major divisions (tick marks)
			int minTickCount,								// # of minor divisions (for each major division)
			System.Drawing.Color majTickColor,				// color of the major ticks
			System.Drawing.Color minTickColor,				// color of the minor ticks
			System.Drawing.Color tickLabelColor,			// color of the font
			System.Drawing.Font font,						// tick label font
			int labelPrecision,								// number of labels to the right of the decimal
			string units,									// units to display at the end of the axis ("RPM")
			AxisPlacement placement
			) 
			: 
			base (majTickCount, minTickCount, majTickColor, minTickColor, tickLabelColor,
			font, labelPrecision, units, placement)
		{
			m_minValue			= -100.0;
			m_maxValue			= 0.0;

			UpdateLabels();
		}

		#endregion // constructors, destructor

		#region Properties

		/// <summary>
		/// Property to manipulate the m_minValue
		/// </summary>

		public override double MinValue
		{
			get { return m_minValue; }
			set 
			{ 
				// No min/max check here, unlike the base class, so a moving time window can be set
				// in any order.
				m_minValue = value;
				UpdateLabels();
			}
		}

		/// <summary>
		/// Property to manipulate the m_maxValue
		/// </summary>

		public override double MaxValue
		{
			get { return m_maxValue; }
			set 
			{ 
				m_maxValue = value;
				UpdateLabels();
			}
		}

		#endregion // Properties

		#region Methods

		// draw routine for Scrollable axis to be called by StripChart
		internal virtual void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle rc, System.Collections.Hashtable majorTickTable, System.Collections.Hashtable minorTickTable)
		{
			if (m_placement == AxisPlacement.Left)
			{
				DrawLeft(g, rc);
			}
			else if (m_placement == AxisPlacement.Bottom)
			{
				DrawBottom(g, rc, majorTickTable, minorTickTable);
			}
		}

		// overide default draw routine
		protected override void DrawBottom(System.Drawing.Graphics g, System.Drawing.Rectangle rc)
		{
			int i;
			// Unlike the base class, this draws both ends in the minor loop as well.
			int i_majorDivisions	= m_majorTickCount + 1;
			int i_minorDivisions	= m_minorTickCount + 1;
			int i_totalDivisions	= i_minorDivisions * i_majorDivisions;

			// calculate the label size
			SizeF labelSize = GraphicsHelper.GetLabelSize(g, ((TickLabel)m_labels[0]).Label, LabelFont);
			int iLabelHeight = (int) labelSize.Height;

			// calculate the label width
			float maxLabelWidth = GetMaxLabelSize(g);

			// draw the small tick marks
			float f_increment = (float) (rc.Right - rc.Left)/(float) i_totalDivisions;
			float f_x = rc.X;

			float f_startY = rc.Y;
			float f_endY = f_startY + iLabelHeight/2f;

			// store tick marks in an array for scrolling axis marks
			m_minorTickXValues = new float[i_totalDivisions + 1];

			Pen penMinorTick = new Pen(m_minorTickColor);

			for (i=0; i<=i_totalDivisions; i++)
			{
				m_minorTickXValues[i] = f_x; // store off the position of this tick

				g.DrawLine(penMinorTick, (int) f_x, (int) f_startY, (int) f_x, (int) f_endY);
				f_x += f_increment;
			}

			// clean up before next pen is created
			penMinorTick.Dispose();

			// draw the larger, major tick marks
			f_x = rc.X;
			
			f_startY = rc.Y;
			f_endY = f_startY + iLabelHeight;

			f_increment = (float) (rc.Right - rc.Left)/(float) i_majorDivisions;

			// store tick marks in an array for scrolling axis marks
			m_majorTickXValues = new float[i_majorDivisions + 1];

			Pen penMajorTick = new Pen(m_majorTickColor);

			for (i=0; i<=i_majorDivisions; i++)
			{
				m_majorTickXValues[i] = f_x; // store off the position of this tick

				// draw major tick mark
				g.DrawLine(penMajorTick, (int) f_x, (int) f_startY, (int) f_x, (int) f_endY);
				f_x += f_increment;
			}

			penMajorTick.Dispose();

			f_startY = (float) rc.Bottom - iLabelHeight;
			f_x = rc.X - maxLabelWidth/2;

			SolidBrush sb = new SolidBrush(TickLabelColor);

			for (i=0; i<=i_majorDivisions; i++)
			{
				TickLabel tl = (TickLabel) m_labels[i];

				double val = tl.Value;

				// only draw the labels with values >= 0
				if (val >= 0.0)
				{
					string label = tl.Label;

					Rectangle labelRectangle = new Rectangle((int) f_x, (int) f_startY, (int) maxLabelWidth, iLabelHeight);

					// make sure the label does not hit the edge
					if (labelRectangle.Left < rc.Left)
					{
						// A label pushed against an edge is drawn unaligned at the edge; one that
						// fits is centered on its tick.
						labelRectangle.Offset(rc.Left - labelRectangle.Left, 0);
						GraphicsHelper.DrawString(g,
							label,
							m_font,
							sb,
							labelRectangle.X,
							labelRectangle.Y);
					}
					else if (labelRectangle.Right > rc.Right)
					{
						labelRectangle.Offset(rc.Right - labelRectangle.Right, 0);
						GraphicsHelper.DrawStringRight(g, 
							sb, 
							labelRectangle, 
							label, 
							m_font);
					}
					else
					{
						GraphicsHelper.DrawStringCenter(g, 
							sb, 
							labelRectangle, 
							label, 
							m_font);
					}
				}

				f_x += f_increment;
			}

			sb.Dispose();

			DrawUnitsBottom(g, rc);
		}

		/// <summary>
		/// Ticks come from tables filled by the caller: keys are label texts, values are x
		/// positions in pixels.
		/// </summary>
		protected virtual void DrawBottom(System.Drawing.Graphics g, System.Drawing.Rectangle rc, System.Collections.Hashtable majorTickTable, System.Collections.Hashtable minorTickTable)
		{
			// Used when the major table is empty and no label can be measured.
			int iLabelHeight = 10; // default

			// calculate the label size
			try
			{
				// use the first label in the enumerator to do the calculation
				System.Collections.IDictionaryEnumerator enumTickLabels = majorTickTable.GetEnumerator();
				enumTickLabels.MoveNext();

				SizeF labelSize = GraphicsHelper.GetLabelSize(g, (string) enumTickLabels.Key, LabelFont);
				iLabelHeight = (int) labelSize.Height;
			}

			catch
			{
			}

			// iterate thru the marks, rendering them
			RectangleF rcf = (RectangleF) rc;

			// draw the small tick marks
			float f_startY = rcf.Y;
			float f_endY = f_startY + iLabelHeight/2f;

			// store tick marks in an array for scrolling axis marks
			m_minorTickXValues = new float[minorTickTable.Count];

			int i = 0;
			
			Pen penMinorTick = new Pen(m_minorTickColor);

			foreach (float tick in minorTickTable.Values)
			{
				m_minorTickXValues[i] = tick; // store off the position of this tick

				g.DrawLine(penMinorTick, (int) tick, (int) f_startY, (int) tick, (int) f_endY);

				i++;
			}

			penMinorTick.Dispose();

			// draw the larger, major tick marks
			f_startY = rcf.Y;
			f_endY = f_startY + iLabelHeight;

			// store tick marks in an array for scrolling axis marks
			m_majorTickXValues = new float[majorTickTable.Count];

			i = 0;

			Pen penMajorTick = new Pen(m_majorTickColor);

			foreach (float tick in majorTickTable.Values)
			{
				m_majorTickXValues[i] = tick; // store off the position of this tick

				g.DrawLine(penMajorTick, (int) tick, (int) f_startY, (int) tick, (int) f_endY);

				i++;
			}

			penMajorTick.Dispose();

			float fYStart = rcf.Bottom - iLabelHeight;

			SolidBrush sb = new SolidBrush(TickLabelColor);

			foreach (System.Collections.DictionaryEntry dict in majorTickTable)
			{
				float fStart = (float) dict.Value;
				string strTest = (string) dict.Key;

				// figure out the size of the label
				float maxLabelWidth = 1.1f * GraphicsHelper.GetLabelSize(g, strTest, m_font).Width;
				fStart -= maxLabelWidth/2;

				Rectangle labelRectangle = new Rectangle(
					(int) fStart, 
					(int) fYStart, 
					(int) maxLabelWidth, 
					iLabelHeight);

				// make sure the label does not hit the edge
				if (labelRectangle.Left < rcf.Left)
				{
					labelRectangle.Offset((int)(rcf.Left - labelRectangle.Left), 0);

					// Keys holding "Placeholder" take a tick but get no text, because hashtable
					// keys must be unique.
					if (strTest.IndexOf("Placeholder") == -1)
						GraphicsHelper.DrawString(g,
							strTest,
							m_font,
							sb,
							labelRectangle.X,
							labelRectangle.Y);
				}
				else if (labelRectangle.Right > rcf.Right)
				{
					labelRectangle.Offset((int)(rcf.Right - labelRectangle.Right), 0);

					if (strTest.IndexOf("Placeholder") == -1)
						GraphicsHelper.DrawStringRight(g, 
							sb, 
							labelRectangle, 
							strTest, 
							m_font);
				}
				else
				{
					// see if the label is highlighted for special printing
					if (strTest.IndexOf("Placeholder") == -1)
						GraphicsHelper.DrawStringCenter(g, 
							sb, 
							labelRectangle, 
							strTest, 
							m_font);
				}
			}

			sb.Dispose();

			DrawUnitsBottom(g, rc);
		}

		#endregion // Methods
	}
}
