/*
 * Describes the control border for the designer: its style, colour, shadow colour and width. Each
 * setting is a write-only property marked Browsable and NotifyParentProperty, so an edit in the
 * property grid also notifies the property that holds the Border.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	/// <summary>
	/// The converter is named by an assembly-qualified type string rather than typeof, so this
	/// assembly needs no reference to the editor assembly, and the designer resolves the name when
	/// it loads. DesktopCompatible marks the type as usable by the desktop designer.
	/// </summary>
	[TypeConverter("\r\n\t\t\tDratalin.Trend.BorderConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
	public class Border : ViComponent
	{
		public Border() 
		{
			
		}
		public Border(BorderStyle style, Color color, Color shadowColor, short borderSize) 
		{


		}


		[Description("The control's border style")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public BorderStyle Style
		{
			set
			{

			}
		}

		[Description("The color of the control's border, if any. The default is Black")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color Color
		{
			set
			{

			}
		}

		[Description("The color of the control's border shadow, if border style is Fixed3D. The default is LightGray")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color ShadowColor
		{
			set
			{

			}
		}

		/// <summary>
		/// Size is a short, so a width must fit in the Int16 range.
		/// </summary>
		[Description("The control's border width")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public short Size
		{
			set
			{

			}
		}



	}
}
