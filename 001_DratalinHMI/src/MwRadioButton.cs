/*
 * Owner-drawn radio button control that paints into an off-screen PaintBuffer and keeps a single
 * Checked flag. Clicks, space and Enter call ClickCheck, which only ever sets Checked to true. The
 * Checked setter repaints, unchecks sibling MwRadioButtons under the same parent unless that
 * parent is an MwRadioGroup, and raises CheckedChanged. OnPaint prepares the buffer and calls Draw
 * to render the background, the circle or state image, and the label, then flushes it. While
 * focused, it then draws a dashed outline around the label directly on the window through native
 * GDI calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;    
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Dratalin.HMI
{
    //--------------------------------------------------------------------------
    //  CLASS: MwRadioButton
    //--------------------------------------------------------------------------
    public class MwRadioButton : System.Windows.Forms.Control
    {
        #region Members

        /// <summary>
        /// Backing delegate for CheckedChanged; the Checked setter invokes it directly with a null
        /// EventArgs.
        /// </summary>
        private System.EventHandler CheckedChangedEvent;

        #region for drawing

        internal enum PenStyle 
        {
            PS_SOLID    = 0,
            PS_DASH     = 1,
            PS_NULL     = 5
        }
        
        /// <summary>
        /// Raster operation codes for SetROP2; DrawDottedRect uses only R2_NOTXORPEN.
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
        /// DrawDottedRect sets Capture first so that GetCapture returns this control's window
        /// handle for GetDC.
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

        protected bool m_Checked;
        
        /// <summary>
        /// When the image for the current Checked value is non-null, Draw shows it instead of the
        /// drawn circle and shifts the label by its width.
        /// </summary>
        protected System.Drawing.Image m_CheckedImage;

        protected System.Drawing.Image m_UncheckedImage;

        protected bool m_AutoCheck = true;

        protected bool m_focused;

        /// <summary>
        /// Label bounds from the last Draw, outlined by OnPaint while focused.
        /// </summary>
        protected Rectangle     m_LabelRect;
                
        protected object m_Tag;

        /// <summary>
        /// False until the first paint or a qualifying resize; while false, OnPaint forces the 120
        /// by 20 default size.
        /// </summary>
        protected bool m_sizeInit;

        protected IntPtr m_hPen  = IntPtr.Zero;
        protected IntPtr m_hOldPen = IntPtr.Zero;
        protected IntPtr m_hDC = IntPtr.Zero;
        protected IntPtr m_hWnd = IntPtr.Zero;

        // GUI Buffering to reduce flicker and refreshes
        internal PaintBuffer m_paintBuffer;
        /// <summary>
        /// Cached buffer bitmap; OnResize disposes and clears it so the next paint sets the buffer
        /// up again.
        /// </summary>
        protected Bitmap m_bitmap;    // enables native HW buffering

        #endregion Members
        
        // Constructor
        public MwRadioButton() : base()
        {
            Message.Show();
        }

        // Dispose
        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.
            if(disposing)
            {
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
            // Changing Size here goes through OnResize, which clears the cached bitmap before the
            // buffer is prepared below.
            if (!m_sizeInit)
            {
                this.Size = new Size(120,20); // set default size
                m_sizeInit = true;
            }
                
            Rectangle rc = ClientRectangle;

            if(m_paintBuffer == null)
            {
                m_paintBuffer = new PaintBuffer( e, ClientRectangle);
                m_bitmap = m_paintBuffer.Bitmap;
            }

            // A null bitmap means the buffer is initialized from the paint Graphics and its new
            // bitmap cached; otherwise the cached bitmap is reused.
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

            Graphics g = m_paintBuffer.Graphics;
			try
			{
				Draw(g, rc);
			}
			catch {}


            m_paintBuffer.Flush(false);

            // The outline is drawn after the flush, on the window itself, so it sits on top of the
            // flushed image.
            if (m_focused)
            {
                DrawDottedRect(m_LabelRect);
            }

        }

        
        // OnMouseDown
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs me)
        {
            Focus();			
            
            base.OnMouseDown(me);
        }

        // OnClick
        protected override void OnClick(EventArgs e)
        {
            // The check change and group unchecking happen before base.OnClick raises Click.
            ClickCheck();				
            
            base.OnClick (e);
        }

                
        // OnEnabledChanged
        protected override void OnEnabledChanged(EventArgs e)
        {
            Refresh();

            base.OnEnabledChanged(e);
        }

        // OnResize
        protected override void OnResize(EventArgs e)
        {
            
            // Any size other than exactly 200 by 200 marks the size as set, so the first paint
            // keeps it.
            if (this.Height != 200 || this.Width != 200)
            {
                m_sizeInit = true;
            }
                        
            if (m_bitmap != null)
                m_bitmap.Dispose();

            this.m_bitmap = null;

            base.OnResize(e);
            Refresh();          
        }


        // OnGotFocus
        protected override void OnGotFocus(System.EventArgs e)
        {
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
            // Space and carriage return run OnClick with null EventArgs and are still passed to
            // the base handler.
            if (e.KeyChar == ' ' ||
                e.KeyChar == '\r') // 0x0d (Carriage Return a.k.a. enter)
            {
                // perform click
                OnClick(null);
            }

            base.OnKeyPress(e);
        }



        /// <summary>
        /// Add and remove lock on this instance; raising the event does not take that lock.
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
        
        
        #region Attributes

        /// <summary>
        /// Assigning the current value does nothing; a real change repaints, updates siblings, then
        /// raises CheckedChanged.
        /// </summary>
        public bool Checked 
        {
            get    
            {
                return this.m_Checked;
            }
            set 
            {
                if( value != this.m_Checked )
                {
                    this.m_Checked = value;
                    Refresh();                    

                    // Siblings are unchecked before this button's own event fires, so their
                    // CheckedChanged handlers run first, each reporting false.
                    SetGroupChecked();

                    if( this.CheckedChangedEvent != null) 
                        this.CheckedChangedEvent( this, null);
                }
            }
        }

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

        public object Tag
        {
            get    
            {
                return this.m_Tag;
            }
            set 
            {
                this.m_Tag = value;
            }
        }

        /// <summary>
        /// Reports the flag maintained by OnGotFocus and OnLostFocus.
        /// </summary>
        public bool Focused
        {
            get    
            {
                return this.m_focused;
            }
        }
        #endregion


        #region Methods
                
        /// <summary>
        /// Converts the argument with Convert.ToBoolean and assigns the result to Checked; if the
        /// conversion throws, the exception is discarded and the state is unchanged.
        /// </summary>
        public void Check(EventArgs e)
        {
            try
            {
                Checked = Convert.ToBoolean(e);
            }
            catch
            {}
        }

        /// <summary>
        /// Only ever sets Checked to true, so clicking a button that is already checked changes
        /// nothing and raises no event; unchecking comes from SetGroupChecked or code.
        /// </summary>
        protected void ClickCheck()
        {
            if ( this.m_AutoCheck )
            {
                this.Checked = true;
            }
        }

        protected void SetGroupChecked()
        {
            // Acts only when this button is checked and has a parent that is not an MwRadioGroup.
            // Every other MwRadioButton among the parent's direct children is set to false; their
            // SetGroupChecked calls see an unchecked button and do nothing, so this does not
            // recurse.
            if (this.Checked && Parent!=null && !(Parent is MwRadioGroup))
            {
                for (int i = 0; i<Parent.Controls.Count; i++)
                {
                    if (Parent.Controls[i] is MwRadioButton)
                    {
                        MwRadioButton radio = (MwRadioButton)Parent.Controls[i];
                        if (radio!=this)
                            radio.Checked = false;
                    }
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

            // Renders background, state image or drawn circle, and label into g, recording the
            // label bounds in m_LabelRect; the finally block disposes the last brush and pen.
            System.Drawing.Rectangle lrc = new System.Drawing.Rectangle( rc.X, rc.Y, rc.Width, rc.Height);
			SolidBrush brush = null;
            Pen pen = null; 
            System.Drawing.Image image = null;

            // get rid of out objects at the end
            try
            {
                // Empty colors are copied from the parent; with no parent this throws and the
                // catch below ends the drawing.
                if (this.BackColor == Color.Empty)
                    this.BackColor = this.Parent.BackColor;

                if (this.ForeColor == Color.Empty)
                    this.ForeColor = this.Parent.ForeColor;



                brush = new SolidBrush( this.BackColor);


                g.FillRectangle( brush, this.ClientRectangle);


                if (this.m_Checked)
                {
                   image = this.m_CheckedImage;
                }
                else
                {
                    image = this.m_UncheckedImage;
                }

                int curx = lrc.Left;
                int y, x;

                // render check box or user supplied images
                if (image != null)
                {
                    x = 0;
                    // The image is drawn at x = 0 and centered vertically; for example, a 16-pixel
                    // image in a 20-pixel control gets y = 2.
                    y = (lrc.Height - image.Height) / 2;

                    g.DrawImage(image, x, y);
                    curx += image.Width;
                }
                else  // standard drawing
                {
                    // fill check box
                    brush.Dispose();
                    if (this.Enabled)
                        brush = new SolidBrush(Color.White);
                    else
                        brush = new SolidBrush(SystemColors.Control);


                    // The circle is inset by 1 pixel and sized from the height; at Height 20 it is
                    // (1, 1, 18, 18).
                    Rectangle radio = new System.Drawing.Rectangle( lrc.X+1, lrc.Y+1, lrc.Height-2, lrc.Height-2);
                    g.FillEllipse( brush, radio);


                    // draw check box
                    pen = new Pen(this.ForeColor);
                    // The outline uses ForeColor even when disabled; only the fill follows
                    // Enabled.
                    g.DrawEllipse( pen, radio);


                    if( this.m_Checked )
                    {
                        brush.Dispose();
                        brush = new SolidBrush( this.ForeColor );
                        // Shrinking by 4 pixels on each side leaves the center dot; at Height 20
                        // it is (5, 5, 10, 10).
                        radio.Inflate(-4, -4);
                        g.FillEllipse(brush, radio);
                    }

                    // The drawn circle moves the label right by the control height.
                    curx += lrc.Height;
                }
                

                // calculate label origin
                brush.Dispose();
                if (this.Enabled)
                    brush = new SolidBrush(this.ForeColor);
                else
                    brush = new SolidBrush(SystemColors.ControlDark);

                SizeF outsize = this.GetLabelSize( g, this.Text, this.Font);

                // Centers the measured text vertically; for example, 14-pixel text in a 20-pixel
                // control gives y = 3.
                y = (int)  ((lrc.Height - outsize.Height)*0.5);


                // After the 4-pixel gap, m_LabelRect starts 3 pixels left of and 2 above the text
                // origin and is 4 pixels larger than the text in each dimension.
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
				// Disposes whichever brush and pen were assigned last, also after a caught
				// exception.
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


        protected SizeF GetLabelSize( Graphics g, string label, Font font)
        {
            return g.MeasureString( label, font);
        }


        protected void DrawDottedRect(Rectangle r)
        {
            Capture = true;

            m_hWnd  = GetCapture(); 

            m_hPen  = CreatePen(PenStyle.PS_DASH, 1, ColorToWin32( Color.Black ) );
            m_hDC   = GetDC( m_hWnd );
            m_hOldPen = SelectObject( m_hDC, m_hPen );

            // With a black pen, NOT(destination XOR pen) inverts the pixels under each dash.
            SetROP2( m_hDC, ROP.R2_NOTXORPEN );

            // Five points close the rectangle back at its top-left corner; 10 >> 1 gives the point
            // count of 5.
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
            
            // Reselecting the old pen hands back the dashed pen for deletion before the device
            // context is released.
            DeleteObject( SelectObject( m_hDC, m_hOldPen));
            ReleaseDC( m_hWnd, m_hDC );

            Capture = false;         
        }

        protected int ColorToWin32(Color clr)
        {
            // Packs the color as blue in bits 16 to 23, green in bits 8 to 15 and red in bits 0 to
            // 7; for example, black gives 0.
            return (clr.B << 16) + (clr.G << 8) + clr.R;
        }

        #endregion // Drawing
    }
}
