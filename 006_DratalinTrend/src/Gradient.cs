/*
 * Three shading choices; None has value zero, so it is the default.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms; 

namespace Dratalin.Trend
{
	public enum Gradient
	{
		None,
		Horizontal,
		Vertical
	}
}
