/*
 * Common base for the x and y axes. It holds numeric and date/time ranges, tick counts and
 * colours, label text, fonts and format, axis type, visibility and scroll settings, plus methods
 * that start scrolling down or up and stop it. None of its properties carries designer attributes;
 * XAxis and YAxis redeclare them with Browsable, Description and NotifyParentProperty. Only the
 * four range properties are virtual.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace Dratalin.Trend
{
	/// <summary>
	/// TickLabel declares no fields, so the value and text given to its constructor are not kept.
	/// As a struct, it is copied on assignment.
	/// </summary>
	public struct TickLabel
	{
	
		public TickLabel(double value, string text)
		{
		
		}
	};


	public class ScrollAxis : ViComponent
	{
		public ScrollAxis() 
		{
			
		}
		/// <summary>
		/// These parameters are the same ones that XAxis and YAxis repeat in their full
		/// constructors.
		/// </summary>
		public ScrollAxis(double minValue, double maxValue, DateTime minDate, DateTime maxDate, int majorTickCount, int minorTickCount,
			Color color, Color minorColor, Color majorTickColor, Color tickLabelColor, Font tickLabelFont, Font labelFont, int labelPrecision,
			string dateTimeFormat, string label, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep)
		{

		}

		/// <summary>
		/// MinValue and MaxValue hold the numeric range, and MinDateValue and MaxDateValue hold the
		/// date/time range. These four are the only virtual members here.
		/// </summary>
		public virtual double MinValue
		{
			set
			{

			}
		}

		public virtual DateTime MinDateValue
		{
			set
			{

			}
		}
		public virtual double MaxValue
		{
			set
			{

			}
		}

		public virtual DateTime MaxDateValue
		{
			set
			{

			}

		}
		public int MajorTickCount
		{
			set
			{

			}
		}
		public int MinorTickCount
		{
			set
			{

			}
		}
		public Color MinorTickColor
		{
			set
			{

			}
		}
		public Color MajorTickColor
		{

			set
			{

			}
		}
		public Color TickLabelColor
		{
			set
			{

			}
		}
		public Font TickLabelFont
		{
			set
			{

			}
		}
		public LabelFormat LabelFormat
		{
			set
			{

			}
		}
		public string DateTimeFormat
		{

			set
			{

			}
		}

		public int LabelPrecision
		{
			set
			{

			}
		}
		public string Label
		{
			set
			{

			}
		}
		public Font LabelFont
		{
			set
			{

			}
		}
		public Color LabelColor
		{
			set
			{

			}
		}
		public AxisType AxisType
		{
			set
			{

			}
		}

		public bool Visible
		{
			set
			{

			}
		}


		public double ScrollStep
		{
			set
			{

			}
		}


		public int ScrollInterval
		{
			set
			{

			}
		}

		/// <summary>
		/// The two start methods pick a direction, and StopScroll takes no direction, so one call
		/// ends scrolling started by either of them.
		/// </summary>
		public void StartScrollDown()
		{

		}

		public void StartScrollUp()
		{

		}

		public void StopScroll()
		{

		}

		/// <summary>
		/// The method is protected and takes whether the axis is logarithmic, so both axis subclasses
		/// can call it when their axis type changes.
		/// </summary>
		protected void SetLogProperties(bool logarithmic)
		{

		}
	}
}
