/*
 * Stores the colour and visibility of a vertical marker. Each setter writes its field and then
 * calls NotifyControl to refresh the attached control. The class also exposes a MarkerChanged
 * event and a public method for raising it with an argument array.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

using Microsoft.CompactFramework.Design;

namespace Dratalin.Trend
{
	//MwMarker.cs implements the configurable properties of MwGraph's plot marker.

	[DesktopCompatible(true)]
	[TypeConverter(@"
			Dratalin.Trend.MarkerTypeConverter, MwTrendGraphEditor, Version=2.0.0.0, Culture=neutral, PublicKeyToken=9E5CF4BDAD320817
		")]
	public partial class Marker : ViComponent
	{
		public Marker() {
		}
		public Marker(System.Drawing.Color color, bool visible) {
		}

		[Description("The color of the marker"),
		Browsable(true), NotifyParentProperty(true)]
		public Color Color
		{
			set {
                markerColor = value;
                NotifyControl();
			}
		}

		[Description(@"
				If true, a vertical marker will be displayed. The user will be able to drag it to a desired point. When moved, a MarkerChanged event will be fired.
			"),
		Browsable(true), NotifyParentProperty(true)]
		public bool Visible
		{
			set{
                markerVisible = value;
                NotifyControl();
			}
		}

		/// <summary>
		/// Subscribers use the standard EventHandler signature, taking a sender and an EventArgs.
		/// </summary>
		public event EventHandler MarkerChanged;
		public void RaiseMarkerChanged(object [] args) {
		}
	}
}
