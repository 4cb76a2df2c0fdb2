/*
 * Tests BarChart, StripChart and XYGraph. Each test renders a chart to a bitmap and counts pixels
 * of a series colour, or reads the axis limits that auto-scaling sets while painting. Where the
 * public surface falls short, the tests use reflection: they read the private plot and X axis
 * rectangles that BaseGraph keeps, and they call the protected OnMouseDown directly. Further tests
 * check repaint counts through the Invalidated event, and the error flag raised for bad input.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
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
            // Red and blue must each cover over 200 pixels, so at least two series colours are
            // drawn.
            Assert.True(Count(bmp, Color.Red) > 200);
            Assert.True(Count(bmp, Color.Blue) > 200);
        }

        [Fact]
        public void StripChartDrawsAddedPoints()
        {
            var chart = new StripChart { Size = new Size(240, 160) };
            // Thirty points cycle 0 to 9 three times; a visible trace needs more than 20 red
            // pixels.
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
            // The largest data value is 12 and the axis ends at 13, one unit beyond it.
            Assert.Equal(13, bars.YAxis.MaxValue, 6);

            var xy = new XYGraph { Size = new Size(240, 160), AutoScale = AutoScale.Both };
            xy.XValues = new double[] { 0, 1 };
            xy.YValues = new double[] { 2, 12 };
            Render(xy);
            // The Y data 2 to 12 gives limits of 1 to 13 here, one unit past each end.
            Assert.Equal(1, xy.YAxis.MinValue, 6);
            Assert.Equal(13, xy.YAxis.MaxValue, 6);
        }

        /// <summary>After the buffer has wrapped, the live window holds the newest 11 points (DisplaySize + 1), 89 to 99.</summary>
        [Fact]
        public void StripChartShowsTheNewestPointsAfterTheBufferWraps()
        {
            var chart = new StripChart { Size = new Size(240, 160), DisplaySize = 10, BufferSize = 50, AutoScale = AutoScale.Both };
            // The 100 values 0 to 99 overrun the 50-point buffer, so it wraps.
            for (int i = 0; i < 100; i++) chart.Value = (double)i;
            Render(chart);
            // The live window holds 89 to 99, and one unit of margin on each side gives 88 and
            // 100.
            Assert.Equal(88, chart.YAxis.MinValue, 6);
            Assert.Equal(100, chart.YAxis.MaxValue, 6);
        }

        /// <summary>A point added to a shown chart repaints it, so the trace moves on as data arrives.</summary>
        [Fact]
        public void StripChartRepaintsForEachNewPoint()
        {
            var chart = new StripChart { Size = new Size(240, 160) };
            // The handle is made first so that Invalidate actually raises Invalidated, which needs
            // a created handle.
            chart.CreateControl();
            Render(chart);
            int invalidated = 0;
            // The handler is attached after Render, so only the repaint asked for by the new Value
            // is counted.
            chart.Invalidated += (s, e) => invalidated++;
            chart.Value = 3.0;
            Assert.Equal(1, invalidated);
        }

        /// <summary>The axis limits that auto-scaling sets while painting must not ask for another paint.</summary>
        [Fact]
        public void AutoScalingPaintsOnce()
        {
            var chart = new StripChart { Size = new Size(240, 160), AutoScale = AutoScale.Both };
            chart.CreateControl();
            for (int i = 0; i < 30; i++) chart.Value = (double)i;
            int invalidated = 0;
            chart.Invalidated += (s, e) => invalidated++;
            // Painting fits the axes to 0..29 here; the limits it writes must not call Invalidate
            // again.
            Render(chart);
            Assert.Equal(0, invalidated);
        }

        [Fact]
        public void StripChartClickOnXAxisTogglesHistory()
        {
            var chart = new StripChart { Size = new Size(240, 160), DisplaySize = 10, BufferSize = 50 };
            for (int i = 0; i < 30; i++) chart.Value = (double)i;
            Render(chart);
            // Both rectangles are read after Render, so they hold the areas laid out by that
            // paint.
            var axis = (Rectangle)typeof(BaseGraph).GetField("m_xAxisRectangle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            var plot = (Rectangle)typeof(BaseGraph).GetField("m_plotRectangle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            MethodInfo down = typeof(StripChart).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // The protected handler is called directly with a left click at the given point.
            System.Action<int, int> click = (x, y) => down.Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            // A click inside the plot leaves history mode off; each click on the X axis flips it.
            click(plot.X + plot.Width / 2, plot.Y + plot.Height / 2);
            Assert.False(chart.HistoryMode);
            click(axis.X + axis.Width / 2, axis.Y + axis.Height / 2);
            Assert.True(chart.HistoryMode);
            click(axis.X + axis.Width / 2, axis.Y + axis.Height / 2);
            Assert.False(chart.HistoryMode);
        }

        /// <summary>Bars rise from the axis minimum: with the Y axis from 5 to 10, bars at 7.5 fill half the plot.</summary>
        [Fact]
        public void BarChartMeasuresBarsFromTheAxisMinimum()
        {
            var bars = new BarChart { Size = new Size(240, 160) };
            bars.YAxis.MinValue = 5;
            bars.Value = new double[,] { { 0, 1 }, { 7.5, 7.5 } };
            // The bar goes from the minimum 5 to 7.5 on a 5 to 10 axis, so (7.5 - 5) / (10 - 5) =
            // 0.5 of the plot height is red.
            var bmp = Render(bars);
            double red = Count(bmp, Color.Red), white = Count(bmp, Color.White);
            // White is counted as the unfilled plot, so the red share must fall between 0.4 and
            // 0.6.
            Assert.InRange(red / (red + white), 0.4, 0.6);
        }

        /// <summary>Fewer bar colours than series: the colours are used again, and every series is drawn.</summary>
        [Fact]
        public void BarChartDrawsMoreSeriesThanColours()
        {
            var bars = new BarChart { Size = new Size(240, 160), BarColors = new[] { Color.Lime } };
            bars.Value = new double[,] { { 0, 1 }, { 2, 5 }, { 4, 1 } };
            // Lime is the only colour, so both series are drawn in it and together must exceed 400
            // pixels.
            Assert.True(Count(Render(bars), Color.Lime) > 400);
        }

        /// <summary>Data that all equal one negative value keeps it inside both axes.</summary>
        [Fact]
        public void AutoScalingFitsFlatNegativeData()
        {
            var xy = new XYGraph { Size = new Size(240, 160), AutoScale = AutoScale.Both };
            xy.XValues = new double[] { -3, -3, -3 };
            xy.YValues = new double[] { -5, -5, -5 };
            Render(xy);
            // Each limit must sit at least 0.1 away from the flat value, so the axis cannot
            // collapse to a zero width at -5 or -3.
            Assert.InRange(-5, xy.YAxis.MinValue + 0.1, xy.YAxis.MaxValue - 0.1);
            Assert.InRange(-3, xy.XAxis.MinValue + 0.1, xy.XAxis.MaxValue - 0.1);
        }

        /// <summary>With every series hidden there is nothing to fit, so the axis keeps its limits.</summary>
        [Fact]
        public void AutoScalingKeepsTheAxisWithoutVisibleData()
        {
            var xy = new XYGraph { Size = new Size(240, 160), AutoScale = AutoScale.Both, YAxis = new ScrollableAxis(AxisPlacement.Left) };
            xy.XValues = new double[] { 0, 1 };
            xy.YValues = new double[] { 2, 12 };
            xy.Graphs[0].Visible = false;
            Render(xy);
            Assert.Equal(-100, xy.YAxis.MinValue, 6);
            Assert.Equal(0, xy.YAxis.MaxValue, 6);
        }

        /// <summary>Before data arrives the strip chart's X axis labels its ticks, the ones inside the strip too.</summary>
        [Fact]
        public void StripChartAxisLabelsTheMiddleTick()
        {
            var chart = new StripChart { Size = new Size(240, 160) };
            chart.XAxis.MinValue = -50;
            chart.XAxis.MaxValue = 50;
            var bmp = Render(chart);
            var axis = (Rectangle)typeof(BaseGraph).GetField("m_xAxisRectangle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chart);
            int dark = 0;
            // This scans the middle third of the axis, below its vertical midpoint, where the
            // label of the tick at 0 falls between -50 and 50.
            for (int x = axis.X + axis.Width / 3; x < axis.X + 2 * axis.Width / 3; x++)
                for (int y = axis.Y + axis.Height / 2 + 2; y < axis.Bottom; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.4) dark++;
            // More than five pixels darker than 0.4 brightness count as drawn label text.
            Assert.True(dark > 5);
        }

        [Fact]
        public void BarChartRejectsAnArrayWithoutSeries()
        {
            var bars = new BarChart();
            // A flat array has no series rows; the chart raises its error flag, and no exception
            // reaches the test.
            bars.Value = new double[] { 1, 2 };
            Assert.True(bars.ExceptionNotification.Flag);
        }
    }
}
