/*
 * Presents the shared ScrollAxis settings for the horizontal axis, adding designer descriptions to
 * each one. Every setter here forwards to the ScrollAxis member of the same name, which stores the
 * field and refreshes the attached control, so this class adds no state of its own. The four range
 * properties override virtual base members. Most of the others are redeclared without being
 * virtual, which hides the base members, and ScrollInterval hides its base member explicitly with
 * new. The class also declares protected drawing entry points for the bottom edge.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//MwXAxis implements properties and draw methods for the graph control's X axis

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.XAxisTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public class XAxis : ScrollAxis
	{
		public XAxis() {
		}
		public XAxis(double minValue, double maxValue, System.DateTime minDateValue, System.DateTime maxDateValue, int majorTickCount, int minorTickCount, System.Drawing.Color minorTickColor, System.Drawing.Color majorTickColor, System.Drawing.Color tickLabelColor, System.Drawing.Color labelColor, System.Drawing.Font tickLabelFont, System.Drawing.Font labelFont, int labelPrecision, string label, string dateTimeFormat, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep) {
		}

		/// <summary>
		/// The override forwards to the base setter, so a set through either an XAxis or a
		/// ScrollAxis reference reaches the same field and triggers one refresh.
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
		/// This redeclares a non-virtual base property without new, so it hides the base member. A
		/// ScrollAxis reference calls the base setter directly and an XAxis reference calls this
		/// one; both paths end in the same base setter, so the stored result is the same.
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

		/// <summary>
		/// The base setter stores the value in tickLabelFormat.
		/// </summary>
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
		/// The format string is passed through to the base setter unchanged, with no validation, so
		/// an invalid format is stored as given.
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

		/// <summary>
		/// The base setter stores the value in labelDigits. No bounds are applied, so a negative
		/// value is stored as given.
		/// </summary>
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
		/// Forwarding to the base setter keeps the SetLogProperties call that the base makes for
		/// Linear and Logarithmic.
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
		/// Browsable(false) hides the property from the property grid, and DefaultValue marks 0 as
		/// its default for the designer. New hides the base ScrollInterval explicitly, so a
		/// ScrollAxis reference calls the base setter directly.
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
		/// Protected, so only XAxis and its subclasses call it. It takes the Graphics surface and
		/// the clip rectangle to draw within.
		/// </summary>
		protected void DrawBottom(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipArea) {
		}
		/// <summary>
		/// Area is passed by ref, so any change this method makes to the rectangle is visible to
		/// its caller.
		/// </summary>
		protected virtual void DrawLabelBottom(Graphics graphics, ref Rectangle area) {
		}
    }
}
