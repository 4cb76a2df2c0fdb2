/*
 * Declares the public and protected members of the TrendGraph user control, together with the
 * metadata the Windows Forms designer reads from it. Attributes on each property set its
 * Properties window group, whether it is listed, its default value, and whether the designer
 * writes it into generated code. Several complex properties name their type converters by
 * assembly-qualified string, so those converters can live in a separate editor assembly. The
 * layout rectangle getters return stored Rectangle fields. ZoomOut and ZoomNormal read their
 * events and pass them to RaiseZoomEvent.
 */
namespace Dratalin.Trend
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// Summary description for Graph.
	/// </summary>
	[Microsoft.CompactFramework.Design.DesktopCompatible(true)]
	[Editor("Dratalin.Trend.TrendGraphEditor, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817", "System.ComponentModel.ComponentEditor, System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=B77A5C561934E089")]
	[DesignTimeVisible(true)]
	public partial class TrendGraph : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Event notification - let subclasses know that the cursor bar has been updated
		/// so they have a chance to get updated values.
		/// </summary>
		public event System.EventHandler CursorChanged;

		/// <summary>
		/// Event notification for the ZoomedIn event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler ZoomedIn;

		/// <summary>
		/// Event notification for the ZoomedOut event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler ZoomedOut;

		/// <summary>
		/// Event notification for the ZoomedNormal event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler ZoomedNormal;

		/// <summary>
		/// Event notification for the XAxisScrolled event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler XAxisScrollChanged;

		/// <summary>
		/// Event notification for the YLeftAxisScroll event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler YLeftAxisScrollChanged;

		/// <summary>
		/// Event notification for the YRightAxisScroll event. For this event notification,
		/// the user has had the opportunity to alter scaling parameters
		/// </summary>
		public event System.EventHandler YRightAxisScrollChanged;

		/// <summary>
		/// Event notification for the BeforePlotPaint event. For this event notification,
		/// the control has prepared for drawing, but has not plotted any data
		/// </summary>
		public event PaintEventHandler BeforePlotPaint;

		/// <summary>
		/// The border for the control.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The control's border")]
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.BorderConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Border Border
		{
			// Visible serialization makes the designer write one assignment of the whole Border
			// value into generated code. The TypeConverter is named by string, so this assembly
			// needs no compile-time reference to the editor assembly holding BorderConverter.
			// Title, the grids, Legend and the axes follow the same arrangement.
			set
			{
			}
		}

		/// <summary>
		/// Browsable(false) removes the inherited Font entry from the Properties window. Overriding
		/// only the setter is allowed because the getter is inherited from Control, so reading Font
		/// still returns the base value.
		/// </summary>
		[Browsable(false)]
		public override Font Font
		{
			set
			{
			}
		}

		/// <summary>
		/// The Title for the graph.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The control's title")]
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.TitleConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Title Title
		{
			// Visible rather than Content serialization means the designer emits a single
			// assignment of a Title instance, not separate assignments to its members. The
			// converter named above is what the designer uses to turn that instance into code.
			set
			{
			}
		}

		/// <summary>
		/// The designated background gradient color
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The gradient background color of the control")]
		public Color BackgroundGradientColor
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated background gradient type
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Determines the type, if any, of gradient to be used in painting the background")]
		public Dratalin.Trend.Gradient BackgroundGradient
		{
			// The attribute descriptions tie this Gradient to BackgroundGradientColor.
			// PlotBackgroundGradient below is paired with PlotBackgroundGradientColor for the plot
			// area in the same way.
			set
			{
			}
		}

		/// <summary>
		/// The designated background color of the plot
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The background color of the plot area")]
		public Color PlotBackgroundColor
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated background gradient color
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The gradient background color of the plot area")]
		public Color PlotBackgroundGradientColor
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated background gradient type
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Determines the type, if any, of gradient to be used in painting the plot background")]
		public Dratalin.Trend.Gradient PlotBackgroundGradient
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated xaxis autoscaling setting
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("X Axis auto scaling options")]
		public bool XAxisAutoScale
		{
			// DefaultValue(false) does not set the property; it tells the designer which value to
			// leave out of generated code and what Reset returns to. For example, switching
			// XAxisAutoScale to true emits an assignment of true, while leaving it false emits
			// nothing. The control's real starting value must also be false for the two to agree.
			set
			{
			}
		}

		/// <summary>
		/// The designated yleft autoscaling setting
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Left Y Axis auto scaling options")]
		public bool YLeftAxisAutoScale
		{
			// Unlike the X axis, both Y axes declare true as their default, so the designer writes
			// these two only when they are turned off.
			set
			{
			}
		}

		/// <summary>
		/// The designated yright axis autoscaling setting
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Right Y Axis auto scaling options")]
		public bool YRightAxisAutoScale
		{
			set
			{
			}
		}

		/// <summary>
		/// The major grid properties
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.GridTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's major grid")]
		public Grid MajorGrid
		{
			// MajorGrid and MinorGrid share the Grid type and GridTypeConverter, so a change to
			// that converter alters how both grids appear in the designer.
			set
			{
			}
		}

		/// <summary>
		/// The minor grid properties
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.GridTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's minor grid")]
		public Grid MinorGrid
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated legend
		/// </summary>
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.LegendTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's legend")]
		public Legend Legend
		{
			set
			{
			}
		}
		/// <summary>
		/// The designated x-value
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The data set containing multiple series of X values.")]
		public double[,] XValues
		{
			// Browsable(false) with Hidden serialization keeps the data arrays out of the
			// Properties window and out of generated code. Series data is therefore supplied from
			// code at run time rather than stored by the designer.
			set
			{
			}
		}

		/// <summary>
		/// The designated x-value
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The data set containing multiple series of X date/time values.")]
		public DateTime[,] XDateValues
		{
			// DateTime counterpart of XValues, with the same hidden, unserialized designer
			// treatment and the same two-dimensional array shape as XValues and YValues.
			set
			{
			}
		}

		/// <summary>
		/// The designated y-value
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The data set containing an array of Y values.")]
		public double[,] YValues
		{
			set
			{
			}
		}

		/// <summary>
		/// The designated buffer size
		/// </summary>
		[Category("Data")]
		[Browsable(true)]
		[DefaultValue(1000)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The size, in number of points per data series, of the circular buffer that holds the data values.")]
		public int BufferSize
		{
			// With DefaultValue(1000), the designer writes BufferSize only when it differs: a
			// value of 500 produces an assignment, while 1000 produces none.
			set
			{
			}
		}

		/// <summary>
		/// The designated x-axis auto scroll setting
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("If true, the X Axis will scroll as points are added")]
		public bool XAxisAutoScroll
		{
			// Defaults to true like the Y autoscale flags, so the designer emits an assignment
			// only when it is set to false.
			set
			{
			}
		}

		/// <summary>
		/// The XAxis property
		/// </summary>
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.XAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's X-axis object")]
		public XAxis XAxis
		{
			set
			{
			}
		}

		/// <summary>
		/// The YLeftAxis property
		/// </summary>
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.YAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's left Y-axis object")]
		public YAxis YLeftAxis
		{
			// YLeftAxis and YRightAxis share the YAxis type and YAxisTypeConverter, so a change to
			// that converter affects the designer view of both sides.
			set
			{
			}
		}

		/// <summary>
		/// The YRightAxis property
		/// </summary>
		[TypeConverter("\r\n\t\t\t\tDratalin.Trend.YAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t\t")]
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The control's right Y-axis object")]
		public YAxis YRightAxis
		{
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("If true, scroll arrows will be shown at the end of each axis")]
		public bool ScrollArrowsVisible
		{
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The control's plot collection")]
		[TypeConverter("\r\n\t\t\t\tSystem.ComponentModel.CollectionConverter, System,\r\n\t\t\t\tVersion=2.0.0.0, Culture=neutral,\r\n\t\t\t\tPublicKeyToken=b77a5c561934e089\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Plot[] Plots
		{
			// CollectionConverter makes the Properties window show the text (Collection) instead
			// of a value. Visible serialization has the designer write the array as a whole into
			// generated code.
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("If true, the ability to zoom the graph's data is enabled")]
		public bool AllowZoom
		{
			// With DefaultValue(true), the designer writes AllowZoom only when it is set to false.
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue("Zoom Normal")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The string to be displayed on the zoom menu for the zoom normal menu item.")]
		public string ZoomNormalMenu
		{
			// A string DefaultValue is compared by value. The designer omits this property while
			// it equals Zoom Normal exactly, and writes out an edited caption such as Reset.
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DefaultValue("Zoom Out")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The string to be displayed on the zoom menu for the zoom out menu item.")]
		public string ZoomOutMenu
		{
			// Follows the same default-comparison rule as ZoomNormalMenu, against the text Zoom
			// Out.
			set
			{
			}
		}

		/// <summary>
		/// Background image
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The background image displayed in the control.")]
		public Image BackgroundImage
		{
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The background image displayed in the plot area.")]
		public Image PlotBackgroundImage
		{
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[Description("The control's marker collection")]
		[TypeConverter("\r\n\t\t\t\tSystem.ComponentModel.CollectionConverter, System,\r\n\t\t\t\tVersion=2.0.0.0, Culture=neutral,\r\n\t\t\t\tPublicKeyToken=b77a5c561934e089\r\n\t\t\t")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Marker[] Markers
		{
			// Gets the same (Collection) display and whole-array serialization as Plots.
			set
			{
			}
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining plot area of graph")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle PlotRectangle
		{
			// Rectangle is a struct, so callers get a copy of the stored plotRect field, and changing
			// the returned value does not move the plot area. Hidden serialization keeps this
			// layout value out of generated code.
			get { return plotRect ; }
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining title area of graph")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle TitleRectangle
		{
			// Returns a copy of the titleRect field, as PlotRectangle does. The getters below follow
			// the same pattern for the legend and axis rectangles.
			get { return titleRect ; }
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining legend area of graph")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle LegendRectangle
		{
			get { return legendRect ; }
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining X-Axis area of graph")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle XAxisRectangle
		{
			get { return xAxisRect ; }
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining left Y-Axis area of graph")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle LeftYAxisRectangle
		{
			get { return leftYAxisRect ; }
		}

		/// <summary>
		/// Designated property
		/// </summary>
		[Browsable(false)]
		[Description("Rectangle defining right Y-Axis area of graph.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle RightYAxisRectangle
		{
			get { return rightYAxisRect ; }
		}

		public void Operate()
		{}

		/// <summary>
		/// The double[] and DateTime[] overloads mirror XValues and XDateValues, and the compiler
		/// picks one from the static type of xValues. A literal null for xValues matches both array
		/// types equally, so it does not compile without a cast.
		/// </summary>
		public void AddPoint( double[] xValues, double[] yValues )
		{}

		public void AddPoint( DateTime[] xValues, double[] yValues )
		{}

		public void SuspendLayout()
		{}

		public void ResumeLayout()
		{}

		/// <summary>
		/// Saves the graph data to a text file.
		/// </summary>
		/// <param name="path">The path and filename where the text data file will be saved</param>
		/// <param name="deleteExistingFile">Flag to automatically delete an existing file of the same name</param>
		/// <param name="besteffortsize">The number of elements to save.  The actual number of elements
		/// may be smaller if the current buffer size is less than the requested size</param>
		/// <param name="seriesheader">A delimited string of the series titles.</param>
		public void SaveToTextFile( string path, bool deleteExistingFile, int besteffortsize, string extra, string seriesheader)
		{}
		/// <summary>
		/// Saves the entire graph's image data to a file.
		/// </summary>
		/// <param name="path">The path and filename where the image file will be saved</param>
		/// <param name="savetype">The file type.</param>
		public void SaveToImageFile( string path, short savetype)
		{}

		/// <summary>
		/// Reads the current ZoomedOut delegate and passes it to RaiseZoomEvent. With no
		/// subscribers the value passed is null, and handlers attached after this read are not part
		/// of the call.
		/// </summary>
		public void ZoomOut()
		{ RaiseZoomEvent(ZoomedOut); }

		/// <summary>
		/// Follows the same pattern as ZoomOut, using the ZoomedNormal delegate.
		/// </summary>
		public void ZoomNormal()
		{ RaiseZoomEvent(ZoomedNormal); }	
	
		/// <summary>
		/// Clears any existing data from the control, without changing
		///  layout settings.
		/// </summary>
		public void Clear()
		{}

		/// <summary>
		/// The position argument selects the overload: SetMarkerPosition(0, 5) binds to the double
		/// form, because int converts implicitly to double but not to DateTime.
		/// </summary>
		public void SetMarkerPosition( int marker, double position)
		{}

		public  void SetMarkerPosition( int marker, DateTime position )
		{}

		/// <summary>
		/// Sub-components of the TrendGraph that are dynamically changed should call this
		/// function to ensure scaling settings are recalculated if necessary.
		/// </summary>
		/// <param name="t">The type of the sub-component that has been changed</param>
		public void SubComponentChanged( Type t )
		{}

		protected void ApplyAutoScaling()
		{}

		/// <summary>
		/// min and max are ref parameters, so the caller must assign both before the call and sees
		/// any values the method stores in them.
		/// </summary>
		protected void GetYMinMax(int plotIndex, ref double min, ref double max)
		{}

		protected void ApplyYAxisAutoScaling( ScrollAxis axis, double min, double max)
		{}

		protected void ScrollXAxis( )
		{}

		protected void ApplyXAxisAutoScaling()
		{}

		/// <summary>
		/// Flagged overload of ApplyXAxisAutoScaling. A call with no arguments binds to the
		/// parameterless form above, never to this one.
		/// </summary>
		protected void ApplyXAxisAutoScaling( bool adjustMin, bool adjustMax )
		{}

		/// <summary>
		/// DrawYAxis, DrawXAxis, DrawGrids and SetLegendLabels are virtual, so a derived graph can
		/// replace each one. An override that skips the base call replaces the base behaviour
		/// rather than extending it.
		/// </summary>
		protected virtual void DrawYAxis( Graphics g)
		{}

		protected virtual void DrawXAxis( Graphics g)
		{}

		protected virtual void DrawGrids( Graphics g)
		{}

		protected virtual void SetLegendLabels()
		{}

		protected void DrawPlots( Graphics g)
		{}

		protected void DrawLinePlots( Graphics g, Rectangle area, float xScale, float[] yScales)
		{}

		protected void DrawCustomLinePlots( Graphics g, Rectangle area, float xScale, float []yScales)
		{}

		protected void DrawAlarmLine( Graphics g, Pen linePen, Pen highPen, Pen lowPen, Point start, Point end, int high, int low, AxisType axisType)
		{}

		/// <summary>
		/// position is passed by ref, so the caller's variable must be assigned first and receives
		/// any change. The overload below has the same parameters without the Graphics argument.
		/// </summary>
		protected void DrawMarker( Graphics g, Rectangle area, ref int position, int index, Color color)
		{}

		protected void DrawMarker( Rectangle area, ref int position, int index, Color color)
		{}

		/// <summary>
		/// Virtual, so a derived control can compute its own cursor values; CursorChanged is the
		/// event declared for reporting cursor updates.
		/// </summary>
		protected virtual void CalculateCursorValues( Int32 position)
		{}

		/// <summary>
		/// Because values is ref, the method may replace the caller's array reference, not just
		/// fill its elements. The caller must pass an assigned variable, which may hold null.
		/// </summary>
		protected void GetYValues( ref object[] values )
		{}

		protected override void Dispose( bool disposing)
		{}

		/// <summary>
		/// The base OnPaintBackground is not called, so the standard background fill from Control
		/// does not run for this control.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e)
		{}

		protected override void OnPaint( PaintEventArgs e )
		{}

		protected override void OnMouseDown( MouseEventArgs e )
		{}

		protected override void OnMouseMove( MouseEventArgs e )
		{}

		protected override void OnMouseUp( MouseEventArgs e )
		{}

		protected void GetZoomRect(int x, int y, bool final)
		{}

		protected override void OnResize(EventArgs e)
		{}

		/// <summary>
		/// RaiseEvent is split by delegate type: this overload takes an EventHandler with an
		/// argument array, and the last overload takes a PaintEventHandler with a Graphics and a
		/// Rectangle.
		/// </summary>
		protected void RaiseEvent( EventHandler handler, object[] args )
		{}

		/// <summary>
		/// Receives the delegate value read by ZoomOut and ZoomNormal, which is null when nothing
		/// is subscribed.
		/// </summary>
		protected void RaiseZoomEvent( EventHandler handler)
		{}

		/// <summary>
		/// Takes the same EventHandler form as RaiseZoomEvent plus a ScrollAxis.
		/// XAxisScrollChanged, YLeftAxisScrollChanged and YRightAxisScrollChanged are all of this
		/// EventHandler type.
		/// </summary>
		protected void RaiseScrollEvent( EventHandler handler, ScrollAxis axis)
		{}

		/// <summary>
		/// BeforePlotPaint is the only event here of type PaintEventHandler, so it is the one event
		/// whose delegate type this overload matches.
		/// </summary>
		protected void RaiseEvent( PaintEventHandler handler, Graphics g, Rectangle rect)
		{}
	}
}
