/*
 * Holds the legend's visibility, placement, font, text and background colours, gradient and
 * per-series symbol. Each setter writes one legend field and then calls NotifyControl, so every
 * assignment causes at most one refresh of the attached control. Setting several properties in a
 * row therefore refreshes once per property, and the order of assignment does not change the
 * stored values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
    //Legend.cs implements the configurable properties of MwGraph's plot legend.

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.LegendTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Legend : ViComponent
	{
		public Legend() {
		}
		public Legend(bool visible, System.Drawing.Font font, System.Drawing.Color foreColor, System.Drawing.Color backColor, LegendPlacement placement) {
		}
		public Legend(bool visible, System.Drawing.Font font, System.Drawing.Color foreColor, System.Drawing.Color backColor, LegendPlacement placement, LegendSymbol symbol) {
		}
		/// <summary>
		/// This overload is the only one that takes the gradient colour and gradient type as well
		/// as the symbol. The shorter overloads take a prefix of the same argument list.
		/// </summary>
		public Legend(bool visible, System.Drawing.Font font, System.Drawing.Color foreColor, System.Drawing.Color backColor, LegendPlacement placement, LegendSymbol symbol, System.Drawing.Color gradientColor, Gradient gradient) {
		}

		[Description("Determines whether the legend is visible or hidden"),
        Browsable(true), NotifyParentProperty(true)]
		public bool Visible
		{
			set {
				legendVisible = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// The public name is Location, but the value is stored in legendPlacement and typed as
		/// LegendPlacement, not as a point.
		/// </summary>
		[Description("The placement of the graph legend. The choices are Left, Right and Bottom."),
        Browsable(true), NotifyParentProperty(true)]
		public LegendPlacement Location
		{
			set{
                legendPlacement = value;
                NotifyControl();
			}
		}

		[Description("The legend's font"),
        Browsable(true), NotifyParentProperty(true)]
		public Font Font
		{
			// Font is a reference type, so the legend keeps the same Font instance the caller
			// passed in, not a copy.
			set
			{
                legendFont = value;
                NotifyControl();
			}
		}
		
		[Description("The legend's text color"),
		Browsable(true), NotifyParentProperty(true)]
		public Color ForeColor
		{
			set
			{
                legendTextColor = value;
                NotifyControl();
			}
		}

		[Description("The legend's background color"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color BackColor
		{
			set{
                legendColor = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// DesignerSerializationVisibility.Visible makes the designer write this value into
		/// generated code. Category("Appearance") groups it with the gradient type in the property
		/// grid.
		/// </summary>
		[Description("The gradient background color of the legend"),
		Browsable(true), NotifyParentProperty(true), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public System.Drawing.Color BackgroundGradientColor
		{
			set{
                legendGradientColor = value;
                NotifyControl();
			}
		}

		[Description("Determines the type, if any, of gradient to be used in painting the background"),
		Browsable(true), NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Appearance")]
		public Gradient BackgroundGradient
		{
			set
			{
                legendGradient = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// The property shares its name with its type, LegendSymbol. Within this class, the name
		/// refers to the property where a member is expected.
		/// </summary>
		[Description("The symbol that will be drawn for each data series"),
		Browsable(true), NotifyParentProperty(true)]
		public LegendSymbol LegendSymbol
		{
			set
			{
                legendSymbol = value;
                NotifyControl();
			}
		}
	}
}
