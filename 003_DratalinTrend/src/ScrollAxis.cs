/*
 * Defines TickLabel, a value and label pair, and ScrollAxis, the shared settings for the X and Y
 * axes. These include numeric and date ranges, tick counts and colours, label text and fonts,
 * scaling type, visibility and scrolling. Every setter stores its field and then calls
 * NotifyControl, so each assignment refreshes the attached control once. The four range setters
 * are virtual, and XAxis and YAxis override them; the remaining setters are reached directly or
 * through same-named members in those subclasses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//This structure is used by MwScrollAxis.SetTickLabels() to explicitly
	//define a tick label/value pair pair
	public struct TickLabel
	{
		/// <summary>
		/// The constructor takes a numeric value and the text to show at that position.
		/// </summary>
		public TickLabel(double value, string label) {
		}
	}

    //MwScrollAxis is the base class for both MwXAxis and MwYAxis
	//It provides all the location independant properties
	public partial class ScrollAxis : ViComponent
	{
		public ScrollAxis() {
		}
		public ScrollAxis(double minValue, double maxValue, System.DateTime minDateValue, System.DateTime maxDateValue, int majorTickCount, int minorTickCount, System.Drawing.Color minorTickColor, System.Drawing.Color majorTickColor, System.Drawing.Color tickLabelColor, System.Drawing.Color labelColor, System.Drawing.Font tickLabelFont, System.Drawing.Font labelFont, int labelPrecision, string label, string dateTimeFormat, LabelFormat labelFormat, AxisType axisType, bool visible, double scrollStep) {
		}

		/// <summary>
		/// MinValue, MaxValue, MinDateValue and MaxDateValue are the only virtual members here.
		/// Subclass overrides call back into these setters, so the field write and the refresh stay
		/// in one place.
		/// </summary>
		public virtual double MinValue
		{
			set{
				minValue = value;
                NotifyControl();
			}
		}

		public virtual System.DateTime MinDateValue
		{
            set {
                minDateValue = value;
                NotifyControl();
            }
		}

		public virtual double MaxValue
		{
			set{
                maxValue = value;
                NotifyControl();
			}
		}

		public virtual System.DateTime MaxDateValue
		{
			set {
                maxDateValue = value;
                NotifyControl();
            }
		}

		/// <summary>
		/// No relation between the min and max values or between the tick counts is enforced. Each
		/// count is stored exactly as given, including zero or negative values.
		/// </summary>
		public int MajorTickCount
		{
			set{
                majorCount = value;
                NotifyControl();
			}
		}


		public int MinorTickCount
		{
			set{
                minorCount = value;
                NotifyControl();
			}
		}

		public System.Drawing.Color MinorTickColor
		{
			set{
                minorColor = value;
                NotifyControl();
			}
		}

		public System.Drawing.Color MajorTickColor
		{
			set{
                majorColor = value;
                NotifyControl();
			}
		}

		public System.Drawing.Color TickLabelColor
		{
			set{
                tickLabelColor = value;
                NotifyControl();
			}
		}

		public System.Drawing.Font TickLabelFont
		{
			set{
                tickLabelFont = value;
                NotifyControl();
			}
		}

		public LabelFormat LabelFormat
		{
			set{
                tickLabelFormat = value;
                NotifyControl();
			}
		}

		public string DateTimeFormat
		{
			set{
                dateTimeFormat = value;
                NotifyControl();
			}
		}

		public int LabelPrecision
		{
			set{
                labelDigits = value;
                NotifyControl();
			}
		}

		public string Label
		{
			set{
                axisLabel = value;
                NotifyControl();
			}
		}

		public System.Drawing.Font LabelFont
		{
			set{
                axisLabelFont = value;
                NotifyControl();
			}
		}

		public System.Drawing.Color LabelColor
		{
			set{
                axisLabelColor = value;
                NotifyControl();
			}
		}
		
		/// <summary>
		/// For example, assigning Logarithmic first calls SetLogProperties(true), then stores
		/// Logarithmic, then refreshes. SetLogProperties therefore runs while axisType still holds
		/// the previous value. Any value other than Linear or Logarithmic skips SetLogProperties
		/// and is only stored.
		/// </summary>
		public AxisType AxisType {
			set {
				if(value == AxisType.Linear)SetLogProperties(false);
				if(value == AxisType.Logarithmic)SetLogProperties(true);
				axisType = value;
				NotifyControl();
			}
		}

		public bool Visible
		{
			set{
                axisVisible = value;
                NotifyControl();
			}
		}

		public double ScrollStep
		{
			set{
                scrollStep = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// ScrollInterval is stored in its own field, separate from ScrollStep. Changing one does
		/// not affect the other.
		/// </summary>
		public int ScrollInterval
		{
			set{
                scrollInterval = value;
                NotifyControl();
			}
		}
		public void StartScrollDown(){
		}
		public void StartScrollUp(){
		}
		public void StopScroll() {
		}
		/// <summary>
		/// It is protected and is called from the AxisType setter, before the axisType field is
		/// updated.
		/// </summary>
		protected void SetLogProperties(bool logarithmic) {
		}
    }
}
