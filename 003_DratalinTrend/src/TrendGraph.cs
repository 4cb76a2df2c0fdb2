namespace Dratalin.Trend
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Microsoft.CompactFramework.Design;

	/// <summary>
	///    TrendGraph is a control that displays 2-D XY plot data having a scrolling time
	///    axis. The data is displayed on up to 8 plots that are overlayed on
	///    a two-dimensional plot area.
	///
	///	   Each plot area has a two-dimensional axis with up to two Y axis (right and left).
	///	   Each axis has its own scaling characteristics. A plot can be assigned to
	///	   its desired axis.
	///
	///    The TrendGraph control uses multi-dimensional arrays to hold the xy
	///    plot data. The number of elements in the first dimension determines
	///    the number of plots (or series) shown in the graph. The number of
	///    elements in the second dimension determines the number of data points
	///    that are stored for each plot. In order to accommodate real-time data,
	///    the TrendGraph data arrays are implemented as a circular queue.
	///
	///    For each plot, the control also keeps track of the number of data
	///    points that have actually been entered. This value is used to
	///    determine whether or not to display data for a given data point.
	/// </summary>
	[DesktopCompatible(true)]
	[DesignTimeVisible(true)]
	[Editor("Dratalin.Trend.TrendGraphEditor, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817",
		"System.ComponentModel.ComponentEditor, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=B77A5C561934E089")]		
	public partial class TrendGraph : UserControl
	{
		/// <summary>
		/// CursorChanged is raised when any of plot cursors in the TrendGraph control change. 
		/// </summary>
		public event EventHandler CursorChanged;

		/// <summary>
		/// ZoomedIn is raised when the graph is zoomed in.
		/// </summary>
		public event EventHandler ZoomedIn;

		/// <summary>
		/// ZoomedOut is raised when the "Zoom Out" item in the context menu is selected.
		/// </summary>
		public event EventHandler ZoomedOut;

		/// <summary>
		/// ZoomedNormal is raised when the "Zoom Normal" item in the context menu is selected.
		/// </summary>
		public event EventHandler ZoomedNormal;

		/// <summary>
		/// XAxisScrollChanged is raised when the X-Axis scroll area is moved.
		/// </summary>
		public event EventHandler XAxisScrollChanged;

		/// <summary>
		/// YLeftAxisScrollChanged is raised when the left Y-Axis scroll area is moved.
		/// </summary>
		public event EventHandler YLeftAxisScrollChanged;

		/// <summary>
		/// YRightAxisScrollChanged is raised when the right Y-Axis scroll area is moved.
		/// </summary>
		public event EventHandler YRightAxisScrollChanged;

		/// <summary>
		/// Occurs in the process of repainting the plot area of the graph.
		/// This event precedes the Paint event.
		/// </summary>
		public event PaintEventHandler BeforePlotPaint;

		/// <summary>
		/// Gets or sets the control's border.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's border"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.BorderConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public Border Border
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the control's font.
		/// </summary>
		[Browsable(false)]
		public override Font Font
		{
			set{}
		}
		
		/// <summary>
		/// Gets or sets the control's title.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's title"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.TitleConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public Title Title
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the gradient background color of the control
		/// </summary>
		[ Category("Appearance"),
			Description("The gradient background color of the control"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			Browsable(true)
		]
		public Color BackgroundGradientColor
		{
			set{}
		}
		
		/// <summary>
		/// Gets or sets the type, if any, of gradient to be used in painting the background
		/// </summary>
		[ Category("Appearance"),
			Description("Determines the type, if any, of gradient to be used in painting the background"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			Browsable(true)
		]
		public Gradient BackgroundGradient
		{
			set{}
		}

		/// <summary>
		/// Sets the background color of the plot area.
		/// </summary>
		[ Description("The background color of the plot area"),
			Category("Appearance"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			Browsable(true)]
		public Color PlotBackgroundColor
		{
			set{}
		}

		/// <summary>
		/// Sets the gradient background color of the plot area.
		/// </summary>
		[ Description("The gradient background color of the plot area"),
		  Category("Appearance"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)
		]
		public Color PlotBackgroundGradientColor
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the type, if any, of gradient to be used in painting the plot background
		/// </summary>
		[ Category("Appearance"),
			Description("Determines the type, if any, of gradient to be used in painting the plot background"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			Browsable(true)
		]
		public Gradient PlotBackgroundGradient
		{
			set{}
		}
	
		/// <summary>
		/// Gets or sets X axis auto scaling options
		/// </summary>
		[ Category("Behavior"),
		  Description("X Axis auto scaling options"),
		  DefaultValue(typeof(bool), "false"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public bool XAxisAutoScale
		{
			set{}
		}

		/// <summary>
		/// Gets or sets left Y axis auto scaling options
		/// </summary>
		[ Category("Behavior"),
		  Description("Left Y Axis auto scaling options"),
		  DefaultValue(typeof(bool), "true"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public bool YLeftAxisAutoScale
		{
			set{}
		}

		/// <summary>
		/// Gets or sets right Y axis auto scaling options
		/// </summary>
		[ Category("Behavior"),
		  Description("Right Y Axis auto scaling options"),
		  DefaultValue(typeof(bool), "true"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public bool YRightAxisAutoScale
		{
			set{}
		}
		
		/// <summary>
		/// Gets or sets the control's major grid.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's major grid"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.GridTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public Grid MajorGrid
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the control's minor grid.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's minor grid"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.GridTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public Grid MinorGrid
		{
			set{}
		}
	
		/// <summary>
		/// Gets or sets the control's legend.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's legend"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.LegendTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public Legend Legend
		{
			set{}
		}

		/// <summary>
		/// The data set containing multiple series of X values. The first dimension is the
		/// series number (row) and the second dimension is array index (column). Example:
		/// 
		/// DataSet[2, 5] is the sixth X value for the third series.
		/// </summary>
		[ Description("The data set containing multiple series of X values."),
		  Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public double[ , ] XValues
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the X-axis date values
		/// </summary>
		[ Description("The data set containing multiple series of X date/time values."),
		  Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public System.DateTime[ , ] XDateValues
		{
			set{}
		}

		/// <summary>
		/// The data set containing an array of Y values. The first dimension is the
		/// series number (row) and the second dimension is array index (column). Example:
		/// 
		/// DataSet[2, 5] is the sixth Y value for the third series.
		/// </summary>
		[ Description("The data set containing an array of Y values."),
		  Browsable(false),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public double[ , ] YValues
		{
			set {}
		}

		/// <summary>
		/// The size, in number of points per data series, of the circular buffer that holds the data values.
		/// </summary>
		[ Category("Data"),
		  Description("The size, in number of points per data series, of the circular buffer that holds the data values."),
		DefaultValue(typeof(int), "1000"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
			Browsable(true)
		]
		public int BufferSize
		{
			set {}
		}

		/// <summary>
		/// True if the x axis will automatically scroll as new points are added.
		/// </summary>
		[ Category("Behavior"),
		  Description("If true, the X Axis will scroll as points are added"),
		  DefaultValue(typeof(bool), "true"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Browsable(true)]
		public bool XAxisAutoScroll
		{
			set{}
		}

		/// <summary>
		/// Gets or sets the x axis of the graph.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's X-axis object"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.XAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public XAxis XAxis
		{
			set{}
		}
	
		/// <summary>
		/// Gets or sets the left y axis of the graph.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's left Y-axis object"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.YAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public YAxis YLeftAxis
		{
			set{}
		}
	
		/// <summary>
		/// Gets or sets the right y axis of the graph.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's right Y-axis object"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				Dratalin.Trend.YAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
			")
		]
		public YAxis YRightAxis
		{
			set{}
		}
	
		/// <summary>
		/// Specifies whether or not the scroll arrows are be shown at the end of each axis.
		/// If this property is True, scroll bars are shown. Otherwise, scroll bars are turned off.
		/// </summary>
		[ Category("Appearance"),
		  Description("If true, scroll arrows will be shown at the end of each axis"),
		  DefaultValue(typeof(bool), "true"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Browsable(true)]
		public bool ScrollArrowsVisible
		{
			set{}
		}

		/// <summary>
		/// The array of plots to be shown on the graph. Up to 8 plots may be
		/// shown at a time.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's plot collection"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				System.ComponentModel.CollectionConverter, System,
				Version=2.0.0.0, Culture=neutral,
				PublicKeyToken=b77a5c561934e089
			")
		]
		public Plot[] Plots
		{
			set {}
		}

		/// <summary>
		/// Specifies whether or not the user is allowed to zoom the display.
		/// </summary>
		[Category("Behavior"),
		  Description("If true, the ability to zoom the graph's data is enabled"),
		  DefaultValue(typeof(bool), "true"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public bool AllowZoom
		{
			set{}
		}
	
		/// <summary>
		/// String to be displayed on the zoom menu for the zoom normal menu item.
		/// </summary>
		[ Category("Appearance"),
		  Description("The string to be displayed on the zoom menu for the zoom normal menu item."),
		  DefaultValue(typeof(string), "Zoom Normal"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public string ZoomNormalMenu
		{
			set{}
		}
	
		/// <summary>
		/// String to be displayed on the zoom menu for the zoom out menu item.
		/// </summary>
		[ Category("Appearance"),
		  Description("The string to be displayed on the zoom menu for the zoom out menu item."),
		  DefaultValue(typeof(string), "Zoom Out"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public string ZoomOutMenu
		{
			set{}
		}
		
		/// <summary>
		/// The background image to be displayed in the control.
		/// </summary>
		[ Category("Appearance"),
		  Description("The background image displayed in the control."),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public Image BackgroundImage
		{
			set{}
		}

		/// <summary>
		/// The background image to be displayed in the plot area.
		/// </summary>
		[ Category("Appearance"),
		  Description("The background image displayed in the plot area."),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true)]
		public Image PlotBackgroundImage
		{
			set{}
		}
		
		/// <summary>
		/// Gets or sets an array of marker objects on the graph.
		/// </summary>
		[ Category("Appearance"),
		  Description("The control's marker collection"),
		  DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		  Browsable(true),
		  TypeConverter(
			@"
				System.ComponentModel.CollectionConverter, System,
				Version=2.0.0.0, Culture=neutral,
				PublicKeyToken=b77a5c561934e089
			")
		]
		public Marker[] Markers
		{
			set {}
		}

		/// <summary>
		/// Rectangle defining plot area of graph
		/// </summary>
		[ Description("Rectangle defining plot area of graph"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle PlotRectangle
		{
			// Rectangle is a value type, so callers get a copy, and changing it does not move the
			// plot area.
			get{return this.plotRect;}
		}

		/// <summary>
		/// Rectangle defining title area of graph
		/// </summary>
		[ Description("Rectangle defining title area of graph"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle TitleRectangle
		{
			// Callers get a copy of the title rectangle, so changing it has no effect on where the
			// title sits.
			get{return this.titleRect;}
		}
	
		/// <summary>
		/// Rectangle defining legend area of graph
		/// </summary>
		[ Description("Rectangle defining legend area of graph"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle LegendRectangle
		{
			// Callers get a copy of the legend rectangle, so changing it has no effect on the
			// control's layout.
			get{return this.legendRect;}
		}
	
		/// <summary>
		/// Rectangle defining x axis area of graph
		/// </summary>
		[ Description("Rectangle defining X-Axis area of graph"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle XAxisRectangle
		{
			// Callers get a copy of the X axis rectangle, so changing it does not move or resize
			// the axis.
			get{return this.xAxisRect;}
		}
	
		/// <summary>
		/// Rectangle defining left y axis area of graph
		/// </summary>
		[ Description("Rectangle defining left Y-Axis area of graph"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle LeftYAxisRectangle
		{
			// Callers get a copy of the left Y axis rectangle, so changing it does not move or
			// resize the axis.
			get{return this.leftYAxisRect;}
		}
	
		/// <summary>
		/// Rectangle defining right y axis area of graph.
		/// </summary>
		[ Description("Rectangle defining right Y-Axis area of graph."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			Browsable(false)]
		public Rectangle RightYAxisRectangle
		{
			// Callers get a copy of the right Y axis rectangle, so changing it does not move or
			// resize the axis.
			get{return this.rightYAxisRect;}
		}
	
		/// <summary>
		/// Process control commands. Place holder for old VBX interface.
		/// </summary>
		public void Operate() {}
	
		/// <summary>
		/// Add a series of points coincident in the X-axis for all plots. The length of the X data array must
		/// be the same as the number of plots, where the index within the array relates to a plot's number.
		/// The length of the Y array must match the number of non-null plot data arrays.
		/// </summary>
		/// <param name="xData">X-axis data array</param>
		/// <param name="yData">Y-axis data array</param>
		public void AddPoint(double[] xData, double[] yData) 
		{
		}
	
		/// <summary>
		/// Add a series of points coincident in the X-axis for all plots. The length of the X date/time data array must
		/// be the same as the number of plots, where the index within the array relates to a plot's number.
		/// The length of the Y array must match the number of non-null plot data arrays.
		/// </summary>
		/// <param name="xDates">X-axis date/time data array</param>
		/// <param name="yData">Y-axis data array</param>
		public void AddPoint(DateTime[] xDates, double[] yData) 
		{
		}
	
		/// <summary>
		/// Suspends drawing
		/// </summary>
		public void SuspendLayout() 
		{
		}
	
		/// <summary>
		/// Resumes drawing
		/// </summary>
		public void ResumeLayout() 
		{
		}
	
		/// <summary>
		/// Save all x and y data of the graph to a text file. If options are not specified,
		/// user will be prompted for them.
		/// </summary>
		/// <param name="filename">Name of text file to save to</param>
		/// <param name="prependX">True if you want to prepend x data to each row of data</param>
		/// <param name="delimiter">Column separator - tab, comma, colon, or space</param>
		/// <param name="xLabel">Label for the X data column</param>
		/// <param name="yLabel">Label for the Y data column</param>
		public void SaveToTextFile(string filename, bool prependX, int delimiter, string xLabel, string yLabel) 
		{
		}
	
		/// <summary>
		/// Save the image of the graph to a supported image file format. If options are not specified,
		/// user will be prompted for them.
		/// </summary>
		/// <param name="filename">File to write to</param>
		/// <param name="format">File format to use. Can be one of the following - MM_CE3_BMP 16-color bitmap, MM_PAD_BMP 16-color bitmap, 
		/// MM_PAD_JPEG JPEG interchange</param>
		public void SaveToImageFile(string filename, short format) 
		{
		}
		
		/// <summary>
		/// Zoom out the display.
		/// </summary>
		public void ZoomOut() 
		{
		}
	
		/// <summary>
		/// Zoom display to normal size.
		/// </summary>
		public void ZoomNormal() 
		{
		}
	
		/// <summary>
		/// Erase all data on graph.
		/// </summary>
		public void Clear() 
		{
		}
	
		/// <summary>
		/// Sets a given Marker's position
		/// </summary>
		/// <param name="index">Index of marker</param>
		/// <param name="position">Position value; If MarkerType is MxDimensionMarker, sets marker's X location, otherwise sets marker's Y location. If marker is not shown on graph, this method does nothing.</param>
		public void SetMarkerPosition(int index, double position) 
		{
		}
	
		/// <summary>
		/// Sets a given Marker's position
		/// </summary>
		/// <param name="index">Index of marker</param>
		/// <param name="date">Sets marker's X location when date/time is used for X axis data. If marker is not DxDimensionMarker, then this has no effect. If marker is not shown on graph, this method does nothing.</param>
		public void SetMarkerPosition(int index, DateTime date) 
		{
		}
			
		public void SubComponentChanged(Type componentType)
		{
		}

		/// <summary>
		/// Determines and sets axis scale, including visibleMin, visibleMax and increment for both X and Y axes.
		/// </summary>
		protected void ApplyAutoScaling()
		{
		}
	
		/// <summary>
		/// Looks between minimum and maximum visible indices for min and max Y values for a given plot
		/// </summary>
		/// <param name="plotNum">The plot whose min and max we want</param>
		/// <param name="yMin">The low Y range</param>
		/// <param name="yMax">The high Y range</param>		
		protected void GetYMinMax(int plotNum, ref double yMin, ref double yMax)
		{
		}
				
		/// <summary>
		/// Alters the Y Axis low or high end based on the data within the visible portion of the graph
		/// </summary>
		/// <param name="whichAxis">The axis to use for scaling</param>
		/// <param name="low">The low end of the visible Y range</param>
		/// <param name="high">The high end of the visible Y range</param>		
		protected void ApplyYAxisAutoScaling(ScrollAxis whichAxis, double low, double high)
		{
		}
	
		/// <summary>
		/// Scroll x axis down one interval.
		/// </summary>
		protected void ScrollXAxis()
		{
		}
	
		/// <summary>
		/// Recalculates the X Axis high end based on plot's most recent X data. Does not
		/// traverse the entire array of data as new points are added.
		/// </summary>
		protected void ApplyXAxisAutoScaling()
		{
		}
	
		/// <summary>
		/// Recalculates the X Axis high end based on plot's most recent X data. Does not
		/// traverse the entire array of data as new points are added.
		/// </summary>
		protected void ApplyXAxisAutoScaling(bool scaleLow, bool scaleHigh)
		{
		}
	
		/// <summary>
		/// Draws Y axis on device context.
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		protected virtual void DrawYAxis(Graphics g)
		{
		}
	
		/// <summary>
		/// Draws X axis on device context.
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		protected virtual void DrawXAxis(Graphics g)
		{
		}
	
		/// <summary>
		/// Draws ticks and grids.
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		protected virtual void DrawGrids(Graphics g)
		{
		}
	
		/// <summary>
		/// Set the label for each legend item on the graph.
		/// </summary>
		protected virtual void SetLegendLabels()
		{
		}
	
		/// <summary>
		/// Used to draw the plots
		/// </summary>
		/// <param name="g">The grahpics to draw them on</param>
		protected void DrawPlots(Graphics g) 
		{
		}
	
		/// <summary>
		/// Draw traditional line plot types
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		/// <param name="rect">The plot area</param>
		/// <param name="startIndex">The starting element in the data circular queue</param>
		/// <param name="ind">Number of visible indices within value array</param>
		protected void DrawLinePlots(Graphics g, Rectangle rect, float startIndex, float[] ind) 
		{
		}
	
		/// <summary>
		/// Draw any custom line plot types such defined in Plot.cs
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		/// <param name="rect">The plot area</param>
		/// <param name="startIndex">The starting element in the data circular queue</param>
		/// <param name="ind">Number of visible indices within value array</param>
		protected void DrawCustomLinePlots(Graphics g, Rectangle rect, float startIndex, float[] ind)
		{
		}
	
		/// <summary>
		/// Draw an alarm setpoint, diagonal, or deviation line
		/// </summary>
		/// <param name="g">The Graphics to draw on</param>
		/// <param name="setpointPen">The pen to draw the setpoint line with</param>
		/// <param name="diagonalPen">The pen to draw the diagonal line with</param>
		/// <param name="deviationPen">The pen to draw the deviation line with</param>
		/// <param name="start">The starting point</param>
		/// <param name="end">The ending point</param>
		/// <param name="startIndex">The starting element in the data circular queue</param>
		/// <param name="endIndex">The ending element in the data circular queue</param>
		/// <param name="alarmType">The axis the alarm setpoint is associated with</param>
		protected void DrawAlarmLine(Graphics g, Pen setpointPen, Pen diagonalPen, Pen deviationPen, Point start, Point end, int startIndex, int endIndex, AxisType alarmType)
		{
		}
	
		/// <summary>
		/// Draw a dimension marker
		/// </summary>
		/// <param name="g">Graphics to draw marker on</param>
		/// <param name="rect">Plot rectangle</param>
		/// <param name="position">Pixels from top/left of plot to place marker</param>
		/// <param name="markerStyle">Appearance of marker to draw</param>
		/// <param name="color">Color to draw marker</param>
		protected void DrawMarker(Graphics g, Rectangle rect, ref int position, int markerStyle, Color color)
		{
		}
	
		/// <summary>
		/// Draw a marker
		/// </summary>
		/// <param name="rect">Plot rectangle</param>
		/// <param name="position">Pixels from top/left of plot to place marker</param>
		/// <param name="markerStyle">Appearance of marker to draw</param>
		/// <param name="color">Color to draw marker</param>
		protected void DrawMarker(Rectangle rect, ref int position, int markerStyle, Color color)
		{
		}
	
		/// <summary>
		/// This method should be overridden by developer to calculate values against which the plot cursor will bounce. It should call cursorValue = cursor.CalculateValue(int).
		/// </summary>
		protected virtual void CalculateCursorValues(int cursorIndex)
		{
		}
		
		/// <summary>
		/// Gets the Y values.
		/// </summary>
		protected void GetYValues(ref object[] values)
		{
		}

		/// <summary>
		/// Deallocate resources used by this object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
		}
		/// <summary>
		/// Process background painting.
		/// </summary>
		/// <param name="e">The paint event arguments from the trend graph</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
	
		/// <summary>
		/// Handle graph paint events.
		/// </summary>
		/// <param name="e">The paint event arguments from the trend graph</param>
		protected override void OnPaint(PaintEventArgs e)
		{
		}
		
		/// <summary>
		/// Process menu commands.
		/// </summary>
		/// <param name="e">The mouse down event arguments from the trend graph</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
		}
	
		/// <summary>
		/// Process mouse drag selection to determine zoomRect.
		/// </summary>
		/// <param name="e">The mouse move event arguments from the trend graph</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
		}
	
		/// <summary>
		/// Process mouse drag selection to determine zoomRect.
		/// </summary>
		/// <param name="e">The mouse up event arguments from the trend graph</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
		}
	
		/// <summary>
		/// Get the graph ready for zooming with the mouse.
		/// </summary>
		/// <param name="mx">X pixel location for start of zoom</param>
		/// <param name="my">Y pixel location for start of zoom</param>
		/// <param name="drag">True if we should let them continue to drag, False if we just set the starting zoom factors</param>		
		protected void GetZoomRect(int mx, int my, bool drag)
		{
		}
	
		/// <summary>
		/// Respond to parent resizing.
		/// </summary>
		/// <param name="e">The resize event arguments</param>
		protected override void OnResize(EventArgs e)
		{
		}
	
		/// <summary>
		/// Fires an event w/ the standard event signature.
		/// </summary>
		/// <param name="theEvent">The event handler to fire</param>
		/// <param name="args">Any arguments to the event</param>
		protected void RaiseEvent(EventHandler theEvent, object[] args)
		{
		}

		/// <summary>
		/// Raises an event due to zooming in or out.
		/// </summary>
		/// <param name="e">The event to fire</param>
		protected void RaiseZoomEvent(EventHandler e)
		{
		}
	
		/// <summary>
		/// Raises an event due to scrolling through the data.
		/// </summary>
		/// <param name="e">The event to fire</param>
		/// <param name="axis">The axis being scrolled</param>
		protected void RaiseScrollEvent(EventHandler e, ScrollAxis axis)
		{
		}
		
		/// <summary>
		/// Fires a paint event w/ the standard paint event signature.
		/// </summary>
		/// <param name="theEvent">The event handler to fire</param>
		/// <param name="g">The Graphics to draw on</param>
		/// <param name="rect">The area being painted</param>
		protected void RaiseEvent(PaintEventHandler theEvent, Graphics g, Rectangle rect)

		{
		}
	}
}
