namespace Dratalin.HMI
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	// do not reference system.data here, we want a non-dependant assembly

	/// <summary>
	/// Bar chart displays grouped sets of vertical bars.
	/// </summary>
	public class BarChart : BaseGraph
	{
		#region Member data

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Container for all holding all user specified data.
		/// </summary>
		object m_value;

		// should favor native double array 
		// [x][y] data arrays
		double[] m_xValues;		// the independant data array
		double[,] m_yValues;		// the dependant arrays list (one for each queue)

		int m_binCount;			// the number of values in each series
		double m_binSpacing;		// difference between x-axis data values

		/// <summary>
		/// The default collection of colors to use for the bars
		/// </summary>
		Color[] m_barColors = null;		

		/// <summary>
		/// X axis labels
		/// </summary>
		string[] m_XLabels = null;


		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Constructor for the bar graph class.
		/// </summary>
		public BarChart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_xAxis = new Axis(AxisPlacement.Bottom);
			m_xAxis.MinValue = 0d;
			m_xAxis.MaxValue = 10d;
			m_xAxis.LabelPrecision = 0;

			m_yAxis = new Axis(AxisPlacement.Left);
			m_yAxis.MinValue = 0d;
			m_yAxis.MaxValue = 10d;
		
			m_xAxis.ControlRef = this;
			m_yAxis.ControlRef = this;

			m_binCount = 0;
			m_barColors = c_DefaultColors;
		}

		/// <summary>
		/// Destructor
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		/// <summary>
		/// Nothing is redrawn while a data error is flagged. With autoscaling the axes may change,
		/// so the whole control is invalidated; otherwise only the plot area is.
		/// </summary>
		protected override void RunBlock()
		{
			if(!m_exceptionNotification.Flag)
			{
				if(m_autoScale != Dratalin.HMI.AutoScale.None)
				{
					Invalidate();
				}
				else
				{
					Invalidate(m_plotRectangle);
				}
			}
		}

		#region Mouse Events

		/// <summary>
		/// This method is used to determine where the mouse is when it is clicked.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// call base
			base.OnMouseDown (e);
		}

		/// <summary>
		/// This method is used to track the movement of the mouse after
		/// is it clicked, but before the button is released.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// call base
			base.OnMouseMove (e);
		}

		#endregion

		#region Common Properties

		/// <summary>
		/// This method sets and retrieves the Data Object which will be plotted on the 
		/// control.
		/// </summary>
		public object Value
		{
			get
			{
				return m_value;
			}
			set
			{
				// Errors are recorded in the notification rather than thrown, so a bad value never
				// raises from the setter.
				m_exceptionNotification.Clear();		// reset

				// <-- check the types and build new storage array based on dimensions
				if(value != null)
				{
					Type tp = value.GetType();

					// the most basic structure is an array (we still need to check the rank though)
					if(tp.IsArray)
					{
						Array arr = value as Array;
						int rank = arr.Rank;

						// Row 0 holds x values and each further row one y series, so a 3 by 5
						// array gives two series of five bins.
						m_plotCount = arr.GetLength(0)-1;
						m_binSpacing = 0.0;

						if(!m_exceptionNotification.Flag)
						{
							// At least one y row is required besides the x row.
							if(rank == 2 && m_plotCount > 0 )
							{
								// array type		[n][2]  or  [n][0]  where n = m_plotCount (data or ynull)
								// array[0][...] = number of y plots
								// columns are:		0 - x
								//					1 to plotCount - y

								m_binCount = arr.GetLength(1);
								m_value = arr;
								m_xValues = new double[m_binCount];
								m_yValues = new double[m_plotCount, m_binCount];
								
								for(int i=0; i<m_binCount; i++)
								{
									// A value that cannot convert to double stops the loop and
									// sets the flag, so the x axis is not reconfigured for this
									// data.
									try
									{
										// points to discard (i.e. if there is a very long int value, it will compress off)
										m_xValues[i] = (double)Convert.ChangeType(arr.GetValue(0, i), TypeCode.Double, null);

										for(int j=0; j<m_plotCount; j++)
										{
											m_yValues[j, i] = (double)Convert.ChangeType(arr.GetValue(j+1, i), TypeCode.Double, null);
										}
									}
									catch(Exception ex)
									{
										m_exceptionNotification.Exception = ex;
										break;
									}
								}
							}
							else
							{
								// The data kept from before stays drawn with its own series count
								m_plotCount = (m_yValues == null) ? 0 : m_yValues.GetLength(0);
								if(rank != 2)
								{
									m_exceptionNotification.Exception = new ArgumentException("Invalid number or columns in the array.", "Value");
								}
								else if(m_plotCount < 1)	// cd should not equal zero
								{
									m_exceptionNotification.Exception = new ArgumentException("Invalid number or columns in the array.", "Value");
								}
							}
						}// else the errors have been handled by other conditionals
					}
					else
					{
						m_exceptionNotification.Exception = new ArgumentException("Invalid number or columns in the array.", "Value");
					}
			
					if(!m_exceptionNotification.Flag)
					{
						ConfigureXAxis();
					}
				}
				// --> 
				RunBlock();
			}
		}

		/// <summary>
		/// This method sets and retrieves the X labels used by the control.
		/// </summary>
		public string[] XLabels
		{
			get
			{
				return m_XLabels;
			}
			set
			{
				m_XLabels = value;
				if(m_XLabels != null && m_XLabels.Length > 0)
				{
					// check lengths and dimensions
					ArrayList labels = new ArrayList(m_XLabels.Length);
					for(int i=0; i<m_XLabels.Length; i++)
					{
						// Labels sit at positions 0 to n-1, giving n-1 major tick intervals.
						labels.Add(new TickLabel(i, m_XLabels[i]));
					}
					m_xAxis.LabelFormat = LabelFormat.Custom;
					m_xAxis.MajorTickCount = m_XLabels.Length-1;
					m_xAxis.Labels = labels;
				}
				else
				{
					m_xAxis.LabelFormat = LabelFormat.Default;
					m_xAxis.Labels.Clear();
				}
				ConfigureXAxis();
				this.Refresh();
			}
		}

		/// <summary>
		/// This method sets and retrieves the AutoScale property for the control which 
		/// determines if the control autoscales its axes.
		/// These AutoScale routines might be better suited to have their algorithms inherited
		/// from a base class, but we're not ready to cut this code out yet.
		/// </summary>
		public bool AutoScale
		{
			get
			{
				if(this.m_autoScale == Dratalin.HMI.AutoScale.None)
				{
					return false;
				}
				else return true;
			}
			set
			{
				if(value)
				{
					// True selects scaling of the maximum only.
					m_autoScale = Dratalin.HMI.AutoScale.Max;

				}
				else
				{
					m_autoScale = Dratalin.HMI.AutoScale.None;
				}
			}
		}

		/// <summary>
		/// This method sets and retrieves the YAxis for the control.
		/// </summary>
		public Axis YAxis
		{
			get
			{
				return this.m_yAxis;
			}
			set
			{
				m_yAxis = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// This method sets and retrieves the XAxis for the control.
		/// </summary>
		public Axis XAxis
		{
			get
			{
				return this.m_xAxis;
			}
			set
			{
				m_xAxis = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// This method sets and retrieves the default colo collection for the control.
		/// </summary>
		public Color[] BarColors
		{
			get
			{
				return m_barColors;
			}
			set
			{
				m_barColors = value;
				Refresh();
			}
		}

		#endregion

		#region Drawing

		protected override void DrawPlots(Graphics g)
		{
			// Get plot rectangle and clip drawing only to this area
			Rectangle rc = PlotRectangle;
			// The caller's clip is saved here and restored at the end.
			Region oldRegion = g.Clip;
			Rectangle newClip = new Rectangle(rc.X, rc.Y, rc.Width, rc.Height);
			g.SetClip(newClip);

			Rectangle plotBack = m_plotRectangle;
			plotBack.Inflate(-2, -2);
			
			// background color inside the axes area
			SolidBrush myBrush = new SolidBrush(m_plotBackground);
			g.FillRectangle(myBrush, plotBack);
			myBrush.Dispose();
			
			// draw the gridlines
			DrawGrids(g, plotBack);
			Pen myPen = new Pen(this.XAxis.TickLabelColor);
			// Outlines the plot area so its edge stays visible when bars are clipped.
			g.DrawRectangle(myPen, plotBack);	// needed for y < min & x > max conditons
			myPen.Dispose();

			// tuck it in
			rc.Inflate(-2, -2);

			// define the clipping area to exist exactly within the plot rectangle.
			Rectangle rpdata = new Rectangle(rc.X, rc.Y, rc.Width, rc.Height);
			g.SetClip(rpdata);

			if(!(m_xValues == null | m_yValues == null) )
			{
				if(m_binCount > 0)
				{			
					// Convert data points from plot coordinates to screen coordinates
					float barWidth = (rc.Right-rc.Left)/((float)(m_binCount*m_plotCount));
					// Pixels per y unit; bar heights are measured up from the bottom edge, which
					// stands for the axis minimum (zero when autoscaling).
					float yCoefficient = (rc.Bottom-rc.Top)/((float)(m_yAxis.MaxValue - m_yAxis.MinValue));
					float xBarPosition;
					float yBarPosition;
					float barHeight;
					
					// the array of brushes which correspond to the bar groups
					SolidBrush[] fillBrushes = new SolidBrush[m_plotCount];
					Pen outlinePen = new Pen(Color.Black);

					// create the array of brushes based on our specific color array, used again
					// from its start when there are more series than colors
					if(m_barColors != null && m_barColors.Length > 0)
					{
						for(int j=0; j<m_plotCount; j++)
						{
							fillBrushes[j] = new SolidBrush(m_barColors[j % m_barColors.Length]);
						}
					}
					else
					{
						for(int j=0; j<m_plotCount; j++)
						{
							fillBrushes[j] = new SolidBrush(c_DefaultColors[j % c_DefaultColors.Length]);
						}
					}
					
					// walk through the data array
					for(int i=0; i<m_binCount; i++)
					{
						// do for each I(P)A pair......
						for(int j=0; j<m_plotCount; j++)
						{
							xBarPosition = rc.X + barWidth * (j + i * m_plotCount);
							yBarPosition = rc.Bottom - yCoefficient*((float)(m_yValues[j, i] - m_yAxis.MinValue));
							// Bars within 2 pixels of the bottom are lifted 2 pixels, and zero
							// heights drawn as 1, so every bar stays visible.
							if(((float)rc.Bottom - yBarPosition) <= 2f)
							{
								yBarPosition -= 2;
							}
							barHeight = yCoefficient*((float)(m_yValues[j, i] - m_yAxis.MinValue));
							if(barHeight == 0.0f)
								barHeight = 1.0f;
							g.FillRectangle(fillBrushes[j], (int)xBarPosition, (int)yBarPosition, (int)barWidth-1, (int)barHeight);
							g.DrawRectangle(outlinePen, (int)xBarPosition, (int)yBarPosition, (int)barWidth-1, (int)barHeight);
						}
					}
					for(int j=0; j<m_plotCount; j++)
					{
						fillBrushes[j].Dispose();
					}
					outlinePen.Dispose();
				}
			}

				// this needs to be reset since the function modifies the argument...
			g.Clip = oldRegion;
			oldRegion.Dispose();

				// and this has to be recalcuated from scratch since the old one was inflated.
			PlotRectangle = rc;
		}
		#endregion
		#region Autoscaling
		protected override void ApplyAutoScaling()
		{
			if(m_autoScale != Dratalin.HMI.AutoScale.None &&  m_yValues != null)
			{
				// watch out for recursion with plot updates
				m_bScaling = true;

				// find max and min y of each data array
				double minY=double.MaxValue;
				double maxY=double.MinValue;
				int length = m_yValues.GetLength(1);
				int i, j;
				for(j=0; j<m_plotCount; j++)
				{
					for(i=0; i<length; i++)
					{
						minY = Math.Min( m_yValues[j, i], minY );
						maxY = Math.Max( m_yValues[j, i], maxY );
					}
				}

				// The maximum gets 10 percent of the data range as headroom, e.g. data from 2 to
				// 12 gives a maximum of 13. The minimum is set to zero even in Max mode.
				double yExtra = maxY - minY;

				if(Math.Abs(yExtra) > 0.0)
				{
					if(m_autoScale == Dratalin.HMI.AutoScale.Max || m_autoScale == Dratalin.HMI.AutoScale.Both)
						m_yAxis.MaxValue = maxY + 0.1*yExtra;
					m_yAxis.MinValue = 0.0;
				}
				else if( maxY > 0.0 )
				{
					// With all values equal and positive, 10 percent of the value is added, so 5
					// gives 5.5.
					if(m_autoScale == Dratalin.HMI.AutoScale.Max || m_autoScale == Dratalin.HMI.AutoScale.Both)
						m_yAxis.MaxValue = maxY + 0.1*maxY;
					m_yAxis.MinValue = 0.0;
				}
				else
				{
					// With all values zero or below, the axis falls back to 0 to 1.
					if(m_autoScale == Dratalin.HMI.AutoScale.Max || m_autoScale == Dratalin.HMI.AutoScale.Both)
					{
						m_yAxis.MaxValue = 1.0;
						m_yAxis.MinValue = 0.0;
					}
				}

				// re-open plot updates
				m_bScaling = false;
			}
		}
		#endregion
		
		#region Other
		/// <summary>
		/// Two series of ten bins, from 3 to 7.5 and from 4 to 8.5, so the designer shows bars
		/// without real data.
		/// </summary>
		protected void GenerateDesignTimeData()
		{
			m_binCount = 10;
			m_plotCount = 2;
			m_xValues = new double[10] {0.0, 1.0, 2.0, 3.0, 4.0, 5.0, 6.0, 7.0, 8.0, 9.0};
			m_yValues = new double[2, 10];

			for(int j=0; j<2; j++ )
			{
				for(int i=0; i<10; i++)
				{
					m_yValues[j, i] = (double)(3+j) + 0.5*(double)i;
				}
			}

			ConfigureXAxis();
		}

		protected void ConfigureXAxis()
		{
			if(m_xValues != null && m_yValues != null)
			{
				// Spacing comes from the first two x values; a single bin uses its own x value
				// instead.
				if(m_binCount > 1) m_binSpacing = m_xValues[1]-m_xValues[0];
				else m_binSpacing = m_xValues[0];

				m_xAxis.MinValue = m_xValues[0];
				// The axis runs one spacing past the last x so the last group gets a full slot,
				// e.g. x from 0 to 9 gives an axis from 0 to 10.
				m_xAxis.MaxValue = m_xValues[m_binCount-1]+m_binSpacing;

				m_xAxis.MajorTickCount = m_binCount - 1;
				// Halved until at most 10 ticks remain, e.g. 24 becomes 12 and then 6.
				while(m_xAxis.MajorTickCount > 10)
					m_xAxis.MajorTickCount = m_xAxis.MajorTickCount/2;
			}
		}
		#endregion
	}
}
