using System.Drawing;
using Dratalin.HMI;

namespace Example
{
    partial class MainForm
    {
        /// <summary>
        /// 001: the tank, the thermometer on its AlarmedLinearScale (alarms at 30 and 70), two
        /// LEDs (one with a TextDisplay as its "on" text) and a pie chart.
        /// </summary>
        partial void AddInstruments()
        {
            Show("Tank", new Tank { Size = new Size(90, 200), MaxValue = 100, Value = 65.0, CaptionText = "Level %" });
            Show("Thermometer", new Thermometer
            {
                Size = new Size(80, 220), CaptionText = "Temp", LowAlarmEnable = true, HighAlarmEnable = true, Value = 82.0
            });
            Show("Led", new Led { Size = new Size(60, 70), CaptionText = "Pump", Value = true });
            var run = new TextDisplay(true, "RUN", new Font("Arial", 9, FontStyle.Bold), Color.White);
            Show("TextDisplay", new Led { Size = new Size(80, 70), CaptionText = "Motor", OnColor = Color.Green, OnText = run, Value = true });
            Show("PieChart", new PieChart
            {
                Size = new Size(180, 180), Values = new[] { 50.0, 30.0, 20.0 },
                DataLabels = new[] { "Oil", "Gas", "Coal" }, ShowDataLabels = true
            });
        }
    }
}
