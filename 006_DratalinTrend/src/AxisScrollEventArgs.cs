/*
 * Packs two numeric and two date limits into one AxisLimits struct for scroll handlers.
 */
using System;

namespace Dratalin.Trend
{
	public class AxisScrollEventArgs : EventArgs
	{
		public AxisScrollEventArgs(double MinValue, double MaxValue, DateTime MinDateValue, DateTime MaxDateValue) {
			AxisLimits.MaxValue = MaxValue;
			AxisLimits.MinValue = MinValue;
			AxisLimits.MaxDateValue = MaxDateValue;
			AxisLimits.MinDateValue = MinDateValue;
		}

		/// <summary>
		/// A struct field, so e.AxisLimits.MinValue = x writes in place, but a local copy of
		/// AxisLimits is detached from the event.
		/// </summary>
		public AxisLimits AxisLimits;
	}

	public struct AxisLimits
	{
		public double MinValue;
		public double MaxValue;
		public DateTime MinDateValue;
		public DateTime MaxDateValue;
	}
}
