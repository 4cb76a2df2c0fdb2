/*
 * Stores the per-series drawing settings: colour, visibility, y-axis index, plot type, symbol or
 * symbol image, name, line width, and low and high alarm thresholds with their colours. Unlike the
 * other graph parts, the shown declaration names no ViComponent base. None of its setters calls
 * NotifyControl, so assigning a property only writes the field and triggers no refresh by itself.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//MwPlot.cs defines user-configurable properties for each of the plots drawn on MwGraph.cs
	//Surfacing the properties in each class's class lib file permits proper operation of the IDE,
	//such as displaying the item in the list of design-time objects, and also properly
	//serializing and persisting the configuration of the MwGraph user control

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.PlotTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Plot
	{
		[Description("The color used for this plot"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color Color
		{
			set{
				plotColor = value;
			}
		}

        [Description("Determines whether the plot is visible or hidden"),
        Browsable(true), NotifyParentProperty(true)]
		public bool Visible
		{
			set{plotVisible = value;}
		}

		/// <summary>
		/// The axis is chosen by an integer index, not by an axis reference. No range check is made
		/// here, so any int is stored as given.
		/// </summary>
		[Description("The y axis that this plot uses"),
		Browsable(true), NotifyParentProperty(true)]
		public int YAxisIndex
		{
			set{plotYAxis = value;}
        }

		[Description("Determines the way the data series will be drawn."),
		Browsable(true), NotifyParentProperty(true)]
		public PlotType PlotType
		{
			set{plotType = value;}
        }

		/// <summary>
		/// Symbol and SymbolBitmap are stored independently. Setting one does not clear or change
		/// the other.
		/// </summary>
		[Description("Determines the symbol style if the PlotType is Symbols or LineAndSymbols"),
		Browsable(true), NotifyParentProperty(true)]
		public Symbol Symbol
		{
			set{symbol = value;}
        }

		[Description("Determines the symbol image to be drawn if the PlotType is Symbols or LineAndSymbols and Symbol is Custom"),
		Browsable(true), NotifyParentProperty(true)]
		public Image SymbolBitmap
		{
			// The Image reference is stored as given, so the plot shares the caller's image
			// object.
			set{symbolBitmap = value;}
        }

        [Description("The name of the data series displayed by this plot. This name will be shown in the graph legend."),
        Browsable(true), NotifyParentProperty(true)]
		public string Name
		{
			set
			{
				plotName = value;
            }
		}

		/// <summary>
		/// LineWidth carries no Description, so the property grid shows no help text for it.
		/// </summary>
		[Browsable(true), NotifyParentProperty(true)]
		public int LineWidth
		{
			set{lineWidth = value;}
        }

		/// <summary>
		/// The low-alarm colour, enable flag and threshold are three separate fields. Each setter
		/// writes only its own field, so they can be assigned in any order.
		/// </summary>
		[Description("The color used for this plot if the value is less than the Low Alarm Value, and Low Alarm Enabled is true."),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color LowAlarmColor
		{
			set{lowAlarmColor = value;}
        }

		[Description("Determines if Low Alarms are enabled for this plot."),
		Browsable(true), NotifyParentProperty(true)]
		public bool LowAlarmEnable
		{
			set{lowAlarmEnable = value;}
        }

		[Description("If the plot value is less than the Low Alarm Value, and Low Alarm Enabled is true, the plot will be drawn with the Low Alarm Color."),
		Browsable(true), NotifyParentProperty(true)]
		public double LowAlarmValue
		{
			set{lowAlarmValue = value;}
        }

		/// <summary>
		/// The high-alarm colour, enable flag and threshold mirror the low-alarm trio. No check
		/// here requires the high value to be above the low value, so both thresholds are stored
		/// exactly as given.
		/// </summary>
		[Description("The color used for this plot if the value is greater than the High Alarm Value, and High Alarm Enabled is true."),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color HighAlarmColor
		{
			set{highAlarmColor = value;}
        }

		[Description("Determines if High Alarms are enabled for this plot."),
		Browsable(true), NotifyParentProperty(true)]
		public bool HighAlarmEnable
		{
			set{highAlarmEnable = value;}
        }

		[Description("If the plot value is greater than the High Alarm Value, and High Alarm Enabled is true, the plot will be drawn with the High Alarm Color."),
		Browsable(true), NotifyParentProperty(true)]
		public double HighAlarmValue
		{
			set{highAlarmValue = value;}
		}

		public void SetSymbol(Color color) {
		}
	}
}
