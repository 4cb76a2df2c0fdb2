using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	/// <summary>
	/// This graph plots up to eight Y series against one shared X array. Input errors are stored in
	/// m_exceptionNotification instead of being thrown.
	/// </summary>
	public class XYGraph : Dratalin.HMI.BaseGraph
	{		
		private    System.ComponentModel.Container components = null;
		
		// Private variables
		private		Int32			m_numberOfPoints;	// Number of data points
		private		double[]		m_xValues;		// Array of X values to plot
		private		Plot[]			m_yValues;		// Graphs containing a single array of Y values to be plotted per data series
		private		Plot[]			m_GraphData;	// Used for design time implementation

		// The controlling constructor
		public XYGraph()
		{
			InitializeComponent();
			
			// Add any default axes I may need
			m_xAxis = new Axis(AxisPlacement.Bottom);
			m_xAxis.MinValue = 0.0;
			m_xAxis.MaxValue = 10.0;

			m_yAxis = new Axis(AxisPlacement.Left);
			m_yAxis.MinValue = 0.0;
			m_yAxis.MaxValue = 10.0;

			m_xAxis.ControlRef = this;
			m_yAxis.ControlRef = this;

			// Create an empty Y values, which contain the data series to be plotted
			m_yValues = new Plot[8];
			m_GraphData = new Plot[8];
			for(int i = 0; i < 8; i++)
			{
				m_yValues[i] = new Plot();
				m_yValues[i].Color = c_DefaultColors[i];

				m_GraphData[i] = new Plot();
				m_GraphData[i].Color = c_DefaultColors[i];
			}
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
		}

		#region Event handler code

		// The worker function
		protected override void RunBlock()
		{
            // While an input error is recorded, nothing is invalidated, so the last good image
            // stays on screen.
            if (!m_exceptionNotification.Flag)
            {
                // Figure out what need to be redrawn
                Rectangle area = m_plotRectangle;	// Start with the plot area

                // Look for changes to the horizontal axis
                if (m_xAxis.m_bRedraw)
                {
                    m_xAxis.m_bRedraw = false;
                    Rectangle xRect = m_xAxisRectangle;
                    // The X axis rectangle is widened by 20 px on each side, so anything drawn
                    // past its ends is repainted too.
                    xRect.Inflate(20, 0);
                    area = Rectangle.Union(area, xRect);
                }

                // I have to repaint everything if autoscaling is enabled because I don't know which values changed.
                if (m_autoScale != AutoScale.None || m_yAxis.m_bRedraw)
                {
                    m_yAxis.m_bRedraw = false;

                    // Handle the Y axis (inflated so it merges over the top)
                    Rectangle yRect = m_yAxisRectangle;
                    // Inflate grows the rectangle 10 px at the top and 10 px at the bottom. Moving
                    // it up 10 px afterwards leaves 20 px above and none below.
                    yRect.Inflate(0, 10);
                    yRect.Y -= 10;
                    area = Rectangle.Union(area, yRect);

                    // Add the x axis to patch up any overlaps
                    area = Rectangle.Union(area, m_xAxisRectangle);
                }

                // Invalidate the invalid rectangle
                Invalidate(area);
            }
        }
		
		// Handle a mouse down
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
		}
		#endregion

		#region External properties

		// Public access to the X value array
		public object XValues
		{
			get { return m_xValues; }
			set
			{
				// The previous error is cleared first, so an earlier bad assignment does not block
				// a valid one.
				m_exceptionNotification.Clear();
				if(value != null)
				{
					// Validate
					Type t = value.GetType();
					if(t.IsArray)
					{
						// It is an array, is it 1-d
						Array a = value as Array;
						int iRank = a.Rank;
						if(iRank == 1)
						{
							// Found a 1-d array, create the required storage
							Int32 i32Points = a.Length;

							// Create storage for our data
							m_xValues = new Double[i32Points];

							// Convert to doubles
							for(Int32 i = 0; i < i32Points; i++)
							{
								try
								{
									// Convert.ChangeType accepts any IConvertible element, so
									// arrays of any numeric type load here. A failing element is
									// recorded rather than thrown, and conversion stops there.
									m_xValues[i] = (double)(System.Convert.ChangeType(a.GetValue(i), TypeCode.Double, null));
								}
								catch(Exception e)
								{
									m_exceptionNotification.Exception = e;
									break;
								}
							}	// End foreach element in the array
						}
						else
							m_exceptionNotification.Exception = new ArgumentException("XValues must be an array", "XValues");
					}
					else
						m_exceptionNotification.Exception = new ArgumentException("XValues must be an array", "XValues");
					// The X axis is only configured when every element converted.
					if(!m_exceptionNotification.Flag)
					{
						// Configure the axis based on its contents
						ConfigureXAxis();
					}
				}	// End if value is not null
				else
					m_exceptionNotification.Exception = new ArgumentException("XValues must not be null", "XValues");
				RunBlock();
			}
		}
		
		// Public access to the Y value array
		public object YValues
		{
			get { return m_yValues; }
			set 
			{
				// Validate
				m_exceptionNotification.Clear();
				if(value != null)
				{
					// Validate
					Type t = value.GetType();
					if(t.IsArray)
					{
						// Must be an array - can be 1 or 2-d
						Array a = value as Array;
						int iRank = a.Rank;

						if(!m_exceptionNotification.Flag)
						{
							if(iRank == 2)
							{
								// Find out how many of the arrays to plot
								m_plotCount = System.Math.Min(a.GetLength(0), 8);

								// Record the overall array length which will be used to set
								// the length of all the arrays
								m_numberOfPoints = a.Length / a.GetLength(0);
								for(int i = 0; i < m_plotCount; i++)
								{
									// Set the array lengths
									m_yValues[i].Size = m_numberOfPoints;

									// Convert to doubles
									for(Int32 j = 0; j < m_numberOfPoints; j++)
									{
										try
										{
											m_yValues[i].Data[j] = (double)(System.Convert.ChangeType(a.GetValue(i, j), TypeCode.Double, null));
										}
										catch(Exception e)
										{
											// The error is recorded, but the loop still moves on
											// to the next series.
											m_exceptionNotification.Exception = e;
											break;
										}
									}	// End foreach element in the array
								}	// End for each array

							}	// End if it is a 2-d array
							else if(iRank == 1)
							{
								// Only 1 array to plot
								m_plotCount = 1;
								m_numberOfPoints = a.Length;

								// Set the array lengths
								m_yValues[0].Size = m_numberOfPoints;

								// Convert to doubles
								for(Int32 i = 0; i < m_numberOfPoints; i++)
								{
									try
									{
										m_yValues[0].Data[i] = (double)(System.Convert.ChangeType(a.GetValue(i), TypeCode.Double, null));
									}
									catch(Exception e)
									{
										m_exceptionNotification.Exception = e;
										break;
									}
								}	// End foreach element in the array
							}
							else
								m_exceptionNotification.Exception = new ArgumentException("YValues must be a 1 or 2-d array", "YValues");
						}
					}	// End if it was an array
					else
						m_exceptionNotification.Exception = new ArgumentException("YValues must be an array", "YValues");
				}	// End if I was passed a non-null value
				else
					m_exceptionNotification.Exception = new ArgumentException("YValues must not be null", "YValues");
				RunBlock();
			}
		}

		// Public access to the combined array - x values are in the first array
		public object XYValues
		{
			set 
			{
				// Validate
				m_exceptionNotification.Clear();
				if(value != null)
				{
					// Validate
					Type t = value.GetType();
					if(t.IsArray)
					{
						// Must be an array 
						Array a = value as Array;
						int iRank = a.Rank;

						if(!m_exceptionNotification.Flag)
						{
							if(iRank == 2)
							{
								// Plot all but the first array
								m_plotCount = System.Math.Min(a.GetLength(0) - 1, 8);

								// The number of points are the length of the next array
								m_numberOfPoints = a.Length / a.GetLength(0);

								// Make sure the X array is big enough
								m_xValues = new Double[m_numberOfPoints];

								// Loop for each data array
								for(int i = 0; i < m_plotCount; i++)
								{
									// Set the array lengths
									m_yValues[i].Size = m_numberOfPoints;
								}
								
								// Loop for each element
								for(int i = 0; i < m_numberOfPoints; i++)
								{
									try
									{
										// Analyze the X array first
										m_xValues[i] = (double)(System.Convert.ChangeType(a.GetValue(0, i), TypeCode.Double, null));

										// Analyze each Y data set
										for(Int32 j = 0; j < m_plotCount; j++)
										{
											// Final value is used, as the first is the independent
											m_yValues[j].Data[i] = (double)(System.Convert.ChangeType(a.GetValue(j + 1, i), TypeCode.Double, null));
										}
									}
									catch(Exception e)
									{
										// A failed conversion stops the whole load. Later points
										// keep whatever the arrays held before.
										m_exceptionNotification.Exception = e;
										break;
									}
								}	// End foreach element in the array
							}	// End if it is a 2-d array
							else
								m_exceptionNotification.Exception = new ArgumentException("XYValues must be a 2-d array", "XYValues");
						}
					}	// End if it was an array
					else
						m_exceptionNotification.Exception = new ArgumentException("XYValues must be a 2-d array", "XYValues");
				}	// End if I was passed a non-null value
				else
					m_exceptionNotification.Exception = new ArgumentException("XYValues must not be null", "XYValues");
				RunBlock();
			}
		}
		
		// Properties
		public Axis YAxis
		{
			get { return m_yAxis; }
			set	
			{
				m_yAxis = value;
				// Replacing an axis repaints the whole control immediately.
				Refresh();
			}
		}

		// Public access to the X axis
		public Axis XAxis
		{
			get { return m_xAxis; }
			set	
			{
				m_xAxis = value;
				Refresh();
			}
		}
		/// <summary>
		/// This exposes the live series array itself. Assigning a new one replaces what is plotted
		/// and repaints at once.
		/// </summary>
		public Plot[] Graphs
		{
			get { return m_yValues; }
			set	
			{
				m_yValues = value;
				Refresh();
			}
		}
	
		#endregion External properties

		#region Drawing code
		// *****************************************************************************
		// Function to draw the data in the plot area
		// *****************************************************************************
		protected override void DrawPlots(Graphics g)
		{
			// Create a copy of the plot rectangle
			Rectangle plotRect = PlotRectangle;

			// Clip it out
			System.Drawing.Region oldClip = g.Clip;
            Rectangle plotClip = plotRect;
			g.SetClip(plotClip);

			// Fill the background with the correct color
			Rectangle plotBack = m_plotRectangle;
			// The fill is inset 2 px so the border drawn afterwards is not painted over.
			plotBack.Inflate(-2, -2);
			SolidBrush b = new SolidBrush(m_plotBackground);
			g.FillRectangle(b, plotBack);
			b.Dispose();
			
			// Draw the grids on top
			DrawGrids(g, plotBack);

			// Re-do the clipping
			plotRect.Inflate(-2, -2);
			// Series are clipped to the inset area so traces cannot cover the border.
			Rectangle traceClip = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
			g.SetClip(traceClip);

			if ((m_xValues != null) & (m_yValues != null))
			{
				// Get the minimum number of data point(s)
				int iMinCount = System.Math.Min(m_xValues.Length, m_numberOfPoints);
				
				if (iMinCount > 0)
				{
					// Calculate the pixels-per-unit ratio
					float xPixelsPerUnit = (plotRect.Right - plotRect.Left) / (float)(m_xAxis.MaxValue - m_xAxis.MinValue);
					float yPixelsPerUnit = (plotRect.Bottom - plotRect.Top) / (float)(m_yAxis.MaxValue - m_yAxis.MinValue);

					// Loop for each Y value array
					for(int iArray = 0; iArray < m_plotCount; iArray++)
					{
						if(m_yValues[iArray].Visible)
						{
							// Starting point of the trace
							float currentX = plotRect.X + xPixelsPerUnit * ((float)m_xValues[0] - (float)m_xAxis.MinValue);
							// Screen Y grows downward, so the scaled value is subtracted from the
							// bottom edge.
							float currentY = plotRect.Bottom - (yPixelsPerUnit * ((float)m_yValues[iArray].Data[0] - (float)m_yAxis.MinValue));
							Color penColor = m_yValues[iArray].Color;

							// Now draw the lines
							// Use a pen to draw
							using(Pen tracePen = new Pen(penColor))
							{
								for(int i = 1; i < iMinCount; i++)
								{
									// Each segment runs from the previous point to the current
									// one, so n points give n - 1 lines.
									Point xy1 = new Point((int)currentX, (int)currentY);
									currentX = plotRect.X + xPixelsPerUnit * ((float)m_xValues[i] - (float)m_xAxis.MinValue);

									currentY = plotRect.Bottom - (yPixelsPerUnit * ((float)m_yValues[iArray].Data[i] - (float)m_yAxis.MinValue));
									Point xy2 = new Point((int)currentX, (int)currentY);

									g.DrawLine(tracePen, xy1.X, xy1.Y, xy2.X, xy2.Y);
								}
							}
						}	// End plot is visible
					}	// End if data exists
				}
			}

			// Draw in the overlaps to make it look interesting
			g.SetClip(plotClip);
			Pen rectPen = new Pen(XAxis.TickLabelColor);
			g.DrawRectangle(rectPen, plotBack);
			rectPen.Dispose();

			// Restore the clip
			g.Clip = oldClip;
			oldClip.Dispose();

			// Store this to take care of the image in the design window
			PlotRectangle = plotRect;	
		}

		// Auto-scale if it is enabled
		protected override void ApplyAutoScaling()
		{
			// Handle the X axis
			ApplyXAxisAutoScaling();

			// Only scaling if it is enabled and there is some data to scale with
			if ((m_autoScale != AutoScale.None) && (m_plotCount > 0) && (m_yValues != null))
			{
				// Enable scaling to suppress redraws
				m_bScaling = true;

				// Calculate the range of the traces
				Double minSearch = Double.MaxValue, maxSearch = Double.MinValue;

				// Find the min and max values
				for(int i = 0; i < m_plotCount; i++)
				{
					if(m_yValues[i].Visible)
					{
						for(Int32 j = 0; j < m_numberOfPoints; j++)
						{
							minSearch = System.Math.Min(m_yValues[i].Data[j], minSearch);
							maxSearch = System.Math.Max(m_yValues[i].Data[j], maxSearch);
						}
					}
				}

				// Test for case where the min equals the max, i.e. horizontal line
				Double Range = maxSearch - minSearch;
				if(minSearch > maxSearch)
				{
					// No visible sample was found, so the axis keeps its limits
				}
				else if(minSearch != maxSearch)
				{
					// When the padded top of the data lies above the current axis minimum, the
					// maximum is set before the minimum; otherwise the minimum goes first. Either
					// order keeps the two limits from crossing between the assignments. Example:
					// data from 2 to 12 gives a range of 10, so the axis becomes 1 to 13.
					if(maxSearch + .1 * Range > m_yAxis.MinValue)
					{
						// Do the max first as you are moving in the positive direction
						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both)) 
							m_yAxis.MaxValue = maxSearch + .1 * Range;

						// Now the minimum
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both))
							m_yAxis.MinValue = minSearch - .1 * Range;
					}
					else
					{
						// Do the minimum first as you are moving in the negative direction
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both)) 
							m_yAxis.MinValue = minSearch - .1 * Range;

						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both))
							m_yAxis.MaxValue = maxSearch + .1 * Range;
					}
				}	// End test for where max != min
				else if(maxSearch == 0)
				{
					// must ignore the X axis all-together
					if(1 > m_yAxis.MinValue)
					{
						m_yAxis.MaxValue = 1.0;
						m_yAxis.MinValue = -1;
					}
					else
					{
						m_yAxis.MinValue = -1;
						m_yAxis.MaxValue = 1.0;
					}
				}
				else
				{
					// All visible samples share one non-zero value, so the padding is 10% of that
					// value's size rather than of the range. Example: every sample at 5 gives an
					// axis from 4.5 to 5.5, and at -5 one from -5.5 to -4.5.
					if(maxSearch + .1 * System.Math.Abs(maxSearch) > m_yAxis.MinValue)
					{
						// Do the max first as you are moving in the positive direction
						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both)) 
							m_yAxis.MaxValue = maxSearch + .1 * System.Math.Abs(maxSearch);

						// Now the minimum
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both))
							m_yAxis.MinValue = minSearch - .1 * System.Math.Abs(minSearch);
					}
					else
					{
						// Do the minimum first as you are moving in the negative direction
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both)) 
							m_yAxis.MinValue = minSearch - .1 * System.Math.Abs(minSearch);

						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both))
							m_yAxis.MaxValue = maxSearch + .1 * System.Math.Abs(maxSearch);
					}
				}

				// Redraw...
				m_bScaling = false;
			}
		}

		// Auto-scale if it is enabled
		protected void ApplyXAxisAutoScaling()
		{
			// Only scaling if it is enabled and there is some data to scale with
			if ((m_autoScale != AutoScale.None) && (m_xValues != null))
			{
				// Enable scaling to suppress redraws
				m_bScaling = true;

				// Calculate the range of the traces
				Double minSearch = Double.MaxValue, maxSearch = Double.MinValue;

				// Find the min and max values
				for(int i = 0; i < m_xValues.Length; i++)
				{
					minSearch = System.Math.Min(m_xValues[i], minSearch);
					maxSearch = System.Math.Max(m_xValues[i], maxSearch);
				}

				// Test for case where the min equals the max, i.e. horizontal line
				if(minSearch > maxSearch)
				{
					// No X values were loaded, so the axis keeps its limits
				}
				else if(minSearch != maxSearch)
				{
					if(maxSearch > m_xAxis.MinValue)
					{
						// Do the max first as you are moving in the positive direction
						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both)) 
							m_xAxis.MaxValue = maxSearch;

						// Now the minimum
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both))
							m_xAxis.MinValue = minSearch;
					}
					else
					{
						// Do the minimum first as you are moving in the negative direction
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both)) 
							m_xAxis.MinValue = minSearch;
						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both))
							m_xAxis.MaxValue = maxSearch;
					}
				}	// End test for where max != min
				else if(maxSearch == 0)
				{
					// must ignore the Y axis all-together
					if(1 > m_xAxis.MinValue)
					{
						m_xAxis.MaxValue = 1.0;
						m_xAxis.MinValue = -1;
					}
					else
					{
						m_xAxis.MinValue = -1;
						m_xAxis.MaxValue = 1.0;
					}
				}
				else
				{
					if(maxSearch + .1 * System.Math.Abs(maxSearch) > m_xAxis.MinValue)
					{
						// Do the max first as you are moving in the positive direction
						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both)) 
							m_xAxis.MaxValue = maxSearch + .1 * System.Math.Abs(maxSearch);

						// Now the minimum
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both))
							m_xAxis.MinValue = minSearch - .1 * System.Math.Abs(minSearch);
					}
					else
					{
						// Do the minimum first as you are moving in the negative direction
						if ((m_autoScale == AutoScale.Min) || (m_autoScale == AutoScale.Both)) 
							m_xAxis.MinValue = minSearch - .1 * System.Math.Abs(minSearch);

						if ((m_autoScale == AutoScale.Max) || (m_autoScale == AutoScale.Both))
							m_xAxis.MaxValue = maxSearch + .1 * System.Math.Abs(maxSearch);
					}
				}

				// Redraw...
				m_bScaling = false;
			}
		}
		#endregion

		#region Private functions

		// Function to set up some data in test mode
		protected void GenerateDesignTimeData()
		{
		}

		// Function to configure the axes
		protected void ConfigureXAxis()
		{
		}
		#endregion Private functions
	}
}
