/*
 * Models one seven-segment digit with a decimal point as eight filled polygons that the caller
 * draws on its own Graphics. Setting Value or DecimalPoint turns them into on/off flags through
 * SetSegmentOnOff, and Resize turns the digit rectangle into polygon points through
 * SetSegmentPolygons. Draw does nothing until Resize has given a non-empty rectangle. When asked
 * to repaint, Draw first fills the background, solid or as a gradient, and then DrawSegments fills
 * every polygon in the on or off colour. Segment slots run 0 top, 1 upper right, 2 lower right, 3
 * bottom, 4 lower left, 5 upper left, 6 middle and 7 the decimal point.
 */
using System;
using System.Drawing;

namespace Dratalin.HMI
{
    /// <summary>
    /// LedSegment class
    /// </summary>
    internal class LedSegment
    {
        /// <summary>
        /// Selects the background fill in Draw: None gives solid BackColor; otherwise a gradient
        /// runs from BackColor to BackgroundGradientColor, vertical only when the value is
        /// Vertical.
        /// </summary>
        protected Gradient m_BackgroundGradient;
        protected bool m_DecimalPoint = false;
        /// <summary>
        /// Chooses the gradient routine in Draw: the 32-bit one when true and the 16-bit one
        /// otherwise.
        /// </summary>
        protected bool m_DesignMode = false;
        protected Color m_OnColor = Color.LimeGreen;
        protected Color m_OffColor = Color.FromArgb(0, 64, 64);
        /// <summary>
        /// One six-point polygon per segment; all entries stay null until Resize builds them, and
        /// Draw only reaches DrawSegments once Resize has set a non-empty rectangle.
        /// </summary>
        protected Point[][] m_SegmentPoint = new Point[8][];
        /// <summary>
        /// Lit state per segment, indexed like the polygons; index 7 follows DecimalPoint and 0 to
        /// 6 follow Value. All start false, so an unknown value passed to the constructor leaves
        /// segments 0 to 6 dark.
        /// </summary>
        protected bool[] m_SegmentOnOff = new bool[8];
        /// <summary>
        /// Only the exact strings matched in SetSegmentOnOff change the segments, so
        /// multi-character text has no effect on them.
        /// </summary>
        protected string m_Value = "8";
        /// <summary>
        /// Stays empty until Resize, and Draw skips all drawing while it is empty.
        /// </summary>
        protected Rectangle m_Rectangle = Rectangle.Empty;

        // constructor
        public LedSegment(string value, bool decimalPoint, Color onColor, Color offColor,Color backColor, Color backGradientColor,  
            Gradient backGradient, bool designMode)
        {
            m_Value = value;
            m_DecimalPoint = decimalPoint;
            SetSegmentOnOff(m_Value, m_DecimalPoint);
            m_OnColor = onColor;
            m_OffColor = offColor;
            m_BackColor = backColor;
            m_BackgroundGradientColor = backGradientColor;
            m_BackgroundGradient = backGradient;
            m_DesignMode = designMode;
        }

