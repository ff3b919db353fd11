/*
 * Tests the skinned controls: button, combo box, progress bar, date picker and month calendar,
 * file-transfer item, hot key, scroll bars with their point-to-value mapper, and the TabPage Clone
 * extension. Most tests call protected handlers directly through Call with mouse arguments built
 * by Left, then check public properties or private fields read with Field. Painting tests draw
 * into an off-screen bitmap and sample or count pixels; the progress bar is read from the screen
 * instead. Scroll-bar tests trace how pixel positions map to values and back, and the mapping test
 * checks that round trip on its own.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;
using static Tests.Reflect;

namespace Tests
{
    [Collection("Windows stand-in")]
    public class CCWinControlsTests
    {
        /// <summary>
        /// The field is looked up on the given type t rather than on the object's runtime type, so
        /// private fields declared on a base class, such as "bar" on SkinScrollBarBase, can be
        /// read.
        /// </summary>
        static object Field(object o, Type t, string name)
        {
            return t.GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Unlike the chat tests' Show, the form keeps its default size.
        /// </summary>
        static Form Show(params Control[] controls)
        {
            Form f = new Form();
            f.Controls.AddRange(controls);
            f.Show();
            Application.DoEvents();
            return f;
        }

        [Fact]
        public void SkinButtonLeftPressTogglesIsCheckedAndRaisesClick()
        {
            SkinButton b = new SkinButton();
            int clicks = 0;
            b.Click += (s, e) => clicks++;
            // Each left press toggles IsChecked and raises Click, so two presses end unchecked
            // with two clicks.
            Call(b, "OnMouseDown", Left(5, 5));
            Assert.True(b.IsChecked);
            Call(b, "OnMouseDown", Left(5, 5));
            Assert.False(b.IsChecked);
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void SkinButtonRaisesClickOnceForAPressAndForTheAcceptButtonsEnter()
        {
            SkinButton b = new SkinButton { Size = new Size(80, 30) };
            int clicks = 0;
            b.Click += (s, e) => clicks++;
            using (Form f = Show(b))
            {
                f.AcceptButton = b;
                // Sent straight to WndProc with the point (5, 5) packed into lParam, y in the high
                // word and x in the low word; the press and its release together must raise Click
                // only once.
                Call(b, "WndProc", Message.Create(b.Handle, 0x201, new IntPtr(1), new IntPtr(5 << 16 | 5)));
                Call(b, "WndProc", Message.Create(b.Handle, 0x202, IntPtr.Zero, new IntPtr(5 << 16 | 5)));
                Assert.Equal(1, clicks);
                // As the form's accept button, Enter handled by ProcessDialogKey raises Click a
                // second time and leaves IsChecked false.
                Call(f, "ProcessDialogKey", Keys.Enter);
                Assert.Equal(2, clicks);
                Assert.False(b.IsChecked);
            }
        }

        [Fact]
        public void SkinButtonDrawsItsTextAfterItsImageIsRemoved()
        {
            // Wide "W" glyphs give plenty of dark pixels, and the blank 16x16 image starts the
            // button off in the with-image layout.
            SkinButton b = new SkinButton { Size = new Size(100, 30), Text = "WWWW", ForeColor = Color.Black, Image = new Bitmap(16, 16) };
            using (Form f = Show(b))
            {
                // Paints into a fresh bitmap on each call, so the count reflects only the current
                // state.
                Func<int> darkPixels = () =>
                {
                    using (Bitmap bmp = new Bitmap(100, 30))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Call(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
                        // The black text, against the button's blue body.
                        return Enumerable.Range(0, 100 * 30).Select(i => bmp.GetPixel(i % 100, i / 100)).Count(c => c.A > 128 && c.R + c.G + c.B < 150);
                    }
                };
                Assert.True(darkPixels() > 0);
                // With the image gone, the text must still be drawn.
                b.Image = null;
                Assert.True(darkPixels() > 0);
            }
        }

        [Fact]
        public void SkinButtonGlowFramesFollowTheSize()
        {
            SkinButton b = new SkinButton { Size = new Size(100, 30) };
            using (Form f = Show(b))
            using (Bitmap bmp = new Bitmap(300, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
                b.Size = new Size(200, 50);
                // The second paint happens at 200x50; the third glyph frame must then have the new
                // size, so the frames are rebuilt rather than kept from the first paint.
                Call(b, "OnPaint", new PaintEventArgs(g, b.ClientRectangle));
                var frames = (System.Collections.Generic.List<Image>)Field(b, typeof(SkinButton), "frames");
                Assert.Equal(new Size(200, 50), frames[2].Size);
            }
        }

        [Fact]
        public void SkinComboBoxDrawsSelectedItemInMouseColor()
        {
            // Setting both mouse colours to Red makes the selected fill solid red whatever the
            // gradient, so a single pixel can be compared exactly.
            SkinComboBox c = new SkinComboBox { MouseColor = Color.Red, MouseGradientColor = Color.Red, DropBackColor = Color.Lime };
            c.Items.AddRange(new object[] { "a", "b" });
            using (Bitmap bmp = new Bitmap(100, 40))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(c, "OnDrawItem", new DrawItemEventArgs(g, c.Font, new Rectangle(0, 0, 100, 20), 0, DrawItemState.Selected));
                Call(c, "OnDrawItem", new DrawItemEventArgs(g, c.Font, new Rectangle(0, 20, 100, 20), 1, DrawItemState.None));
                // Samples near the right end of each 20 px row: item 0 is selected and drawn red,
                // item 1 is not and shows DropBackColor.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(90, 10).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(90, 30).ToArgb());
            }
        }

        [Fact]
        public void SkinComboBoxSwallowsOnlyTheWheelAimedAtIt()
        {
            SkinComboBox c = new SkinComboBox();
            ListBox other = new ListBox();
            using (Form f = Show(c, other))
            {
                // A wheel message with a delta of -120 in the high word of wParam, addressed to
                // the other control; returning false from PreFilterMessage lets it through.
                Message wheel = Message.Create(other.Handle, 0x020A, new IntPtr(-120 << 16), IntPtr.Zero);
                Assert.False(c.PreFilterMessage(ref wheel));
                wheel.HWnd = c.Handle;
                // Readdressed to the combo box, the same message is filtered out (true).
                Assert.True(c.PreFilterMessage(ref wheel));
            }
        }

        [Fact]
        public void SkinProgressBarFillsItsShareOfTheTrack()
        {
            // TextFormat None keeps text off the sampled pixels, and BarGlass false gives a flat
            // TrackFore colour.
            SkinProgressBar p = new SkinProgressBar { Size = new Size(200, 20), Value = 25, TrackFore = Color.Blue, TextFormat = SkinProgressBar.TxtFormat.None, BarGlass = false };
            using (Form f = Show(p))
            using (Bitmap bmp = new Bitmap(200, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The bar is read from the screen, where its back buffer goes through the window's DC.
                f.TopMost = true;
                // About 400 ms of message pumping lets the control repaint before its screen area
                // is copied; TopMost keeps other windows from covering it.
                Action read = () =>
                {
                    for (int i = 0; i < 20; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    g.CopyFromScreen(p.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
                };
                read();
                // x 30 must lie inside the filled part at Value 25 and x 70 outside it; at Value
                // 50 the fill reaches past x 70.
                Color inBar = bmp.GetPixel(30, 10), pastBar = bmp.GetPixel(70, 10);
                Assert.True(inBar.B > 200 && inBar.R < 100, inBar.ToString());
                Assert.False(pastBar.B > 200 && pastBar.R < 100, pastBar.ToString());
                // A value set later is drawn again.
                p.Value = 50;
                read();
                pastBar = bmp.GetPixel(70, 10);
                Assert.True(pastBar.B > 200 && pastBar.R < 100, pastBar.ToString());
            }
        }

        [Fact]
        public void PickingADayWritesTheDateAndRaisesSelectedValueChange()
        {
            SkinDateTimePicker d = new SkinDateTimePicker();
            string picked = null;
            d.SelectedValueChange += (s, v) => picked = v;
            using (Form f = Show(d))
            {
                // A press 5 px from the right edge opens the drop-down; the calendar and drop-down
                // are then read from private fields.
                Call(d, "OnMouseDown", Left(d.Width - 5, 5));
                SkinMonthCalendar cal = (SkinMonthCalendar)Field(d, typeof(SkinDateTimePicker), "_myCalendar");
                ToolStripDropDown drop = (ToolStripDropDown)Field(d, typeof(SkinDateTimePicker), "_myDropDown");
                // A click reaches the calendar only inside the drop-down; anywhere else it closes the drop-down.
                Func<Control, Control> shown = c =>
                {
                    Assert.True(drop.Bounds.Contains(c.RectangleToScreen(c.ClientRectangle)), c.Name);
                    return c;
                };
                Call(shown(cal.Controls["lb_NextMonth"]), "OnClick", EventArgs.Empty);
                // Two next-month clicks show the month two months ahead of today, where day 3 is
                // picked.
                Call(shown(cal.Controls["lb_NextMonth"]), "OnClick", EventArgs.Empty);
                Label day3 = cal.Controls.OfType<Label>().First(l => l.Text == "3");
                Call(shown(day3), "OnMouseClick", Left(3, 3));
                DateTime month = DateTime.Today.AddMonths(2);
                // The expected text is year, month and day joined by '-', with no zero padding.
                string expected = month.Year + "-" + month.Month + "-3";
                Assert.Equal(expected, d.Text);
                Assert.Equal(expected, picked);
                // Opened again, the close button closes it and leaves the text.
                Call(d, "OnMouseDown", Left(d.Width - 5, 5));
                // Both fields are read again because reopening may create a new calendar and
                // drop-down.
                cal = (SkinMonthCalendar)Field(d, typeof(SkinDateTimePicker), "_myCalendar");
                drop = (ToolStripDropDown)Field(d, typeof(SkinDateTimePicker), "_myDropDown");
                Assert.True(drop.Visible);
                Call(shown(cal.Controls["SetUpButton"]), "OnMouseDown", Left(5, 5));
                Assert.False(drop.Visible);
                Assert.Equal(expected, d.Text);
            }
        }

        [Fact]
        public void CalendarPlacesTheDaysOfEachMonthUnderTheirWeekday()
        {
            // The parameterless calendar shows 2010-2: the 1st is a Monday, and there are 28 days.
            SkinMonthCalendar cal = new SkinMonthCalendar();
            // Grid cells are labels "label0" upward. Going by the asserts, a day d sits in cell d
            // - 1 + the weekday of the 1st, with Sunday as 0: a Monday start puts day 1 in label1,
            // a Wednesday start puts it in label3. Filled cells carry their DateTime in Tag and
            // empty ones carry null.
            Func<int, Control> cell = i => cal.Controls["label" + i];
            Assert.Equal("", cell(0).Text);
            Assert.Equal("1", cell(1).Text);
            Assert.Equal(new DateTime(2010, 2, 28), cell(28).Tag);
            Assert.Equal("", cell(29).Text);
            Assert.Null(cell(29).Tag);
            // Next month: 2010-3 also starts on a Monday, and has 31 days.
            Call(cal, "lb_NextMonth_Click", cal, EventArgs.Empty);
            Assert.Equal("31", cell(31).Text);
            Assert.Equal("2010-3", cal.Controls["lbMonth"].Text);
            // A leap February: 2012-2-1 is a Wednesday, and the 29th exists.
            for (int i = 0; i < 23; i++)
            {
                Call(cal, "lb_NextMonth_Click", cal, EventArgs.Empty);
            }
            Assert.Equal("1", cell(3).Text);
            Assert.Equal("29", cell(31).Text);
        }

        [Fact]
        public void FileTransfersItemButtonsRaiseTheirEvents()
        {
            // ReadyReceive shows the save, save-to and refuse buttons; each one is pressed and
            // released at its centre in that order.
            SkinFileTransfersItem it = new SkinFileTransfersItem { Width = 300, Style = FileTransfersItemStyle.ReadyReceive };
            string raised = "";
            it.SaveButtonClick += (s, e) => raised += "save ";
            it.SaveToButtonClick += (s, e) => raised += "saveto ";
            it.RefuseButtonClick += (s, e) => raised += "refuse ";
            it.CancelButtonClick += (s, e) => raised += "cancel ";
            foreach (string rect in new[] { "GetSaveButtonRectangle", "GetSaveToButtonRectangle", "GetRefuseButtonRectangle" })
            {
                Rectangle r = (Rectangle)Call(it, rect);
                Call(it, "OnMouseDown", Left(r.X + r.Width / 2, r.Y + r.Height / 2));
                Call(it, "OnMouseUp", Left(r.X + r.Width / 2, r.Y + r.Height / 2));
            }
            // Send style shows the cancel button, and a release on it alone, with no press before
            // it, raises CancelButtonClick.
            it.Style = FileTransfersItemStyle.Send;
            Rectangle c = (Rectangle)Call(it, "GetCancelButtonRectangle");
            Call(it, "OnMouseUp", Left(c.X + 1, c.Y + 1));
            // A release outside every button raises nothing.
            Call(it, "OnMouseUp", Left(1, 1));
            // The concatenation proves both that each event fired once and the order in which they
            // fired.
            Assert.Equal("save saveto refuse cancel ", raised);
        }

        [Fact]
        public void HotKeyRegistersTriggersAndUnregisters()
        {
            WindowsStandInCollection.Folder();
            // Enabling registers Ctrl+F5; the private parentWindow then receives the hot-key
            // messages.
            SkinHotKey hk = new SkinHotKey { KeyModifier = M_Model.KeyModifiers.Ctrl, Key = Keys.F5 };
            HotKeyEventArgs got = null;
            hk.HotKeyTrigger += (s, e) => got = e;
            hk.Enabled = true;
            Assert.True(hk.IsRegistered);
            NativeWindow w = (NativeWindow)Field(hk, typeof(SkinHotKey), "parentWindow");
            // A message carrying a different id (Id + 1) must be ignored, leaving got null.
            Message m = Message.Create(hk.Handle, 0x0312, new IntPtr(hk.Id + 1), IntPtr.Zero);
            Call(w, "WndProc", m);
            Assert.Null(got);
            m = Message.Create(hk.Handle, 0x0312, new IntPtr(hk.Id), IntPtr.Zero);
            Call(w, "WndProc", m);
            Assert.Equal(Keys.F5, got.Key);
            Assert.Equal(M_Model.KeyModifiers.Ctrl, got.KeyModifier);
            // Mono's NativeWindow.DestroyHandle throws for a plain NativeWindow after the key is released.
            try { hk.Dispose(); } catch (InvalidCastException) { }
            Assert.False(hk.IsRegistered);
        }

        [Fact]
        public void ScrollBarMovesBySideButtonsTrackAndThumb()
        {
            SkinHScrollBar h = new SkinHScrollBar { Size = new Size(300, 17) };
            // A click is a press and release at height 8 on the 300 px bar; x 295 hits the right
            // side button and x 5 the left.
            Action<int> click = x => { Call(h, "OnMouseDown", Left(x, 8)); Call(h, "OnMouseUp", Left(x, 8)); };
            click(295);
            click(295);
            Assert.Equal(2, h.Value);
            click(5);
            Assert.Equal(1, h.Value);
            // x 250 is on the track to the right of the thumb, so the value jumps by 10, from 1 to
            // 11.
            click(250);
            Assert.Equal(11, h.Value);
            WLButton thumb = (WLButton)Field(Field(h, typeof(SkinScrollBarBase), "bar"), typeof(WLScrollBar), "WLScrollMiddleButton");
            int x0 = thumb.Bounds.X + 5;
            Call(h, "OnMouseDown", Left(x0, 8));
            // Dragging 94 px of 187 thumb positions over 101 values gives 94 x 100 / 187, about
            // 50.3, so 50 values on, from 11 to 61; the thumb moves exactly 94 px.
            Call(h, "OnMouseMove", Left(x0 + 94, 8));
            Call(h, "OnMouseUp", Left(x0 + 94, 8));
            // 94 px of 187 thumb positions for 101 values: 50 values on.
            Assert.Equal(61, h.Value);
            Assert.Equal(x0 - 5 + 94, thumb.Bounds.X);
        }

        [Fact]
        public void ScrollThumbSitsAtTheEndsForMinimumAndMaximum()
        {
            // With Maximum 1000, the thumb must touch each end of the track, 17 px in from either
            // edge, at the two extremes.
            SkinHScrollBar h = new SkinHScrollBar { Size = new Size(300, 17), Maximum = 1000 };
            WLButton thumb = (WLButton)Field(Field(h, typeof(SkinScrollBarBase), "bar"), typeof(WLScrollBar), "WLScrollMiddleButton");
            // Track: 16 px side buttons and 1 px spacing at each end.
            Assert.Equal(17, thumb.Bounds.Left);
            h.Value = 1000;
            Assert.Equal(300 - 17, thumb.Bounds.Right);
            h.Value = 500;
            int mid = thumb.Bounds.Left;
            // The window is loose because the midpoint depends on rounding and on the thumb's
            // width.
            Assert.InRange(mid, 17 + 90, 17 + 96);
        }

        [Fact]
        public void ScrollThumbMovesWithTheBarInItsOwner()
        {
            // A vertical bar moved down in its owner, its length kept: the track and the thumb move with it.
            WLScrollBar v = new WLScrollBar(new Control(), Orientation.Vertical) { Bounds = new Rectangle(0, 0, 17, 300) };
            WLButton thumb = (WLButton)Field(v, typeof(WLScrollBar), "WLScrollMiddleButton");
            // The thumb starts 17 px below the bar's top, past the side button and the spacing.
            Assert.Equal(17, thumb.Bounds.Top);
            v.Bounds = new Rectangle(0, 40, 17, 300);
            // Moving the bar 40 px down in its owner moves the thumb by the same 40 px.
            Assert.Equal(40 + 17, thumb.Bounds.Top);
        }

        [Fact]
        public void PointAndValueMappingRoundTrips()
        {
            // Each pair is (points, values). Where points are at least values, each value owns a
            // contiguous band of points and the bands cover every point. Otherwise a point maps
            // back within values / (points - 1) of v, for example 1001 / 49 = 20; for a single
            // point the divisor is clamped to 1.
            foreach (int[] pv in new[] { new[] { 188, 101 }, new[] { 50, 1001 }, new[] { 7, 7 }, new[] { 1, 5 } })
            {
                // A fresh presenter per pair, so no counts carry over.
                CutePointAndValuePresenter cpv = new CutePointAndValuePresenter();
                cpv.SetPointAndValueCount(pv[0], pv[1]);
                int next = 0;
                for (int v = 0; v < pv[1]; v++)
                {
                    int start, end, back;
                    cpv.GetPointIndexFromValueIndex(v, out start, out end);
                    cpv.GetExactValueIndexFromPointIndex(start, out back);
                    if (pv[0] >= pv[1])
                    {
                        // Each value owns its own band of points, the bands in order and without gaps.
                        Assert.Equal(next, start);
                        Assert.Equal(v, back);
                        next = end + 1;
                    }
                    else
                    {
                        // More values than points: the nearest point maps to a value near v.
                        Assert.InRange(back, v - pv[1] / Math.Max(1, pv[0] - 1), v + pv[1] / Math.Max(1, pv[0] - 1));
                    }
                }
                if (pv[0] >= pv[1])
                {
                    // The last band must end on the final point, so next equals the point count.
                    Assert.Equal(pv[0], next);
                }
            }
        }

        [Fact]
        public void CloneCopiesTheTabPage()
        {
            TabPage p = new TabPage("First") { ImageIndex = 1, ToolTipText = "tip", Tag = "t", Name = "p1" };
            // Tested on a separate page because a TabPage's ImageKey and ImageIndex are mutually
            // exclusive: setting one resets the other.
            TabPage keyed = new TabPage("Keyed") { ImageKey = "green" };
            TabPage c = p.Clone(), k = keyed.Clone();
            Assert.Equal("First", c.Text);
            Assert.Equal(1, c.ImageIndex);
            Assert.Equal("tip", c.ToolTipText);
            // The Tag is expected to be the same object, not a copy.
            Assert.Same(p.Tag, c.Tag);
            Assert.Equal("green", k.ImageKey);
        }
    }
}
