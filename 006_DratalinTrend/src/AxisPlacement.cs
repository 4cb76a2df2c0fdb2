/*
 * Two axis sides; Left has value zero, so it is the default.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms; 

namespace Dratalin.Trend
{
	public enum AxisPlacement
	{
		Left,
		Right
	}
}
