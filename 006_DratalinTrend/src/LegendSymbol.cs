/*
 * Two legend marker shapes; Circle has value zero, so it is the default.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms; 

namespace Dratalin.Trend
{
	public enum LegendSymbol
	{
		Circle,
		Square
	}
}
