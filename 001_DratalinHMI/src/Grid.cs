namespace Dratalin.HMI
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Grid.
	/// </summary>
	public class Grid :  ViComponent
	{
		#region Data Members

		/// <summary>
		/// A grid starts hidden and gray unless the other constructor is used.
		/// </summary>
		bool m_bVisible;
		Color m_color;
		#endregion

		#region Construction

		public Grid()
		{
			m_bVisible = false;
			m_color = Color.Gray;
		}

		public Grid(bool visible, Color color)
		{
			m_bVisible = visible;
			m_color = color;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Sets and retrieves the visibility of the grid.
		/// </summary>
		public bool Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				// The owning control is notified after each change so it can redraw.
				m_bVisible = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Sets and retrieves the color of the grid.
		/// </summary>
		public Color Color
		{
			get
			{
				return m_color;
			}
			set
			{
				m_color = value;
				NotifyControl();
			}
		}

		#endregion

	}
}
