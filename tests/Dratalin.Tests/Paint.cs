/*
 * Paints a control into an offscreen bitmap by invoking its protected OnPaint through reflection,
 * with a PaintEventArgs over the bitmap's Graphics. It also counts pixels that match a colour
 * exactly.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Dratalin.Tests
{
    /// <summary>Paints a control into a bitmap through its own OnPaint, as the screen would, and counts colours.</summary>
    static class Paint
    {
        public static Bitmap Render(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var g = Graphics.FromImage(bitmap))
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { new PaintEventArgs(g, control.ClientRectangle) });
            return bitmap;
        }

        public static int Count(Bitmap bitmap, Color color)
        {
            int n = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
            return n;
        }
    }
}
