using System.Drawing;
using Dratalin.HMI;

namespace Example
{
    partial class MainForm
    {
        /// <summary>
        /// 001: a CircularMeter on its AlarmedCircularScale (0 to 100, high alarm band from 80)
        /// and a RotaryMeter whose scale turns under a fixed pointer.
        /// </summary>
        partial void AddMeters()
        {
            Show("CircularMeter", new CircularMeter
            {
                Size = new Size(180, 180), MaxValue = 100, MajorTickCount = 9, HighAlarmValue = 80,
                HighAlarmEnable = true, Value = 42.0, CaptionText = "Pressure", CaptionVisible = true
            });
            Show("RotaryMeter", new RotaryMeter { Size = new Size(90, 200), Orientation = Orientation.Vertical, DisplayValue = { Visible = true }, Value = 37.0 });
        }
    }
}
