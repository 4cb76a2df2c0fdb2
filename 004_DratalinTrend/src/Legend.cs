/*
 * Describes the graph legend for the designer: its visibility, placement, font, text and
 * background colours, an optional background gradient, and the symbol drawn for each data series.
 * The three parameterised constructors each extend the previous parameter list, first with a
 * LegendSymbol and then with a gradient colour and a Gradient kind. Only the two gradient settings
 * are placed in the Appearance category and explicitly marked for designer serialization.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;


namespace Dratalin.Trend
{
	[TypeConverter("\r\n\t\t\tDratalin.Trend.LegendTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
	public class Legend : ViComponent
	{
		public Legend() 
		{
		
		}

		public Legend(bool visible, Font font, Color foreColor, Color backColor, LegendPlacement location)
		{

		}

		public Legend(bool visible, Font font, Color foreColor, Color backColor, LegendPlacement location, LegendSymbol legendSymbol)
		{

		}

		public Legend(bool visible, Font font, Color foreColor, Color backColor, LegendPlacement location, LegendSymbol legendSymbol, Color backgroundGradientColor, Gradient gradient) 
		{

		}

		[Description("Determines whether the legend is visible or hidden")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public bool Visible
		{
			set
			{

			}
		}

		/// <summary>
		/// Location takes a LegendPlacement value, not a Point, and the description lists Left,
		/// Right and Bottom as its choices.
		/// </summary>
		[Description("The placement of the graph legend. The choices are Left, Right and Bottom.")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public LegendPlacement Location
		{
			set
			{

			}
		}

		[Description("The legend's font")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Font Font
		{
			set
			{

			}
		}
		
		[Description("The legend's text color")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color ForeColor
		{

			set
			{

			}
		}
		[Description("The legend's background color")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color BackColor
		{

			set
			{

			}
		}

		/// <summary>
		/// DesignerSerializationVisibility.Visible tells the designer to write this value into
		/// generated code. That is already the default for properties, so the attribute states the
		/// behaviour rather than changing it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The gradient background color of the legend")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Category("Appearance")]
		public Color BackgroundGradientColor
		{
			set
			{

			}
		}

		/// <summary>
		/// The gradient kind works together with BackgroundGradientColor above, and both sit in the
		/// Appearance category of the property grid.
		/// </summary>
		[Category("Appearance")]
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("Determines the type, if any, of gradient to be used in painting the background")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Gradient BackgroundGradient
		{
			set
			{

			}
		}

		/// <summary>
		/// LegendSymbol is the same choice that the longer constructors accept as their sixth
		/// argument.
		/// </summary>
		[NotifyParentProperty(true)]
		[Browsable(true)]
		[Description("The symbol that will be drawn for each data series")]
		public LegendSymbol LegendSymbol
		{
			set
			{

			}
		}





	}
}
