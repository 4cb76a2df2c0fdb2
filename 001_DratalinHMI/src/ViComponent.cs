/*
 * Base for the parts of a composite control. ControlRef links a part to its owning control, which
 * NotifyControl informs whenever a part changes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Dratalin.HMI {

	public class ViComponent {

		#region Member Variables

		private Control m_controlRef;

		#endregion

		#region Constructors

		public ViComponent() {
		}

		#endregion

		#region Properties

		public Control ControlRef {
			get { return m_controlRef; }
			set { m_controlRef = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Finds a public SubComponentChanged method on the control's runtime type and calls it
		/// with this component's type. Nothing happens when ControlRef is null or no such method
		/// exists.
		/// </summary>
		public void NotifyControl() {
			if (m_controlRef != null) {
				Type t = m_controlRef.GetType();
				MethodInfo info = t.GetMethod("SubComponentChanged");

				if (info != null) {
					object[] args = new object[] { this.GetType() };
					info.Invoke(m_controlRef,args);
				}
			}
		}

		#endregion
	}

}
