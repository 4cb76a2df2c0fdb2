/*
 * Describes the plot-area grid for the designer: whether the horizontal and vertical lines are
 * shown, their colour, and their line thickness. Two constructors take these values, one with a
 * thickness and one without.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	[TypeConverter("\r\n\t\t\tDratalin.Trend.GridTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
	public class Grid : ViComponent
	{
		public Grid()
		{

		}
		public Grid(bool horizontal, bool vertical, Color color) 
		{
		
		}

		public Grid(bool horizontalVisible, bool verticalVisible, Color color, int lineThickness) 
		{
			

		}

		[Description("Determines whether the horizontal grid is visible or hidden")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public bool HorizontalVisible
		{
			set
			{

			}
		}

		[Description("Determines whether the vertical grid is visible or hidden")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public bool VerticalVisible
		{
			set
			{

			}
		}

		[Description("The color of the grid")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color Color
		{
			set 
			{

			}
		}

		/// <summary>
		/// LineThickness has none of the Description, Browsable or NotifyParentProperty attributes
		/// that the other grid settings carry, so the property grid shows no help text for it.
		/// </summary>
		public int LineThickness
		{
			set 
			{

			}
		}
	}
}
