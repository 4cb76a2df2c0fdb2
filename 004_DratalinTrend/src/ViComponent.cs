/*
 * Base type for the graph's setting objects: it declares no fields, accepts a control reference
 * that the designer neither shows nor serializes, and offers a notification method that takes no
 * arguments.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Dratalin.Trend
{
	/// <summary>
	/// The ViComponent class may be used as a base class for components where the Visual Inheritance designer is desired.
	/// The user may then specify a control on which the component's properties will take effect.  
	/// </summary>
	public class ViComponent
	{
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public System.Windows.Forms.Control ControlRef
		{
			set
			{ 
			}
		}

		public void NotifyControl()
		{
			
			
		}
	}

}
