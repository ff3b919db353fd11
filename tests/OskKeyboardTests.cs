/*
 * Drives the on-screen keyboard through its real window and global hook. WithKeyboard shows a
 * form, lets it handle pending messages and always closes it. Key finds a KeyButton by key code,
 * and Click wraps PerformClick calls in a second UserActivityHook that records the key events they
 * send. The tests check the start position, the down/up pair of a click, Shift latching and
 * caption changes, the Pressed state while a key is down, and dragging the window by its
 * background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OskHook;
using OskKeyboard;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The on-screen keyboard, created and shown as its Program.Main does. The keys it sends are
    /// seen through a second global hook, set after the keyboard's own, so it sees each key first.
    /// The stand-in logs them to calls.log, so these run with the other tests that read it.
    /// </summary>
    [Collection("Windows stand-in")]
    public class OskKeyboardTests
    {
        private static void WithKeyboard(Action<OskKeyboardForm> test)
        {
            // The form is built outside the try, so if the constructor throws, there is nothing to
            // close.
            OskKeyboardForm form = new OskKeyboardForm();
            try
            {
                form.Show();
                // Lets the newly shown form handle its queued messages before the test reads its
                // layout or clicks its keys.
                Application.DoEvents();
                test(form);
            }
            finally
            {
                // Runs even when an assertion inside the test throws, so a failed test leaves no
                // keyboard window open for the next one.
                form.Close();
            }
        }

        private static KeyButton Key(Form form, Keys code)
        {
            // Single throws when no KeyButton, or more than one, carries the code, so a missing or
            // duplicated key fails here. KeyCode is a short, hence the cast from Keys.
            return form.Controls.OfType<KeyButton>().Single(k => k.KeyCode == (short)code);
        }

        /// <summary>Clicks the keys in turn and gives the key events sent meanwhile.</summary>
        private static List<string> Click(params KeyButton[] keys)
        {
            // Entries read "<KeyCode> down" or "<KeyCode> up", in the order the hook saw them. The
            // list stays empty when the clicks send nothing, as when Shift only latches.
            List<string> sent = new List<string>();
            UserActivityHook hook = new UserActivityHook();
            hook.KeyDown += (s, e) => sent.Add(e.KeyCode + " down");
            hook.KeyUp += (s, e) => sent.Add(e.KeyCode + " up");
            try
            {
                foreach (KeyButton key in keys)
                    key.PerformClick();
            }
            finally
            {
                // Stopped in finally, so a throwing click does not leave this hook installed for
                // later tests.
                hook.Stop();
            }
            return sent;
        }

        [Fact]
        public void StartsTopmostAtTheBottomOfTheWorkingArea()
        {
            WithKeyboard(form =>
            {
                Rectangle area = Screen.GetWorkingArea(form);
                Assert.True(form.TopMost);
                Assert.Equal(area.Bottom, form.Bottom);
                // The window is centred horizontally: with a working area at left 0 and width 1920
                // and a form 800 wide, Left must be 0 + (1920 - 800) / 2 = 560.
                Assert.Equal(area.Left + (area.Width - form.Width) / 2, form.Left);
            });
        }

        [Fact]
        public void ClickOnAKeySendsItDownAndUp()
        {
            WithKeyboard(form => Assert.Equal(new[] { "A down", "A up" }, Click(Key(form, Keys.A))));
        }

        [Fact]
        public void ShiftLatchesUntilTheNextKeyAndSwitchesTheCaptions()
        {
            WithKeyboard(form =>
            {
                KeyButton shift = Key(form, Keys.ShiftKey), b = Key(form, Keys.B);
                Assert.Equal("b", b.Text);

                // A second Shift click undoes the first, and latching alone sends no key events.
                Assert.Empty(Click(shift, shift));
                Assert.False(shift.Pressed);

                Assert.Empty(Click(shift));
                Assert.True(shift.Pressed);
                Assert.Equal("B", b.Text);
                // Digit captions stay the same while Shift is latched, unlike the letters.
                Assert.Equal("1", Key(form, Keys.D1).Text);
                Assert.Equal("Shift", shift.Text);

                // The latched Shift is sent around the next key, down before B and up after it.
                // The latch then drops and the captions go back to lower case.
                Assert.Equal(new[] { "ShiftKey down", "B down", "B up", "ShiftKey up" }, Click(b));
                Assert.False(shift.Pressed);
                Assert.Equal("b", b.Text);
            });
        }

        [Fact]
        public void HookShowsKeysPressedUntilTheKeyboardIsClosed()
        {
            // This keyboard is opened and closed first. Its A key must not show as pressed when
            // the open keyboard's A is clicked.
            OskKeyboardForm closed = new OskKeyboardForm();
            closed.Show();
            KeyButton closedA = Key(closed, Keys.A);
            closed.Close();
            WithKeyboard(form =>
            {
                bool shownOpen = false, shownClosed = true;
                UserActivityHook hook = new UserActivityHook();
                // Runs before the keyboards' own hooks see the key go up.
                hook.KeyUp += (s, e) =>
                {
                    shownOpen = Key(form, Keys.A).Pressed;
                    shownClosed = closedA.Pressed;
                };
                Key(form, Keys.A).PerformClick();
                hook.Stop();
                Assert.True(shownOpen);
                Assert.False(shownClosed);
                // Once the key is up, the open keyboard clears its Pressed state too.
                Assert.False(Key(form, Keys.A).Pressed);
            });
        }

        [Fact]
        public void DraggingTheBackgroundMovesTheWindow()
        {
            WithKeyboard(form =>
            {
                Point before = form.Location;
                // OnMouseDown and OnMouseMove are protected, so they are called through reflection
                // to fake a left-button press on the background at (10,10).
                MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo move = typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance);
                down.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                move.Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 0, 30, 5, 0) });
                // The window moves by the pointer's offset: from (10,10) to (30,5) is +20 in X and
                // -5 in Y.
                Assert.Equal(new Point(before.X + 20, before.Y - 5), form.Location);
            });
        }
    }
}
