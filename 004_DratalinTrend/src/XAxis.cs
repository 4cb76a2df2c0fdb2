/*
 * Describes the horizontal axis for the designer. It redeclares every property that ScrollAxis
 * declares, under the same name, to attach Browsable, NotifyParentProperty and Description
 * attributes, and it adds protected methods that draw along the bottom edge. Because the
 * redeclarations hide the base members, the setter that runs depends on whether the caller holds
 * an XAxis or a ScrollAxis reference.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	/// <summary>
	/// Like the other setting types, the axis names its designer converter by an assembly-qualified
	/// string, so no compile-time reference to the editor assembly is needed.
	/// </summary>
	[TypeConverter("\r\n\t\t\tDratalin.Trend.XAxisTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]

    public class XAxis : ScrollAxis
	{
		public XAxis()
		{

		}
		/// <summary>
		/// There is no explicit base call, so the parameterless ScrollAxis constructor runs and the
		/// arguments are not passed on to it.
		/// </summary>
		public XAxis(double minValue, double maxValue, DateTime minDate, DateTime maxDate, int majorTickCount, int minorTickCount,
			Color color, Color minorColor, Color majorTickColor, Color tickLabelColor, Font tickLabelFont, Font labelFont, int labelPrecision,
			string  dateTimeFormat, string label, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep)
		{


		}

		/// <summary>
		/// This is declared virtual rather than override, so it starts a new virtual slot that
		/// hides ScrollAxis.MinValue. A call made through a ScrollAxis reference reaches the base
		/// setter, not this one, and the same holds for the other three range properties.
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
		/// MajorTickCount is not virtual in either class, so this declaration simply hides the base
		/// one. The same is true of every non-range setting below.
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
		/// By its description, the count is per major interval: with 5 major ticks and
		/// MinorTickCount 4, each gap between major ticks holds 4 minor ticks.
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
		/// Standard .NET format strings apply. For example, "HH:mm" shows hours and minutes in
		/// 24-hour form. The value matters when LabelFormat selects DateTime labels.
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
		/// With LabelPrecision 2, a tick value of 3.14159 is shown with two decimal places, as
		/// 3.14.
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
		/// The unit is percent of the full range. With MinValue 0, MaxValue 200 and ScrollStep 10,
		/// one step moves the view by 20.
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
		/// The property is hidden from the property grid. DefaultValue 0 lets the designer treat 0
		/// as the default and leave it out of generated code. Per the description, an interval of
		/// 500 means two scroll steps per second.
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
		/// DrawBottom is protected but not virtual, while DrawLabelBottom is virtual, so a subclass
		/// can replace only the label drawing.
		/// </summary>
		protected void DrawBottom(Graphics g, Rectangle rect)
		{

		}

		/// <summary>
		/// The rectangle is passed by ref, so the label drawing can hand an adjusted area back to
		/// its caller.
		/// </summary>
		protected virtual void DrawLabelBottom(Graphics g, ref Rectangle rect)
		{

		}
	}
}
