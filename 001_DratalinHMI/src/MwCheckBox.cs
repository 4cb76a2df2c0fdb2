/*
 * Owner-drawn check box control that paints into an off-screen PaintBuffer and tracks a two- or
 * three-state check value. Clicks, space and Enter go through ClickCheck, which advances the state
 * through the Checked or CheckState setters. Those setters keep m_Checked and m_CheckState in
 * step, repaint, and raise CheckedChanged and CheckStateChanged. OnPaint prepares the buffer and
 * calls Draw to render the background, the box or state image, and the label, then flushes it.
 * While focused, it then draws a dashed outline around the label straight onto the window through
 * native GDI calls. Resizing discards the cached bitmap so the next paint sets the buffer up
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;    
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Dratalin.HMI
{
    //--------------------------------------------------------------------------
    //  CLASS: MwCheckBox
    //--------------------------------------------------------------------------
    public class MwCheckBox : System.Windows.Forms.Control
    {
        #region Members

        /// <summary>
        /// Backing delegates for the two public events; both setters invoke them directly with a
        /// null EventArgs, so handlers get no usable second argument.
        /// </summary>
        private System.EventHandler CheckedChangedEvent;
        private System.EventHandler CheckStateChangedEvent;

        #region for drawing

        /// <summary>
        /// Native pen styles for CreatePen; DrawDottedRect only uses PS_DASH.
        /// </summary>
        internal enum PenStyle 
        {
            PS_SOLID    = 0,
            PS_DASH     = 1,
            PS_NULL     = 5
        }
        
        /// <summary>
        /// Binary raster operation codes for SetROP2, each shown with its Boolean formula of
        /// destination (D) and pen (P); only R2_NOTXORPEN is used, by DrawDottedRect.
        /// </summary>
        internal enum ROP 
        {
            R2_BLACK        = 1,   /*  0       */
            R2_NOTMERGEPEN  = 2,   /* DPon  */
            R2_MASKNOTPEN   = 3,   /* DPna  */
            R2_NOTCOPYPEN   = 4,   /* PN     */
            R2_MASKPENNOT   = 5,   /* PDna  */
            R2_NOT          = 6,   /* Dn      */
            R2_XORPEN       = 7,   /* DPx    */
            R2_NOTMASKPEN   = 8,   /* DPan  */
            R2_MASKPEN      = 9,   /* DPa    */
            R2_NOTXORPEN    = 10,  /* DPxn  */
            R2_NOP          = 11,  /* D        */
            R2_MERGENOTPEN  = 12,  /* DPno  */
            R2_COPYPEN      = 13,  /* P        */
            R2_MERGEPENNOT  = 14,  /* PDno  */
            R2_MERGEPEN     = 15,  /* DPo    */
            R2_WHITE        = 16,  /*  1       */
            R2_LAST         = 16
        }

        /// <summary>
        /// Native window and GDI functions imported from coredll. DrawDottedRect sets Capture first
        /// so that GetCapture returns this control's own window handle, which is then passed to
        /// GetDC.
        /// </summary>
        [DllImport("coredll.dll")] internal static extern IntPtr GetCapture();

        [DllImport("coredll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("coredll")]
        internal static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
        
        [DllImport("coredll")] 
        internal static extern IntPtr CreatePen(PenStyle fnPenStyle, int nWidth, int crColor);

        [DllImport("coredll")]
        internal static extern IntPtr SetROP2(IntPtr hDC, ROP rop);

        [DllImport("coredll")] internal static extern bool Polyline(IntPtr hdc, int[] Points, int cPoints);
        
        [DllImport("coredll")]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("coredll")]
        internal static extern IntPtr DeleteObject(IntPtr hObject);       

        #endregion

        /// <summary>
        /// The setters keep m_Checked consistent with m_CheckState: Checked maps to true and
        /// Unchecked to false, while Indeterminate leaves m_Checked at whatever it was before.
        /// </summary>
        protected bool m_Checked;
        
        protected CheckState m_CheckState;
 
        /// <summary>
        /// Optional per-state images; when the image for the current state is non-null, Draw shows
        /// it in place of the drawn box and moves the label right by the image width.
        /// </summary>
        protected System.Drawing.Image m_CheckedImage;

        protected System.Drawing.Image m_UncheckedImage;

        protected System.Drawing.Image m_IndeterminateImage;

        /// <summary>
        /// With AutoCheck false, clicks and key presses still raise Click but ClickCheck leaves the
        /// state unchanged.
        /// </summary>
        protected bool m_AutoCheck = true;

        /// <summary>
        /// Chooses between the three-step cycle and a plain toggle in ClickCheck; it does not
        /// restrict what CheckState may be set to in code.
        /// </summary>
        protected bool m_ThreeState;

        protected bool m_focused;

        /// <summary>
        /// Label bounds from the most recent Draw, padded by a few pixels; OnPaint outlines this
        /// rectangle while the control has focus.
        /// </summary>
        protected Rectangle     m_LabelRect;
        
        /// <summary>
        /// False until the first paint or a qualifying resize; while false, OnPaint forces the 120
        /// by 20 default size.
        /// </summary>
        protected bool m_sizeInit;

        /// <summary>
        /// Native handles used by DrawDottedRect; they are acquired and released within each call,
        /// so they only hold live values during it.
        /// </summary>
        protected IntPtr m_hPen  = IntPtr.Zero;
        protected IntPtr m_hOldPen = IntPtr.Zero;
        protected IntPtr m_hDC = IntPtr.Zero;
        protected IntPtr m_hWnd = IntPtr.Zero;

        // GUI Buffering to reduce flicker and refreshes
        internal PaintBuffer m_paintBuffer;
        /// <summary>
        /// Cached buffer bitmap; null means the next OnPaint must have the PaintBuffer set up a new
        /// one, which OnResize arranges after disposing the old one.
        /// </summary>
        protected Bitmap m_bitmap;    // enables native HW buffering
        
        #endregion Members
        
        // Constructor
        public MwCheckBox() : base()
        {
            Message.Show();
        }


        // Dispose
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if(disposing)
            {
                // The cached bitmap is released only on explicit disposal, not when called from a
                // finalizer.
                if (m_bitmap != null)
                    m_bitmap.Dispose();
                
            }
            base.Dispose(disposing);
        }

        // OnPaintBackground
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // do nothing, avoid screen flash since we are double-buffering
        }

        // OnPaint
        protected override void OnPaint(PaintEventArgs e)
        {
            // The first paint applies a default 120 by 20 size unless OnResize has already marked
            // the size as set; changing Size here goes through OnResize, which clears any cached
            // bitmap before the buffer is prepared below.
            if (!m_sizeInit)
            {
                this.Size = new Size(120,20); // set default size
                m_sizeInit = true;
            }
                
            Rectangle rc = ClientRectangle;
            
            // The PaintBuffer is created once, on the first paint, and its bitmap is cached in
            // m_bitmap.
            if(m_paintBuffer == null)
            {
                m_paintBuffer = new PaintBuffer( e, ClientRectangle);
                m_bitmap = m_paintBuffer.Bitmap;
            }
            
            // A null bitmap, as left by OnResize, means the buffer is initialized from the paint
            // Graphics and client rectangle and its new bitmap is cached; otherwise the cached
            // bitmap is passed back in for reuse.
            if(m_bitmap == null)
            {
                m_paintBuffer.Init(e.Graphics, ClientRectangle);
                m_bitmap = m_paintBuffer.Bitmap;  
            }
            else
            {
                // re-init the buffer in case we resized
                m_paintBuffer.Init( e, ClientRectangle, m_bitmap);
            }

            // Draw renders into the buffer's Graphics, not the screen; any exception escaping it
            // is discarded so the flush and focus outline below still run.
            Graphics g = m_paintBuffer.Graphics;
			try
			{
				Draw(g, rc);
			}
			catch {} 


            m_paintBuffer.Flush(false);

            // The focus outline is drawn after the flush, directly on the window, so it appears on
            // top of the flushed image rather than inside the buffer.
            if (m_focused)
            {
                DrawDottedRect(m_LabelRect);
            }

            
        }

        
        // OnMouseDown
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs me)
        {
            // Taking focus on mouse down makes OnGotFocus set m_focused and repaint, so a clicked
            // control shows the focus outline.
            Focus();			
            
            base.OnMouseDown(me);
        }

        // OnClick
        protected override void OnClick(EventArgs e)
        {
            // The state changes and the change events fire before base.OnClick raises Click, so
            // Click handlers already see the new state.
            ClickCheck();				
            
            base.OnClick (e);
        }


        // OnEnabledChanged
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Repaint so Draw switches between the enabled colors and the disabled system colors.
            Refresh();

            base.OnEnabledChanged(e);
        }

        // OnResize
        protected override void OnResize(EventArgs e)
        {
            // Any resize to a size other than exactly 200 by 200 marks the size as set, so the
            // first paint will not overwrite it with the 120 by 20 default.
            if (this.Height != 200 || this.Width != 200)
            {
                m_sizeInit = true;
            }
                        
            // The cached bitmap is disposed and cleared so the next OnPaint sets up a buffer
            // bitmap for the new client size.
            if (m_bitmap != null)
                m_bitmap.Dispose();
            
            this.m_bitmap = null;

            base.OnResize(e);
            Refresh();                    
        }


        // OnGotFocus
        protected override void OnGotFocus(System.EventArgs e)
        {
            // m_focused decides whether OnPaint draws the focus outline; the repaint makes the
            // change visible at once.
            m_focused = true;

            base.OnGotFocus(e);
            Refresh();
        }

        // OnLostFocus
        protected override void OnLostFocus(System.EventArgs e)
        {
            m_focused = false;

            base.OnLostFocus(e);
            Refresh();
        }

        // OnKeyPress()
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Space and carriage return act like a click: OnClick runs ClickCheck and then raises
            // Click with null EventArgs; the key is still passed to the base handler afterwards.
            if (e.KeyChar == ' ' ||
                e.KeyChar == '\r') // 0x0d (Carriage Return a.k.a. enter)
            {
                // perform click
                OnClick(null);
            }

            base.OnKeyPress(e);
        }

        // OnTextChanged
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Refresh();         
        }


        /// <summary>
        /// Add and remove are marked Synchronized, so subscription changes lock on this instance;
        /// the setters raise the events without taking that lock.
        /// </summary>
        public event System.EventHandler CheckedChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            { CheckedChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            { CheckedChangedEvent -= value; }
        }
        public event System.EventHandler CheckStateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            { CheckStateChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            { CheckStateChangedEvent -= value; }
        }
        
        #region Attributes

        /// <summary>
        /// Setting Checked also sets CheckState to Checked or Unchecked, repaints, then raises
        /// CheckedChanged followed by CheckStateChanged.
        /// </summary>
        public bool Checked 
        {
            get    
            {
                return this.m_Checked;
            }
            set 
            {
                // Assigning the current value does nothing: no repaint and no events. So setting
                // true while Indeterminate with m_Checked already true leaves the state
                // Indeterminate.
                if( value != this.m_Checked )
                {
                    this.m_Checked = value;

                    if (this.m_Checked)
                    {
                        this.m_CheckState = CheckState.Checked;
                    }
                    else
                    {
                        this.m_CheckState = CheckState.Unchecked;
                    }
                    
                    Refresh();
                    if( this.CheckedChangedEvent != null) 
                        this.CheckedChangedEvent( this, null);
                    
                    if( this.CheckStateChangedEvent != null) 
                        this.CheckStateChangedEvent( this, null);
                }
            }
        }

        /// <summary>
        /// Setting CheckState updates m_Checked only for Checked and Unchecked; for Indeterminate
        /// m_Checked keeps its previous value, so Checked may read true or false while
        /// indeterminate.
        /// </summary>
        public CheckState CheckState    
        {
            get    
            {
                return this.m_CheckState;
            }
            set 
            {
                if( value != this.m_CheckState )
                {
                    this.m_CheckState = value;
                    
                    switch (this.m_CheckState)
                    {
                        case CheckState.Checked:
                            this.m_Checked = true;
                            break;
                        case CheckState.Unchecked:
                            this.m_Checked = false;
                            break;
                    }
                    
                    Refresh();
                    // Both events fire on every CheckState change, even when Checked itself did
                    // not change, for example going from Checked to Indeterminate.
                    if( this.CheckedChangedEvent != null) 
                        this.CheckedChangedEvent( this, null);
                    
                    if( this.CheckStateChangedEvent != null) 
                        this.CheckStateChangedEvent( this, null);
                }
            }
        }

        /// <summary>
        /// Image setters repaint immediately; null restores the drawn box for that state.
        /// </summary>
        public Image CheckedImage    
        {
            get    
            {
                return this.m_CheckedImage;
            }
            set 
            {
                this.m_CheckedImage = value;
                Refresh();
            }
        }

        public Image UncheckedImage    
        {
            get    
            {
                return this.m_UncheckedImage;
            }
            set 
            {
                this.m_UncheckedImage = value;
                Refresh();
            }
        }

        public Image IndeterminateImage    
        {
            get    
            {
                return this.m_IndeterminateImage;
            }
            set 
            {
                this.m_IndeterminateImage = value;
                Refresh();
            }
        }

        /// <summary>
        /// Changing ThreeState does not alter the current state; it only affects how the next
        /// ClickCheck advances it.
        /// </summary>
        public bool ThreeState
        {
            get    
            {
                return this.m_ThreeState;
            }
            set 
            {
                this.m_ThreeState = value;
            }
        }

        public bool AutoCheck
        {
            get    
            {
                return this.m_AutoCheck;
            }
            set 
            {
                this.m_AutoCheck = value;
            }
        }
        #endregion

        #region Methods
               
        /// <summary>
        /// Advances the state for a click or key press when AutoCheck is on. In three-state mode it
        /// cycles Unchecked, Checked, Indeterminate and back to Unchecked through the CheckState
        /// setter; otherwise it toggles Checked.
        /// </summary>
        protected void ClickCheck()
        {
            if (m_AutoCheck)
            {
                if (this.m_ThreeState)
                {
                    switch (this.m_CheckState)
                    {
                        case CheckState.Unchecked:
                            this.CheckState = CheckState.Checked;
                            break;
                        case CheckState.Checked:
                            this.CheckState = CheckState.Indeterminate;
                            break;
                        case CheckState.Indeterminate:
                            this.CheckState = CheckState.Unchecked;
                            break;
                    }
                }
                else
                {
                    // From Indeterminate in two-state mode this flips m_Checked; for example, with
                    // m_Checked true it sets Checked false, which also sets CheckState to
                    // Unchecked.
                    this.Checked = !m_Checked;
                }
            }
        }

        #endregion
        
        #region Drawing

        //
        // Macro: Draw()
        //
        protected void Draw(Graphics g, Rectangle rc)
        {

            // Renders the whole control into g: the background, then the state image or a drawn
            // box, then the text label, recording the label bounds in m_LabelRect. The finally
            // block disposes the last brush and pen on every path.
            System.Drawing.Rectangle lrc = new System.Drawing.Rectangle( rc.X, rc.Y, rc.Width, rc.Height);
			SolidBrush brush = null;
            Pen pen = null; 
            System.Drawing.Image image = null;
            // get rid of out objects at the end
            try
            {
                
                // Empty colors are copied from the parent; with no parent this throws, the catch
                // below ends drawing, and nothing more is rendered for this paint.
                if (this.ForeColor == Color.Empty)
                    this.ForeColor = this.Parent.ForeColor;

                if (this.BackColor == Color.Empty)
                    this.BackColor = this.Parent.BackColor;




                brush = new SolidBrush( this.BackColor);


                // Filling the whole client rectangle stands in for the background paint that
                // OnPaintBackground skips.
                g.FillRectangle( brush, this.ClientRectangle);



                // Pick the image for the current state; a null image falls through to the drawn
                // box.
                switch (this.m_CheckState)
                {
                    case CheckState.Checked:
                        image = this.m_CheckedImage;
                        break;
                    case CheckState.Unchecked:
                        image = this.m_UncheckedImage;
                        break;
                    case CheckState.Indeterminate:
                        image = this.m_IndeterminateImage;
                        break;
                }


                // curx is the running left edge of the label; it moves past the image or box and
                // then a 4-pixel gap.
                int curx = lrc.Left;
                int y, x;

                // render check box or user supplied images
                if (image != null)
                {
                    x = 0;
                    // The image is drawn at x = 0 and centered vertically; for example, a 16-pixel
                    // image in a 20-pixel control gets y = 2, and an image taller than the control
                    // gets a negative y.
                    y = (lrc.Height - image.Height) / 2;

                    g.DrawImage(image, x, y);
                    curx += image.Width;
                }
                else  // standard drawing
                {
                    // fill check box
                    brush.Dispose();
                    // The box interior is white when enabled and the system control color when
                    // disabled.
                    if (this.Enabled)
                        brush = new SolidBrush(Color.White);
                    else
                        brush = new SolidBrush(SystemColors.Control);

                    // The box is a square sized from the height and inset by 2 pixels; at Height
                    // 20 it is (2, 2, 16, 16), so Right and Bottom are 18.
                    Rectangle check = new System.Drawing.Rectangle( lrc.X+2, lrc.Y+2, lrc.Height-4, lrc.Height-4);
                    g.FillRectangle( brush, check);


                    // draw check box
                    pen = new Pen(Color.DarkGray);
                    // Four two-pixel edges give a sunken look: dark gray and ControlDarkDark on
                    // the top and left, WhiteSmoke and ControlLight on the bottom and right.
                    g.DrawLine(pen, check.X, check.Y, check.Right, check.Y);
                    g.DrawLine(pen, check.X, check.Y, check.X, check.Bottom);

                    pen.Dispose();
                    pen = new Pen(SystemColors.ControlDarkDark);
                    g.DrawLine(pen, check.X+1, check.Y+1, check.Right-1, check.Y+1);
                    g.DrawLine(pen, check.X+1, check.Y+1, check.X+1, check.Bottom-1);

                    pen.Dispose();
                    pen = new Pen(Color.WhiteSmoke);
                    g.DrawLine(pen, check.X+1, check.Bottom, check.Right, check.Bottom);
                    g.DrawLine(pen, check.Right, check.Y+1, check.Right, check.Bottom);

                    pen.Dispose();
                    pen = new Pen( SystemColors.ControlLight );
                    g.DrawLine(pen, check.X+2, check.Bottom-1, check.Right-1, check.Bottom-1);
                    g.DrawLine(pen, check.Right-1, check.Y+2, check.Right-1, check.Bottom-1);

                    // draw check...
                    pen.Dispose();
                    // The mark uses ForeColor when enabled and ControlDarkDark when disabled;
                    // Unchecked draws no mark at all.
                    if (this.Enabled)
                        pen = new Pen(this.ForeColor);
                    else
                        pen = new Pen(SystemColors.ControlDarkDark);

                    // Below 24 pixels the X mark uses two lines per diagonal, and at 24 or more it
                    // uses three, giving a thicker mark. At Height 20 the first line runs from (4,
                    // 5) to (15, 15).
                    if( Height < 24) 
                    {
                        switch (this.m_CheckState)
                        {
                            case CheckState.Checked:
                                g.DrawLine(pen, check.X+2, check.Y+3,check.Right-3, check.Bottom-3);  
                                g.DrawLine(pen, check.X+3, check.Y+3,check.Right-2, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-2, check.Y+3,check.X+3, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-3, check.Y+3,check.X+2, check.Bottom-3);  
                                break;
                            // Indeterminate draws the same X in gray, replacing the enabled or
                            // disabled pen color.
                            case CheckState.Indeterminate:
                                pen.Dispose();
                                pen = new Pen(Color.Gray);
                                g.DrawLine(pen, check.X+2, check.Y+3,check.Right-3, check.Bottom-3);  
                                g.DrawLine(pen, check.X+3, check.Y+3,check.Right-2, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-2, check.Y+3,check.X+3, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-3, check.Y+3,check.X+2, check.Bottom-3);  
                                break;
                        }
                    }
                    else
                    {
                        switch (this.m_CheckState)
                        {
                            case CheckState.Checked:
                                g.DrawLine(pen, check.X+2, check.Y+3,check.Right-4, check.Bottom-3);  
                                g.DrawLine(pen, check.X+3, check.Y+3,check.Right-3, check.Bottom-3);  
                                g.DrawLine(pen, check.X+4, check.Y+3,check.Right-2, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-2, check.Y+3,check.X+4, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-3, check.Y+3,check.X+3, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-4, check.Y+3,check.X+2, check.Bottom-3);  
                                break;
                            case CheckState.Indeterminate:
                                pen.Dispose();
                                pen = new Pen(Color.Gray);
                                g.DrawLine(pen, check.X+2, check.Y+3,check.Right-4, check.Bottom-3);  
                                g.DrawLine(pen, check.X+3, check.Y+3,check.Right-3, check.Bottom-3);  
                                g.DrawLine(pen, check.X+4, check.Y+3,check.Right-2, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-2, check.Y+3,check.X+4, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-3, check.Y+3,check.X+3, check.Bottom-3);  
                                g.DrawLine(pen, check.Right-4, check.Y+3,check.X+2, check.Bottom-3);  
                                break;
                        }
                    }

                    // The drawn box moves the label right by the full control height, for example
                    // 20 pixels at Height 20.
                    curx += lrc.Height;
                }
                

                // calculate label origin
                brush.Dispose();
                // Label text uses ForeColor, or ControlDark when disabled.
                if (this.Enabled)
                    brush = new SolidBrush(this.ForeColor);
                else
                    brush = new SolidBrush(SystemColors.ControlDark);

                SizeF outsize = this.GetLabelSize( g, this.Text, this.Font);

                // Centers the measured text vertically; for example, a 20-pixel control with
                // 14-pixel text gives y = 3.
                y = (int)  ((lrc.Height - outsize.Height)*0.5);


                // After the 4-pixel gap the label starts at curx, which is 24 after a drawn box at
                // Height 20. m_LabelRect starts 3 pixels left of and 2 above that origin and is 4
                // pixels wider and taller than the measured text, framing it for the focus
                // outline.
                curx += 4;

                // draw label
                m_LabelRect = new Rectangle( curx - 3, y-2, (int)(outsize.Width) + 4, (int)(outsize.Height)+4); 
                g.DrawString( this.Text, this.Font, brush, curx, y);

            }
            catch(Exception ex)
            {
                // paranoid
                string message = ex.Message;         
            }
			finally
			{
				// Runs on success and after a caught exception, disposing whichever brush and pen
				// were assigned last; earlier ones were disposed as they were replaced.
				if (brush != null)
				{
					brush.Dispose();
				}
				if (pen != null)
				{
					pen.Dispose();
				}

			}

        }


        /// <summary>
        /// Measures with the buffer's Graphics so the size matches the text drawn into that buffer.
        /// </summary>
        protected SizeF GetLabelSize( Graphics g, string label, Font font)
        {
            return g.MeasureString( label, font);
        }


        protected void DrawDottedRect(Rectangle r)
        {
            // Capturing the mouse makes this control's window the capture window, which GetCapture
            // returns as the handle for GetDC.
            Capture = true;

            m_hWnd  = GetCapture(); 

            // A one-pixel dashed black pen; ColorToWin32 converts the color to the native color
            // value.
            m_hPen  = CreatePen(PenStyle.PS_DASH, 1, ColorToWin32( Color.Black ) );
            m_hDC   = GetDC( m_hWnd );
            m_hOldPen = SelectObject( m_hDC, m_hPen );

            // R2_NOTXORPEN sets each pixel to NOT(destination XOR pen); with a black pen this
            // inverts the pixels under the dashes, so the outline shows against any background.
            SetROP2( m_hDC, ROP.R2_NOTXORPEN );

            // Five x/y pairs trace the rectangle clockwise from the top-left corner and back to it
            // to close the outline; Polyline gets the point count, 10 >> 1 = 5.
            int[] points = new int[10];
            points[0] = r.Left;
            points[1] = r.Top;

            points[2] = r.Right;
            points[3] = r.Top;

            points[4] = r.Right;
            points[5] = r.Bottom;

            points[6] = r.Left;
            points[7] = r.Bottom;

            points[8] = r.Left;
            points[9] = r.Top;


            Polyline(m_hDC, points, points.Length >> 1); // divy by 2
            
            // Reselecting the old pen hands back the dashed pen, which is deleted; the device
            // context is then released and capture dropped.
            DeleteObject( SelectObject( m_hDC, m_hOldPen));
            ReleaseDC( m_hWnd, m_hDC );

            Capture = false;         
        }

        protected int ColorToWin32(Color clr)
        {
            // Packs blue into bits 16 to 23, green into bits 8 to 15 and red into bits 0 to 7; for
            // example, pure red gives 255, pure blue gives 16711680 and black gives 0.
            return   (clr.B << 16) + (clr.G << 8) + clr.R;
        }

        #endregion // Drawing


    } 
}
