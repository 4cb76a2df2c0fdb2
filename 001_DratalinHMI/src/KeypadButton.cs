/*
 * Draws a self-contained bevelled push button onto a caller's Graphics: a two-tone border whose
 * light and shadow colors swap when Value is true, an inner fill, an optional image and one or two
 * lines of centered text. The button is not a control; the owner must call Resize with a non-empty
 * rectangle and then Draw, and the property setters only store values without redrawing.
 * DrawSwitch holds all the layout and uses GraphicsHelper for measuring text and for centered
 * drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for KeypadButton.
	/// </summary>
	public class KeypadButton
	{
		#region Private Members
		protected bool m_Value;
		protected Color m_SwitchOffColor = SystemColors.Control;
		protected Color m_SwitchOnColor = Color.WhiteSmoke;
		protected Alignment m_ImageAlignment;
		protected Image m_ImageButtonUp;
		protected Image m_ImageButtonDown;
		protected Image m_ImageButtonDisabled;
		protected bool m_Transparent = true;
		protected Color m_TransparentColor = Color.White;
		protected Color m_BorderColor = Color.White;
		protected Color m_BorderShadowColor = SystemColors.ControlDarkDark;
		protected short m_BorderSize = 2; // width of border
		protected Rectangle m_Rectangle = Rectangle.Empty;
		protected string m_text = "";
		protected bool m_enabled = true;
		protected Font m_font = new Font("Arial",8,FontStyle.Regular);
		protected Color m_ForeColor = Color.Black;
		protected bool m_inClick;
		#endregion
		#region Constructors
		public KeypadButton()
		{
		}

		public KeypadButton (string text, Color borderColor, Color
			borderShadowColor, short borderSize)
		{
			m_BorderColor = borderColor;
			m_BorderShadowColor = borderShadowColor;
			m_BorderSize = borderSize;
			m_text = text;
		}

		/// <summary>
		/// Images arrive as object and are kept only when they are an Image, so null or any other
		/// type leaves the matching image null.
		/// </summary>
		public KeypadButton (bool value, Color switchOffColor, Color
			switchOnColor, Alignment imageAlignment, object imageButtonUp, object
			imageButtonDown, object imageButtonDisabled, bool transparent, Color
			transparentColor, string text, Color borderColor, Color
			borderShadowColor, short borderSize, bool enabled, Font font, Color
			foreColor)
		{
			m_Value = value;
			m_SwitchOffColor = switchOffColor;
			m_SwitchOnColor = switchOnColor;
			m_ImageAlignment = imageAlignment;
			if (imageButtonUp is Image)
				m_ImageButtonUp = (Image)imageButtonUp;
			if (imageButtonDown is Image)
				m_ImageButtonDown = (Image)imageButtonDown;
			if (imageButtonDisabled is Image)
				m_ImageButtonDisabled = (Image)imageButtonDisabled;
			m_Transparent = transparent;
			m_TransparentColor = transparentColor;
			m_BorderColor = borderColor;
			m_BorderShadowColor = borderShadowColor;
			m_BorderSize = borderSize;
			m_text = text;
			m_enabled = enabled;
			m_font = font;
			m_ForeColor = foreColor;
		}
		#endregion
		#region Public Methods
		public void Resize(Rectangle rc)
		{
			m_Rectangle = rc;
		}
		/// <summary>
		/// Nothing is drawn until Resize has supplied a non-empty rectangle; the pressed or
		/// released look comes from Value.
		/// </summary>
		public void Draw(Graphics g)
		{
			if (m_Rectangle != Rectangle.Empty)
				DrawSwitch(g, m_Rectangle, m_Value);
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
			}
		}

		public Color SwitchOnColor
		{
			get
			{
				return m_SwitchOnColor;
			}
			set
			{
				m_SwitchOnColor = value;
			}
		}

		public Color SwitchOffColor
		{
			get
			{
				return m_SwitchOffColor;
			}
			set
			{
				m_SwitchOffColor = value;
			}
		}

		public bool Value
		{
			get
			{
				return m_Value;
			}
			// Only stores the new state; the button shows it after the owner's next Draw call.
			set
			{
				if (value != m_Value)
				{
					m_Value = value;
				}
			}
		}

		public Alignment ImageAlignment
		{
			get
			{
				return m_ImageAlignment;
			}
			set
			{
				m_ImageAlignment = value;
			}
		}

		public Image ImageButtonUp
		{
			get
			{
				return m_ImageButtonUp;
			}
			set
			{
				m_ImageButtonUp = value;
			}
		}

		public Image ImageButtonDown
		{
			get
			{
				return m_ImageButtonDown;
			}
			set
			{
				m_ImageButtonDown = value;
			}
		}

		public Image ImageButtonDisabled
		{
			get
			{
				return m_ImageButtonDisabled;
			}
			set
			{
				m_ImageButtonDisabled = value;
			}
		}

		public bool Transparent
		{
			get
			{
				return m_Transparent;
			}
			set
			{
				m_Transparent = value;
			}
		}

		public Color TransparentColor
		{
			get
			{
				return m_TransparentColor;
			}
			set
			{
				m_TransparentColor = value;
			}
		}

		public Color BorderColor
		{
			get
			{
				return m_BorderColor;
			}
			set
			{
				m_BorderColor = value;
			}
		}
		
		public Color BorderShadowColor
		{
			get
			{
				return m_BorderShadowColor;
			}
			set
			{
				m_BorderShadowColor = value;
			}
		}

		public short BorderSize
		{
			get
			{
				return m_BorderSize;
			}
			set
			{
				m_BorderSize = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
			set
			{
				m_enabled = value;
			}
		}
		
		public Font Font
		{
			get
			{
				return m_font;
			}
			set
			{
				m_font = value;
			}
		}
		
		public Color ForeColor
		{
			get
			{
				return m_ForeColor;
			}
			set
			{
				m_ForeColor = value;
			}
		}
		
		/// <summary>
		/// The keypad button's drawing rectangle.
		/// </summary>
		public Rectangle Rectangle
		{
			get
			{
				return m_Rectangle;
			}
		}
		#endregion
		#region Protected Methods
		protected void DrawSwitch(Graphics g, Rectangle rc, bool val)
		{
			// Shallow copy of passed rectangle
			Rectangle rcSwitch = new Rectangle(rc.X,rc.Y,rc.Width,rc.Height);
			SolidBrush br = null;
			Image imageButton = null;
			string buttonText = this.Text;

			try
			{
				// Draw the button
				Point[] points = new Point[4];

				// When released, the top and left bevels use the light border color and the bottom
				// and right bevels the shadow color; when pressed they swap, so the button looks
				// sunk.
				if (!val)
					br = new SolidBrush(m_BorderColor);
				else
					br = new SolidBrush(m_BorderShadowColor);
				
				// Top bevel: a strip of BorderSize height whose right end slants inward to meet
				// the right bevel.
				points[0] = new Point(rcSwitch.Left, rcSwitch.Top);
				points[1] = new Point(rcSwitch.Right, rcSwitch.Top);
				points[2] = new Point(rcSwitch.Right - m_BorderSize, rcSwitch.Top + m_BorderSize);
				points[3] = new Point(rcSwitch.Left, rcSwitch.Top + m_BorderSize);
				g.FillPolygon(br, points);

				// Keeping points[0] at the top-left corner, these edits turn the array into the
				// left bevel, which runs down to the bottom-left corner.
				points[1].X = rcSwitch.Left + m_BorderSize;
				points[2].X = rcSwitch.Left + m_BorderSize;

				points[2].Y = rcSwitch.Bottom - m_BorderSize;
				points[3].Y = rcSwitch.Bottom;
				g.FillPolygon(br, points);

				br.Dispose();
				if (!val)
					br = new SolidBrush(m_BorderShadowColor);
				else
					br = new SolidBrush(m_BorderColor);
				
				points[0].X = rcSwitch.Left + m_BorderSize;
				points[0].Y = rcSwitch.Bottom - m_BorderSize;

				points[1].X = rcSwitch.Right;
				points[1].Y = rcSwitch.Bottom - m_BorderSize;

				points[2].X = rcSwitch.Right;
				points[2].Y = rcSwitch.Bottom;

				points[3].X = rcSwitch.Left;
				points[3].Y = rcSwitch.Bottom;

				g.FillPolygon(br, points);

				// The right bevel keeps points[2] at the bottom-right corner from the bottom bevel
				// and moves the other three corners.
				points[0].X = rcSwitch.Right - m_BorderSize;
				points[0].Y = rcSwitch.Top + m_BorderSize;

				points[1].Y = rcSwitch.Top;

				points[3].X = rcSwitch.Right - m_BorderSize;
				g.FillPolygon(br, points);

				// Now set background color depending on button state + enabled flag
				rcSwitch.Offset(m_BorderSize,m_BorderSize);
				// Together with the offset above, the inner face excludes the border on every
				// side: rc (0,0,60,40) with BorderSize 2 gives (2,2,56,36).
				rcSwitch.Height -= 2*m_BorderSize; 
				rcSwitch.Width -= 2*m_BorderSize;
				br.Dispose();
				if (val)
				{
					br = new SolidBrush(m_SwitchOnColor);
					imageButton = m_ImageButtonDown;
				}
				else
				{
					br = new SolidBrush(m_SwitchOffColor);
					imageButton = m_ImageButtonUp;
				}
				
				// A disabled button shows the disabled image even when that image is null, in
				// which case no image is drawn.
				if (!Enabled)
					imageButton = m_ImageButtonDisabled;
				
				g.FillRectangle(br, rcSwitch);

				// Draw image
				int textLeft = rcSwitch.Left;
				int textWidth = rcSwitch.Width;
				
				if(imageButton != null)
				{
					int x = 0;
					int y =0;
					SizeF sz = GraphicsHelper.GetLabelSize(g, Text, Font);
					if(buttonText != "")
					{
						// lx and ly split the space left after the text and twice the image size
						// into quarters; for a face 56 wide, text 20 wide and a 12-pixel image, lx
						// is (56-20-24)/4 = 3.
						int lx = (rcSwitch.Width-(int)sz.Width-(2*imageButton.Width))/4;
						int ly = (rcSwitch.Height-(int)sz.Height-(2*imageButton.Height))/4;
						x = lx;
						y = (rcSwitch.Height-imageButton.Height)/2;

						// Left alignment keeps x = lx with the image centered vertically; the
						// other cases reposition it, with Bottom and Top centered horizontally and
						// placed ly from their edge.
						switch(this.m_ImageAlignment)
						{
							case Alignment.Left:
								break;
							case Alignment.Bottom:
								x = (rcSwitch.Width-imageButton.Width)/2;
								y = (rcSwitch.Height-imageButton.Height)-ly;
								break;
							case Alignment.Right:
								x = rcSwitch.Width-imageButton.Width-lx;
								y = (rcSwitch.Height-imageButton.Height)/2;
								break;
							case Alignment.Top:
								x = (rcSwitch.Width-imageButton.Width)/2;
								y = ly;
								break;
						}
					}
					else
					{
						x = (rcSwitch.Width-imageButton.Width)/2;
						y = (rcSwitch.Height-imageButton.Height)/2;
					}
					// Offsets are clamped to zero so an oversize image starts at the face's edge
					// rather than outside it, then converted from face-relative to absolute
					// coordinates.
					x = System.Math.Max(x,0);
					x += rcSwitch.Left;
					y = System.Math.Max(y,0);
					y += rcSwitch.Top;

					// When a left-aligned image sits at the left edge and would overlap the
					// centered text, the text area starts just right of the image.
					if(x == rcSwitch.Left && m_ImageAlignment == Alignment.Left &&((rcSwitch.Width-(int)sz.Width)/2) <= imageButton.Width)
					{
						textLeft = x+imageButton.Width;
						textWidth = rcSwitch.Right-textLeft;
					}
					// A right-aligned image that would run past the right edge is pushed back
					// inside it, and the text area then ends where the image begins.
					if(m_ImageAlignment == Alignment.Right && (rcSwitch.Right-x)<= imageButton.Width)
					{
						x = rcSwitch.Right-imageButton.Width;
						textWidth = x-textLeft;
					}

					// The color key makes every pixel of TransparentColor in the image invisible.
					if (m_Transparent)
					{
						// transparency
						ImageAttributes IA = new ImageAttributes();
						IA.SetColorKey(m_TransparentColor, m_TransparentColor);
						Rectangle imageRectangle = new Rectangle(x, y, imageButton.Width, imageButton.Height);
						try
						{
							g.DrawImage(imageButton,imageRectangle, 0,0,imageButton.Width, imageButton.Height, GraphicsUnit.Pixel, IA);
						}
						catch
						{
							// If drawing the original image with attributes throws, a Bitmap copy
							// of it is drawn instead and disposed right after.
							Bitmap bmp = new Bitmap(imageButton);
							imageButton = bmp;
							g.DrawImage(imageButton,imageRectangle, 0,0,imageButton.Width, imageButton.Height, GraphicsUnit.Pixel, IA);
							bmp.Dispose();
						}
						IA.Dispose();
					}
					else
						g.DrawImage(imageButton, x, y);
				}

				br.Dispose();
				if (Enabled)
					br = new SolidBrush(this.ForeColor);
				else
					br = new SolidBrush(SystemColors.ControlDark);

				// Draw Text
				rcSwitch.Width = textWidth;
				rcSwitch.X = textLeft;
				Font f = this.Font;
				SizeF sizeF = GraphicsHelper.GetLabelSize(g, buttonText, f);
				int width = (int)sizeF.Width;
				int height = (int)sizeF.Height;
				// Text that does not fit on one line is split at a space near its middle,
				// searching forward from the midpoint first and then backward; for "Start Pump"
				// the midpoint is 5 and the break is at index 5.
				if(width >= textWidth)
				{
					int brkAt =	buttonText.IndexOf(" ", buttonText.Length / 2);
					if(brkAt == -1)
						brkAt =	 buttonText.LastIndexOf(" ", buttonText.Length / 2);
					if(brkAt == -1)
					{
						// Truncation estimates the characters to drop from the average character
						// width: width 80, room 60 and 10 characters give 20/8 + 1 = 3 characters
						// removed from the end, never more than the whole string.
						int charRemove = System.Math.Min(((width-textWidth)/(width/buttonText.Length))+1, buttonText.Length);
						buttonText = buttonText.Remove(buttonText.Length-charRemove,charRemove);
						GraphicsHelper.DrawStringCenter(g, br, rcSwitch, buttonText, f);
					}
					else
					{
						string sText1 = buttonText.Remove(brkAt,buttonText.Length-brkAt);
						// The second half keeps the space at the break, so " Pump" starts with a
						// space.
						string sText2 = buttonText.Remove(0, brkAt);
						// Both halves must fit the width on their own; otherwise the single-line
						// truncation is used.
						if((GraphicsHelper.GetLabelSize(g, sText1, f).Width > textWidth) || (GraphicsHelper.GetLabelSize(g, sText2, f).Width > textWidth))
						{
							int charRemove = System.Math.Min(((width-textWidth)/(width/buttonText.Length))+1, buttonText.Length);
							buttonText = buttonText.Remove(buttonText.Length-charRemove,charRemove);
							GraphicsHelper.DrawStringCenter(g, br, rcSwitch, buttonText, f);
						}
						else
						{
							// The first line is centered in the area minus one text height and the
							// second starts one text height lower, so the pair straddles the
							// middle of the face.
							Rectangle rcLabel1 = new Rectangle(rcSwitch.X, rcSwitch.Y, rcSwitch.Width, rcSwitch.Height-height);
							GraphicsHelper.DrawStringCenter(g, br, rcLabel1, sText1, f);
							Rectangle rcLabel2 = new Rectangle(rcSwitch.X, rcSwitch.Y+height, rcSwitch.Width, rcSwitch.Height-height);
							GraphicsHelper.DrawStringCenter(g, br, rcLabel2, sText2, f);
						}
					}
				}
				else
				{
					GraphicsHelper.DrawStringCenter(g, br, rcSwitch, buttonText, f);
				}		
			}
			catch (Exception exc)
			{
				string error = exc.Message;
			}
			finally
			{
				// Exceptions raised while drawing are caught above, and this disposes whichever
				// brush was created last.
				if(br!= null)
					br.Dispose();
			}
		}
		#endregion
	}
}
