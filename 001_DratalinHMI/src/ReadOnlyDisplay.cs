using System.Drawing;
using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// A read-only text strip of a control: whether it shows, its font, color and number of
	/// decimals, and the rectangle the control last laid it out in. Changes notify the owning
	/// control so it repaints.
	/// </summary>
	public class ReadOnlyDisplay : ViComponent
	{
		#region Private Members
		protected bool m_bVisible;
		protected Font m_font;
		protected Color m_color;
		protected int m_precision;
		#endregion
		#region Designer Code
		public ReadOnlyDisplay() : this(true, new Font("Arial", 8, FontStyle.Regular), Color.Black, 1)
		{
		}

		public ReadOnlyDisplay(bool visible, Font font, Color color, int precision)
		{
			m_bVisible = visible;
			m_font = font;
			m_color = color;
			m_precision = precision;
			Rectangle = Rectangle.Empty;
		}
		#endregion
		#region Public Properties
		public bool Visible
		{
			get { return m_bVisible; }
			set
			{
				m_bVisible = value;
				NotifyControl();
			}
		}

		public Font Font
		{
			get { return m_font; }
			set
			{
				m_font = value;
				NotifyControl();
			}
		}

		public Color Color
		{
			get { return m_color; }
			set
			{
				m_color = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// The number of decimals the value is shown with.
		/// </summary>
		public virtual int Precision
		{
			get { return m_precision; }
			set
			{
				m_precision = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// Where the control last placed the display; Empty until it is laid out. A field, so the
		/// controls can move and size it in place.
		/// </summary>
		[Browsable(false)]
		public Rectangle Rectangle;
		#endregion
		#region Internal Methods
		/// <summary>
		/// Draws text centered in the rectangle; nothing is drawn when hidden.
		/// </summary>
		internal virtual void Draw(Graphics g, Rectangle rectangle, string text)
		{
			if (m_bVisible && text != null)
			{
				SolidBrush brush = new SolidBrush(m_color);
				GraphicsHelper.DrawStringCenter(g, brush, rectangle, text, m_font);
				brush.Dispose();
			}
		}
		#endregion
	}
}
