/*
 * Exercises SkinListView painting and SkinChatRichTextBox text, link, paste, drag-and-drop and
 * message-content handling under Mono's X11 WinForms driver. Most tests put a control on a shown
 * form from Show so it has a handle, then call protected handlers through Call or read back
 * selection colour and font. The paste test goes through the real X server with XKey, on Mono's
 * own display connection, so the keystrokes arrive as if typed. ClosingMessageBoxes runs an action
 * under a timer that closes any message box and collects its text, so error dialogs cannot block a
 * test. The xUnit collection attribute keeps these tests from running in parallel with other
 * classes in the same collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinControl;
using CCWin.SkinControl.Internals;
using Xunit;
using static Tests.Reflect;

namespace Tests
{
    /// <summary>
    /// SkinListView and SkinChatRichTextBox (part 001, issue 9).
    /// </summary>
    [Collection("Windows stand-in")]
    public class CCWinChatTests
    {
        /// <summary>
        /// Hosts the controls on a 500x300 form, shows it and pumps messages once, so handles exist
        /// and the first layout is done before a test reads state; the caller disposes the form.
        /// </summary>
        static Form Show(params Control[] controls)
        {
            Form f = new Form { ClientSize = new Size(500, 300) };
            f.Controls.AddRange(controls);
            f.Show();
            Application.DoEvents();
            return f;
        }

        static SkinListView List()
        {
            // Columns are 120, 80 and 100 wide, so column 1 spans x 120 to 200 and the three
            // columns end together at x 300, the figures the header and cell tests rely on.
            SkinListView lv = new SkinListView { View = View.Details, FullRowSelect = true, Size = new Size(420, 200) };
            lv.Columns.Add("Name", 120);
            lv.Columns.Add("Qty", 80);
            lv.Columns.Add("Price", 100);
            for (int i = 0; i < 4; i++)
            {
                lv.Items.Add(new ListViewItem(new[] { "item" + i, i.ToString(), "0.00" }));
            }
            return lv;
        }

        /// <summary>
        /// Runs the action while every message box that it opens is closed; returns their texts.
        /// </summary>
        static List<string> ClosingMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks through the message loop, so it only fires while the action
            // pumps messages, for instance inside a modal message box's own loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The matching forms are copied with ToList before any is closed, because closing
                // a form changes Application.OpenForms while it would still be enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Each entry is the box's child control texts followed by its caption, joined
                    // with spaces.
                    texts.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text).Concat(new[] { f.Text })));
                    f.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing in finally stops the timer even when the action throws, so it cannot
                // close boxes opened by later tests.
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// The struct is padded to 192 bytes because XSendEvent reads a whole XEvent union, which
        /// is larger than the key fields declared here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 192)]
        struct XKeyEvent
        {
            public int type;
            public IntPtr serial;
            public int send_event;
            public IntPtr display, window, root, subwindow, time;
            public int x, y, x_root, y_root;
            public uint state, keycode;
            public int same_screen;
        }

        [DllImport("libX11.so.6")]
        static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XKeyEvent e);

        [DllImport("libX11.so.6")]
        static extern uint XKeysymToKeycode(IntPtr display, IntPtr keysym);

        [DllImport("libX11.so.6")]
        static extern int XFlush(IntPtr display);

        /// <summary>
        /// Sends an X key press (type 2) or release (3) to the window through the X server, as a
        /// keyboard does, on Mono's own X connection, and lets the form handle it.
        /// </summary>
        static void XKey(Control target, int type, int keysym, uint state)
        {
            // Reads Mono's private static display handle from XplatUIX11, so the event goes out on
            // the same X connection that the WinForms driver reads.
            IntPtr display = (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            // The keysym is turned into a keycode by the server's current mapping; the X and Y
            // coordinates stay zero.
            XKeyEvent e = new XKeyEvent { type = type, display = display, window = target.Handle, keycode = XKeysymToKeycode(display, (IntPtr)keysym), state = state, same_screen = 1 };
            // The event mask is chosen to match the type: one mask for a press, another for a
            // release.
            XSendEvent(display, target.Handle, true, (IntPtr)(type == 2 ? 1 : 2), ref e);
            // Sends the buffered request to the server now instead of leaving it in the client's
            // output buffer.
            XFlush(display);
            // About 100 ms of short sleeps and message pumping gives the server time to deliver
            // the event back and the form time to handle it.
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(10);
                Application.DoEvents();
            }
        }

        [Fact]
        public void ListViewPaintsRowsInTurnAndTheSelectionInItsColour()
        {
            SkinListView lv = List();
            lv.RowBackColor1 = Color.White;
            lv.RowBackColor2 = Color.Pink;
            lv.SelectedColor = Color.Green;
            using (Form f = Show(lv))
            using (Bitmap bmp = new Bitmap(420, 200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The cell covers x 130 to 210 and y 20 to 36; the pixel at (200, 22) lies inside
                // it, and the test expects row index 1 to take RowBackColor2.
                Rectangle cell = new Rectangle(130, 20, 80, 16);
                Call(lv, "OnDrawSubItem", new DrawListViewSubItemEventArgs(g, cell, lv.Items[1], lv.Items[1].SubItems[1], 1, 1, lv.Columns[1], 0));
                Assert.Equal(Color.Pink.ToArgb(), bmp.GetPixel(200, 22).ToArgb());
                cell.Y = 40;
                // Same cell moved to y 40 to 56 for row 2 with the Selected state; the pixel at
                // (170, 50) falls inside it.
                Call(lv, "OnDrawSubItem", new DrawListViewSubItemEventArgs(g, cell, lv.Items[2], lv.Items[2].SubItems[1], 2, 1, lv.Columns[1], ListViewItemStates.Selected));
                Color selected = bmp.GetPixel(170, 50);
                // Only a mostly-green colour is required, not exact Green, so shading of the
                // selection fill still passes.
                Assert.True(selected.G > 100 && selected.R < 100 && selected.B < 100, selected.ToString());
                Call(lv, "OnDrawColumnHeader", new DrawListViewColumnHeaderEventArgs(g, new Rectangle(0, 100, 120, 20), 0, lv.Columns[0], ListViewItemStates.Default, Color.Black, Color.White, lv.Font));
                Color head = bmp.GetPixel(60, 111);
                // The header is painted at y 100 to 120; its middle pixel must be within 40 of
                // HeadColor in blue and red.
                Assert.True(Math.Abs(head.B - lv.HeadColor.B) < 40 && Math.Abs(head.R - lv.HeadColor.R) < 40, head.ToString());
            }
        }

        [Fact]
        public void HeaderFillerStartsAfterTheLastShownColumnWhenColumnsAreReordered()
        {
            SkinListView lv = List();
            lv.AllowColumnReorder = true;
            // After the move, Price is drawn first at 0 to 100 and Qty last at 220 to 300. The
            // filler must start at 300, the right edge of the last shown column, not at Price's
            // edge, although Price is last in collection order.
            lv.Columns[2].DisplayIndex = 0;
            using (Form f = Show(lv))
            {
                Rectangle filler = (Rectangle)Call(lv, "GetTotalHeaderRect");
                Assert.Equal(300, filler.Left);
                Assert.True(filler.Right > filler.Left);
            }
        }

        [Fact]
        public void AppendRichTextKeepsFontAndColourOfEachPiece()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            using (Form f = Show(box))
            using (Font bold = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                box.AppendRichText("Hello ", bold, Color.Red);
                // A null font is passed for the second piece, so only its colour is checked below.
                box.AppendRichText("world", null, Color.Blue);
                Assert.Equal("Hello world", box.Text);
                // Characters 0 to 5 are "Hello"; characters 6 to 11 are "world".
                box.Select(0, 5);
                Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
                Assert.True(box.SelectionFont.Bold);
                box.Select(6, 5);
                Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void InsertedLinkReadsBackAsLinkPlainOrMixed()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            using (Form f = Show(box))
            {
                box.AppendText("see ");
                // "see " is 4 characters long, so the link "site" takes positions 4 to 8 and the
                // caret ends right after it, at 8.
                box.InsertLink("site", 4);
                Assert.Equal(8, box.SelectionStart);
                box.AppendText(" now");
                Assert.Equal("see site now", box.Text);
                // GetSelectionLink gives 1 when the whole selection is link text, 0 when none of
                // it is, and -1 for a mix; characters 2 to 6 span "e si".
                box.Select(4, 4);
                Assert.Equal(1, box.GetSelectionLink());
                box.Select(0, 3);
                Assert.Equal(0, box.GetSelectionLink());
                box.Select(2, 4);
                Assert.Equal(-1, box.GetSelectionLink());
                // 99 is past the end of the 12-character text.
                Assert.Throws<ArgumentOutOfRangeException>(() => box.InsertLink("x", 99));
            }
        }

        [Fact]
        public void CtrlVPastesClipboardText()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            using (Form f = Show(box))
            {
                box.AppendText("a");
                Clipboard.SetText("pasted");
                f.Activate();
                box.Focus();
                // Puts the caret after "a" with nothing selected, so the paste is inserted rather
                // than replacing text.
                box.Select(1, 0);
                Application.DoEvents();
                XKey(box, 2, 0xFFE3, 0); // Control_L
                // State 4 marks Control as held for the v press and release, as the keyboard would
                // report it.
                XKey(box, 2, 'v', 4);
                XKey(box, 3, 'v', 4);
                XKey(box, 3, 0xFFE3, 4);
                Assert.Equal("apasted", box.Text);
            }
        }

        [Fact]
        public void DroppedFilesRaiseFileOrFolderDragDrop()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { AllowDrop = true };
            string[] got = null;
            box.FileOrFolderDragDrop += files => got = files;
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { "/tmp/a.txt", "/tmp" });
            // The arguments are data, key state, x, y, allowed effects and current effect;
            // OnDragEnter has to set Copy when the data carries files.
            DragEventArgs enter = new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.None);
            Call(box, "OnDragEnter", enter);
            Assert.Equal(DragDropEffects.Copy, enter.Effect);
            Call(box, "OnDragDrop", new DragEventArgs(data, 0, 10, 10, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Equal(new[] { "/tmp/a.txt", "/tmp" }, got);

            got = null;
            // Plain text with no file list is refused on enter, and dropping it does not raise the
            // event.
            DataObject text = new DataObject(DataFormats.Text, "words");
            DragEventArgs textEnter = new DragEventArgs(text, 0, 10, 10, DragDropEffects.All, DragDropEffects.Copy);
            Call(box, "OnDragEnter", textEnter);
            Assert.Equal(DragDropEffects.None, textEnter.Effect);
            Call(box, "OnDragDrop", new DragEventArgs(text, 0, 10, 10, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Null(got);
        }

        [Fact]
        public void WithoutTheRichEditOleInterfaceThereAreNoObjectsAndInsertingFails()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox();
            using (Form f = Show(box))
            {
                // Without the rich edit OLE interface there is no object list, and inserting an
                // object throws, yet plain text, GetContent and Clear still work.
                ControlHost host = new ControlHost(box);
                Assert.Empty(host.GetPosistionList());
                Assert.Throws<NotSupportedException>(() => host.InsertREObjectService(new GifBox(), 0, 10000));
                box.AppendText("abc");
                ChatBoxContent content = box.GetContent();
                Assert.Equal("abc", content.Text);
                Assert.Empty(content.PicturePositions);
                box.Clear();
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void ContentKeepsEmotionsAndPicturesByPositionApart()
        {
            using (Bitmap image = new Bitmap(4, 4))
            {
                // U+FFFC marks object slots at positions 1 and 3; both dictionaries stay null
                // until something is added.
                ChatBoxContent content = new ChatBoxContent("a\uFFFCb\uFFFC", null, Color.Black);
                Assert.Null(content.EmotionDictionary);
                Assert.Null(content.ForeignImageDictionary);
                content.AddEmotion(1, 7);
                // A second emotion at the same position replaces the first, so one entry remains
                // and it holds 8.
                content.AddEmotion(1, 8);
                content.AddForeignImage(3, image);
                Assert.Equal(8u, content.EmotionDictionary[1]);
                Assert.Single(content.EmotionDictionary);
                Assert.Same(image, content.ForeignImageDictionary[3]);
                // Foreign images are kept by position only; they do not show up in
                // PicturePositions.
                Assert.Empty(content.PicturePositions);
            }
        }

        [Fact]
        public void AppendedMessageTextTakesItsColourAfterEarlierText()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            using (Form f = Show(box))
            {
                box.AppendText("one ");
                // "one " takes 4 characters, so the appended "two" occupies 4 to 7 and must be
                // green, while the earlier "one" keeps its own colour.
                box.AppendChatBoxContent(new ChatBoxContent("two", null, Color.Green));
                Assert.Equal("one two", box.Text);
                box.Select(4, 3);
                Assert.Equal(Color.Green.ToArgb(), box.SelectionColor.ToArgb());
                box.Select(0, 3);
                Assert.NotEqual(Color.Green.ToArgb(), box.SelectionColor.ToArgb());
            }
        }

        [Fact]
        public void MessageWithPicturesAndNoEmotionsDropsItsPlaceholdersAndInsertsThePictures()
        {
            SkinChatRichTextBox box = new SkinChatRichTextBox { Size = new Size(300, 200) };
            using (Form f = Show(box))
            using (Bitmap image = new Bitmap(4, 4))
            {
                ChatBoxContent content = new ChatBoxContent("a\uFFFCb\uFFFC", null, Color.Black);
                // The images sit at the two placeholder positions, 1 and 3.
                content.AddForeignImage(1, image);
                content.AddForeignImage(3, image);
                // Here the pictures stop at ControlHost (no rich edit OLE interface): each shows its error.
                List<string> errors = ClosingMessageBoxes(() => box.AppendChatBoxContent(content));
                // Both placeholders are removed, leaving "ab", and one error box is collected for
                // each picture.
                Assert.Equal("ab", box.Text);
                Assert.Equal(2, errors.Count);
            }
        }
    }
}