        // public properties
        public string Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                // Every assignment recomputes the flags, but nothing is redrawn here; the owner
                // has to call Draw afterwards.
                SetSegmentOnOff(m_Value, m_DecimalPoint);
            }
        }
        public bool DecimalPoint
        {
            get { return m_DecimalPoint; }
            set
            {
                m_DecimalPoint = value;
                // The current value is re-applied with the new point; for a value SetSegmentOnOff
                // does not know, only the point flag changes.
                SetSegmentOnOff(m_Value, m_DecimalPoint);
            }
        }
        /// <summary>
        /// Colour setters only store the value; it takes effect on the next Draw.
        /// </summary>
        public Color OnColor
        {
            get { return m_OnColor; }
            set { m_OnColor = value; }
        }
        public Color OffColor
        {
            get { return m_OffColor; }
            set { m_OffColor = value; }
        }

        protected Color m_BackColor = Color.Black;
        public Color BackColor
        {
            get { return m_BackColor; }
            set { m_BackColor = value; }
        }

        protected Color m_BackgroundGradientColor = Color.White;
        public Color BackgroundGradientColor
        {
            get { return m_BackgroundGradientColor; }
            set { m_BackgroundGradientColor = value; }
        }

        public Gradient BackgroundGradient
        {
            get { return m_BackgroundGradient; }
            set { m_BackgroundGradient = value; }
        }


        public void Resize(Rectangle rc)
        {
            m_Rectangle = rc;
            // Polygons are rebuilt from scratch for the new rectangle; the stored rectangle is the
            // full one, while SetSegmentPolygons narrows its own copy to make room for the point.
            SetSegmentPolygons(rc);
        }

        public void Draw(Graphics g, bool repaint)
        {
            // An empty rectangle means Resize has not given a size yet; nothing is drawn, since
            // the polygons may still be null.
            if (m_Rectangle != Rectangle.Empty)
            {
                // With repaint false the background is left as it is and only the segments are
                // painted over it; every segment is filled, lit or not, so a segment that went
                // dark is still overwritten with OffColor.
                if (repaint)
                {
                    SolidBrush b = new SolidBrush(m_BackColor);

                    // draw the background
                    if (m_BackgroundGradient == Gradient.None)
                    {
                        g.FillRectangle(b, m_Rectangle);
                    }
                    else
                    {
                        if (m_DesignMode)
                        {
                            // draw the gradient in 32-bit color mode
                            if (!GradientHelper.GradientFillRect32(g, m_Rectangle,
                                m_BackColor, m_BackgroundGradientColor, m_BackgroundGradient == Gradient.Vertical))
                            {
                                // If the gradient routine reports failure, the rectangle falls
                                // back to a solid BackColor fill.
                                g.FillRectangle(b, m_Rectangle);
                            }
                        }
                        else
                        {
                            // draw the gradient in 16-bit color mode
                            if (!GradientHelper.GradientFillRect(g, m_Rectangle,
                                m_BackColor, m_BackgroundGradientColor, m_BackgroundGradient == Gradient.Vertical))
                            {
                                // Same solid fallback for the 16-bit routine.
                                g.FillRectangle(b, m_Rectangle);
                            }
                        }
                    }
                    b.Dispose();
                }

                // draw the segments
                DrawSegments(g);
            }
        }

        private void DrawSegments(Graphics g)
        {
            // This first brush exists only to be disposed at the top of the loop; each pass then
            // makes a new brush in the on or off colour, and the last one is disposed after the
            // loop.
            SolidBrush brush = new SolidBrush(m_OffColor);
            for (int i = 0; i < 8; i++)
            {
                brush.Dispose();
                if (m_SegmentOnOff[i])
                {
                    brush = new SolidBrush(m_OnColor);
                }
                else
                {
                    brush = new SolidBrush(m_OffColor);
                }
                g.FillPolygon(brush, m_SegmentPoint[i]);
            }
            brush.Dispose();
        }

        private void SetSegmentOnOff(string value, bool point)
        {
            int i;

            // The point is set first and independently of the value, so every case below touches
            // only slots 0 to 6.
            m_SegmentOnOff[7] = point;
            // Each digit case writes all seven slots, so the previous digit leaves no trace; for
            // example "7" lights 0, 1 and 2 (top and both right segments) and clears the rest.
            switch(value)
            {
                // A space blanks the digit; the point still follows the flag set above.
                case " ":
                    for (i = 0; i < 7; i++)
                    {
                        m_SegmentOnOff[i] = false;
                    }
                    break;
                case "0":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = false;
                    break;
                case "1":
                    m_SegmentOnOff[0] = false;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = false;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = false;
                    m_SegmentOnOff[6] = false;
                    break;
                case "2":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = false;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = false;
                    m_SegmentOnOff[6] = true;
                    break;
                case "3":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = false;
                    m_SegmentOnOff[6] = true;
                    break;
                case "4":
                    m_SegmentOnOff[0] = false;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = false;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = true;
                    break;
                case "5":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = false;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = true;
                    break;
                case "6":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = false;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = true;
                    break;
                case "7":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = false;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = false;
                    m_SegmentOnOff[6] = false;
                    break;
                case "8":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = true;
                    break;
                case "9":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = false;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = true;
                    break;
                // "O" gives the same pattern as "0": all outer segments lit, middle off.
                case "O":
                    m_SegmentOnOff[0] = true;
                    m_SegmentOnOff[1] = true;
                    m_SegmentOnOff[2] = true;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = false;
                    break;
                // "L" lights the bottom, lower left and upper left segments.
                case "L":
                    m_SegmentOnOff[0] = false;
                    m_SegmentOnOff[1] = false;
                    m_SegmentOnOff[2] = false;
                    m_SegmentOnOff[3] = true;
                    m_SegmentOnOff[4] = true;
                    m_SegmentOnOff[5] = true;
                    m_SegmentOnOff[6] = false;
                    break;
                // A minus sign lights only the middle segment.
                case "-":
                    for (i = 0; i <= 5; i++)
                    {
                        m_SegmentOnOff[i] = false;
                    }
                    m_SegmentOnOff[6] = true;
                    break;
                // Any other string, including lowercase letters, multi-character text and null,
                // leaves slots 0 to 6 as they were; only the point changes.
                default:
                    break;
            }
        }

        private void SetSegmentPolygons(Rectangle rc)
        {
            // Segment thickness is a sixteenth of the height, at least 2: a height of 64 gives 4,
            // a height of 20 gives 2.
            int seg = Math.Max(2, rc.Height / 16);
            // The digit is narrowed by the thickness plus 4 to leave room for the point, which
            // starts 2 px past the new right edge and is seg wide; with X 0, width 40 and seg 4,
            // the digit spans 0 to 32 and the point 34 to 38.
            rc.Width = rc.Width - seg - 4;

            // The one-pixel gap keeps neighbouring segments from touching at the corners and at
            // the middle row.
            int gap = 1;
            for (int i = 0; i < 8; i++)
            {
                // Every polygon gets six points so all arrays share one size; four-sided shapes
                // repeat their last corner in slots 4 and 5.
                m_SegmentPoint[i] = new Point[6];
                switch (i)
                {
                    // Top bar: a trapezoid along the top edge that narrows by seg at each end; for
                    // the example rectangle with top 0 it is (1,0), (31,0), (27,4), (5,4).
                    case 0:
                        m_SegmentPoint[i][0].X = rc.Left + gap;
                        m_SegmentPoint[i][0].Y = rc.Top;
                        m_SegmentPoint[i][1].X = rc.Right - gap;
                        m_SegmentPoint[i][1].Y = rc.Top;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X - seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y + seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][0].X + seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][1].Y + seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    // Upper right: runs down the right edge from one pixel below the top to one
                    // pixel above the middle row, with the inner edge seg to the left; with bottom
                    // 64 the middle is 32, giving (32,1), (32,31), (28,27), (28,5).
                    case 1:
                        m_SegmentPoint[i][0].X = rc.Right;
                        m_SegmentPoint[i][0].Y = rc.Top + gap;
                        m_SegmentPoint[i][1].X = rc.Right;
                        m_SegmentPoint[i][1].Y = (rc.Top + rc.Bottom) / 2 - gap;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X - seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y - seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][1].X - seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][0].Y + seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    // Lower right mirrors it below the middle row, from one pixel under the middle
                    // to one pixel above the bottom.
                    case 2:
                        m_SegmentPoint[i][0].X = rc.Right;
                        m_SegmentPoint[i][0].Y = (rc.Top + rc.Bottom) / 2 + gap;
                        m_SegmentPoint[i][1].X = rc.Right;
                        m_SegmentPoint[i][1].Y = rc.Bottom - gap;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X - seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y - seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][1].X - seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][0].Y + seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    // Bottom bar mirrors the top bar upward from the bottom edge, with its points
                    // listed right to left.
                    case 3:
                        m_SegmentPoint[i][0].X = rc.Right - gap;
                        m_SegmentPoint[i][0].Y = rc.Bottom;
                        m_SegmentPoint[i][1].X = rc.Left + gap;
                        m_SegmentPoint[i][1].Y = rc.Bottom;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X + seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y - seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][0].X - seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][1].Y - seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    // Lower left and upper left mirror the right-hand segments along the left
                    // edge, with the inner edge seg to the right.
                    case 4:
                        m_SegmentPoint[i][0].X = rc.Left;
                        m_SegmentPoint[i][0].Y = rc.Bottom - gap;
                        m_SegmentPoint[i][1].X = rc.Left;
                        m_SegmentPoint[i][1].Y = (rc.Top + rc.Bottom) / 2 + gap;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X + seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y + seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][1].X + seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][0].Y - seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    case 5:
                        m_SegmentPoint[i][0].X = rc.Left;
                        m_SegmentPoint[i][0].Y = (rc.Top + rc.Bottom) / 2 - gap;
                        m_SegmentPoint[i][1].X = rc.Left;
                        m_SegmentPoint[i][1].Y = rc.Top + gap;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X + seg;
                        m_SegmentPoint[i][2].Y = m_SegmentPoint[i][1].Y + seg;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][1].X + seg;
                        m_SegmentPoint[i][3].Y = m_SegmentPoint[i][0].Y - seg;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                    // Middle bar is a six-sided shape centred on the middle row, seg tall, with
                    // ends pointed half a thickness outward; for the example it is (4,30),
                    // (28,30), (30,32), (28,34), (4,34), (2,32).
                    case 6:
                        m_SegmentPoint[i][0].X = rc.Left + seg;
                        m_SegmentPoint[i][0].Y = (rc.Top + rc.Bottom) / 2 - seg / 2;
                        m_SegmentPoint[i][1].X = rc.Right - seg;
                        m_SegmentPoint[i][1].Y = (rc.Top + rc.Bottom) / 2 - seg / 2;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X + seg / 2;
                        m_SegmentPoint[i][2].Y = (rc.Top + rc.Bottom) / 2;
                        m_SegmentPoint[i][3].X = rc.Right - seg;
                        m_SegmentPoint[i][3].Y = (rc.Top + rc.Bottom) / 2 + seg / 2;
                        m_SegmentPoint[i][4].X = rc.Left + seg;
                        m_SegmentPoint[i][4].Y = (rc.Top + rc.Bottom) / 2 + seg / 2;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][4].X - seg / 2;
                        m_SegmentPoint[i][5].Y = (rc.Top + rc.Bottom) / 2;
                        break;
                    // Decimal point: a seg-by-seg square resting on the bottom edge, 2 px right of
                    // the narrowed digit.
                    case 7:
                        m_SegmentPoint[i][0].X = rc.Right + 2;
                        m_SegmentPoint[i][0].Y = rc.Bottom - seg;
                        m_SegmentPoint[i][1].X = m_SegmentPoint[i][0].X + seg;
                        m_SegmentPoint[i][1].Y = rc.Bottom - seg;
                        m_SegmentPoint[i][2].X = m_SegmentPoint[i][1].X;
                        m_SegmentPoint[i][2].Y = rc.Bottom;
                        m_SegmentPoint[i][3].X = m_SegmentPoint[i][0].X;
                        m_SegmentPoint[i][3].Y = rc.Bottom;
                        m_SegmentPoint[i][4].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][4].Y = m_SegmentPoint[i][3].Y;
                        m_SegmentPoint[i][5].X = m_SegmentPoint[i][3].X;
                        m_SegmentPoint[i][5].Y = m_SegmentPoint[i][3].Y;
                        break;
                } // switch
            }
        }
    }
}
