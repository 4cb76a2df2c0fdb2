/*
 * Three plot styles; Line has value zero, so it is the default.
 */
using System.Windows.Forms;

namespace Dratalin.Trend
{
	public enum PlotType
	{
		Line,
		Symbols,
		LineAndSymbols
	}
}
