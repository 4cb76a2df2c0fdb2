/*
 * Stores the title's text, visibility, colour and font. The Text, Visible and Font setters store
 * their value and then call NotifyControl to refresh the attached control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//MwTitle implements the configurable properties of a title string that can be
	//displayed above the MwGraph control

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.TitleConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Title : ViComponent
	{
		public Title() {
		}
		public Title(bool visible, string text, System.Drawing.Font font, System.Drawing.Color color) {
		}

		/// <summary>
		/// The string is stored as given; null is not replaced here.
		/// </summary>
		[Description("The text to be displayed. The default is \"\""),
		Browsable(true), NotifyParentProperty(true)]
		public string Text
		{
			set{
				titleText = value;
                NotifyControl();
			}
		}

		[Description("Determines whether the text is visible or hidden. The default is false"),
		Browsable(true), NotifyParentProperty(true)]
		public bool Visible
		{
			// Visible follows the same pattern as Text, written on one line: store the field, then
			// refresh.
			set{titleVisible = value; NotifyControl();}
		}

		[Description("The text color"),
		Browsable(true), NotifyParentProperty(true)]
		public Color Color
		{
			set {titleColor = value;}
		}

		[Description("The text font. The default is Arial 8pt"),
		Browsable(true), NotifyParentProperty(true)]
		public Font Font
		{
			set {
                titleFont = value;
                NotifyControl();
			}
		}
	}
}
