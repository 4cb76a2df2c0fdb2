/*
 * Six point markers; Circle is zero and Custom is five.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms; 

namespace Dratalin.Trend
{
	public enum Symbol
	{
		Circle,
		Square,
		Diamond,
		Triangle,
		InvertedTriangle,
		Custom
	}
}
