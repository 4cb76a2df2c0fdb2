using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//ViComponent.cs is the parent class for all the other classes that make up the graph
	//It provides a reference for notification of changes to MwGraph (ControlRef property)
	//and also provides a public NotifyControl method that those classes use to inform the
	//parent MwGraph object that their state has changed.

	//MwBorder implements the configurable properties of MwGraph's border

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.BorderConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Border : ViComponent
	{
		public Border() {
		}
		public Border(System.Windows.Forms.BorderStyle style, System.Drawing.Color color, System.Drawing.Color shadowColor, short size) {
		}

		/// <summary>
		/// Setting any border property repaints the whole owning control through NotifyControl.
		/// </summary>
		[Description("The control's border style"),
		Browsable(true), NotifyParentProperty(true)]
		public BorderStyle Style
		{
			set {
				borderStyle = value;
				NotifyControl();
			}
		}

		[Description("The color of the control's border, if any. The default is Black"),
		Browsable(true), NotifyParentProperty(true)]
		public Color Color
		{
			set {
				lineColor = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// The shadow colour is stored whatever the Style is, and the description says it applies
		/// only to Fixed3D.
		/// </summary>
		[Description("The color of the control's border shadow, if border style is Fixed3D. The default is LightGray"),
		Browsable(true), NotifyParentProperty(true)]
		public Color ShadowColor
		{
			set {
				shadowColor = value;
				NotifyControl();
			}
		}

		/// <summary>
		/// The width is a short, so values outside the short range cannot be assigned.
		/// </summary>
		[Description("The control's border width"),
		Browsable(true), NotifyParentProperty(true)]
		public short Size
		{
			set {
				borderSize = value;
                NotifyControl();
			}
		}
	}
}
