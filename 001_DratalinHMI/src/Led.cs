/*
 * Draws a single on/off indicator lamp as a Windows Forms control, with an optional caption above
 * or below it and a text label over the lamp for the current state. Each paint goes through a
 * cached off-screen bitmap. OnPaint fills the background, draws an optional border and reserves
 * the caption strip. It then squares and centres the lamp area, draws a round or rectangular lamp
 * and the state text, and flushes the buffer to the screen. OnResize drops the bitmap so the next
 * paint builds one of the new size. Appearance setters repaint at once, while Value only
 * invalidates the lamp area recorded by the last paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dratalin.HMI
{
    /// <summary>
    /// Led class
    /// </summary>
    public class Led : System.Windows.Forms.Control
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Current lamp state; it selects OnColor or OffColor for the fill and which of the two
		/// texts DrawText shows.
		/// </summary>
		private bool		m_value;
		private Color		m_colorOn;
		private Color		m_colorOff;

		// caption and text display members
		private Caption			m_caption;
		/// <summary>
		/// Texts drawn over the lamp: DrawText picks the on text while Value is true and the off
		/// text otherwise, and draws it only if that text object is visible.
		/// </summary>
		private TextDisplay		m_onText;
		private TextDisplay		m_offText;

		//visuals
		protected Rectangle m_LedRectangle;
		/// <summary>
		/// While false, the next OnPaint forces a 50x50 size; it becomes true on that first paint
		/// or on any resize to a size other than 200x200.
		/// </summary>
		protected bool		m_sizeInit = false;		// prevents designer-imposed 200x200 size

		// double buffering members
		internal PaintBuffer m_paintBuffer = null;
		/// <summary>
		/// OnResize sets this to null so the next OnPaint asks the paint buffer for a bitmap
		/// matching the new client size.
		/// </summary>
		protected Bitmap m_bitmap		= null;	// our off-screen bitmap

        // properties
        protected BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
        protected Color m_BorderColor = Color.Black;
        protected Color m_BorderShadowColor = Color.LightGray;
        /// <summary>
        /// Thickness in pixels of each border edge; OnPaint also shrinks the drawing area by this
        /// amount on every side.
        /// </summary>
        protected short m_BorderSize = 1;
        protected Shape m_Shape = Shape.Rectangular;

        // constructor
        public Led()
		{	
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // set the default values
			m_colorOff				= Color.DarkRed;
			m_colorOn				= Color.Red;
			
			// CalculateCaptionRectangle and OnPaint both read Placement, to decide where the
			// caption strip goes and which way the lamp area moves.
			m_caption				= new Caption();
			m_caption.Placement		= CaptionPlacement.Top;
			
			m_onText				= new TextDisplay(false, "ON", 
				new Font("Arial", 8, FontStyle.Regular), Color.Black);
			m_offText				= new TextDisplay(false, "OFF", 
				new Font("Arial", 8, FontStyle.Regular), Color.White);

            Message.Show();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources, the designer container and the off-screen bitmap, are released
			// only on an explicit dispose and not on the finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

                // free off-screen bitmap
                if (m_bitmap != null)
                {
                    m_bitmap.Dispose();
                }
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
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// OnPaint fills the whole client area itself, so skipping the erase leaves no stale
        /// pixels.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
		{
			// do nothing, prevents the control from repainting its background 
			// each time it receives a WM_ERASEBACKGROUND windows message
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            // On the first paint the control is given a 50x50 size unless a resize already marked
            // the size as chosen; changing Size raises OnResize, which also clears the bitmap.
            if (!m_sizeInit)
            {
                this.Size = new Size(50, 50);
                m_sizeInit = true;
            }

            Rectangle clientRectangle = ClientRectangle;     

			// double buffer
			if (m_paintBuffer == null)
			{
				// The buffer is created once, on the first paint, and kept for the life of the
				// control.
				m_paintBuffer = new PaintBuffer(e, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}

			// After OnResize clears the bitmap, the buffer is re-initialised to create a bitmap
			// for the current client size; otherwise the cached bitmap is reused.
			if (m_bitmap == null)
			{
				m_paintBuffer.Init(e.Graphics, ClientRectangle);
				m_bitmap = m_paintBuffer.Bitmap;
			}
			else
			{
				m_paintBuffer.Init(e, ClientRectangle, m_bitmap);
			}

			Graphics g = m_paintBuffer.Graphics;

			// draw the background
			SolidBrush b = new SolidBrush(BackColor);

            try
            {
                g.FillRectangle(b, clientRectangle);

                // draw border
                Rectangle rect = clientRectangle;
                Rectangle r = clientRectangle;
                // Top and left edges always use BorderColor. With Fixed3D, the bottom and right
                // edges switch to the shadow colour; otherwise all four edges share BorderColor.
                if (m_BorderStyle != BorderStyle.None)
                {
                    b.Dispose();
                    b = new SolidBrush(m_BorderColor);
                    g.FillRectangle(b, rect.Left, rect.Top, rect.Width, m_BorderSize);
                    g.FillRectangle(b, rect.Left, rect.Top, m_BorderSize, rect.Height);
                    if (m_BorderStyle == BorderStyle.Fixed3D)
                    {
                        b.Dispose();
                        b = new SolidBrush(m_BorderShadowColor);
                    }
                    g.FillRectangle(b, rect.Left, rect.Bottom - m_BorderSize, rect.Width, m_BorderSize);
                    g.FillRectangle(b, rect.Right - m_BorderSize, rect.Top + m_BorderSize, m_BorderSize, rect.Height - m_BorderSize);
                    // Shrinks the working area to fit inside the border; with size 1 on a 50x50
                    // control, r becomes 48x48 at (1,1).
                    r.Inflate(-m_BorderSize, -m_BorderSize);
                }

                // draw the caption
                if (m_caption.Visible)
                {
                    // calculate the caption rectangle
                    m_caption.Rectangle = CalculateCaptionRectangle(g, r);

                    // draw the caption
                    m_caption.Draw(g, m_caption.Rectangle);

                    // The caption strip is removed from the lamp area. For a top caption the area
                    // also moves down by the strip height; for a bottom caption it stays put and
                    // only loses its lower part.
                    r.Height -= m_caption.Rectangle.Height;
                    if (m_caption.Placement == CaptionPlacement.Top)
                    {
                        r.Offset(0, m_caption.Rectangle.Height);
                    }
                }

                // calculate the led rectangle
                m_LedRectangle = r;

                // ensure that the width and height of the led are always equal
                if (r.Width > r.Height)
                {
                    // A wide area is narrowed to its height, e.g. 48x33 after a 15-pixel caption
                    // becomes 33x33; the left edge is kept, and the centring step below moves it.
                    r.Width = r.Height;
                }
                else if (clientRectangle.Height > r.Width)
                {
                    r.Height = r.Width;
                }

                // Pulls each side in by a tenth of the width, truncated toward zero: a 33-pixel
                // square loses 3 pixels per side and becomes 27x27.
                r.Inflate((int)(-0.1 * r.Width), (int)(-0.1 * r.Width));

                // Shifting by half the difference of the left and right margins centres the lamp
                // horizontally. For example, margins of 5 and 15 give a shift of 5 px.
                int leftMargin = r.Left - ClientRectangle.Left;
                int rightMargin = ClientRectangle.Right - r.Right;
                if (leftMargin != rightMargin)
                {
                    r.Offset((rightMargin - leftMargin) / 2, 0);
                }

                // draw the shape
                Pen p = new Pen(m_BorderColor);
                // Circular lamp: an outline in BorderColor, then a disc in the shadow colour
                // shifted one pixel right, then the state colour filled one pixel inside the
                // original circle.
                if (m_Shape == Shape.Circular)
                {
                    // round shape
                    // draw a shadow around the led
                    g.DrawEllipse(p, r);
                    p.Dispose();
                    r.Offset(1, 0);
                    b.Dispose();
                    b = new SolidBrush(m_BorderShadowColor);
                    g.FillEllipse(b, r);	// 1px offset for shadow

                    // draw the led
                    b.Dispose();
                    if (m_value)
                    {
                        b = new SolidBrush(m_colorOn);
                    }
                    else
                    {
                        b = new SolidBrush(m_colorOff);
                    }

                    r.Offset(-1, 0);
                    r.Inflate(-1, -1);
                    g.FillEllipse(b, r);
                }
                else
                {
                    // rectangular shape
                    // draw the shadow
                    g.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Top);		// horizontal top
                    // Top and left lamp edges take BorderColor and bottom and right take the
                    // shadow colour, matching the outer 3D border; the fill is then inset one
                    // pixel so these lines stay visible.
                    g.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom - 1);		// vertical left
                    p.Dispose();
                    p = new Pen(m_BorderShadowColor);
                    g.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);	// horzontal bottom
                    g.DrawLine(p, r.Right - 1, r.Top + 1, r.Right - 1, r.Bottom - 1);// vertical right
                    p.Dispose();

                    // draw the led
                    r.Inflate(-1, -1);
                    b.Dispose();
                    if (m_value)
                    {
                        b = new SolidBrush(m_colorOn);
                    }
                    else
                    {
                        b = new SolidBrush(m_colorOff);
                    }
                    g.FillRectangle(b, r);
                }

                // draw the on/off text
                DrawText(g, r);
            }
            catch
            {
                // Any exception while drawing replaces the whole client area with the background
                // colour, and the buffer is still flushed below, so the control shows blank rather
                // than a partly drawn lamp.
                b.Dispose();
                b = new SolidBrush(BackColor);
                g.FillRectangle(b, this.ClientRectangle);
            }

			b.Dispose();

		    // Paint the buffer
			m_paintBuffer.Flush(false);
		}
        #endregion

        protected override void OnResize(EventArgs e)
		{
			// Any size other than the 200x200 imposed by the designer counts as a deliberate size,
			// so the first paint will not reset it to 50x50.
			if (this.Height != 200 || this.Width != 200)
			{
				m_sizeInit = true;
			}

			if (m_bitmap != null)
			{
				m_bitmap.Dispose();
			}
			// The next OnPaint sees the null bitmap and has the buffer create one for the new
			// client size.
			m_bitmap	= null;			
		
			base.OnResize (e);
			// Refresh repaints synchronously, so the new bitmap is built during this resize.
			this.Refresh();
		}

        #region Properties

        /// <summary>
        /// Each appearance setter here stores the value and calls Refresh, so the whole control is
        /// redrawn immediately.
        /// </summary>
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

        public override Font Font
        {
            set
            {
                // The font ratio is the new size relative to 9 points, e.g. 12 pt gives about
                // 1.33; it is read back from the base font after assignment.
                base.Font = value;
         		// set the font ratio
				GraphicsHelper.SetFontRatio(base.Font.Size/9d);
            }
            get
            {
                return base.Font;
            }
        }

        public Color CaptionColor
        {
            get { return m_caption.Color; }
            set 
            { 
                m_caption.Color = value;
                this.Refresh();
            }
        }

        public Font CaptionFont
        {
            get { return m_caption.Font; }
            set 
            { 
                m_caption.Font = value;
                this.Refresh();
            }
        }
        
        public CaptionPlacement CaptionPlacement
        {
            get { return m_caption.Placement; }
            set 
            { 
                m_caption.Placement = value;
                this.Refresh();
            }
        }

        public string CaptionText
        {
            get { return m_caption.Text; }
            set 
            { 
                m_caption.Text = value;
                this.Refresh();
            }
        }

        public bool CaptionVisible
        {
            get { return m_caption.Visible; }
            set 
            { 
                m_caption.Visible = value;
                this.Refresh();
            }
        }

        public Shape Shape
		{
			set
			{
				m_Shape = value;
				this.Refresh();
			}
			get
			{
				return m_Shape;
			}
		}

		public bool Value
		{
			set
			{
				m_value = value; 
				// Only the lamp area from the last paint is invalidated, and no Refresh is made,
				// so the repaint waits for the next paint message; before the first paint the
				// recorded area is empty.
				this.Invalidate(m_LedRectangle);
			}
			get
			{
				return m_value;
			}
		}

		public Color OnColor
		{
			set
			{
				m_colorOn = value;
				this.Refresh();
			}
			get
			{
				return m_colorOn;
			}
		}

		public Color OffColor
		{
			set
			{
				m_colorOff = value; 
				this.Refresh();
			}
			get
			{
				return m_colorOff;
			}
		}


		/// <summary>
		/// OnText and OffText replace the whole display object; later changes made through the
		/// returned object trigger no repaint by themselves.
		/// </summary>
		public TextDisplay OnText
		{
			set
			{
				m_onText = value;
				this.Refresh();
			}
			get
			{
				return m_onText;
			}
		}
		
		public TextDisplay OffText
		{
			set
			{
				m_offText = value;
				this.Refresh();
			}
			get
			{
				return m_offText;
			}
		}
		
		#endregion

		// calculates caption display area
		protected Rectangle CalculateCaptionRectangle(Graphics g, Rectangle clientRectangle)
		{
			// Caption height is the measured text height truncated to whole pixels plus 2, e.g.
			// 13.6 gives 15.
			SizeF sizeCaption = GraphicsHelper.GetLabelSize(g, m_caption.Text, m_caption.Font);		
			int textHeightCaption	= (int)sizeCaption.Height + 2;

			Rectangle rectCaption = Rectangle.Empty;
			rectCaption.X = clientRectangle.X;
			rectCaption.Y = clientRectangle.Y;
			rectCaption.Width = clientRectangle.Width;
			
			// Top captions sit one pixel below the area's top, and bottom ones end one pixel above
			// its bottom; e.g. with bottom 49 and height 15, the strip starts at 34 and then moves
			// to 33.
			if (m_caption.Placement == CaptionPlacement.Top)
			{
				rectCaption.Offset(0, 1);
			}
			else
			{
				rectCaption.Y = clientRectangle.Bottom - textHeightCaption;
				rectCaption.Offset(0, -1);
			}

			rectCaption.Height = textHeightCaption;

			return rectCaption;
		}

		// Draws On/Off Text
		protected void DrawText(Graphics g, Rectangle textRectangle)
		{
			// Only the text for the current state is drawn, and only when it is visible; the
			// rectangle keeps the lamp width and is cut to the text height.
			if (m_value)
			{
				if (m_onText.Visible)
				{
					// get height of on text
					SizeF sizeOn = GraphicsHelper.GetLabelSize(g, m_onText.Text, 
					m_onText.Font);		
					// Inflating by half the height difference centres a band of the text height in
					// the lamp: a lamp 27 high and text 13 high give -7 per side, a 13-pixel band
					// starting 7 down; odd differences truncate toward zero.
					int textHeight = (int)sizeOn.Height;

					// already have width from main rectangle
					textRectangle.Inflate(0, (textHeight - textRectangle.Height)/2);
				
					// draw the on text
					m_onText.Draw(g, textRectangle);
				}
			}
			else
			{
				if (m_offText.Visible)
				{
					// get height of off text
					SizeF sizeOff = GraphicsHelper.GetLabelSize(g, m_offText.Text, 
						m_offText.Font);						
					 // Same centring as for the on text.
					 int textHeight = (int)sizeOff.Height;
					// already have width from main rectangle
					textRectangle.Inflate(0, (textHeight - textRectangle.Height)/2);
				
					// draw the off text
					m_offText.Draw(g, textRectangle);
				}
			}
		}
	}
}
