/*
 * Two label formats; Default is zero and DateTime is one.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms; 

namespace Dratalin.Trend
{
	public enum LabelFormat
	{
		Default,
		DateTime
	}
}
