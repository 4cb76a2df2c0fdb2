using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for Axis, axis components include tickmarks, labels and units.
	/// </summary>
	public class Axis : ViComponent
	{
		#region Data Members

		protected double		m_minValue;			// minimum value of the axis
		protected double		m_maxValue;			// maximum value of the axis
		protected int			m_majorTickCount;	// # of major tick divisions
		protected int			m_minorTickCount;	// # of minor tick divisions
		protected System.Drawing.Color		m_minorTickColor;		// minor tick color
		protected System.Drawing.Color		m_majorTickColor;		// major tick color
		protected System.Drawing.Color		m_tickLabelColor;		// tick label color
		protected System.Collections.ArrayList		m_labels;		// tick labels for the axis
		protected System.Drawing.Font               m_font;				// font for the tick labels
		protected LabelFormat			m_labelFormat;			// type of label, default or custom
		protected AxisPlacement         m_placement;        // axis placement
		protected int					m_labelPrecision;	// number of places to the right of the decimal
		protected System.Drawing.Rectangle	m_rectangle;	// the rectangle to draw the axis in
		protected string				m_units;			// the axis units, text after the axis, like rotations
		protected string[]				m_propNames;		// the property names to be exposed in the PropertyGrid
		protected float[]				m_minorTickYValues;	// vertical pixel location of minor ticks
		protected float[]				m_majorTickYValues;	// vertical pixel location of major ticks
		protected float[]				m_minorTickXValues;	// horz pixel location of minor ticks
		protected float[]				m_majorTickXValues;	// horz pixel location of major ticks
		protected bool					m_bDesignMode;		// in design mode of the control, blank strings not allowed for two-way properties
		internal		bool	m_bRedraw = false;				// flag to tell the control host to redraw when one of my properties has changed	

		#endregion  // data members

		#region Constructors, Destructor

		// constructor
		//
		public Axis()
		{
			// set the default properties, which can be overridden by the 
			// host
			SetDefaultValues();
		}

		public Axis(AxisPlacement placement)
		{
			SetDefaultValues();
			m_placement = placement;
		}

		public Axis(double minValue,									// min 
					 double maxValue,									// max
					 int majTickCount,									// # of major divisions (tick marks)
					 int minTickCount,									// # of minor divisions (for each major division)
					 System.Drawing.Color majTickColor,					// color of the major ticks
					 System.Drawing.Color minTickColor,					// color of the minor ticks
					 System.Drawing.Color tickLabelColor,				// color of the font
					 System.Drawing.Font font,							// tick label font
					 int labelPrecision,								// number of labels to the right of the decimal
					 string units,										// units to display at the end of the axis ("RPM")
					 AxisPlacement placement)
		{
			// set design mode to false until we're formally, well, not in design mode
			m_bDesignMode = false;

			// initialize from passed in values
			m_minValue			= minValue;
			m_maxValue			= maxValue;
			m_majorTickCount	= majTickCount;
			m_minorTickCount	= minTickCount;
			m_majorTickColor	= majTickColor;
			m_minorTickColor	= minTickColor;
			m_tickLabelColor	= tickLabelColor;
			m_font				= font;
			m_units				= units;
			m_labelPrecision	= labelPrecision;

			// for now, until calc'd
			m_rectangle			= new System.Drawing.Rectangle(0, 0, 10, 10);

			// create the arraylist
			m_labels			= new System.Collections.ArrayList(6);

			// create the default labels
			UpdateLabels();

			m_labelFormat = LabelFormat.Default;

			m_placement = placement;
		}

		// constructor for derived class without max/min
		protected Axis(int majTickCount,										// # of major divisions (tick marks)
					 int minTickCount,										// # of minor divisions (for each major division)
					 System.Drawing.Color majTickColor,						// color of the major ticks
					 System.Drawing.Color minTickColor,						// color of the minor ticks
					 System.Drawing.Color tickLabelColor,					// color of the font
					 System.Drawing.Font font,								// tick label font
					 int labelPrecision,									// number of labels to the right of the decimal
					 string units,											// units to display at the end of the axis ("RPM")
					 AxisPlacement placement)
		{
			// initialize from passed in values
			m_minValue			= 0.0;
			m_maxValue			= 10.0;
			m_majorTickCount	= majTickCount;
			m_minorTickCount	= minTickCount;
			m_majorTickColor	= majTickColor;
			m_minorTickColor	= minTickColor;
			m_tickLabelColor	= tickLabelColor;
			m_font				= font;
			m_units				= units;
			m_labelPrecision	= labelPrecision;

			// for now, until calc'd
			m_rectangle			= new System.Drawing.Rectangle(0, 0, 10, 10);

			// create the arraylist
			m_labels			= new System.Collections.ArrayList(6);

			// create the default labels
			UpdateLabels();

			m_labelFormat = LabelFormat.Default;
			m_placement = placement;
		}

		#endregion // Constructors, Destructor

		#region Properties

		public override string ToString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Property to manipulate the m_minValue
		/// </summary>

		public virtual double MinValue
		{
			get { return m_minValue; }
			set 
			{ 
				// make sure mins and maxes are observed
				if (m_bDesignMode)
				{
					if (value < m_maxValue)
						m_minValue = value;
					else
						MessageBox.Show("MinValue must be less than MaxValue", "Invalid Value");
				}
				else
				{
					if (value < m_maxValue)
						m_minValue = value;
				}

				// force the control to redraw, which will update the scrollable axis
				m_bRedraw = true;

				UpdateLabels();
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_maxValue
		/// </summary>

		public virtual double MaxValue
		{
			get { return m_maxValue; }
			set 
			{ 
				// make sure mins and maxes are observed
				if (m_bDesignMode)
				{
					if (value > m_minValue)
						m_maxValue = value;
					else
						MessageBox.Show("MaxValue must be greater than MinValue", "Invalid Value");
				}
				else
				{
					if (value > m_minValue)
						m_maxValue = value;
				}

				m_bRedraw = true;
				UpdateLabels();
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_majorTickCount
		/// </summary>

		public int MajorTickCount
		{
			get { return m_majorTickCount; }
			set 
			{ 
				if (value < 0)
				{
					m_majorTickCount = 0;
				}
				else
				{
					m_majorTickCount = value; 
				}
				UpdateLabels();
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_minorTickCount
		/// </summary>

		public int MinorTickCount
		{
			get { return m_minorTickCount; }
			set 
			{
				if (value < 0)
				{
					m_minorTickCount = 0;
				}
				else
				{
					m_minorTickCount = value;
				}
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_minorTickColor
		/// </summary>

		public System.Drawing.Color MinorTickColor
		{
			get { return m_minorTickColor; }
			set	
			{ 
				m_minorTickColor = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_majorTickColor
		/// </summary>

		public System.Drawing.Color MajorTickColor
		{
			get { return m_majorTickColor; }
			set	
			{ 
				m_majorTickColor = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_tickLabelColor
		/// </summary>

		public System.Drawing.Color TickLabelColor
		{
			get { return m_tickLabelColor; }
			set	
			{ 
				m_tickLabelColor = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_font
		/// </summary>

		public System.Drawing.Font LabelFont
		{
			get { return m_font; }
			set	
			{ 
				m_font = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Property to manipulate the m_labelFormat
		/// </summary>

		public LabelFormat LabelFormat
		{
			get { return m_labelFormat; }
			set	
			{ 
				m_labelFormat = value;
			}
		}

		public System.Collections.ArrayList Labels
		{
			get { return m_labels; }
			set { m_labels = value; }
		}

		/// <summary>
		/// Property to manipulate the m_labelPrecsion
		/// </summary>

		public int LabelPrecision
		{
			get { return m_labelPrecision; }
			set	
			{ 
				m_labelPrecision = Math.Max(0, Math.Min(value, 5));
				UpdateLabels();
				NotifyControl();
			}
		}

		// Placement

		public AxisPlacement Placement
		{
			get { return m_placement; }
			set { ; }
		}

		public string Units
		{
			get { return m_units; }
			set { m_units = value; NotifyControl(); }
		}

		internal float[] MinorTickYValues
		{
			get { return m_minorTickYValues; }
			set { m_minorTickYValues = value; }
		}

		internal float[] MajorTickYValues
		{
			get { return m_majorTickYValues; }
			set { m_majorTickYValues = value; }
		}

		internal float[] MinorTickXValues
		{
			get { return m_minorTickXValues; }
			set { m_minorTickXValues = value; }
		}

		internal float[] MajorTickXValues
		{
			get { return m_majorTickXValues; }
			set { m_majorTickXValues = value; }
		}

		internal bool DesignMode
		{
			get { return m_bDesignMode; }
			set { m_bDesignMode = value; }
		}

		#endregion // Properties

		#region Methods

		internal virtual string[] GetNames()
		{
			string[] strRet = { "MinValue", "MaxValue", "MajorTickCount", "MinorTickCount", "LabelPrecision", "LabelFont", "MajorTickColor", "MinorTickColor", "TickLabelColor", "Units"};
			return strRet;
		}

		internal virtual void Draw(System.Drawing.Graphics g, System.Drawing.Rectangle rc)
		{
			if (m_placement == AxisPlacement.Left)
			{
				DrawLeft(g, rc);
			}
			else if (m_placement == AxisPlacement.Bottom)
			{
				DrawBottom(g, rc);
			}
		}

		protected virtual void DrawLeft(System.Drawing.Graphics g, System.Drawing.Rectangle rc)
		{
			int i;
			// Tick counts are interior ticks, so there is one more division than ticks: 4 major
			// ticks give 5 divisions.
			int i_majorDivisions	= m_majorTickCount + 1;
			int i_minorDivisions	= m_minorTickCount + 1;
			// Minor divisions are per major division: with the defaults 4 and 3 this is
			// (3+1)*(4+1) = 20 minor divisions.
			int i_totalDivisions	= i_minorDivisions * i_majorDivisions;
			float f_offsetFromAxis	= 0.0f;

			// Units text is drawn vertically to the left of the labels, so the ticks are pushed
			// right by 1.5 font sizes to make room for it.
			if (m_units != string.Empty)
			{
				f_offsetFromAxis = 1.50f * m_font.Size;
			}

			// calculate the label size
			SizeF labelSize = GraphicsHelper.GetLabelSize(g, Labels[0].ToString(), m_font);
			int iLabelHeight = (int) labelSize.Height;

			// calculate the label width
			float maxLabelWidth = GetMaxLabelSize(g);

			float f_y = rc.Top;
			// Example: a 200 pixel tall rectangle with 20 divisions gives a 10 pixel spacing
			// between minor ticks.
			float f_increment = (float) (rc.Bottom - rc.Top)/(float) i_totalDivisions;
			float f_x = rc.X + maxLabelWidth + f_offsetFromAxis;
			float f_width = f_x + iLabelHeight/2;

			Pen penMinorTick = new Pen(m_minorTickColor);

			// Sized for every tick position, but this loop stops before the bottom edge, so the
			// last slot stays 0 and is filled by the major tick drawn there.
			m_minorTickYValues = new float[i_totalDivisions + 1];

			for (i=0; i<i_totalDivisions; i++)
			{
				m_minorTickYValues[i] = f_y; // store off the position of this tick

				g.DrawLine(penMinorTick, (int) f_x, (int) f_y, (int) f_width, (int) f_y);
				f_y += f_increment;
			}

			f_increment = (float)(rc.Bottom - rc.Top)/(float)i_majorDivisions;
			f_y = rc.Top;
			f_x = rc.X + maxLabelWidth + f_offsetFromAxis;
			// Major ticks are a full label height long, minor ticks only half of it.
			f_width = (f_x + iLabelHeight - 1);

			// store tick marks in an array for scrolling highlighter

			Pen penMajorTick = new Pen(m_majorTickColor);

			m_majorTickYValues = new float[i_majorDivisions + 1];

			// The loop is inclusive so that both ends of the axis get a major tick and a stored
			// position.
			for (i=0; i<=i_majorDivisions; i++)
			{
				m_majorTickYValues[i] = f_y; // store off the position of this tick

				g.DrawLine(penMajorTick, (int) f_x,  (int) f_y, (int) f_width, (int) f_y);
				f_y += f_increment;
			}
			// draw the axis with the minor tick color
			g.DrawLine(penMinorTick, (int) f_x, rc.Top, (int) f_x, rc.Bottom);

			// Labels go from the bottom (MinValue) upward, so the first label is centered on the
			// bottom tick.
			f_y = (float) rc.Bottom - iLabelHeight/2;
			f_x = rc.X + f_offsetFromAxis;

			SolidBrush sb = new SolidBrush(TickLabelColor);
			for (i=0; i<=i_majorDivisions; i++)
			{
				// This needs majorTickCount + 2 labels, which is what UpdateLabels builds in
				// Default format.
				TickLabel tl =(TickLabel) m_labels[i];
				
				string label = tl.Label;
				
				Rectangle labelRectangle = new Rectangle((int) f_x, (int) f_y, (int) maxLabelWidth, iLabelHeight);
				
				// Shifts the label one pixel left so right-aligned text does not touch the tick
				// line.
				labelRectangle.Offset(-1, 0);
				GraphicsHelper.DrawStringRight(g, 
					sb, 
					labelRectangle, 
					label, 
					m_font);

				f_y -= f_increment;
			}

			// add the units string, vertically
			
			DrawUnitsLeft(g, rc);

			// clean up
			penMinorTick.Dispose();
			penMajorTick.Dispose();
			sb.Dispose();
		}


		/// <summary>
		/// Writes the units one character per row, stacked and centered in the height of rc.
		/// </summary>
		protected virtual void DrawUnitsLeft(Graphics g, Rectangle rc)
		{
			if (m_units != string.Empty)
			{
				// create a new font with the same name, at least 10 points in size
				string name = m_font.Name;
				// The units caption is never smaller than 10 points, even when the tick labels
				// are.
				float size = Math.Max(m_font.Size, 10f);
				FontStyle fs = m_font.Style;
				Font f = new Font(name, size, fs);

				// step thru the unit string, writing it out character by character
				string[] strings = new string[m_units.Length];
				int i;
				for (i=0; i<m_units.Length; i++)
				{
					strings[i] = new string(m_units[i],1);
				}

				// Every row takes the height of the first character, which assumes units is not
				// empty.
				SizeF stringSize = GraphicsHelper.GetLabelSize(g, strings[0], f);
				int letterHeight = (int) stringSize.Height;
				// Centers the stack: a 200 pixel rect with 10 letters of 16 pixels gives an offset
				// of (200-160)/2 = 20.
				int vOffset = (rc.Height - (letterHeight * m_units.Length))/2;
				Rectangle strRect = new Rectangle(rc.X, rc.Y + vOffset, (int) (1.1*f.Size), letterHeight);

				SolidBrush sb = new SolidBrush(TickLabelColor);

				for (i=0; i<m_units.Length; i++)
				{
					// This offset and the one two lines down cancel out, so each letter is drawn
					// one pixel left of the column.
					strRect.Offset(-1, 0);

					GraphicsHelper.DrawStringCenter(g, 
												sb, 
												strRect, 
												strings[i], 
												f);

					strRect.Offset(1, 0);

					strRect.Offset(0, letterHeight);
				}

				sb.Dispose();
				f.Dispose();
			}
		}

		/// <summary>
		/// Centers the units under the labels, two text heights below the top of rc.
		/// </summary>
		protected virtual void DrawUnitsBottom(Graphics g, Rectangle rc)
		{
			if (m_units != string.Empty)
			{
				// create a new font with the same name, at least 10 points in size
				string name = m_font.Name;
				float size = Math.Max(m_font.Size, 10f);
				FontStyle fs = m_font.Style;
				Font f = new Font(name, size, fs);

				SizeF stringSize = GraphicsHelper.GetLabelSize(g, m_units, f);
				int letterHeight = (int) stringSize.Height;

				// The height gets 10% extra so the descenders of the larger font are not clipped.
				Rectangle strRect = new Rectangle(rc.X, rc.Y + 2*letterHeight, rc.Width, (int) (1.1*letterHeight));
				float hOffset = (strRect.Width - stringSize.Width)/2;

				SolidBrush sb = new SolidBrush(TickLabelColor);
				GraphicsHelper.DrawString(g,
					m_units,
					f,
					sb,
					strRect.X + hOffset - 1,
					strRect.Y);
				sb.Dispose();
				f.Dispose();
			}
		}

		protected virtual void DrawBottom(System.Drawing.Graphics g, System.Drawing.Rectangle rc)
		{
			// Custom labels sit between the ticks, so they are laid out by a separate routine.
			if (m_labelFormat == LabelFormat.Custom)
			{
				DrawCustomBottom(g, rc);
				return;
			}

			int i;
			int i_majorDivisions	= m_majorTickCount + 1;
			int i_minorDivisions	= m_minorTickCount + 1;
			int i_totalDivisions	= i_minorDivisions * i_majorDivisions;

			// calculate the label size
			SizeF labelSize = GraphicsHelper.GetLabelSize(g, Labels[0].ToString(), LabelFont);
			int iLabelHeight = (int) labelSize.Height;

			// calculate the label width
			float maxLabelWidth = GetMaxLabelSize(g);

			// draw the small tick marks
			float f_increment = (float) (rc.Right - rc.Left)/(float) i_totalDivisions;
			float f_x = rc.X;
			// Ticks hang up from the baseline at rc.Y plus one label height; minor ticks reach
			// half way up.
			float f_offY = (float) rc.Y + (float) iLabelHeight;
			float f_height = f_offY - iLabelHeight/2f;

			// store tick marks in an array for scrolling axis marks
			m_minorTickXValues = new float[i_totalDivisions + 1];

			Pen penMinorTick = new Pen(m_minorTickColor);

			// The last minor slot is left at 0 here, as on the left axis; the major loop draws the
			// right-hand end.
			for (i=0; i<i_totalDivisions; i++)
			{
				m_minorTickXValues[i] = f_x; // store off the position of this tick

				g.DrawLine(penMinorTick, (int) f_x, (int) f_offY, (int) f_x, (int) f_height);
				f_x += f_increment;
			}

			// draw the larger, major tick marks
			f_x = rc.X;
			f_offY = (float) rc.Y + iLabelHeight;
			f_height = rc.Y + 1;
			f_increment = (float) (rc.Right - rc.Left)/(float) i_majorDivisions;

			// store tick marks in an array for scrolling axis marks
			m_majorTickXValues = new float[i_majorDivisions + 1];

			Pen penMajorTick = new Pen(m_majorTickColor);

			for (i=0; i<=i_majorDivisions; i++)
			{
				m_majorTickXValues[i] = f_x; // store off the position of this tick

				// draw major tick mark
				g.DrawLine(penMajorTick, (int) f_x, (int) f_offY, (int) f_x, (int) f_height);
				f_x += f_increment;
			}

			g.DrawLine(penMinorTick, rc.Left, rc.Top + iLabelHeight, rc.Right, rc.Top + iLabelHeight);

			f_offY = (float) rc.Bottom - iLabelHeight;
			// Starts half a label width left so each label is centered on its tick.
			f_x = rc.X - maxLabelWidth/2;

			SolidBrush sb = new SolidBrush(TickLabelColor);

			for (i=0; i<=i_majorDivisions; i++)
			{
				TickLabel tl =(TickLabel) m_labels[i];
				
				string label = tl.Label;

				Rectangle labelRectangle = new Rectangle((int) f_x, (int) f_offY, (int) maxLabelWidth, iLabelHeight);

				// make sure the label does not hit the edge
				if (labelRectangle.Left < rc.Left)
				{
					labelRectangle.Offset(2, 0);
				}

				// The last label is pulled back inside rc and right-aligned instead of centered.
				if (labelRectangle.Right > rc.Right)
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

				f_x += f_increment;
			}

			penMinorTick.Dispose();
			penMajorTick.Dispose();
			sb.Dispose();

			DrawUnitsBottom(g, rc);
		}

		/// <summary>
		/// In Custom format MajorTickCount is the number of labels placed between ticks, so
		/// majorTickCount + 1 labels fill majorTickCount + 1 cells.
		/// </summary>
		protected virtual void DrawCustomBottom(System.Drawing.Graphics g, System.Drawing.Rectangle rc)
		{
			int i;
			int i_majorDivisions	= m_majorTickCount;
			int i_minorDivisions	= m_minorTickCount + 1;
			// Example: 4 labels with 3 minor ticks give 4 * 5 = 20 minor divisions.
			int i_totalDivisions	= i_minorDivisions * (i_majorDivisions + 1);

			// calculate the label size
			SizeF labelSize = GraphicsHelper.GetLabelSize(g, Labels[0].ToString(), LabelFont);
			int iLabelHeight = (int) labelSize.Height;

			// calculate the label width
			float maxLabelWidth = GetMaxLabelSize(g);

			// draw the small tick marks
			float f_increment = (float) (rc.Right - rc.Left)/(float) i_totalDivisions;
			float f_x = rc.X;
			float f_offY = (float) rc.Y + (float) iLabelHeight;
			float f_height = f_offY - iLabelHeight/2f;

			// store tick marks in an array for scrolling axis marks
			m_minorTickXValues = new float[i_totalDivisions + 1];

			Pen penMinorTick = new Pen(m_minorTickColor);

			for (i=0; i<=i_totalDivisions; i++)
			{
				m_minorTickXValues[i] = f_x; // store off the position of this tick

				g.DrawLine(penMinorTick, (int) f_x, (int) f_offY, (int) f_x, (int) f_height);
				f_x += f_increment;
			}

			// draw the larger, major tick marks
			f_x = rc.X;
			f_offY = (float) rc.Y + iLabelHeight;
			f_height = rc.Y + 1;
			f_increment = (float) (rc.Right - rc.Left)/(float) (i_majorDivisions + 1);

			// store tick marks in an array for scrolling axis marks
			m_majorTickXValues = new float[i_majorDivisions + 2];

			Pen penMajorTick = new Pen(m_majorTickColor);

			for (i=0; i<=i_majorDivisions+1; i++)
			{
				m_majorTickXValues[i] = f_x; // store off the position of this tick

				// draw major tick mark
				g.DrawLine(penMajorTick, (int) f_x, (int) f_offY, (int) f_x, (int) f_height);
				f_x += f_increment;
			}

			g.DrawLine(penMinorTick, rc.Left, rc.Top + iLabelHeight, rc.Right, rc.Top + iLabelHeight);

			f_offY = (float) rc.Bottom - iLabelHeight;
			f_x = rc.X - maxLabelWidth/2;
			// Moving half a cell right centers each label inside its cell instead of on a tick.
			f_x += f_increment/2;

			SolidBrush sb = new SolidBrush(TickLabelColor);

			for (i=0; i<=i_majorDivisions; i++)
			{
				TickLabel tl =(TickLabel) m_labels[i];
				
				string label = tl.Label;

				Rectangle labelRectangle = new Rectangle((int) f_x, (int) f_offY, (int) maxLabelWidth, iLabelHeight);

				GraphicsHelper.DrawStringCenter(g, 
					sb, 
					labelRectangle, 
					label, 
					m_font);

				f_x += f_increment;
			}

			penMinorTick.Dispose();
			penMajorTick.Dispose();
			sb.Dispose();

			DrawUnitsBottom(g, rc);
		}

		/// <summary>
		/// Sets every field, so it must run before a constructor overrides any value.
		/// </summary>
		protected void SetDefaultValues()
		{
			m_bDesignMode		= false;
			m_minValue			= 0.0;
			m_maxValue			= 10.0;
			m_majorTickCount	= 4;
			m_minorTickCount	= 3;
			m_majorTickColor	= Color.Red;
			m_minorTickColor	= Color.Black;
			m_tickLabelColor	= Color.Black;
			m_labelPrecision	= 1;

			// for now, until calc'd
			m_rectangle			= new System.Drawing.Rectangle(0, 0, 10, 10);

			// create the arraylist
			m_labels			= new System.Collections.ArrayList(6);

			// create the default labels
			m_font				= new Font("Arial", 8, FontStyle.Regular);
			UpdateLabels();

			m_units				= string.Empty;

			m_labelFormat = LabelFormat.Default;
			m_placement = AxisPlacement.Bottom;
		}

		/// <summary>
		/// Rebuilds labels only in Default format with max above min; otherwise the existing list
		/// is kept as it is.
		/// </summary>
		protected void UpdateLabels()
		{
			if (m_labelFormat == LabelFormat.Default)
			{
				if (m_maxValue > m_minValue)
				{
					int i=0;
					// Produces a format such as "{0:f1}", which gives LabelPrecision decimal
					// places.
					string strFormat	= "0:f" + m_labelPrecision.ToString();
					string strFormat2	= "{" + strFormat + "}";

					m_labels.Clear();

					// add the first label
					string s = string.Format(strFormat2, m_minValue);
					m_labels.Add(new TickLabel(m_minValue, s));
					// Example: range 0 to 10 with 4 major ticks gives labels 0, 2, 4, 6, 8, 10.
					for (i=1; i<=m_majorTickCount; i++)
					{
						double gap = i * ((m_maxValue - m_minValue)/(m_majorTickCount+1));
						gap += m_minValue;

						s = string.Format(strFormat2, gap);
						m_labels.Add(new TickLabel(gap, s));
					}
					// add last label
					s = string.Format(strFormat2, m_maxValue);
					m_labels.Add(new TickLabel(m_maxValue, s));
				}
			}
		}

		// iterates thru the labels and returns the max label size as a float
		internal float GetMaxLabelSize(Graphics g)
		{
			float f_maxLabelWidth = 0;
			float f_width = 0;

			string strTest = string.Empty;

			// iterate thru the labels and find the largest label string
			foreach (TickLabel tl in m_labels)
			{
				strTest = tl.Label;

				f_width = GraphicsHelper.GetLabelSize(g, strTest, m_font).Width; 

				if (f_width > f_maxLabelWidth)
				{
					f_maxLabelWidth = f_width;
				}
			}

			// make a little extra room around the label
			f_maxLabelWidth *= 1.10f;

			return f_maxLabelWidth;
		}

		#endregion // Methods
	}

	/// <summary>
	/// Value keeps the number a label stands for, so drawing code can test it apart from the
	/// formatted text.
	/// </summary>
	public struct TickLabel
	{
		public double Value;
		public string Label;

		public TickLabel(double tickValue, string label)
		{
			Value = tickValue;
			Label = label;
		}
	}
}
