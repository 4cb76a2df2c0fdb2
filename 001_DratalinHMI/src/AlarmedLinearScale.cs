/*
 * Draws a linear scale axis along the left or top edge, and holds low and high alarm settings:
 * enable flags, threshold values and colours, exposed as properties. It builds on LinearScale and
 * reads the inherited tick counts, colours, font and the m_labels list of TickLabel objects.
 * DrawLeft and DrawTop each lay out one run of minor ticks and one run of major ticks across the
 * rectangle, optionally followed by labels. They store the tick positions they draw in the
 * inherited m_minorTick*Values and m_majorTick*Values arrays on every call. GetNames returns the
 * property names with the alarm entries inserted between the tick settings and the label font
 * settings.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Dratalin.HMI
{
  public class AlarmedLinearScale : LinearScale
  {
    private bool   m_bLowAlarmEnable;
    private bool   m_bHighAlarmEnable;
    private double m_lowAlarmValue;
    private double m_highAlarmValue;
    private Color  m_lowAlarmColor;
    private Color  m_highAlarmColor;
    
    /// <summary>
    /// Default scale: both alarms start disabled, with thresholds 2.5 and 7.5, a lime low alarm
    /// colour and a red high alarm colour.
    /// </summary>
    public AlarmedLinearScale()
    {
      m_minorTickColor = Color.Black;
      m_majorTickColor = Color.Red;
      m_lowAlarmColor  = Color.Lime;
      m_highAlarmColor = Color.Red;
      m_bLowAlarmEnable  = false;
      m_bHighAlarmEnable = false;
      m_lowAlarmValue = 2.5;
      m_highAlarmValue  = 7.5;
    }

    /// <summary>
    /// Same defaults as the parameterless constructor except the low alarm colour, which is blue
    /// here; the placement is passed to the base class.
    /// </summary>
    public AlarmedLinearScale(AxisPlacement placement) : base (placement) 
    {
      m_minorTickColor = Color.Black;
      m_majorTickColor = Color.Red;
      m_lowAlarmColor  = Color.Blue;
      m_highAlarmColor = Color.Red;
      m_bLowAlarmEnable  = false;
      m_bHighAlarmEnable = false;
      m_lowAlarmValue = 2.5;
      m_highAlarmValue  = 7.5;
    }

    /// <summary>
    /// Scale settings go to the base constructor; alarm settings are stored exactly as given, with
    /// no check that lowAlarmValue is below highAlarmValue.
    /// </summary>
    public AlarmedLinearScale(
      decimal minValue, 
      decimal maxValue, 
      int majTickCount,
      int minTickCount,
      Color majTickColor, 
      Color minTickColor, 
      Color tickLabelColor,
      Font font,
      int labelPrecision,
      bool lowAlarmEnable,
      bool highAlarmEnable,
      double lowAlarmValue,
      double highAlarmValue,
      Color lowAlarmColor,
      Color highAlarmColor
      ) : base (minValue,
                maxValue,
                majTickCount,
                minTickCount,
                majTickColor,
                minTickColor,
                tickLabelColor,
                font,
                labelPrecision)
    {
      m_bLowAlarmEnable  = lowAlarmEnable;
      m_bHighAlarmEnable = highAlarmEnable;
      m_lowAlarmValue    = lowAlarmValue;
      m_highAlarmValue   = highAlarmValue;
      m_lowAlarmColor    = lowAlarmColor;
      m_highAlarmColor   = highAlarmColor;
    }

    protected override void DrawLeft(Graphics g, Rectangle rc)
    {
      // Number of minor intervals across the whole axis, e.g. 4 minor and 3 major ticks give 5 * 4
      // = 20 intervals, so 21 minor tick lines.
      int maxTicks    = ( m_minorTickCount + 1 ) * ( m_majorTickCount + 1 );
      float maxlength = GetMaxLabelSize(g);
      // The first label's height sizes both tick lengths and every label box, so m_labels must
      // hold at least one entry before drawing.
      int labelHeight = (int) GraphicsHelper.GetLabelSize(g, ((TickLabel) m_labels[0]).Label, m_font).Height;
      int i;

      float fMinYLoc = rc.Top;
      float minMajorGap = (float)(rc.Bottom - rc.Top) / maxTicks;
      float minXStart = rc.Right;
      // labelHeight / 4 is integer division; with labelHeight 14 the minor tick runs from rc.Right
      // to rc.Right - 2 (14/4 = 3, then +1).
      float minXEnd = ( minXStart - labelHeight / 4 ) + 1.0f;
      Pen minorTickPen = new Pen(m_minorTickColor);
      // Reallocated on every draw so its length always matches the current tick counts (maxTicks +
      // 1 positions).
      m_minorTickYValues = new float[maxTicks + 1];
      for (i = 0; i <= maxTicks; i++)
      {
        m_minorTickYValues[i] = fMinYLoc;
        g.DrawLine(minorTickPen, (int) minXStart, (int) fMinYLoc, (int) (minXEnd), (int) fMinYLoc);
        fMinYLoc += minMajorGap;
      }
      
      float fMajorYLoc = rc.Top;
      // Major ticks split the axis into majorTickCount + 1 gaps, both ends included, e.g. 3 major
      // ticks on a 200 px axis give a 50 px gap and 5 lines.
      float majMajorGap = (float)(rc.Bottom - rc.Top) / ( m_majorTickCount + 1);
      float majXStart = rc.Right;
      // With labelHeight 14 the major tick is 14/2 - 2 = 5 px long, longer than the minor tick.
      float majXEnd = ( majXStart -  labelHeight / 2  ) + 2.0f;
      Pen majorTickPen = new Pen(m_majorTickColor);
      m_majorTickYValues = new float[m_majorTickCount + 2];
      for (i = 0; i <= ( m_majorTickCount + 1); i++)
      {
        m_majorTickYValues[i] = fMajorYLoc;
        g.DrawLine(majorTickPen, (int)majXStart, (int)fMajorYLoc, (int)(majXEnd), (int)fMajorYLoc);
        fMajorYLoc += majMajorGap;
      }

      if (m_bShowLabels)
      {
        // Labels run bottom-up: m_labels[0] sits at the bottom tick, and each box is raised by
        // half a label height so the text is centred on its tick.
        fMajorYLoc = rc.Bottom - labelHeight / 2;
        float labelX = rc.Left;
        SolidBrush br = new SolidBrush(m_tickLabelColor);
        // m_labels must hold majorTickCount + 2 entries, one per major tick.
        for (i = 0; i <= ( m_majorTickCount + 1); i++)
        {
          TickLabel label = (TickLabel) m_labels[i];
          string sLabel = label.Label;
          // Every box is as wide as the widest label, starts at rc.Left, and its text is
          // right-aligned inside it so labels end flush against the ticks.
          Rectangle rect = new Rectangle((int)labelX, (int)fMajorYLoc, (int)maxlength, labelHeight);
          GraphicsHelper.DrawStringRight(g, br, rect, sLabel, m_font);
          fMajorYLoc -= majMajorGap;
        }
        br.Dispose();
      }
      minorTickPen.Dispose();
      majorTickPen.Dispose();
    }

    protected override void DrawTop(Graphics g, Rectangle rc)
    {
      int maxTicks    = ( m_minorTickCount + 1 ) * ( m_majorTickCount + 1 );
      int labelHeight = (int) GraphicsHelper.GetLabelSize(g, ((TickLabel) m_labels[0]).Label, m_font).Height;
      float maxlength = GetMaxLabelSize(g);
      int i;
      

      float fMinXLoc = rc.Left;
      float minYEnd = rc.Bottom;
      // Ticks grow upward from the bottom edge; the lengths follow the same rules as in DrawLeft.
      float minYStart = ( minYEnd - labelHeight / 4 ) + 1.0f;
      float minMajorGap = (float)(rc.Right - rc.Left) / maxTicks;
      Pen minorTickPen = new Pen(m_minorTickColor);
      m_minorTickXValues = new float[maxTicks + 1];
      for (i = 0; i <= maxTicks; i++)
      {
        m_minorTickXValues[i] = fMinXLoc;
        g.DrawLine(minorTickPen, (int) fMinXLoc, (int) minYEnd, (int) fMinXLoc, (int) (minYStart));
        fMinXLoc += minMajorGap;
      }

      float fMajorXLoc = rc.Left;
      float majYEnd = rc.Bottom;
      float majYStart = ( majYEnd - labelHeight / 2 ) + 2.0f;
      float majMajorGap = (float)(rc.Right - rc.Left) / ( m_majorTickCount + 1);
      Pen majorTickPen = new Pen(m_majorTickColor);
      m_majorTickXValues = new float[m_majorTickCount + 2];
      for (i = 0; i <= ( m_majorTickCount + 1); i++)
      {
        m_majorTickXValues[i] = fMajorXLoc;
        g.DrawLine(majorTickPen, (int)fMajorXLoc, (int)majYEnd, (int)fMajorXLoc, (int)(majYStart));
        fMajorXLoc += majMajorGap;
      }

      if (m_bShowLabels)
      {
        // Labels run left to right from m_labels[0]; each box starts half the widest label width
        // before its tick, so centred text sits over the tick.
        fMajorXLoc = rc.Left - (maxlength / 2);
        float labelY = rc.Top;
        SolidBrush br = new SolidBrush(m_tickLabelColor);
        for (i = 0; i <= ( m_majorTickCount + 1); i++)
        {
          TickLabel label = (TickLabel) m_labels[i];
          string sLabel = label.Label;
          Rectangle rect = new Rectangle((int)fMajorXLoc, (int)labelY, (int)maxlength, labelHeight);
          GraphicsHelper.DrawStringCenter(g, br, rect, sLabel, m_font);
          fMajorXLoc += majMajorGap;
        }
        br.Dispose();
      }
      minorTickPen.Dispose();
      majorTickPen.Dispose();
    }

    /// <summary>
    /// Fifteen names, with the alarm entries placed after TickLabelColor and before LabelFont.
    /// </summary>
    internal override String[] GetNames()
    {
      return new string [] 
      {
        "MinValue",
        "MaxValue",
        "MajorTickCount",
        "MinorTickCount",
        "MajorTickColor",
        "MinorTickColor",
        "TickLabelColor",
        "LowAlarmEnable",
        "LowAlarmValue",
        "LowAlarmColor",
        "HighAlarmEnable",
        "HighAlarmValue",
        "HighAlarmColor",
        "LabelFont",
        "LabelPrecision"
      };
    }

    //----- Public properties -------------------------------------------
    public bool LowAlarmEnable 
    {
      get { return m_bLowAlarmEnable; }
      set { m_bLowAlarmEnable = value;}
    }

    public bool HighAlarmEnable 
    {
      get { return m_bHighAlarmEnable; }
      set { m_bHighAlarmEnable = value;}
    }

    public double LowAlarmValue 
    {
      get 
      {
        return m_lowAlarmValue;
      }
      set {m_lowAlarmValue = value;}
    }

    
    public double HighAlarmValue
    {
      get 
      {
        return m_highAlarmValue;
      }
      set {m_highAlarmValue = value;}
    }

    public Color LowAlarmColor
    {
      get 
      {
        return m_lowAlarmColor;
      }
      set {m_lowAlarmColor = value;}
    }
    
    public Color HighAlarmColor
    {
      get 
      {
        return m_highAlarmColor;
      }
      set {m_highAlarmColor = value;}
    }    
  }
}
