using System;
using System.Drawing;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// One form with the library's controls and components; each part adds its own in a
    /// MainForm.*.cs file. The trial notices show as each part is made.
    /// </summary>
    partial class MainForm : Form
    {
        readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        MainForm()
        {
            Text = "Dratalin example";
            ClientSize = new Size(1200, 760);
            Controls.Add(panel);
            AddMeters();
            AddInstruments();
            AddInputs();
            AddCharts();
            AddCrypto();
            AddSerial();
        }

        partial void AddMeters();
        partial void AddInstruments();
        partial void AddInputs();
        partial void AddCharts();
        partial void AddCrypto();
        partial void AddSerial();

        /// <summary>Puts a control on the form under a label that names it.</summary>
        T Show<T>(string name, T control) where T : Control
        {
            var box = new GroupBox { Text = name, Size = new Size(control.Width + 16, control.Height + 28) };
            control.Location = new Point(8, 20);
            box.Controls.Add(control);
            panel.Controls.Add(box);
            return control;
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
