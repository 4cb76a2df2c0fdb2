using System;
using System.Drawing;
using System.Windows.Forms;
using Dratalin.HMI;

namespace Example
{
    partial class MainForm
    {
        /// <summary>001 charts: bars from an array, a strip chart fed with a point every 0.2 s, an XY series.</summary>
        partial void AddCharts()
        {
            var bars = new BarChart { Size = new Size(260, 180), Caption = "Output" };
            bars.Value = new double[,] { { 0, 1, 2, 3 }, { 2, 5, 3, 7 }, { 4, 1, 6, 2 } };
            Show("BarChart", bars);

            var strip = new StripChart { Size = new Size(260, 180), AutoScale = Dratalin.HMI.AutoScale.Both };
            int n = 0;
            for (; n < 60; n++)
                strip.Value = 5 + 4 * Math.Sin(n / 6.0);
            Show("StripChart", strip);
            // New points keep arriving, so the trace scrolls across the chart.
            var feed = new Timer { Interval = 200, Enabled = true };
            feed.Tick += (s, e) => strip.Value = 5 + 4 * Math.Sin(n++ / 6.0);

            var xy = new XYGraph { Size = new Size(260, 180) };
            var x = new double[20];
            var y = new double[20];
            for (int i = 0; i < 20; i++) { x[i] = i / 2.0; y[i] = (i / 2.0) * (i / 2.0) / 10; }
            xy.XValues = x;
            xy.YValues = y;
            Show("XYGraph", xy);
        }
    }
}
