using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Dratalin.Trend
{
	//ViComponent.cs is the parent class for all the other classes that make up the graph
	//It provides a reference for notification of changes to MwGraph (ControlRef property)
	//and also provides a public NotifyControl method that those classes use to inform the
	//parent MwGraph object that their state has changed.

	public partial class ViComponent
	{
		/// <summary>
		/// Hidden from the property grid and from designer serialization, so the back-reference to
		/// the owning control is never written into generated code and has to be set again at run
		/// time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public Control ControlRef
		{
			set {cRef = value;}
		}
		/// <summary>
		/// Every property setter calls this, so each single property change causes a full repaint
		/// of the owning control.
		/// </summary>
		public void NotifyControl()
		{
			// Before ControlRef has been set, changes are only stored and nothing is repainted.
			if(cRef!=null)cRef.Refresh();
		}
	}
}
