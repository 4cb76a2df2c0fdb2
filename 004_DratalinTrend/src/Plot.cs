/*
 * Describes one data series of the trend graph for the designer: its colour, visibility, the index
 * of the y axis it uses, its drawing style and symbol, its legend name, line width, and separate
 * low and high alarm thresholds, each with its own colour and enable flag. Unlike the other
 * setting types, Plot does not derive from ViComponent, so it has no control reference and no
 * notification hook. Every property is write-only and flagged NotifyParentProperty, so edits
 * notify the parent property in the property grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;



namespace Dratalin.Trend
{
	[TypeConverter("\r\n\t\t\tDratalin.Trend.PlotTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
	public class Plot
	{
		[Description("The color used for this plot")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color Color
		{
			set
			{

			}
		}

		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("Determines whether the plot is visible or hidden")]
		public bool Visible
		{
			set
			{

			}
		}


		
		/// <summary>
		/// The axis is picked by an int index rather than by a YAxis object.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The y axis that this plot uses")]
		public int YAxisIndex
		{
			set
			{

			}
		}

		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("Determines the way the data series will be drawn.")]
		public PlotType PlotType
		{
			set
			{		

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines the symbol style if the PlotType is Symbols or LineAndSymbols")]
		public Symbol Symbol
		{
			set
			{

			}
		}

		/// <summary>
		/// According to its description, the bitmap matters only when PlotType is Symbols or
		/// LineAndSymbols and Symbol is Custom, so all three settings have to agree before this
		/// image takes part.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("Determines the symbol image to be drawn if the PlotType is Symbols or LineAndSymbols and Symbol is Custom")]
		public Image SymbolBitmap
		{
			set 
			{

			}
		}

		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("The name of the data series displayed by this plot. This name will be shown in the graph legend.")]
		public string Name
		{
			set
			{

			}
		}

		/// <summary>
		/// LineWidth has no Description attribute, so the property grid shows no help text for it.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public int LineWidth
		{

			set
			{

			}
		}


		/// <summary>
		/// The low-alarm colour, enable flag and threshold act as one set. By the descriptions,
		/// with LowAlarmValue 10 and LowAlarmEnable true, a value of 8 is drawn in LowAlarmColor,
		/// while 10 itself is not, because the test is strictly less than.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("The color used for this plot if the value is less than the Low Alarm Value, and Low Alarm Enabled is true.")]
		public Color LowAlarmColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines if Low Alarms are enabled for this plot.")]
		public bool LowAlarmEnable
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("If the plot value is less than the Low Alarm Value, and Low Alarm Enabled is true, the plot will be drawn with the Low Alarm Color.")]
		public double LowAlarmValue
		{
			set
			{

			}
		}

		/// <summary>
		/// The high-alarm set mirrors the low one with greater than. With HighAlarmValue 90 and
		/// HighAlarmEnable true, 95 is drawn in HighAlarmColor and 90 keeps the normal Color.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("The color used for this plot if the value is greater than the High Alarm Value, and High Alarm Enabled is true.")]
		public Color HighAlarmColor
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines if High Alarms are enabled for this plot.")]
		public bool HighAlarmEnable
		{
			set
			{

			}
		}

		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("If the plot value is greater than the High Alarm Value, and High Alarm Enabled is true, the plot will be drawn with the High Alarm Color.")]
		public double HighAlarmValue
		{
			set
			{

			}
		}

		/// <summary>
		/// SetSymbol takes only a colour, and its body is empty, so it stores nothing on the plot.
		/// </summary>
		public void SetSymbol(Color color)
		{

		}
	}
}
