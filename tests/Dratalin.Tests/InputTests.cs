/*
 * Tests the input controls by calling their protected mouse, click and key handlers directly
 * instead of sending window messages. They check the resulting state, the events raised and, for
 * the keypad button and the LED digits, the painted pixels. Small probe subclasses reach protected
 * members: key handling on the text box and the formatted string on the LED display.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dratalin.HMI;
using Xunit;
using static Dratalin.Tests.Paint;

namespace Dratalin.Tests
{
    /// <summary>Keypad, MwCheckBox, MwRadioButton, MwRadioGroup, MwBaseTextBox and LedDisplay.</summary>
    public class InputTests
    {
        static void Call(Control control, string handler, EventArgs e)
        {
            // The method is looked up on Control, but Invoke dispatches virtually, so the
            // control's own override runs.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        static MouseEventArgs At(Rectangle r)
        {
            // Gives a left press at the centre of the rectangle.
            return new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
        }

        [Fact]
        public void KeypadPressGivesTheKeysTextAndRaisesItsEvents()
        {
            var keypad = TrialNotice.Dismiss(() => new Keypad { Size = new Size(150, 200) });
            // Rendering comes first so that the 12 buttons have their rectangles before a press is
            // aimed at one.
            Render(keypad);
            Assert.Equal(12, keypad.Buttons.Count);
            KeypadButton zero = keypad.Buttons[10];
            Assert.Equal("0", zero.Text);
            string pressed = null;
            // The MouseDown handler reads Value, so Value must already hold the key's text when
            // the event is raised.
            keypad.MouseDown += (s, e) => pressed = keypad.Value;

            Call(keypad, "OnMouseDown", At(zero.Rectangle));
            Assert.Equal("0", pressed);
            // The button counts as pressed until OnMouseUp releases it.
            Assert.True(zero.Value);
            Call(keypad, "OnMouseUp", At(zero.Rectangle));
            Assert.False(zero.Value);
        }

        [Fact]
        public void KeypadLaysOutAButtonAddedLater()
        {
            var keypad = TrialNotice.Dismiss(() => new Keypad { Size = new Size(150, 200) });
            Render(keypad);
            var extra = new KeypadButton("C", Color.White, Color.Gray, 2);
            keypad.Buttons.Add(extra);
            // A button added after rendering is laid out at once: it lines up with the first
            // column and sits below button 11.
            Assert.Equal(keypad.Buttons[0].Rectangle.X, extra.Rectangle.X);
            Assert.True(extra.Rectangle.Top > keypad.Buttons[11].Rectangle.Bottom);
        }

        [Fact]
        public void KeypadButtonCentersItsTextLeftOfARightImage()
        {
            var image = new Bitmap(40, 30);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Blue);
            // The face is 102..178 inside the border; the 40 wide image leaves no margin and starts at 138.
            var button = new KeypadButton("ABC", Color.White, Color.Gray, 2) { ImageButtonUp = image, ImageAlignment = Alignment.Right, Transparent = false, ForeColor = Color.Red };
            button.Resize(new Rectangle(100, 10, 80, 40));
            var drawn = new Bitmap(190, 60);
            using (var g = Graphics.FromImage(drawn))
                button.Draw(g);
            int left = 0, right = 0;
            for (int x = 0; x < drawn.Width; x++)
                for (int y = 0; y < drawn.Height; y++)
                    if (drawn.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                    {
                        // Red pixels are text; every one must fall left of x 138, where the
                        // right-aligned image begins.
                        if (x < 138) left++; else right++;
                    }
            Assert.True(left > 0);
            Assert.Equal(0, right);
        }

        [Fact]
        public void CheckBoxClickTogglesAndRaisesBothEvents()
        {
            var box = TrialNotice.Dismiss(() => new MwCheckBox());
            int changed = 0, stateChanged = 0;
            box.CheckedChanged += (s, e) => changed++;
            box.CheckStateChanged += (s, e) => stateChanged++;
            Call(box, "OnClick", EventArgs.Empty);
            Assert.True(box.Checked);
            Call(box, "OnClick", EventArgs.Empty);
            Assert.False(box.Checked);
            // Two clicks toggle the box on and then off, and each raises both events, giving 2 and
            // 2.
            Assert.Equal(2, changed);
            Assert.Equal(2, stateChanged);
        }

        [Fact]
        public void RadioButtonClickChecksItAndClearsItsSiblings()
        {
            var panel = new Panel();
            var first = TrialNotice.Dismiss(() => new MwRadioButton { Checked = true });
            var second = TrialNotice.Dismiss(() => new MwRadioButton());
            panel.Controls.Add(first);
            panel.Controls.Add(second);
            int changed = 0;
            second.CheckedChanged += (s, e) => changed++;

            Call(second, "OnClick", EventArgs.Empty);
            Call(second, "OnClick", EventArgs.Empty);
            Assert.True(second.Checked);
            Assert.False(first.Checked);
            // The second click finds the button already checked, so CheckedChanged fires only
            // once; the sibling in the same panel is cleared.
            Assert.Equal(1, changed);
        }

        [Fact]
        public void RadioGroupSelectsOneItemAndRaisesTheChange()
        {
            var group = TrialNotice.Dismiss(() => new MwRadioGroup { Size = new Size(130, 90) });
            foreach (string item in new[] { "Off", "Low", "High" })
                TrialNotice.Dismiss(() => group.Items.Add(item));
            // Each item added becomes a radio button child of the group, in order.
            Assert.Equal(3, group.Controls.Count);
            Assert.Equal("High", group.Controls[2].Text);
            int changed = 0;
            group.SelectedIndexChanged += (s, e) => changed++;

            group.SelectedIndex = 1;
            group.SelectedIndex = 2;
            // Moving from 0 to 1 and then from 1 to 2 raises two changes.
            Assert.Equal(2, changed);
            Assert.Equal(2, group.SelectedIndex);
            Assert.False(((MwRadioButton) group.Controls[1]).Checked);
            Assert.True(((MwRadioButton) group.Controls[2]).Checked);

            TrialNotice.Dismiss(() => group.Items.Add("Max"));
            Assert.Equal(2, group.SelectedIndex);
            Assert.True(((MwRadioButton) group.Controls[2]).Checked);
            // Adding an item keeps the selection at index 2 and raises no change.
            Assert.Equal(2, changed);
        }

        class TextBoxProbe : MwBaseTextBox
        {
            /// <summary>
            /// Returns whether OnKeyPress marked the key as handled, which means the typing was
            /// stopped.
            /// </summary>
            public bool Press(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return e.Handled; }
            /// <summary>
            /// Sends the Delete key and then empties Text as an edit would; with ReadOnlyText the
            /// box must end with 42 again.
            /// </summary>
            public void Delete() { OnKeyDown(new KeyEventArgs(Keys.Delete)); Text = ""; }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TextBoxReadOnlyTextStopsTypingAndUndoesDelete(bool readOnly)
        {
            var box = new TextBoxProbe { Text = "42", ReadOnlyText = readOnly };
            Assert.Equal(readOnly, box.Press('7'));
            box.Delete();
            Assert.Equal(readOnly ? "42" : "", box.Text);
        }

        class LedProbe : LedDisplay
        {
            /// <summary>
            /// Exposes the protected formatted string the display draws.
            /// </summary>
            public string Shown { get { return m_ValueString; } }
        }

        [Fact]
        public void LedDisplayLightsTheSegmentsOfItsValue()
        {
            var led = TrialNotice.Dismiss(() => new LedDisplay { Size = new Size(160, 60), OnColor = Color.Lime, Precision = 1 });
            led.Value = 11.1;
            int ones = Count(Render(led), Color.Lime);
            led.Value = 88.8;
            int eights = Count(Render(led), Color.Lime);
            Assert.True(ones > 0);
            // On seven-segment digits a 1 lights two segments and an 8 lights all seven, so 88.8
            // must light more than twice the pixels of 11.1.
            Assert.True(eights > 2 * ones);
        }

        /// <summary>
        /// The value is padded to five characters, so at precision 2 the value 1.5 becomes " 1.50";
        /// 999.9 still fits at precision 1.
        /// </summary>
        [Theory]
        [InlineData(1.5, 2, " 1.50")]
        [InlineData(12.5, 2, "12.50")]
        [InlineData(-5.25, 2, "-5.25")]
        [InlineData(999.9, 1, "999.9")]
        [InlineData(1000.0, 1, " OL      ")]
        [InlineData(-1000.0, 1, " OL      ")]
        public void LedDisplayFormatsToItsResolution(double value, int precision, string shown)
        {
            var led = TrialNotice.Dismiss(() => new LedProbe { Precision = precision });
            led.Value = value;
            Assert.Equal(shown, led.Shown);
        }
    }
}
