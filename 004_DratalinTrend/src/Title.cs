/*
 * Describes the graph title for the designer: its text, visibility, colour and font. Each is a
 * write-only property flagged NotifyParentProperty, so edits notify the parent property, and the
 * designer converter is named by string.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	[TypeConverter("\r\n\t\t\tDratalin.Trend.TitleConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]

    public class Title : ViComponent
	{
		public Title()
		{

		}
		public Title(bool visible, string text, Font font, Color color) 
		{

		}

		/// <summary>
		/// The default is given only in the description text. No DefaultValue attribute is present,
		/// so the designer has no value to compare against when it decides whether to write this
		/// property.
		/// </summary>
		[Description("The text to be displayed. The default is \"\"")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public string Text
		{
			set
			{

			}
		}


		/// <summary>
		/// Per the description, the title starts hidden, so Visible has to be set to true before
		/// the title text appears.
		/// </summary>
		[Description("Determines whether the text is visible or hidden. The default is false")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public bool Visible
		{
			set 
			{

			}
		}
		[Description("The text color")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color Color
		{
			set
			{

			}
		}

		/// <summary>
		/// Arial 8pt is stated only in the description, so the designer does not use it as a
		/// default.
		/// </summary>
		[Browsable(true)]
		[NotifyParentProperty(true)]
		[Description("The text font. The default is Arial 8pt")]
		public Font Font
		{
			set
			{

			}
		}



	}
}
