/*
 * Describes a vertical axis for the designer. Like XAxis, it redeclares every property that
 * ScrollAxis declares in order to attach designer attributes, and it adds Placement plus protected
 * methods that draw on the left and right sides. Its four constructors take no arguments, only a
 * placement, the full axis settings, or the full settings plus a placement. The redeclared members
 * hide the base ones, so a caller holding a ScrollAxis reference reaches the base setters instead.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	/// <summary>
	/// The designer converter is named by an assembly-qualified string, so this assembly needs no
	/// compile-time reference to the editor assembly.
	/// </summary>
	[TypeConverter("\r\n\t\t\tDratalin.Trend.YAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]

    public class YAxis : ScrollAxis
	{
		public YAxis() 
		{

		}

		/// <summary>
		/// This is the only constructor that takes a placement without the rest of the axis
		/// settings.
		/// </summary>
		public YAxis(AxisPlacement placement)
		{

		}

		/// <summary>
		/// None of these constructors calls a base constructor explicitly, so the parameterless
		/// ScrollAxis constructor runs each time and receives none of these arguments.
		/// </summary>
		public YAxis(double minValue, double maxValue, DateTime minDate, DateTime maxDate, int majorTickCount, int minorTickCount,
			Color color, Color minorColor, Color majorTickColor, Color tickLabelColor, Font tickLabelFont, Font labelFont, int labelPrecision,
			string dateTimeFormat, string label, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep)
		{


		}

		/// <summary>
		/// This overload takes the same list as the one above, with the AxisPlacement appended as
		/// the last argument.
		/// </summary>
		public YAxis(double minValue, double maxValue, DateTime minDate, DateTime maxDate, int majorTickCount, int minorTickCount, 
			Color color, Color minorColor, Color majorTickColor, Color tickLabelColor, Font tickLabelFont, Font labelFont, int labelPrecision,
			string dateTimeFormat, string label, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep, AxisPlacement placement) 
		{
		
		}

		/// <summary>
		/// Placement is marked Browsable(false), so the property grid does not offer it, although
		/// two constructors accept an AxisPlacement.
		/// </summary>
		[Browsable(false)]
		[NotifyParentProperty(true)]
		[Description("Location of axis.")]
		public AxisPlacement Placement
		{
			set
			{

			}
		}

		/// <summary>
		/// This is declared virtual rather than override, so it hides ScrollAxis.MinValue instead
		/// of replacing it. Setting the value through a ScrollAxis reference runs the base setter,
		/// and the same applies to the other three range properties.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The minimum value for the axis if autoscale is not applied")]
		public virtual double MinValue
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The minimum date/time value for the axis if autoscale is not applied")]
		public virtual DateTime MinDateValue
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The maximum value for the axis if autoscale is not applied")]
		public virtual double MaxValue
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The maximum date/time value for the axis if autoscale is not applied")]
		public virtual DateTime MaxDateValue
		{
			set
			{

			}
		}

		/// <summary>
		/// The property is not virtual in either class, so this declaration hides the base member.
		/// Which setter runs depends on the static type of the reference, as with each setting
		/// below.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The number of major tick marks between the min and max values")]
		public int MajorTickCount
		{
			set
			{

			}
		}

		/// <summary>
		/// The count applies within each major interval: with 4 major ticks and MinorTickCount 3,
		/// every gap between major ticks gets 3 minor ticks.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The number of minor tick marks between each major tick mark")]
		public int MinorTickCount
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The color used for minor tick marks")]
		public Color MinorTickColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The color used for major tick marks")]
		public Color MajorTickColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The color used for tick labels")]
		public Color TickLabelColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The Font used for tick labels")]
		public Font TickLabelFont
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines if labels for a chart axis are automatically generated (Default or DateTime).")]
		public LabelFormat LabelFormat
		{
			set
			{

			}
		}

		/// <summary>
		/// Standard .NET format strings apply. For example, "HH:mm:ss" shows a time with seconds,
		/// and the value is used when LabelFormat selects DateTime labels.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("String that determines the format of X-axis DateTime tick labels. Standard .Net format strings may be used.")]
		public string DateTimeFormat
		{
			set
			{

			}
		}

		/// <summary>
		/// LabelPrecision 0 shows whole numbers only, while 3 shows three decimal places.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Number of decimal places displayed by tick labels")]
		public int LabelPrecision
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("A label that describes the data type this axis represents.")]
		public string Label
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The Font used for the axis label")]
		public Font LabelFont
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The color used for tick labels")]
		public Color LabelColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines axis scaling. Choices are Normal, Inverted, and Logarithmic.")]
		public AxisType AxisType
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines the visibility of the axis.")]
		public bool Visible
		{
			set
			{

			}
		}

		/// <summary>
		/// The unit is percent of the full range. With MinValue -50, MaxValue 50 and ScrollStep 5,
		/// one step moves the view by 5.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The amount the axis scrolls when the scroll arrow is clicked. Its units are the percent of the axis' full range.")]
		public double ScrollStep
		{
			set
			{

			}
		}

		/// <summary>
		/// Like Placement, this is hidden from the property grid. DefaultValue 0 lets the designer
		/// omit a 0 from generated code, and per the description an interval of 250 ms gives four
		/// steps per second.
		/// </summary>
		[Browsable(false)]
		[NotifyParentProperty(true)]
		[Description("The time, in milliseconds, between scroll steps when the axis is scrolling.")]
		[DefaultValue(typeof(Int32), "0")]		
		public int ScrollInterval
		{
			set
			{

			}
		}

		/// <summary>
		/// All four side-drawing methods are protected virtual, so a subclass can redraw a whole
		/// side or only the label on that side.
		/// </summary>
		protected virtual void DrawLeft(Graphics g, Rectangle rect)
		{

		}
		
		protected virtual void DrawLabelLeft(Graphics g, ref Rectangle rect)
		{

		}

		protected virtual void DrawRight(Graphics g, Rectangle rect)
		{

		}

		/// <summary>
		/// DrawLabelRight takes its rectangle by value, unlike DrawLabelLeft, so any change it
		/// makes to the rectangle is not seen by its caller.
		/// </summary>
		protected virtual void DrawLabelRight(Graphics g, Rectangle rect)
		{

		}

	}
}
