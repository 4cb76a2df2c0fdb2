using System.Drawing;
using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for Caption.
	/// </summary>
	public class Caption : TextDisplay
	{
		#region Private Members
		private CaptionPlacement m_placement;
		#endregion
		#region Designer Code
		/// <summary>
		/// Without arguments the caption is placed at the top.
		/// </summary>
		public Caption()
		{
			m_placement = CaptionPlacement.Top;
		}

		public Caption(bool visible, CaptionPlacement placement, string text,
			Font font, Color color) : base(visible, text, font, color)
		{
			m_placement = placement;
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// The placement of the caption, either top or bottom.
		/// </summary>
		public CaptionPlacement Placement
		{
			get
			{
				return m_placement;
			}
			// Changing placement notifies the control because it moves both the meter area and the
			// value strip.
			set
			{
				m_placement = value;
				NotifyControl();
			}
		}
		#endregion
	}
}
