using System.Drawing;
using Dratalin.HMI;

namespace Example
{
    partial class MainForm
    {
        /// <summary>001: the check and radio controls, the keypad and the text box.</summary>
        partial void AddInputs()
        {
            Show("MwCheckBox", new MwCheckBox { Text = "Heater on", Checked = true, Size = new Size(140, 24) });
        }
    }
}
