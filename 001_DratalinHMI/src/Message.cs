using System.Windows.Forms;
using Microsoft.Win32;

namespace Dratalin.HMI
{
	/// <summary>
	/// Summary description for Message.
	/// </summary>
	internal class Message
	{
		// flag to see if this message box has been shown or not
		static bool m_shown = false;

		public static void Show()
		{
			if (!m_shown)
			{
				m_shown = true;
				MessageBox.Show("Thank you for trying Dratalin Software, LLC Instrumentation controls");
			}
		}		
	}
}
