/*
 * A ReadOnlyDisplay that carries fixed text instead of a formatted number and draws it centered in
 * a given rectangle with its own font and color. The Text and Precision setters call NotifyControl
 * after storing the value.
 */
using System.Drawing;
using System.ComponentModel;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for TextDisplay.
	/// </summary>
	public class TextDisplay : ReadOnlyDisplay
	{
		#region Private Members
		protected string m_text;
		#endregion
		#region Designer Code
		public TextDisplay()
		{
			m_text = string.Empty;
			m_precision = 0;
		}

		public TextDisplay (bool visible, string text, Font font,
			Color color) : base(visible, font, color, 0)
		{
			m_text = text;
		}
		#endregion
		#region Public Properties
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
				NotifyControl();
			}
		}

		public override int Precision
		{
			get
			{
				return base.Precision;
			}
			set
			{
				m_precision = value;
				NotifyControl();
			}
		}
		#endregion
		#region Internal Methods
		/// <summary>
		/// Draws only when visible and the text is not empty; the brush is created for each call
		/// and disposed afterward.
		/// </summary>
		internal virtual void Draw(Graphics g, Rectangle textRectangle)
		{
			// check text is not nothing!
			if (m_bVisible && m_text != string.Empty)
			{
				SolidBrush brush = new SolidBrush(m_color);
				GraphicsHelper.DrawStringCenter(g, brush, textRectangle,
					m_text, m_font);
				brush.Dispose();
			}
		}
		#endregion
	}
}
