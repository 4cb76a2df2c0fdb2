/*
 * Tests CircularMeter, its AlarmedCircularScale and RotaryMeter by painting them into bitmaps and
 * checking where pixels of a marker colour land. Meter builds a 160x160 meter with a maximum of
 * 100 and a magenta pointer, and dismisses the trial box while it is built. PointerDirection turns
 * the magenta pixels into a vector from the centre. The assertions check only the signs and rough
 * sizes of that vector, or counts of a chosen colour, so small drawing differences do not break
 * them.
 */
using System.Drawing;
using System.Linq;
using Dratalin.HMI;
using Xunit;
using static Dratalin.Tests.Paint;

namespace Dratalin.Tests
{
    /// <summary>CircularMeter on its AlarmedCircularScale (CircularScale), and RotaryMeter.</summary>
    public class MeterTests
    {
        static CircularMeter Meter(double value)
        {
            var meter = TrialNotice.Dismiss(() => new CircularMeter { Size = new Size(160, 160), MaxValue = 100, PointerColor = Color.Magenta });
            // Value is set after the initializer, so it is checked against a MaxValue of 100 that
            // is already in place.
            meter.Value = value;
            return meter;
        }

        /// <summary>Where the magenta pointer reaches, as the mean offset of its pixels from the centre.</summary>
        static PointF PointerDirection(CircularMeter meter)
        {
            Bitmap shot = Render(meter);
            float x = 0, y = 0;
            int n = 0;
            for (int i = 0; i < shot.Width; i++)
                for (int j = 0; j < shot.Height; j++)
                    if (shot.GetPixel(i, j).ToArgb() == Color.Magenta.ToArgb()) { x += i; y += j; n++; }
            // More than ten magenta pixels are required, so a missing pointer fails here instead
            // of dividing by zero below.
            Assert.True(n > 10);
            // The centroid minus the image centre; screen y grows downward, so a negative Y means
            // up. For example, pixels averaging (100, 70) in a 160x160 shot give (20, -10).
            return new PointF(x / n - shot.Width / 2f, y / n - shot.Height / 2f);
        }

        [Fact]
        public void CircularMeterPointsAtItsValue()
        {
            // Eight o'clock to four o'clock over 0..100: 75 lies at 330 degrees, up and to the right.
            PointF d = PointerDirection(Meter(75.0));
            // The thresholds fix only the quadrant: more than 10 pixels right of centre and more
            // than 3 above it.
            Assert.True(d.X > 10 && d.Y < -3);
        }

        [Fact]
        public void StartAndStopPositionsSetTheSweep()
        {
            // Six to nine o'clock is a quarter turn clockwise, so the maximum points left.
            var meter = Meter(100.0);
            meter.StartPosition = Position.SixOClock;
            meter.StopPosition = Position.NineOClock;
            PointF d = PointerDirection(meter);
            // Pointing left means a large negative X, with Y within 5 pixels of centre to allow
            // for the pointer's width.
            Assert.True(d.X < -10 && System.Math.Abs(d.Y) < 5);
        }

        [Fact]
        public void AQuarterDialFromTopToRightStaysInItsQuarter()
        {
            var scale = new AlarmedCircularScale(0m, 100m, 3, 4, SystemFonts.DefaultFont, 0, 0, 3, Color.Magenta, Color.Magenta,
                false, false, 0, 0, Color.Red, Color.Red);
            // The scale is drawn straight onto its own 200x200 bitmap, with no meter around it, so
            // only the scale's pixels are checked.
            var shot = new Bitmap(200, 200);
            using (var g = Graphics.FromImage(shot))
                scale.Draw(g, 100, new Rectangle(0, 0, 200, 200), Color.Black, Color.White);
            // Indexes run row by row: i % 200 is x and i / 200 is y. For example, i = 20150 is x
            // 150, y 100.
            var ticks = Enumerable.Range(0, 200 * 200).Where(i => shot.GetPixel(i % 200, i / 200).ToArgb() == Color.Magenta.ToArgb()).ToList();
            Assert.NotEmpty(ticks);
            // Each tick must have x of at least 95 and y of at most 105. That is the upper right
            // quarter around the centre (100, 100), with a 5 pixel margin for line width.
            Assert.DoesNotContain(ticks, i => i % 200 < 95 || i / 200 > 105);
        }

        [Fact]
        public void AGradientThatCannotBeDrawnFallsBackToASolidFill()
        {
            var meter = Meter(10.0);
            meter.BackColor = Color.Lime;
            meter.BackgroundGradient = Gradient.Vertical;
            // More than 1000 lime pixels out of 25600 show that the back colour still fills the
            // meter once the gradient is set.
            Assert.True(Count(Render(meter), Color.Lime) > 1000);
        }

        [Theory]
        [InlineData(-5.0, 0.0)]
        [InlineData(130.0, 100.0)]
        public void CircularMeterValueIsClampedToTheScale(double value, double shown)
        {
            // Value is read back straight after it is set, so the setter does the clamping: -5
            // shows as 0 and 130 as 100.
            Assert.Equal(shown, (double) Meter(value).Value);
        }

        [Fact]
        public void CircularScaleLimitsKeepTheirOrder()
        {
            var meter = Meter(80.0);
            // A MinValue of 200, above the maximum of 100, is refused and reads back 0. Lowering
            // MaxValue to 50, below the value of 80, pulls the value down to 50.
            meter.MinValue = 200;
            Assert.Equal(0m, meter.MinValue);
            meter.MaxValue = 50;
            Assert.Equal(50.0, (double) meter.Value);
        }

        [Theory]
        [InlineData(true, 80.0, true)]
        [InlineData(false, 80.0, false)]
        [InlineData(true, 100.0, false)]
        public void HighAlarmBandShowsWhenEnabledAndInsideTheScale(bool enabled, double high, bool shown)
        {
            var meter = Meter(10.0);
            meter.HighAlarmColor = Color.Lime;
            meter.HighAlarmValue = high;
            meter.HighAlarmEnable = enabled;
            // The pointer stays at 10, well below the band, so lime pixels come only from the
            // band. A band at 100, which equals the maximum, must leave fewer than 21.
            Assert.Equal(shown, Count(Render(meter), Color.Lime) > 20);
        }

        /// <summary>The scale slides under the fixed pointer: a whole increment brings the ticks back.</summary>
        [Fact]
        public void RotaryMeterScaleSlidesWithItsValue()
        {
            var meter = TrialNotice.Dismiss(() => new RotaryMeter { Size = new Size(90, 200), Orientation = Orientation.Vertical });
            meter.RotaryScale.MajorTickColor = Color.Magenta;
            meter.RotaryScale.MinorTickColor = Color.Gray;
            meter.Pointer.Color = Color.Blue;
            // Returns the comma-joined rows that hold any magenta major-tick pixel, a signature of
            // where the ticks sit for a value.
            System.Func<double, string> tickRows = value =>
            {
                meter.Value = value;
                Bitmap shot = Render(meter);
                return string.Join(",", Enumerable.Range(0, shot.Height).Where(y => Enumerable.Range(0, shot.Width).Any(x => shot.GetPixel(x, y).ToArgb() == Color.Magenta.ToArgb())));
            };
            string at30 = tickRows(30.0);
            Assert.NotEqual("", at30);
            Assert.Equal(at30, tickRows(40.0));
            // 30 and 40 must give the same rows, while 35 must shift them, so the scale moves with
            // the value and repeats every 10.
            Assert.NotEqual(at30, tickRows(35.0));
        }
    }
}
