/*
 * PaintBuffer is the off-screen buffer that the controls' OnPaint draws into. It holds a bitmap the
 * size of the painted rectangle and a Graphics over it; Flush copies the bitmap onto the screen
 * Graphics that the paint was given. The bitmap belongs to the control that adopts it through
 * Bitmap: the buffer only disposes it when Flush is asked to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI
{
	internal class PaintBuffer
	{
		private Graphics m_target;
		private Graphics m_graphics;
		private Bitmap m_bitmap;
		private Rectangle m_rectangle;

		/// <summary>
		/// Creates a buffer with a new bitmap the size of rect, to be flushed onto e.Graphics.
		/// </summary>
		public PaintBuffer(PaintEventArgs e, Rectangle rect)
		{
			Init(e.Graphics, rect);
		}

		/// <summary>The off-screen bitmap.</summary>
		public Bitmap Bitmap
		{
			get { return m_bitmap; }
		}

		/// <summary>The Graphics that draws into the bitmap.</summary>
		public Graphics Graphics
		{
			get { return m_graphics; }
		}

		/// <summary>
		/// Starts a paint onto target with a new bitmap the size of rect.
		/// </summary>
		public void Init(Graphics target, Rectangle rect)
		{
			Start(target, rect, new Bitmap(Math.Max(rect.Width, 1), Math.Max(rect.Height, 1)));
		}

		/// <summary>
		/// Starts a paint onto e.Graphics that draws over the kept bitmap, which still holds the
		/// last image.
		/// </summary>
		public void Init(PaintEventArgs e, Rectangle rect, Bitmap bitmap)
		{
			Start(e.Graphics, rect, bitmap);
		}

		private void Start(Graphics target, Rectangle rect, Bitmap bitmap)
		{
			if (m_graphics != null)
				m_graphics.Dispose();
			m_target = target;
			m_rectangle = rect;
			m_bitmap = bitmap;
			m_graphics = Graphics.FromImage(bitmap);
		}

		/// <summary>
		/// Copies the bitmap onto the paint's Graphics; disposeBitmap also frees the bitmap.
		/// </summary>
		public void Flush(bool disposeBitmap)
		{
			m_graphics.Dispose();
			m_graphics = null;
			m_target.DrawImage(m_bitmap, m_rectangle.X, m_rectangle.Y);
			if (disposeBitmap)
			{
				m_bitmap.Dispose();
				m_bitmap = null;
			}
		}
	}
}
