/*
 * A grid of clickable KeypadButtons inside an optional border; pressing one records its text in
 * Value. On first paint an empty collection is filled with twelve phone-style labels. SizeButtons
 * lays the buttons out row by row in m_Columns columns; it runs on resize, on changes to Columns,
 * Spacing or Buttons, on the collection's Changed event, and at paint time when the count differs
 * from the last layout. OnPaint fills the background and border into a PaintBuffer, then lets each
 * button draw itself. The mouse handlers set and clear a button's pressed state and invalidate
 * only its rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace Dratalin.HMI
{
	/// <summary>
	/// An on-screen keypad control.
	/// </summary>
	public class Keypad : System.Windows.Forms.Control
	{
		#region Members ----------------------------------
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Button pressed by the last mouse down, kept so OnMouseUp can release it; null when none
		/// is held.
		/// </summary>
		protected KeypadButton m_DownButton = null;

		/// <summary>
		/// Text of the last pressed button; empty until the first press.
		/// </summary>
		protected string m_Value = "";
		/// <summary>
		/// Set on the first paint so the default buttons are added at most once.
		/// </summary>
		protected bool m_Init;

		protected KeypadButtonCollection m_Buttons = new KeypadButtonCollection();
		/// <summary>
		/// Button count at the last layout; OnPaint compares it with the collection to catch
		/// buttons added without a layout.
		/// </summary>
		protected int m_ButtonCount;
		protected int m_Columns = 3;
		protected int m_Spacing = 2;

		// sizing
		protected bool m_sizeInit;

		// double-buffer
		internal PaintBuffer m_paintBuffer = null;
		protected Bitmap m_bitmap = null;

		// meter border style
		protected BorderStyle m_BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		protected Color m_BorderColor = Color.Black;
		protected Color m_BorderShadowColor = Color.DarkGray;
		protected short m_BorderSize = 1;

		// button border style
		protected BorderStyle m_ButtonBorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		protected Color m_ButtonBorderColor = Color.White;
		protected Color m_ButtonBorderShadowColor = SystemColors.ControlDarkDark;
		protected short m_ButtonBorderSize = 2;

		// rectangles
		protected Rectangle m_MeterRectangle = Rectangle.Empty;
		#endregion

		#region - Constructors -

		/// <summary>
		/// Constructs the Keypad
		/// </summary>
		public Keypad()
		{
			// required as using the designer
			InitializeComponent();
			
			m_Buttons.Changed +=new EventHandler(m_Buttons_Changed);

			Message.Show();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if (m_bitmap != null)
					m_bitmap.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		#region - Methods -


		/// <summary>
		/// Any size other than 200 by 200 counts as set, so the first paint will not force 150 by
		/// 200.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// check for default size
			if (this.Height != 200 || this.Width != 200)
				m_sizeInit = true;

			// invalidate background
			if (m_bitmap != null)
				m_bitmap.Dispose();
			m_bitmap = null;

			base.OnResize (e);

			SizeButtons(this.ClientRectangle);
			this.Refresh();
		}


		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// check for size
			if (!m_sizeInit)
			{
				// Applied once while still at the initial size; this raises OnResize, which lays
				// out the buttons.
				Size = new System.Drawing.Size(150, 200);
				m_sizeInit = true;
			}

			Rectangle rc = this.ClientRectangle;

			// create button collection
			if (!m_Init)
			{
				m_Init = true;
				// Only an empty collection gets defaults: buttons labelled 1 to 12 are made, then
				// the last three become "*", "0" and "#", giving a 3 by 4 phone layout.
				if (m_Buttons.Count < 1)
				{
					for(int t = 0; t < 12; t++)
						m_Buttons.Add(new KeypadButton((t+1).ToString(), m_ButtonBorderColor, m_ButtonBorderShadowColor, m_ButtonBorderSize));

					m_Buttons[9].Text = "*";
					m_Buttons[10].Text = "0";
					m_Buttons[11].Text = "#";
				}
			}

			if (m_ButtonCount != m_Buttons.Count)
				SizeButtons(this.ClientRectangle);

			// initialize double-buffer
			if (m_paintBuffer == null)
			{
				m_paintBuffer = new PaintBuffer(e, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			if (m_bitmap == null)
			{
				m_paintBuffer.Init(e.Graphics, this.ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, this.ClientRectangle, m_bitmap);
			}

			Graphics g = m_paintBuffer.Graphics;

			// An empty BackColor takes the parent's color before the fill.
			if (this.BackColor == Color.Empty)
				this.BackColor = this.Parent.BackColor;

			SolidBrush sb = new SolidBrush(this.BackColor);

			try
			{
				// Background and border are repainted in full on every paint; there is no cached
				// background here.
				g.FillRectangle(sb, rc);

				// if displaying border, draw it
				Rectangle r = rc;

				// Top and left use BorderColor; for Fixed3D the bottom and right use
				// BorderShadowColor.
				if (m_BorderStyle != BorderStyle.None)
				{
					sb.Dispose();
					sb = new SolidBrush(m_BorderColor);
					g.FillRectangle(sb, r.Left, r.Top, r.Width, m_BorderSize);
					g.FillRectangle(sb, r.Left, r.Top, m_BorderSize, r.Height);

					if (m_BorderStyle == BorderStyle.Fixed3D)
					{
						sb.Dispose();
						sb = new SolidBrush(m_BorderShadowColor);
					}

					g.FillRectangle(sb, r.Left, r.Bottom - m_BorderSize, r.Width, m_BorderSize);
					g.FillRectangle(sb, r.Right - m_BorderSize, r.Top + m_BorderSize, m_BorderSize, r.Height - m_BorderSize);
				}

				DrawButtons(g);
			}
			catch
			{
				// Any drawing failure leaves the control filled with BackColor.
				sb.Dispose();
				sb = new SolidBrush(this.BackColor);
				g.FillRectangle(sb, this.ClientRectangle);
			}
			sb.Dispose();

			m_paintBuffer.Flush(false);
		}


		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				foreach(KeypadButton b in m_Buttons)
				{
					// Every button under the point is marked pressed; with overlapping rectangles,
					// the last one in collection order ends up in m_DownButton and Value.
					if (b.Rectangle.Contains(e.X, e.Y))
					{
						m_DownButton = b;
						m_Value = b.Text;

						b.Value = true;
						// Invalidating only the button's rectangle limits the repaint to it.
						this.Invalidate(b.Rectangle);
					}
				}
			}

			base.OnMouseDown (e);
		}


		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_DownButton != null)
			{
				// The held button is released wherever the mouse goes up.
				m_DownButton.Value = false;
				this.Invalidate(m_DownButton.Rectangle);
				m_DownButton = null;
			}

			base.OnMouseUp (e);
		}

		#endregion

		#region - Properties -

		//---------------- Properties ---------------------

		/// <summary>
		/// The text of the last pressed button.
		/// </summary>
		public string Value
		{
			get { return m_Value; }
		}

		/// <summary>
		/// This control's font.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set 
			{
				base.Font = value;
				GraphicsHelper.SetFontRatio(base.Font.Size / 9.0);
			}
		}

		/// <summary>
		/// The buttons in this control.
		/// </summary>
		public KeypadButtonCollection Buttons
		{
			get { return m_Buttons; }
			set 
			{
				m_Buttons = value;
				SizeButtons(this.ClientRectangle);
				this.Refresh();
			}
		}

		/// <summary>
		/// Number of columns in this control.
		/// </summary>
		public int Columns
		{
			get { return m_Columns; }
			set 
			{
				m_Columns = value;
				SizeButtons(this.ClientRectangle);
				this.Refresh();
			}
		}

		/// <summary>
		/// Spacing between buttons.
		/// </summary>
		public int Spacing
		{
			get { return m_Spacing; }
			set 
			{
				m_Spacing = value;
				SizeButtons(this.ClientRectangle);
				this.Refresh();
			}
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				if (value != base.BackColor)
				{
					base.BackColor = value;
					this.Refresh();
				}
			}
		}

		public BorderStyle BorderStyle
		{
			get { return m_BorderStyle; }
			set 
			{
				m_BorderStyle = value;
				this.Refresh();
			}
		}

		public Color BorderColor
		{
			get { return m_BorderColor; }
			set 
			{
				m_BorderColor = value;
				this.Refresh();
			}
		}

		public Color BorderShadowColor
		{
			get { return m_BorderShadowColor; }
			set 
			{
				m_BorderShadowColor = value;
				this.Refresh();
			}		
		}

		public short BorderSize
		{
			get { return m_BorderSize; }
			set 
			{
				m_BorderSize = value;
				this.Refresh();
			}
		}

		public BorderStyle ButtonBorderStyle
		{
			get { return m_ButtonBorderStyle; }
			set 
			{
				m_ButtonBorderStyle = value;
				this.Refresh();
			}
		}

		public Color ButtonBorderColor
		{
			get { return m_ButtonBorderColor; }
			set 
			{
				m_ButtonBorderColor = value;
				this.Refresh();
			}
		}

		public Color ButtonBorderShadowColor
		{
			get { return m_ButtonBorderShadowColor; }
			set 
			{
				m_ButtonBorderShadowColor = value;
				this.Refresh();
			}		
		}

		public short ButtonBorderSize
		{
			get { return m_ButtonBorderSize; }
			set 
			{
				m_ButtonBorderSize = value;
				this.Refresh();
			}
		}
		#endregion

        #region - Control Methods -

		private void m_Buttons_Changed(object sender, EventArgs e)
		{
			SizeButtons(this.ClientRectangle);
			this.Refresh();
		}


		protected void SizeButtons(Rectangle rc)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				// Rows round up: 12 buttons in 3 columns give 4 rows, and 10 buttons also give 4
				// with a short last row.
				int nRows = (int)Math.Ceiling((double)m_Buttons.Count / (double)m_Columns);

				Rectangle rcClient = new Rectangle(rc.X, rc.Y, rc.Width, rc.Height);
				if( m_BorderStyle != BorderStyle.None )
					rcClient.Inflate( -m_BorderSize, -m_BorderSize );

				// Spacing sits before each button and after the last. Example: 150 by 200 with a
				// 1-pixel border leaves 148 by 198; width is 146 / 3 - 2 = 46 and height is 196 /
				// 4 - 2 = 47.
				int nButtonWidth = ((rcClient.Width - m_Spacing) / m_Columns) - m_Spacing;
				int nButtonHeight = ((rcClient.Height - m_Spacing) / nRows) - m_Spacing;

				int nLeft = rcClient.X + m_Spacing;
				int nTop = rcClient.Y + m_Spacing;

				Rectangle rcButton = new Rectangle(nLeft, nTop, nButtonWidth, nButtonHeight);

				int nCol = 0;
				foreach(KeypadButton b in m_Buttons)
				{
					b.Resize(rcButton);

					nCol ++;
					// After the last column, the next button starts at the left of the following
					// row.
					if (nCol == m_Columns)
					{
						nCol = 0;
						rcButton.X = rcClient.X + m_Spacing;
						rcButton.Y += nButtonHeight + m_Spacing;
					}
					else
						rcButton.X += nButtonWidth + m_Spacing;
				}

				m_ButtonCount = m_Buttons.Count;
			}
		}


		protected void DrawButtons(Graphics g)
		{
			if (m_Buttons != null && m_Buttons.Count > 0)
			{
				foreach(KeypadButton b in m_Buttons)
				{
					b.Draw(g);
				}
			}
		}

		#endregion
	}
}
