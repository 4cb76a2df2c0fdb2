/*
 * Describes the vertical drag marker for the designer: its colour, whether it is shown, and a
 * MarkerChanged event that, by its description, fires when the user moves the marker.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Dratalin.Trend
{
	[TypeConverter("\r\n\t\t\tDratalin.Trend.MarkerTypeConverter, TelteToGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817\r\n\t\t")]
    [Microsoft.CompactFramework.Design.DesktopCompatible(true)]

    public class Marker : ViComponent
	{
		public Marker() 
		{

		}
		public Marker(Color color, bool visible) 
		{

		}


		[Description("The color of the marker")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public Color Color
		{
			set
			{

			}
		}
		[Description("\r\n\t\t\t\tIf true, a vertical marker will be displayed. The user will be able to drag it to a desired point. When moved, a MarkerChanged event will be fired.\r\n\t\t\t")]
		[NotifyParentProperty(true)]
		[Browsable(true)]
		public bool Visible
		{
			set
			{

			}
		}

		/// <summary>
		/// The event uses explicit add and remove accessors with empty bodies, so subscribing keeps
		/// no handler list here.
		/// </summary>
		public event EventHandler MarkerChanged
		{
			add
			{

			}
			remove
			{

			}
		}

		/// <summary>
		/// The values come in as an object array, while the event's handler type is plain
		/// EventHandler.
		/// </summary>
		public void RaiseMarkerChanged(object[] values)
		{

		}
	}
}
