/*
 * Presents the shared ScrollAxis settings for a vertical axis, adding designer descriptions, and
 * adds an AxisPlacement that YAxis stores itself. Every other setter forwards to the ScrollAxis
 * member of the same name, which stores the field and calls NotifyControl. The four range
 * properties override virtual base members; most of the rest hide non-virtual base members, and
 * ScrollInterval hides its base member explicitly with new. The protected, virtual drawing methods
 * for the left and right sides let subclasses change how each side is painted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//MwYAxis implements properties and draw methods forthe graph controls Y axis

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.YAxisTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class YAxis : ScrollAxis
	{
		public YAxis() {
		}
		/// <summary>
		/// This constructor takes only the placement. The two long overloads differ only by the
		/// trailing placement argument.
		/// </summary>
		public YAxis(AxisPlacement placement) {
		}
		public YAxis(double minValue, double maxValue, System.DateTime minDateValue, System.DateTime maxDateValue, int majorTickCount, int minorTickCount, System.Drawing.Color minorTickColor, System.Drawing.Color majorTickColor, System.Drawing.Color tickLabelColor, System.Drawing.Color labelColor, System.Drawing.Font tickLabelFont, System.Drawing.Font labelFont, int labelPrecision, string label, string dateTimeFormat, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep) {
		}
		public YAxis(double minValue, double maxValue, System.DateTime minDateValue, System.DateTime maxDateValue, int majorTickCount, int minorTickCount, System.Drawing.Color minorTickColor, System.Drawing.Color majorTickColor, System.Drawing.Color tickLabelColor, System.Drawing.Color labelColor, System.Drawing.Font tickLabelFont, System.Drawing.Font labelFont, int labelPrecision, string label, string dateTimeFormat, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep, AxisPlacement placement) {
		}

		/// <summary>
		/// Placement is the one setting YAxis stores itself, in axisPlacement, before refreshing.
		/// Browsable(false) keeps it out of the property grid.
		/// </summary>
		[Description("Location of axis."),
		Browsable(false), NotifyParentProperty(true)]
		public AxisPlacement Placement
		{
			set {
                axisPlacement = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// The override forwards to ScrollAxis.MinValue, which stores the field and refreshes, so
		/// there is one refresh per assignment.
		/// </summary>
		[Description("The minimum value for the axis if autoscale is not applied"),
		Browsable(true), NotifyParentProperty(true)]
		public override double MinValue
		{
            set
            {
                base.MinValue = value;
            }
        }

		[Description("The minimum date/time value for the axis if autoscale is not applied"),
		Browsable(true), NotifyParentProperty(true)]
		public override System.DateTime MinDateValue
		{
            set
            {
                base.MinDateValue = value;
            }
        }

		[Description("The maximum value for the axis if autoscale is not applied"),
		Browsable(true), NotifyParentProperty(true)]
		public override double MaxValue
		{
            set
            {
                base.MaxValue = value;
            }
        }

		[Description("The maximum date/time value for the axis if autoscale is not applied"),
		Browsable(true), NotifyParentProperty(true)]
		public override System.DateTime MaxDateValue
		{
            set
            {
                base.MaxDateValue = value;
            }
        }

		/// <summary>
		/// Declared without new, this property hides the base member. Sets through a YAxis or a
		/// ScrollAxis reference both end in the base setter, so the stored value and the refresh
		/// are the same either way.
		/// </summary>
		[Description("The number of major tick marks between the min and max values"),
		Browsable(true), NotifyParentProperty(true)]
		public int MajorTickCount
		{
            set
            {
                base.MajorTickCount = value;
            }
        }

		[Description("The number of minor tick marks between each major tick mark"),
		Browsable(true), NotifyParentProperty(true)]
		public int MinorTickCount
		{
            set
            {
                base.MinorTickCount = value;
            }
        }

		[Description("The color used for minor tick marks"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color MinorTickColor
		{
            set
            {
                base.MinorTickColor = value;
            }
        }

		[Description("The color used for major tick marks"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color MajorTickColor
		{
            set
            {
                base.MajorTickColor = value;
            }
        }

		[Description("The color used for tick labels"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color TickLabelColor
		{
            set
            {
                base.TickLabelColor = value;
            }
        }

		[Description("The Font used for tick labels"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Font TickLabelFont
		{
            set
            {
                base.TickLabelFont = value;
            }
        }

		[Description("Determines if labels for a chart axis are automatically generated (Default or DateTime)."),
		Browsable(true), NotifyParentProperty(true)]
		public LabelFormat LabelFormat
		{
            set
            {
                base.LabelFormat = value;
            }
        }

		/// <summary>
		/// The format string is forwarded unchanged to the base setter, with no validation.
		/// </summary>
		[Description("String that determines the format of X-axis DateTime tick labels. Standard .Net format strings may be used."),
		Browsable(true), NotifyParentProperty(true)]
		public string DateTimeFormat
		{
            set
            {
                base.DateTimeFormat = value;
            }
        }

		[Description("Number of decimal places displayed by tick labels"),
		Browsable(true), NotifyParentProperty(true)]
		public int LabelPrecision
		{
            set
            {
                base.LabelPrecision = value;
            }
        }

		[Description("A label that describes the data type this axis represents."),
		Browsable(true), NotifyParentProperty(true)]
		public string Label
		{
            set
            {
                base.Label = value;
            }
        }

		[Description("The Font used for the axis label"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Font LabelFont
		{
            set
            {
                base.LabelFont = value;
            }
        }

		[Description("The color used for tick labels"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color LabelColor
		{
            set
            {
                base.LabelColor = value;
            }
        }

		/// <summary>
		/// Forwarding to the base setter keeps the SetLogProperties call for Linear and
		/// Logarithmic, which runs before the stored axis type changes.
		/// </summary>
		[Description("Determines axis scaling. Choices are Normal, Inverted, and Logarithmic."),
		Browsable(true), NotifyParentProperty(true)]
		public AxisType AxisType
		{
            set
            {
                base.AxisType = value;
            }
        }

		[Description("Determines the visibility of the axis."),
		Browsable(true), NotifyParentProperty(true)]
		public bool Visible
		{
            set
            {
                base.Visible = value;
            }
        }

		/// <summary>
		/// The value is stored as given. Neither this setter nor the base checks its range.
		/// </summary>
		[Description("The amount the axis scrolls when the scroll arrow is clicked. Its units are the percent of the axis' full range."),
		Browsable(true), NotifyParentProperty(true)]
		public double ScrollStep
		{
            set
            {
                base.ScrollStep = value;
            }
        }

		/// <summary>
		/// New hides the base ScrollInterval explicitly. Browsable(false) and DefaultValue 0 keep
		/// it out of the property grid and mark 0 as its default for the designer.
		/// </summary>
		[Description("The time, in milliseconds, between scroll steps when the axis is scrolling."),
		Browsable(false), NotifyParentProperty(true),
		DefaultValue(typeof(int), "0")]
		public new int ScrollInterval
		{
            set
            {
                base.ScrollInterval = value;
            }
        }

		/// <summary>
		/// Virtual, so a subclass can replace how the axis is drawn on the left side. It receives
		/// the Graphics surface and the rectangle to draw within.
		/// </summary>
		protected virtual void DrawLeft(Graphics graphics, Rectangle area) {
		}
		/// <summary>
		/// Area is passed by ref, so any change this method makes to the rectangle is seen by its
		/// caller.
		/// </summary>
		protected virtual void DrawLabelLeft(Graphics graphics, ref Rectangle area) {
		}
		/// <summary>
		/// Virtual, like DrawLeft, so a subclass can replace how the axis is drawn on the right
		/// side.
		/// </summary>
		protected virtual void DrawRight(Graphics graphics, Rectangle area) {
		}
		/// <summary>
		/// Area is passed by value here, so any change the method makes to it stays local to the
		/// method.
		/// </summary>
		protected virtual void DrawLabelRight(Graphics graphics, Rectangle area) {
        }
	}
}
