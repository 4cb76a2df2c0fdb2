using System.Drawing;
using System.Drawing.Imaging;

namespace Dratalin.HMI
{
  /// <summary>
  /// Static helpers for measuring and drawing text; every scaled method reads one shared font
  /// ratio, so it applies to all controls at once.
  /// </summary>
  internal class GraphicsHelper
  {
		/// <summary>
		/// Shared by every control in the process; a value of exactly 1.0 makes the scaled methods
		/// use the caller's font unchanged.
		/// </summary>
		protected static float m_fontRatio = 1.0f;

		/// <summary>
		/// When drawing text, use the font * ratio as a hack to allow drawing
		/// the text smaller.
		/// </summary>
		/// <param name="ratio">a ratio which will be used to scale the fonts</param>
		public static void SetFontRatio (double ratio) 
		{
			m_fontRatio = (float) ratio;
		}

    /// <summary>
    /// Finds the size of a label
    /// </summary>
		/// <param name="g">The Graphics context</param>
		/// <param name="label">The label</param>
		/// <param name="font">The Font</param>
    /// <returns>A System.Drawing.SizeF</returns>
    public static SizeF GetLabelSize (Graphics g, string label, Font font) 
    {
			// A new Font is built only when the ratio differs from 1.0; a ratio of 0 gives a size
			// of 0, which the Font constructor rejects.
			if (m_fontRatio != 1.0) 
			{
				using (Font scaledFont = new Font(font.Name, font.Size * m_fontRatio, font.Style))
					return g.MeasureString(label, scaledFont);
			}
			return g.MeasureString(label, font);
    }

		/// <summary>
		/// The width of the widest and the height of the tallest of the TickLabels, as measured.
		/// </summary>
		internal static SizeF GetMaxLabelSize(Graphics g, System.Collections.IEnumerable labels, Font font)
		{
			SizeF size = SizeF.Empty;
			foreach (TickLabel tl in labels)
			{
				SizeF labelSize = GetLabelSize(g, tl.Label, font);
				size.Width = System.Math.Max(size.Width, labelSize.Width);
				size.Height = System.Math.Max(size.Height, labelSize.Height);
			}
			return size;
		}

    /// <summary>
    /// Draws a string on a graphics context
    /// </summary>
    /// <param name="g">The graphics context</param> 
    /// <param name="str">The string</param>
    /// <param name="font">The font</param>
    /// <param name="brush">The brush</param>
    /// <param name="x">The x coordinate</param>
    /// <param name="y">The y coordinate</param>
    public static void DrawString(
      Graphics g, 
      string str, 
      Font font, 
      SolidBrush brush,
      float x,
      float y)
    {
			if (m_fontRatio != 1.0) 
			{
				using (Font scaledFont = new Font(font.Name, font.Size * m_fontRatio, font.Style))
					g.DrawString(str, scaledFont, brush, x, y);
			} 
			else 
			{
				g.DrawString(str, font, brush, x, y);
			}
    }

    public static void DrawStringRight(
      Graphics g, 
      SolidBrush brush, 
      Rectangle rect, 
      string str, 
      Font font)
    {
			if (m_fontRatio != 1.0) 
			{
				Font scaledFont = new Font(font.Name, font.Size * m_fontRatio, font.Style);
				// Right-aligns by placing the text start at the rectangle's right edge minus the
				// measured width; text wider than the rectangle starts left of rect.X.
				float x = rect.X + (rect.Width - g.MeasureString(str, scaledFont).Width);
				g.DrawString(str, scaledFont, brush, x, rect.Y);
				scaledFont.Dispose();
			} 
			else 
			{
				float x = rect.X + (rect.Width - g.MeasureString(str, font).Width);
				g.DrawString(str, font, brush, x, rect.Y);
			}
    }

    public static void DrawStringCenter(
      Graphics g, 
      SolidBrush brush, 
      Rectangle rect, 
      string str, 
      Font font)
    {
			if (m_fontRatio != 1.0) 
			{
				Font scaledFont = new Font(font.Name, font.Size * m_fontRatio, font.Style);
				// Centres horizontally, e.g. a 100-wide rect at X=10 with 40-wide text gives x =
				// 10 + 30 = 40; only X is adjusted, and Y stays at the rectangle top.
				float x = rect.X + (rect.Width - g.MeasureString(str, scaledFont).Width) / 2;
				g.DrawString(str, scaledFont, brush, x, rect.Y);
				scaledFont.Dispose();
			} 
			else 
			{
				float x = rect.X + (rect.Width - g.MeasureString(str, font).Width) / 2;
				g.DrawString(str, font, brush, x, rect.Y);
			}
    }
    
    /// <summary>
    /// The Unscaled variants ignore the font ratio and always draw with the font as given.
    /// </summary>
    public static void DrawUnscaledString(
      Graphics g, 
      string str, 
      Font font, 
      SolidBrush brush,
      float x,
      float y)
    {
      g.DrawString(str, font, brush, x, y);
    }

    public static void DrawUnscaledStringRight(
      Graphics g, 
      SolidBrush brush, 
      Rectangle rect, 
      string str, 
      Font font)
    {
      float x = rect.X + (rect.Width - g.MeasureString(str, font).Width);
      g.DrawString(str, font, brush, x, rect.Y);
    }

    public static void DrawUnscaledStringCenter(
      Graphics g, 
      SolidBrush brush, 
      Rectangle rect, 
      string str, 
      Font font)
    {
      float x = rect.X + (rect.Width - g.MeasureString(str, font).Width) / 2;
      g.DrawString(str, font, brush, x, rect.Y);
    }
  }
}
