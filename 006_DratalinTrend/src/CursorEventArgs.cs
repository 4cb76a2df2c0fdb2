/*
 * Carries a caller's object array, stored by reference, not copied.
 */
using System;

namespace Dratalin.Trend
{
	public class CursorEventArgs : EventArgs
	{
		public CursorEventArgs(object[] values) {
			this.Values = values;
		}

		public object[] Values;
	}
}
