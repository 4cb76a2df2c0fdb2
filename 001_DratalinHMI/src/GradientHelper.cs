/*
 * Fills rectangles with a two-color linear gradient through the Win32 GradientFill call, falling
 * back to a solid fill with the start color. FillGradientRectangle is the entry point: it picks
 * the Msimg32 import when the component site reports design mode and the Coredll import otherwise,
 * and both wrappers build the same two-vertex, one-rectangle mesh.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Dratalin.HMI
{
	internal class GradientHelper
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct TRIVERTEX
		{
			public int x;
			public int y;
			public ushort Red;
			public ushort Green;
			public ushort Blue;
			public ushort Alpha;
			public TRIVERTEX(int x,int y,Color color) : this(x,y,color.R,color.G,color.B,color.A)
			{
			}
			/// <summary>
			/// GradientFill takes 16-bit color channels, so each 8-bit value is moved into the high
			/// byte: a red of 0x80 becomes 0x8000 and 255 becomes 0xFF00.
			/// </summary>
			public TRIVERTEX(int x,int y,ushort red,ushort green,ushort blue,ushort alpha)
			{
				this.x=x;
				this.y=y;
				this.Red=(ushort)(red << 8);
				this.Green=(ushort)(green << 8);
				this.Blue=(ushort)(blue << 8);
				this.Alpha=(ushort)(alpha << 8);
			}
		}
		[StructLayout(LayoutKind.Sequential)]
		public struct GRADIENT_RECT
		{
			public UInt32 UpperLeft;
			public UInt32 LowerRight;
			/// <summary>
			/// Holds indexes into the vertex array; (0,1) makes the first vertex the upper-left
			/// corner and the second the lower-right.
			/// </summary>
			public GRADIENT_RECT(UInt32 ul,UInt32 lr)
			{
				UpperLeft=ul;
				LowerRight=lr;
			}
		}

		private const UInt32 GRADIENT_FILL_RECT_H=0x00000000;
		private const UInt32 GRADIENT_FILL_RECT_V=0x00000001;
		private const int GRADIENT_FILL_TRIANGLE=0x00000002;
		private const int GRADIENT_FILL_OP_FLAG=0x000000ff;
		private const int SRCCOPY = 0x00CC0020;

		[DllImport("Coredll.dll", EntryPoint = "GradientFill")]
		internal static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex,  GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

		[DllImport("Msimg32.dll", EntryPoint = "GradientFill")]
		internal static extern bool GradientFill32(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex,  GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);

		internal static bool GradientFillRect(Graphics Graphics,Rectangle Rectangle,Color StartColor,Color EndColor,bool Vertical)
		{
			TRIVERTEX[] tva=new TRIVERTEX[2];
			tva[0]=new TRIVERTEX(Rectangle.X,Rectangle.Y,StartColor);
			// The second vertex is at Right and Bottom, which lie one pixel past the last column
			// and row of the rectangle.
			tva[1]=new TRIVERTEX(Rectangle.Right,Rectangle.Bottom,EndColor);
			GRADIENT_RECT[] gra={new GRADIENT_RECT(0,1)};

			try
			{
				// GetHdc locks the Graphics until ReleaseHdc, which runs even when the call throws.
				// Anything thrown, including a DLL that cannot be loaded, is turned into false.
				IntPtr hdc=Graphics.GetHdc();
				try
				{
					// Vertical picks GRADIENT_FILL_RECT_V, so the color changes from top to
					// bottom; otherwise it changes from left to right.
					return GradientFill(hdc,tva,(uint)tva.Length,gra,(uint)gra.Length,Vertical ? GRADIENT_FILL_RECT_V : GRADIENT_FILL_RECT_H);
				}
				finally
				{
					Graphics.ReleaseHdc(hdc);
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Same steps as GradientFillRect, but calling the Msimg32 import; any exception again
		/// yields false.
		/// </summary>
		internal static bool GradientFillRect32(Graphics Graphics,Rectangle Rectangle,Color StartColor,Color EndColor,bool Vertical)
		{
			TRIVERTEX[] tva=new TRIVERTEX[2];
			tva[0]=new TRIVERTEX(Rectangle.X,Rectangle.Y,StartColor);
			tva[1]=new TRIVERTEX(Rectangle.Right,Rectangle.Bottom,EndColor);
			GRADIENT_RECT[] gra={new GRADIENT_RECT(0,1)};

			try
			{
				IntPtr hdc=Graphics.GetHdc();
				try
				{
					return GradientFill32(hdc,tva,(uint)tva.Length,gra,(uint)gra.Length,Vertical ? GRADIENT_FILL_RECT_V : GRADIENT_FILL_RECT_H);
				}
				finally
				{
					Graphics.ReleaseHdc(hdc);
				}
			}
			catch
			{
				return false;
			}
		}

		internal static void FillGradientRectangle(Graphics g, Rectangle rc, Color StartColor, Color EndColor, Gradient Gradient, ISite Site)
		{
			SolidBrush brush = new SolidBrush(StartColor);
			if (Gradient == Gradient.None)
			{
				g.FillRectangle(brush, rc);
			}
			else
				if (Site != null && Site.DesignMode)
			{
				// A false result from either wrapper, whether the call failed or threw, leads to
				// the solid start-color fill instead.
				if (!GradientHelper.GradientFillRect32(g, rc, StartColor, EndColor, (Gradient == Gradient.Vertical)))
					g.FillRectangle(brush, rc);
			}
			else
			{
				if (!GradientHelper.GradientFillRect(g, rc, StartColor, EndColor, (Gradient == Gradient.Vertical)))
					g.FillRectangle(brush, rc);
			}
			brush.Dispose();
		}
	}
}
