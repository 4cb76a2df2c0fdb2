/*
 * Each setter stores its value in a grid field and then calls NotifyControl, which refreshes the
 * linked control when one is attached. With no control attached, the value is still stored but
 * nothing is redrawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//The Grid class implements the configurable grid properties
	//It inherits from the ViComponent class which provides the NotifyControl method.

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.GridTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Grid : ViComponent
	{
		public Grid() {
		}
		public Grid(bool horizontalVisible, bool verticalVisible, System.Drawing.Color color) {
		}
		public Grid(bool horizontalVisible, bool verticalVisible, System.Drawing.Color color, int lineThickness) {
		}

        [Description("Determines whether the horizontal grid is visible or hidden"),
        Browsable(true), NotifyParentProperty(true)]
		public bool HorizontalVisible
		{
            set {
                hGridVisible = value;
                NotifyControl();
            }
		}

		[Description("Determines whether the vertical grid is visible or hidden"),
		Browsable(true), NotifyParentProperty(true)]
		public bool VerticalVisible
		{
			set {
                vGridVisible = value;
                NotifyControl();
			}
		}

		[Description("The color of the grid"),
		Browsable(true), NotifyParentProperty(true)]
		public System.Drawing.Color Color
		{
			set{
                gridColor = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// LineThickness has no Description or Browsable attribute, so the designer shows it with
		/// the default metadata. Like the other setters, it writes pixelThickness and then
		/// refreshes.
		/// </summary>
		public int LineThickness {
			set{
                pixelThickness = value;
                NotifyControl();
			}
        }
	}
}
