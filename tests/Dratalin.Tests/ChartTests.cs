using System.Drawing;
using Dratalin.HMI;
using Xunit;
using static Dratalin.Tests.Paint;

namespace Dratalin.Tests
{
    public class ChartTests
    {
        [Fact]
        public void BarChartDrawsBarsInSeriesColours()
        {
            var chart = new BarChart { Size = new Size(240, 160) };
            chart.Value = new double[,] { { 0, 1, 2 }, { 2, 5, 3 }, { 4, 1, 6 } };
            var bmp = Render(chart);
            Assert.True(Count(bmp, Color.Red) > 200);
            Assert.True(Count(bmp, Color.Blue) > 200);
        }

        [Fact]
        public void StripChartDrawsAddedPoints()
        {
            var chart = new StripChart { Size = new Size(240, 160) };
            for (int i = 0; i < 30; i++) chart.Value = (double)(i % 10);
            Assert.True(Count(Render(chart), Color.Red) > 20);
        }

        [Fact]
        public void XYGraphDrawsSeries()
        {
            var chart = new XYGraph { Size = new Size(240, 160) };
            chart.XValues = new double[] { 0, 5, 10 };
            chart.YValues = new double[] { 1, 9, 2 };
            Assert.True(Count(Render(chart), Color.Red) > 20);
        }

        [Fact]
        public void AutoScalingFitsTheData()
        {
            var bars = new BarChart { Size = new Size(240, 160), AutoScale = true };
            bars.Value = new double[,] { { 0, 1 }, { 2, 12 } };
            Render(bars);
            Assert.Equal(13, bars.YAxis.MaxValue, 6);

            var xy = new XYGraph { Size = new Size(240, 160), AutoScale = AutoScale.Both };
            xy.XValues = new double[] { 0, 1 };
            xy.YValues = new double[] { 2, 12 };
            Render(xy);
            Assert.Equal(1, xy.YAxis.MinValue, 6);
            Assert.Equal(13, xy.YAxis.MaxValue, 6);
        }

        [Fact]
        public void BarChartRejectsAnArrayWithoutSeries()
        {
            var bars = new BarChart();
            bars.Value = new double[] { 1, 2 };
            Assert.True(bars.ExceptionNotification.Flag);
        }
    }
}
