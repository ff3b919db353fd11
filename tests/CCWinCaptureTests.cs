using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 001, capture and image tools: FrmCapture, FrmOut, ImageProcessBox, GifBox, NCPanel, PassKey
    /// and RollingBarPainter, then the selection box's hit-test and resizing rules.
    /// </summary>
    [Collection("Windows stand-in")]
    public class CCWinCaptureTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Any | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null)
                {
                    return m.Invoke(o, args);
                }
            }
            throw new MissingMethodException(name);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        static MouseEventArgs Mouse(MouseButtons b, int x, int y)
        {
            return new MouseEventArgs(b, b == MouseButtons.None ? 0 : 1, x, y, 0);
        }

        /// <summary>Hover (the hit test sets the cursor), press, a 1 px step, the move, release.</summary>
        static void Drag(Control c, int x1, int y1, int x2, int y2)
        {
            Call(c, "OnMouseMove", Mouse(MouseButtons.None, x1, y1));
            Call(c, "OnMouseDown", Mouse(MouseButtons.Left, x1, y1));
            Call(c, "OnMouseMove", Mouse(MouseButtons.Left, x1 + Math.Sign(x2 - x1), y1 + Math.Sign(y2 - y1)));
            Call(c, "OnMouseMove", Mouse(MouseButtons.Left, x2, y2));
            Call(c, "OnMouseUp", Mouse(MouseButtons.Left, x2, y2));
        }

        static void Click(Control c)
        {
            Call(c, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action while each save dialog that it opens (Mono's own) is answered with the file type at
        /// that 1-based index and the file name; returns how many opened.
        /// </summary>
        internal static int AnsweringSaveDialogs(int type, string file, Action action)
        {
            int opened = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name == "DialogForm").ToList())
                    {
                        FileDialog d = Field<FileDialog>(f, "owner");
                        Func<string, ComboBox> box = name => (ComboBox)typeof(FileDialog).GetField(name, Any).GetValue(d);
                        box("fileTypeComboBox").SelectedIndex = type - 1;
                        box("fileNameComboBox").Text = file;
                        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(d, new object[] { null, EventArgs.Empty });
                        opened++;
                    }
                };
                timer.Start();
                action();
            }
            return opened;
        }

        /// <summary>A shown FrmCapture after its first press (the hook's), with the selection dragged.</summary>
        static FrmCapture Capture(RichTextBox notes, out ImageProcessBox box)
        {
            WindowsStandInCollection.Folder();
            FrmCapture f = notes == null ? new FrmCapture() : new FrmCapture(notes);
            f.Show();
            Application.DoEvents();
            Assert.False(f.Enabled);
            Call(Field<MouseHook>(f, "mouseHook"), "MouseHookProc", 0, new IntPtr(0x201), IntPtr.Zero);
            Assert.True(f.Enabled);
            box = Field<ImageProcessBox>(f, "imageBox");
            Drag(box, 100, 80, 300, 200);
            Assert.Equal(new Rectangle(100, 80, 201, 121), box.SelectedRectangle);
            return f;
        }

        /// <summary>A box over a 320x240 image in a shown form, with 100,100 - 200,180 selected.</summary>
        static ImageProcessBox Box(out Bitmap image)
        {
            image = new Bitmap(320, 240);
            for (int x = 0; x < 320; x += 4)
            {
                for (int y = 0; y < 240; y += 4)
                {
                    image.SetPixel(x, y, Color.FromArgb(x % 256, y, 7));
                }
            }
            ImageProcessBox box = new ImageProcessBox { BaseImage = image };
            Form f = new Form { ClientSize = new Size(320, 240) };
            f.Controls.Add(box);
            f.Show();
            Application.DoEvents();
            Drag(box, 100, 100, 200, 180);
            return box;
        }

        [Fact]
        public void CaptureDrawsAWideRectangleUndoesItAndConfirmsToTheClipboard()
        {
            ImageProcessBox box;
            FrmCapture f = Capture(new RichTextBox(), out box);
            Assert.True(Field<Panel>(f, "toolbarPanel").Visible);
            Click(Field<ToolButton>(f, "rectangleButton"));
            Assert.True(Field<Panel>(f, "optionsPanel").Visible);
            Click(Field<ToolButton>(f, "largeSizeButton"));
            Drag(box, 150, 120, 250, 170);
            // The drawing press leaves the selection where it is; the 5 px red outline starts at 50,40.
            Assert.Equal(new Rectangle(100, 80, 201, 121), box.SelectedRectangle);
            Assert.Equal(Color.Red.ToArgb(), f.BmpLayerCurrent.GetPixel(50, 60).ToArgb());
            Click(Field<ToolButton>(f, "toolUndo"));
            Assert.Equal(box.GetResultBmp().GetPixel(50, 60), f.BmpLayerCurrent.GetPixel(50, 60));
            Click(Field<ToolButton>(f, "toolDone"));
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal(new Size(201, 121), f.BmpLayerCurrent.Size);
            Assert.True(Clipboard.ContainsImage());
        }

        [Fact]
        public void CaptureSavesTheSelectionAsTheChosenFileType()
        {
            ImageProcessBox box;
            FrmCapture f = Capture(null, out box);
            string file = Path.Combine(WindowsStandInCollection.Folder(), "shot");
            Assert.Equal(1, AnsweringSaveDialogs(1, file, () => Click(Field<ToolButton>(f, "toolSave"))));
            Assert.Equal(DialogResult.OK, f.DialogResult);
            using (Image saved = Image.FromFile(file + ".jpg"))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                Assert.Equal(new Size(201, 121), saved.Size);
            }
        }

        [Fact]
        public void CapturePinOpensFrmOutWithTheSelection()
        {
            ImageProcessBox box;
            FrmCapture f = Capture(null, out box);
            Click(Field<ToolButton>(f, "toolPin"));
            Assert.Equal(DialogResult.Cancel, f.DialogResult);
            FrmOut o = Application.OpenForms.OfType<FrmOut>().Last();
            Assert.Equal(new Size(201, 121), o.Bmp.Size);
            o.Close();
        }

        [Fact]
        public void FrmOutZoomsMovesResizesCopiesAndClosesOnRightClick()
        {
            FrmOut o = new FrmOut(new Bitmap(200, 100));
            o.Show();
            Application.DoEvents();
            Assert.Equal(new Size(202, 102), o.Size);
            Call(o, "OnMouseEnter", EventArgs.Empty);
            Call(o, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
            Assert.Equal(new Size(222, 112), o.Size);
            int left = o.Left;
            Call(o, "OnKeyPress", new KeyPressEventArgs('d'));
            Call(o, "OnKeyPress", new KeyPressEventArgs('h'));
            Assert.Equal(left + 1, o.Left);
            Assert.Equal(223, o.Width);
            // The menu entries do what their captions say: copy opens no dialog, save all writes the whole bitmap.
            string dir = WindowsStandInCollection.Folder();
            Func<string, int> pick = caption => AnsweringSaveDialogs(2, Path.Combine(dir, "all"),
                () => Field<ContextMenuStrip>(o, "MouseMenu").Items.Cast<ToolStripItem>().First(i => i.Text == caption).PerformClick());
            Assert.Equal(0, pick("复制(&C)"));
            Assert.True(Clipboard.ContainsImage());
            Assert.Equal(1, pick("全部保存"));
            using (Image saved = Image.FromFile(Path.Combine(dir, "all.jpg")))
            {
                Assert.Equal(new Size(200, 100), saved.Size);
            }
            // Over the close box a right click leaves the window to its context menu.
            Call(o, "OnMouseMove", Mouse(MouseButtons.None, o.Width - 5, 5));
            Call(o, "OnMouseClick", Mouse(MouseButtons.Right, o.Width - 5, 5));
            Assert.False(o.IsDisposed);
            // Elsewhere, even over a save button, it only closes the window.
            Application.DoEvents();
            Rectangle save = Field<Rectangle>(o, "saveButtonRect");
            Assert.False(save.IsEmpty);
            Call(o, "OnMouseMove", Mouse(MouseButtons.None, save.X + 2, save.Y + 2));
            Assert.Equal(0, AnsweringSaveDialogs(2, Path.Combine(dir, "view"), () => Call(o, "OnMouseClick", Mouse(MouseButtons.Right, save.X + 2, save.Y + 2))));
            Assert.True(o.IsDisposed);
        }

        [Fact]
        public void ImageProcessBoxSelectionCropsTheImage()
        {
            Bitmap image;
            ImageProcessBox box = Box(out image);
            Assert.True(box.IsDrawed);
            Assert.Equal(new Rectangle(100, 100, 101, 81), box.SelectedRectangle);
            Bitmap result = box.GetResultBmp();
            Assert.Equal(new Size(101, 81), result.Size);
            Assert.Equal(image.GetPixel(100, 100), result.GetPixel(0, 0));
            Assert.Equal(image.GetPixel(200, 180), result.GetPixel(100, 80));
        }

        [Fact]
        public void GifBoxShowsTheNextFrameInTime()
        {
            // Two 4x4 frames, red then blue, 0.1 s each.
            Image gif = Image.FromStream(new MemoryStream(Convert.FromBase64String(
                "R0lGODlhBAAEAPAAAP8AAAAAACH5BAAKAAAAIf8LTkVUU0NBUEUyLjADAQAAACwAAAAABAAEAAACBISPCQUAIfkEAAoAAAAsAAAAAAQABACAAAD/AAAAAgSEjwkFADs=")));
            GifBox g = new GifBox { Size = new Size(40, 40) };
            g.Image = gif;
            Func<Color> paint = () =>
            {
                using (Bitmap b = new Bitmap(40, 40))
                {
                    using (Graphics gr = Graphics.FromImage(b))
                    {
                        Call(g, "OnPaint", new PaintEventArgs(gr, new Rectangle(0, 0, 40, 40)));
                    }
                    return b.GetPixel(20, 20);
                }
            };
            // Both frames show, one after the other, in the centred 4x4 image.
            var seen = new System.Collections.Generic.HashSet<int>();
            for (DateTime end = DateTime.Now.AddSeconds(3); seen.Count < 2 && DateTime.Now < end; Thread.Sleep(20))
            {
                seen.Add(paint().ToArgb());
            }
            Assert.Equal(new[] { Color.Blue.ToArgb(), Color.Red.ToArgb() }, seen.OrderBy(c => c));
            g.Dispose();
            // A box disposed before it was ever shown lets the next box animate the same picture.
            GifBox shown = new GifBox { Size = new Size(40, 40) };
            int invalidated = 0;
            shown.Invalidated += (s, e) => Interlocked.Increment(ref invalidated);
            using (Form f = new Form())
            {
                f.Controls.Add(shown);
                f.Show();
                shown.Image = gif;
                Application.DoEvents();
                invalidated = 0;
                for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
                Assert.True(invalidated > 3, invalidated.ToString());
            }
        }

        [Fact]
        public void GifBoxFitsAPictureWiderAndProportionallyTallerThanItself()
        {
            using (Bitmap tall = new Bitmap(200, 400))
            using (Bitmap b = new Bitmap(100, 100))
            using (Graphics gr = Graphics.FromImage(b))
            {
                using (Graphics t = Graphics.FromImage(tall))
                {
                    t.Clear(Color.Red);
                }
                GifBox g = new GifBox { Size = new Size(100, 50), Image = tall };
                Call(g, "OnPaint", new PaintEventArgs(gr, new Rectangle(0, 0, 100, 100)));
                // Scaled to the height: 25x50.
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(12, 25).ToArgb());
                Assert.Equal(0, b.GetPixel(60, 25).A);
                Assert.Equal(0, b.GetPixel(12, 75).A);
            }
        }

        [Fact]
        public void NCPanelPaintsARoundedFrameOfBorderWidth()
        {
            NCPanel p = new NCPanel { Bounds = new Rectangle(20, 20, 120, 80), BackColor = Color.OrangeRed, BorderWidth = 6, Radius = 12 };
            Form f = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, TopMost = true,
                Bounds = new Rectangle(500, 300, 160, 120), BackColor = Color.FromArgb(176, 196, 222) };
            f.Controls.Add(p);
            f.Show();
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(new Size(108, 68), p.ClientSize);
            using (Bitmap screen = new Bitmap(120, 80))
            {
                using (Graphics g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(520, 320, 0, 0, screen.Size);
                }
                Assert.Equal(Color.OrangeRed.ToArgb(), screen.GetPixel(3, 40).ToArgb());
                Assert.Equal(f.BackColor.ToArgb(), screen.GetPixel(1, 1).ToArgb());
            }
            f.Close();
        }

        [Fact]
        public void PassKeyTypesWithShiftAndCapsLockAndClosesOnEnter()
        {
            TextBox text = new TextBox();
            PassKey k = new PassKey(0, 0, text);
            k.Show();
            SkinButton caps = Field<SkinButton>(k, "btnCapsLock");
            Image capsUp = caps.NormlBack;
            // A SkinButton raises its Click on the left press.
            Action<string> press = key => Call(k.Controls.OfType<SkinButton>().First(b => b.Text == key), "OnMouseDown", Mouse(MouseButtons.Left, 5, 5));
            foreach (string key in new[] { "h", "Shift", "!", "A", "Shift", "Caps", "B", "Caps", "c", "1", "Back" })
            {
                press(key);
                if (key == "B")
                {
                    Assert.Same(caps.DownBack, caps.NormlBack);
                }
            }
            Assert.Equal("h!ABc", text.Text);
            Assert.Same(capsUp, caps.NormlBack);
            press("Enter");
            Assert.True(k.IsDisposed);
        }

        [Fact]
        public void RollingBarPainterDrawsSpokesArcAndRing()
        {
            using (Bitmap b = new Bitmap(300, 100))
            using (Graphics g = Graphics.FromImage(b))
            {
                RollingBarPainter.RenderDefault(g, new Rectangle(0, 0, 100, 100), Color.White, 0f, 20, 80, 4, 5f,
                    new[] { Color.Red, Color.Lime, Color.Blue, Color.Black });
                RollingBarPainter.RenderChromeOneQuarter(g, new Rectangle(100, 0, 100, 100), Color.White, 0f, 60, Color.Blue);
                RollingBarPainter.RenderDiamondRing(g, new Rectangle(200, 0, 100, 100), Color.White, 90f, 60, Color.Navy, Color.Red);
                // Spoke 0 points right, spoke 1 down; the arc runs 0..120 degrees; the dot sits at 90 degrees.
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(75, 50).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), b.GetPixel(50, 75).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(25, 50).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(150, 80).ToArgb());
                Assert.Equal(Color.White.ToArgb(), b.GetPixel(150, 20).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(250, 80).ToArgb());
                Assert.Throws<ArgumentException>(() => RollingBarPainter.RenderDefault(g, new Rectangle(0, 0, 100, 100), Color.White, 0f, 20, 80, 5, 5f,
                    new[] { Color.Red, Color.Lime, Color.Blue, Color.Black }));
            }
        }

        [Fact]
        public void SelectionHitTestFindsHandlesEdgesAndInside()
        {
            Bitmap image;
            ImageProcessBox box = Box(out image);
            var cases = new[]
            {
                Tuple.Create(100, 100, "LeftTop", Cursors.SizeNWSE), Tuple.Create(200, 180, "RightBottom", Cursors.SizeNWSE),
                Tuple.Create(97, 183, "LeftBottom", Cursors.SizeNESW), Tuple.Create(203, 97, "RightTop", Cursors.SizeNESW),
                Tuple.Create(104, 140, "Left", Cursors.SizeWE), Tuple.Create(196, 140, "Right", Cursors.SizeWE),
                Tuple.Create(150, 96, "Top", Cursors.SizeNS), Tuple.Create(150, 177, "Bottom", Cursors.SizeNS),
                Tuple.Create(150, 140, "Inside", Cursors.SizeAll), Tuple.Create(110, 140, "OutSide", Cursors.Default),
                Tuple.Create(300, 40, "OutSide", Cursors.Default),
            };
            foreach (var c in cases)
            {
                object type = Call(box, "GetMousePositonType", new Point(c.Item1, c.Item2));
                Assert.Equal(c.Item3, type.ToString());
                Assert.Equal(c.Item4, box.Cursor);
            }
        }

        [Fact]
        public void SelectionResizesFromTheOppositeAnchorAndMovesWithinTheImage()
        {
            Bitmap image;
            ImageProcessBox box = Box(out image);
            Drag(box, 100, 100, 90, 95);
            Assert.Equal(new Rectangle(90, 95, 111, 86), box.SelectedRectangle);
            // An edge changes one side only.
            Drag(box, 150, 95, 150, 60);
            Assert.Equal(new Rectangle(90, 60, 111, 121), box.SelectedRectangle);
            Drag(box, 200, 120, 240, 150);
            Assert.Equal(new Rectangle(90, 60, 151, 121), box.SelectedRectangle);
            // Dragging inside moves it, stopping at the image's edge.
            Drag(box, 160, 120, 180, 130);
            Assert.Equal(new Rectangle(110, 70, 151, 121), box.SelectedRectangle);
            Drag(box, 160, 120, 20, 130);
            Assert.Equal(new Rectangle(0, 80, 151, 121), box.SelectedRectangle);
            // A drag past the opposite corner flips it; one under 4 px across clears the selection.
            Drag(box, 75, 200, 75, 70);
            Assert.Equal(new Rectangle(0, 70, 151, 11), box.SelectedRectangle);
            Drag(box, 75, 80, 75, 72);
            Assert.False(box.IsDrawed);
        }
    }
}
