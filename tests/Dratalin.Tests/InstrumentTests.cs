/*
 * Tests Tank, Thermometer, Led, TextDisplay and PieChart. The tests render each one and count
 * pixels of its fill, alarm, LED or text colour, and they check how Value is clamped to the scale,
 * averaged from an array and formatted. Probe subclasses expose the protected display string of
 * the tank and the pie chart's mouse handler, so the pie test can send a click and compare the
 * slice it reports with the colour drawn at that point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dratalin.HMI;
using Xunit;
using static Dratalin.Tests.Paint;

namespace Dratalin.Tests
{
    /// <summary>Tank, Thermometer (AlarmedLinearScale), Led, TextDisplay and PieChart.</summary>
    public class InstrumentTests
    {
        class TankProbe : Tank
        {
            /// <summary>
            /// Formats the tank's internal value with its display precision.
            /// </summary>
            public string Shown { get { return GetDisplayValue(m_internalValue); } }
        }

        class PieProbe : PieChart
        {
            /// <summary>
            /// Sends a left press at (x, y) straight to the protected handler.
            /// </summary>
            public void Click(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
        }

        [Fact]
        public void TankFillsItsBarUpToItsValue()
        {
            var tank = TrialNotice.Dismiss(() => new Tank { Size = new Size(80, 200) });
            tank.MaxValue = 100;
            tank.FillColor = Color.Blue;
            tank.FillBackColor = Color.White;
            tank.Value = 75;
            Bitmap shot = Render(tank);
            int fill = Count(shot, Color.Blue), empty = Count(shot, Color.White);
            // 75 of 100 should fill about three quarters of the blue and white bar; the 0.6 to 0.9
            // range allows for the border and caption.
            Assert.InRange((double) fill / (fill + empty), 0.6, 0.9);
        }

        [Theory]
        [InlineData(-5.0, 0.0)]
        [InlineData(130.0, 100.0)]
        [InlineData(new[] { 10.0, 20.0, 60.0 }, 30.0)]
        public void TankValueIsClampedToTheScaleOrAveraged(object value, double shown)
        {
            var tank = TrialNotice.Dismiss(() => new Tank { MaxValue = 100 });
            tank.Value = value;
            Assert.Equal(shown, (double) tank.Value);
        }

        [Fact]
        public void ScaleLimitsKeepTheirOrderAndPullTheValueIn()
        {
            var tank = TrialNotice.Dismiss(() => new Tank { MaxValue = 100, Value = 80 });
            tank.MinValue = 200;
            // A minimum of 200, above the maximum of 100, is refused, so the minimum stays 0.
            Assert.Equal(0m, tank.MinValue);
            tank.MaxValue = 50;
            // Lowering the maximum to 50 below the value of 80 pulls the value down to 50.
            Assert.Equal(50.0, (double) tank.Value);
        }

        [Fact]
        public void PrecisionSetsTheDecimalsShown()
        {
            var tank = TrialNotice.Dismiss(() => new TankProbe { MaxValue = 10, DisplayValuePrecision = 2, Value = 3.14159 });
            Assert.Equal("3.14", tank.Shown);
            tank.LabelPrecision = 9;
            // A label precision of 9 is held to 5.
            Assert.Equal(5, tank.LabelPrecision);
        }

        [Theory]
        [InlineData(82.0, true, true)]
        [InlineData(60.0, true, false)]
        [InlineData(82.0, false, false)]
        public void ThermometerShowsTheHighAlarmColourAboveTheLimit(double value, bool enabled, bool shown)
        {
            var thermometer = TrialNotice.Dismiss(() => new Thermometer { Size = new Size(80, 220) });
            thermometer.HighAlarmColor = Color.Magenta;
            thermometer.HighAlarmValue = 70;
            thermometer.HighAlarmEnable = enabled;
            thermometer.Value = value;
            Assert.Equal(shown, Count(Render(thermometer), Color.Magenta) > 0);
        }

        [Theory]
        [InlineData(new double[0], 40.0)]
        [InlineData(new[] { 150.0, 250.0 }, 100.0)]
        public void ThermometerAveragesAnArrayWithinItsScale(double[] values, double shown)
        {
            var thermometer = TrialNotice.Dismiss(() => new Thermometer { MaxValue = 100, Value = 40.0 });
            thermometer.Value = values;
            Assert.Equal(shown, (double) thermometer.Value);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LedLightsInTheColourOfItsValue(bool on)
        {
            var led = TrialNotice.Dismiss(() => new Led { Size = new Size(50, 60), OnColor = Color.Lime, OffColor = Color.Navy, Shape = Shape.Circular });
            led.Value = on;
            Bitmap shot = Render(led);
            Assert.True(Count(shot, on ? Color.Lime : Color.Navy) > 300);
            // The circular LED must show only its current colour and none of the other one.
            Assert.Equal(0, Count(shot, on ? Color.Navy : Color.Lime));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TextDisplayWritesItsTextOnTheLedWhenVisible(bool visible)
        {
            var text = new TextDisplay(visible, "RUN", new Font("Arial", 10, FontStyle.Bold), Color.Yellow);
            var led = TrialNotice.Dismiss(() => new Led { Size = new Size(60, 60), OnColor = Color.Green, OnText = text, Value = true });
            // Yellow "RUN" text appears on the lit LED only when the TextDisplay is visible.
            Assert.Equal(visible, Count(Render(led), Color.Yellow) > 0);
        }

        /// <summary>
        /// 50, 30 and 20 take 0..180, 180..288 and 288..360 degrees clockwise from the right; a
        /// 150x150 chart has its centre at (75, 75) and a radius of 70.
        /// </summary>
        [Theory]
        [InlineData(75, 110, 0)]
        [InlineData(50, 50, 1)]
        [InlineData(100, 50, 2)]
        [InlineData(3, 3, -1)]
        public void PieSlicesFollowTheValuesAndAnswerClicks(int x, int y, int slice)
        {
            var pie = TrialNotice.Dismiss(() => new PieProbe { Size = new Size(150, 150), ShowPercentValues = false });
            pie.Values = new[] { 50.0, 30.0, 20.0 };
            Bitmap shot = Render(pie);
            bool clicked = false;
            pie.SliceClicked += (s, e) => clicked = true;
            // (75, 110) lies 90 degrees clockwise from the right, in slice 0; (50, 50) lies at
            // 225, in slice 1; (100, 50) at 315, in slice 2; (3, 3) lies about 102 from the
            // centre, past the radius of 70.
            pie.Click(x, y);
            Assert.Equal(slice >= 0, clicked);
            Assert.Equal(slice, pie.SliceIndex);
            if (slice >= 0)
                Assert.Equal(pie.SliceColors[slice].ToArgb(), shot.GetPixel(x, y).ToArgb());
        }
    }
}
