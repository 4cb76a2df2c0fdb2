/*
 * Builds the inputs part of the form: each control goes through Show, which frames it under its
 * name and hands it back so it can be set up further.
 */
using System.Drawing;
using Dratalin.HMI;

namespace Example
{
    partial class MainForm
    {
        /// <summary>001: the check and radio controls, the keypad, the text box and the LED digits.</summary>
        partial void AddInputs()
        {
            Show("MwCheckBox", new MwCheckBox { Text = "Heater on", Checked = true, Size = new Size(140, 24) });
            Show("MwRadioButton", new MwRadioButton { Text = "Manual", Checked = true, Size = new Size(140, 24) });

            var group = Show("MwRadioGroup", new MwRadioGroup { Size = new Size(140, 80) });
            foreach (string mode in new[] { "Off", "Low", "High" })
                group.Items.Add(mode);
            // This is set after the three items are added, so index 1 picks Low.
            group.SelectedIndex = 1;

            var text = Show("MwBaseTextBox", new MwBaseTextBox { Text = "Pressed: -", ReadOnlyText = true, Size = new Size(140, 24) });
            var keypad = Show("Keypad", new Keypad { Size = new Size(150, 200) });
            // On release, the read-only text box shows the key text that the keypad holds in
            // Value.
            keypad.MouseUp += (s, e) => text.Text = "Pressed: " + keypad.Value;

            Show("LedDisplay", new LedDisplay { Precision = 2, Value = 12.5, Size = new Size(160, 60) });
        }
    }
}
