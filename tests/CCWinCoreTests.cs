using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CCWin;
using CCWin.Imaging;
using CCWin.SkinClass;
using Xunit;
using static Tests.Reflect;

namespace Tests
{
    [Collection("Windows stand-in")]
    public class CCWinCoreTests
    {
        static Bitmap Solid(int w, int h, Color c)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(c);
            }
            return b;
        }

        /// <summary>Shows the message box without a modal loop: the dialog clicks one of its own buttons.</summary>
        class ClickingBox : MessageBoxForm
        {
            public Func<MessageBoxForm, IButtonControl> Pick;
            public List<string> Buttons = new List<string>();

            protected override DialogResult DoShowDialog(IWin32Window owner)
            {
                Show();
                Application.DoEvents();
                Buttons.AddRange(Controls.OfType<Button>().Select(b => b.Text + "@" + b.Left));
                Pick(this).PerformClick();
                return DialogResult;
            }
        }

        static DialogResult ShowBox(MessageBoxButtons buttons, MessageBoxDefaultButton def, Func<MessageBoxForm, IButtonControl> pick, out ClickingBox box)
        {
            box = new ClickingBox { Pick = pick };
            return box.ShowMessageBoxDialog(new MessageBoxArgs { Caption = "Cap", Text = "Line one\nLine two", Icon = SystemIcons.Information, Buttons = buttons, DefaultButton = def });
        }

        [Fact]
        public void MessageBoxReturnsTheClickedButtonsResult()
        {
            ClickingBox box;
            DialogResult r = ShowBox(MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button1, f => (IButtonControl)f.Controls.OfType<Button>().First(b => b.Text == CaptionLangInfo.No), out box);
            Assert.Equal(DialogResult.No, r);
            Assert.Equal(3, box.Buttons.Count);
        }

        [Fact]
        public void MessageBoxEnterAndEscapeFollowDefaultAndLastButton()
        {
            ClickingBox box;
            // Enter clicks the focused button, so the default button must hold the focus.
            Assert.Equal(DialogResult.Retry, ShowBox(MessageBoxButtons.AbortRetryIgnore, MessageBoxDefaultButton.Button2, f => (IButtonControl)f.ActiveControl, out box));
            Assert.Equal(DialogResult.Ignore, ShowBox(MessageBoxButtons.AbortRetryIgnore, MessageBoxDefaultButton.Button2, f => f.CancelButton, out box));
            // A default button past the button count leaves no accept button.
            Assert.Equal(DialogResult.Cancel, ShowBox(MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button3, f => { Assert.Null(f.AcceptButton); return f.CancelButton; }, out box));
        }

        [Fact]
        public void MessageBoxCentresItsButtonsAndPaintsItsText()
        {
            ClickingBox box;
            ShowBox(MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1, f =>
            {
                // The paint handler is wired by InitializeComponent: it draws the text in the form's colour.
                using (Bitmap bmp = new Bitmap(f.Width, f.Height))
                {
                    f.DrawToBitmap(bmp, new Rectangle(0, 0, f.Width, f.Height));
                    Rectangle text = (Rectangle)typeof(MessageBoxForm).GetProperty("MessageRect", Any).GetValue(f, null);
                    bool dark = false;
                    for (int x = text.Left; x < text.Right && !dark; x++)
                        for (int y = text.Top; y < text.Bottom && !dark; y++)
                            dark = bmp.GetPixel(x, y).GetBrightness() < 0.3f;
                    Assert.True(dark);
                }
                return (IButtonControl)f.ActiveControl;
            }, out box);
            int[] lefts = box.Buttons.Select(b => int.Parse(b.Split('@')[1])).ToArray();
            Assert.Equal(60 + 12, lefts[1] - lefts[0]);
            int gapLeft = lefts[0] - box.BorderPadding.Left, gapRight = box.DisplayRectangle.Width - (lefts[1] + 60);
            Assert.InRange(gapLeft - gapRight, -1, 1);
        }

        [Fact]
        public void MessageBoxCtrlCCopiesCaptionAndText()
        {
            string copied = null;
            ClickingBox box;
            ShowBox(MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, f =>
            {
                KeyPressEventArgs e = new KeyPressEventArgs((char)3);
                Call(f, "OnKeyPress", e);
                Assert.True(e.Handled);
                copied = Clipboard.GetText();
                return (IButtonControl)f.ActiveControl;
            }, out box);
            Assert.Equal("Cap" + Environment.NewLine + Environment.NewLine + "Line one\nLine two", copied);
        }

        class VsForm : Skin_VS
        {
        }

        [Fact]
        public void SkinVsCaptionButtonsCloseAndCaptionDragMoves()
        {
            VsForm f = new VsForm { StartPosition = FormStartPosition.Manual, Location = new Point(100, 100), Size = new Size(400, 300) };
            f.Show();
            Application.DoEvents();
            Assert.Equal(35, f.CaptionHeight);
            Point start = new Point(300, 300);
            Cursor.Position = start;
            Call(f, "OnMouseDown", Left(150, 15));
            Cursor.Position = new Point(start.X + 30, start.Y + 20);
            Call(f, "OnMouseMove", Left(180, 35));
            Call(f, "OnMouseUp", Left(180, 35));
            Assert.Equal(new Point(130, 120), f.Location);
            bool closed = false;
            f.FormClosed += (s, e) => closed = true;
            // The close box sits ControlBoxOffset (8, 8) in from the frame's top right corner.
            Point close = new Point(f.Width - f.BorderPadding.Right - 8 - 45 + 10, f.BorderPadding.Top + 8 + 5);
            Call(f, "OnMouseDown", Left(close.X, close.Y));
            Call(f, "OnMouseUp", Left(close.X, close.Y));
            Assert.True(closed);
        }

        [Fact]
        public void CaptionButtonActsOnlyWhenReleasedOverIt()
        {
            VsForm f = new VsForm { Size = new Size(400, 300) };
            f.Show();
            Application.DoEvents();
            bool closed = false;
            f.FormClosed += (s, e) => closed = true;
            Point close = new Point(f.Width - f.BorderPadding.Right - 8 - 20, f.BorderPadding.Top + 8 + 5);
            Call(f, "OnMouseDown", Left(close.X, close.Y));
            Call(f, "OnMouseUp", Left(close.X - 200, close.Y));
            Assert.False(closed);
            // Without MaximizeBox and MinimizeBox only the close box is left.
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            Assert.Equal(45, f.AllButtonWidth(false));
            Assert.Equal(45 + 8, f.AllButtonWidth(true));
            f.Close();
        }

        [Fact]
        public void BorderlessResizeFromTheCornerKeepsTheMinimumSize()
        {
            VsForm f = new VsForm { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(400, 300), MinimumSize = new Size(300, 200) };
            f.Show();
            Application.DoEvents();
            Cursor.Position = new Point(449, 349);
            Call(f, "OnMouseDown", Left(398, 298));
            Cursor.Position = new Point(449 - 250, 349 - 20);
            Call(f, "OnMouseMove", Left(148, 278));
            Call(f, "OnMouseUp", Left(148, 278));
            Assert.Equal(new Size(300, 280), f.Size);
            Assert.Equal(new Point(50, 50), f.Location);
            f.Close();
        }

        [Fact]
        public void SkinDevExpressAppliesItsPreset()
        {
            using (Skin_DevExpress f = new Skin_DevExpress())
            {
                Assert.Equal(Color.FromArgb(0, 144, 198), f.BorderColor);
                Assert.True(f.TitleCenter);
                Assert.False(f.Shadow);
                Assert.Equal(30, f.CaptionHeight);
            }
        }

        [Fact]
        public void ShadowThatCannotBeBuiltLeavesTheFormWorking()
        {
            // The shadow's alpha is a hidden string ("S504" here), so TalteNiaForm cannot be built;
            // the form shows without it and keeps resizing and hiding.
            VsForm f = new VsForm { Size = new Size(300, 200) };
            f.Show();
            Application.DoEvents();
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), o => o is TalteNiaForm);
            f.Size = new Size(320, 240);
            f.Visible = false;
            f.Visible = true;
            Application.DoEvents();
            Assert.Equal(new Size(320, 240), f.Size);
            f.Close();
        }

        [Fact]
        public void InheritThemeCopiesTheOwnersSkinAndRaisesThemeChanged()
        {
            VsForm owner = new VsForm();
            owner.Show();
            TalteNiaMain child = new TalteNiaMain { InheritTheme = true, InheritBack = true, Shadow = false };
            ThemeEventArgs raised = null;
            child.ThemeChanged += (s, e) => raised = e;
            child.Show(owner);
            Application.DoEvents();
            Assert.Equal(owner.BorderColor, child.BorderColor);
            Assert.Equal(owner.CaptionBackColorBottom, child.CaptionBackColorBottom);
            Assert.Equal(owner.BackColor, child.BackColor);
            Assert.Same(owner, raised.AfterTheme);
            child.Close();
            owner.Close();
        }

        [Fact]
        public void BackToColorTakesTheImagesAverage()
        {
            using (TalteNiaMain f = new TalteNiaMain())
            {
                f.Back = Solid(8, 8, Color.FromArgb(10, 200, 30));
                Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), f.BackColor.ToArgb());
                f.BackToColor = false;
                f.Back = Solid(8, 8, Color.Red);
                Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), f.BackColor.ToArgb());
            }
        }

        static FrmPrintscreen Viewer(out List<Image> list)
        {
            list = new List<Image> { Solid(400, 300, Color.Red), Solid(500, 350, Color.Green), Solid(300, 400, Color.Blue) };
            return new FrmPrintscreen(list, 1);
        }

        [Fact]
        public void PrintscreenShowsTheChosenPictureAndBrowsesWithWrapAround()
        {
            List<Image> list;
            FrmPrintscreen f = Viewer(out list);
            Assert.Same(list[1], f.BackgroundImage);
            f.Index = 2;
            Assert.Same(list[2], f.BackgroundImage);
            Call(f, "skinButton_next_Click", null, EventArgs.Empty);
            Assert.Equal(0, f.Index);
            Call(f, "skinButton_prev_Click", null, EventArgs.Empty);
            Assert.Equal(2, f.Index);
            Call(f, "skinButton_90_Click", null, EventArgs.Empty);
            Assert.Equal(new Size(400, 300), f.BackgroundImage.Size);
            f.Dispose();
        }

        [Fact]
        public void PrintscreenTakesAShorterListWhileShowingALaterPicture()
        {
            List<Image> list;
            FrmPrintscreen f = Viewer(out list);
            f.Index = 2;
            List<Image> shorter = new List<Image> { Solid(10, 10, Color.White) };
            f.ListImg = shorter;
            Assert.Same(shorter[0], f.BackgroundImage);
            f.Index = 0;
            Assert.Same(shorter[0], f.BackgroundImage);
            f.Dispose();
        }

        [Fact]
        public void PrintscreenSavesThePictureAsTheChosenFileType()
        {
            List<Image> list;
            FrmPrintscreen f = Viewer(out list);
            f.Index = 0;
            string dir = WindowsStandInCollection.Folder();
            foreach (var type in new[] { Tuple.Create(2, ".png", ImageFormat.Png), Tuple.Create(3, ".bmp", ImageFormat.Bmp), Tuple.Create(4, ".gif", ImageFormat.Gif) })
            {
                string file = Path.Combine(dir, "shot" + type.Item1);
                CCWinCaptureTests.AnsweringSaveDialogs(type.Item1, file, () => Call(f, "skinButton_saveFile_Click", null, EventArgs.Empty));
                using (Image saved = Image.FromFile(file + type.Item2))
                {
                    Assert.Equal(type.Item3.Guid, saved.RawFormat.Guid);
                    Assert.Equal(new Size(400, 300), saved.Size);
                }
            }
            f.Dispose();
        }

        [Fact]
        public void PrintscreenHidesTheZoomLabelOnItsOwnThreadUntilClosed()
        {
            List<Image> list;
            FrmPrintscreen f = Viewer(out list);
            f.Show();
            Control label = (Control)typeof(FrmPrintscreen).GetField("label1", Any).GetValue(f);
            Thread hiddenOn = null;
            label.VisibleChanged += (s, e) => hiddenOn = label.Visible ? null : Thread.CurrentThread;
            Call(f, "skinButton_original_Click", null, EventArgs.Empty);
            Assert.True(label.Visible);
            Func<bool> pump = () =>
            {
                for (DateTime end = DateTime.Now.AddSeconds(1.5); hiddenOn == null && DateTime.Now < end; Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
                return hiddenOn != null;
            };
            Assert.True(pump());
            Assert.Same(Thread.CurrentThread, hiddenOn);
            // Closed, the viewer leaves its label alone: the thread that hid it has ended.
            f.Close();
            label.Visible = true;
            Assert.False(pump());
        }

        [Fact]
        public void SkinToolTipPaintsGradientBorderAndTitle()
        {
            using (Form host = new Form())
            using (SkinToolTip tip = new SkinToolTip { ToolTipTitle = "Title", ToolTipIcon = ToolTipIcon.Info })
            using (Bitmap bmp = new Bitmap(200, 60))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Call(tip, "ToolTipSkin_Draw", tip, new DrawToolTipEventArgs(g, null, host, new Rectangle(0, 0, 200, 60), "tip text", Color.White, Color.Black, SystemFonts.DefaultFont));
                Assert.Equal(tip.Border.ToArgb(), bmp.GetPixel(0, 30).ToArgb());
                Color top = bmp.GetPixel(150, 2), bottom = bmp.GetPixel(150, 57);
                Assert.True(Math.Abs(top.B - tip.BackColor.B) < Math.Abs(bottom.B - tip.BackColor.B));
                Assert.Contains(Enumerable.Range(5, 15), x => bmp.GetPixel(x, 12) != bmp.GetPixel(150, 12));
            }
        }

        [Fact]
        public void SkinToolTipWrapsTheTextBesideItsIconInsideTheTip()
        {
            using (Form host = new Form())
            using (SkinToolTip tip = new SkinToolTip { ToolTipIcon = ToolTipIcon.Info, TipFore = Color.Black })
            {
                Func<string, Bitmap> draw = text =>
                {
                    Bitmap bmp = new Bitmap(200, 60);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        Call(tip, "ToolTipSkin_Draw", tip, new DrawToolTipEventArgs(g, null, host, new Rectangle(0, 0, 200, 60), text, Color.White, Color.Black, SystemFonts.DefaultFont));
                    }
                    return bmp;
                };
                using (Bitmap empty = draw(""), full = draw(new string('W', 60)))
                {
                    // The right margin, as wide as the left one, stays free of text.
                    for (int x = 196; x < 199; x++)
                    {
                        for (int y = 20; y < 59; y++)
                        {
                            Assert.Equal(empty.GetPixel(x, y), full.GetPixel(x, y));
                        }
                    }
                }
            }
        }

        [Fact]
        public void AverageColourOfTwoHalvesAndNullThrows()
        {
            Bitmap b = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 5, 10);
                g.FillRectangle(Brushes.Blue, 5, 0, 5, 10);
            }
            Assert.Equal(Color.FromArgb(127, 0, 127).ToArgb(), BitmapHelper.GetImageAverageColor(b).ToArgb());
            Assert.Throws<ArgumentNullException>(() => BitmapHelper.GetImageAverageColor(null));
        }

        [Fact]
        public void HslClampsAndWraps()
        {
            HSL hsl = new HSL { Hue = 370, Saturation = 1.5, Luminance = -0.2 };
            Assert.Equal(10, hsl.Hue);
            Assert.Equal(1.0, hsl.Saturation);
            Assert.Equal(0.0, hsl.Luminance);
            hsl.Hue = -5;
            Assert.Equal(0, hsl.Hue);
            hsl.Hue = 360;
            Assert.Equal(360, hsl.Hue);
        }

        [Fact]
        public void GlassPainterLightensItsSideAndRejectsBadFactors()
        {
            using (Bitmap bmp = Solid(100, 40, Color.FromArgb(0, 0, 128)))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                GlassPainter.RenderRectangleGlass(g, new Rectangle(0, 0, 100, 40), 4, RoundStyle.All);
                Assert.True(bmp.GetPixel(50, 5).R > 100);
                Assert.Equal(0, bmp.GetPixel(50, 35).R);
                GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 0, 100, 40));
                Assert.True(bmp.GetPixel(50, 35).R > 0);
                Assert.Throws<ArgumentException>(() => GlassPainter.RenderRectangleGlass(g, new Rectangle(0, 0, 100, 40), 4, RoundStyle.All, GlassPosition.Top, 90f, 1f));
                Assert.Throws<ArgumentException>(() => GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 0, 100, 40), GlassPosition.Top, 0f));
            }
        }

        [Fact]
        public void GradientPaintersUseTheRadiusTheyAreGiven()
        {
            Action<Graphics, int>[] painters =
            {
                (g, r) => ButtonRendering.ButtonPainter.DrawGradientButtonWithGlass(g, new Rectangle(0, 0, 60, 30), Color.SteelBlue, Color.Navy, Color.White, RoundStyle.All, r, true, false, LinearGradientMode.Vertical),
                (g, r) => SkinPainting.SkinPainter.DrawGlassGradient(g, new Rectangle(0, 0, 60, 30), Color.SteelBlue, Color.Navy, Color.White, RoundStyle.All, r, true, false, LinearGradientMode.Vertical),
                (g, r) => GradientPaint.GradientPainter.DrawGlassBorder(g, new Rectangle(0, 0, 60, 30), Color.SteelBlue, Color.Navy, Color.White, RoundStyle.All, r, true, false, LinearGradientMode.Vertical),
                (g, r) => SkinPainting.GdiPaintHelper.PaintGradientDefaultStop(g, new Rectangle(0, 0, 60, 30), Color.SteelBlue, Color.Navy, Color.White, RoundStyle.All, r, true, false, LinearGradientMode.Vertical),
            };
            foreach (var paint in painters)
            {
                foreach (int radius in new[] { 1, 12 })
                {
                    using (Bitmap bmp = new Bitmap(60, 30))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        paint(g, radius);
                        // A 12 px radius leaves the corner pixel empty; a 1 px radius draws the border there.
                        Assert.Equal(radius == 1, bmp.GetPixel(0, 0).A > 0);
                    }
                }
            }
        }

        [Fact]
        public void OpacityDrawImageFadesAndDropsPureGreen()
        {
            Bitmap img = Solid(8, 8, Color.Red);
            using (Graphics g = Graphics.FromImage(img))
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(255, 0, 255, 0)), 0, 0, 4, 8);
            }
            using (Bitmap bmp = new Bitmap(8, 8))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                SkinPainting.SkinPainter.DrawImage(g, img, new Rectangle(0, 0, 8, 8), 0.5f);
                Assert.InRange(bmp.GetPixel(6, 4).A, 120, 135);
                Assert.Equal(0, bmp.GetPixel(1, 4).A);
            }
        }

        [Fact]
        public void ColourOffsetsClampToTheByteRange()
        {
            Color c = RenderHelper.GetColor(Color.FromArgb(200, 20, 250, 100), 100, -35, 10, -5);
            Assert.Equal(Color.FromArgb(255, 0, 255, 95), c);
        }

        [Fact]
        public void BitmapHandlesAreRecordedAndFreedOnce()
        {
            List<IntPtr> handles = new List<IntPtr>();
            IntPtr h = CommonHelperMelmeza.GetBitMapInptr(Solid(4, 4, Color.Red), handles);
            Assert.Equal(new[] { h }, handles);
            CommonHelperMelmeza.DisposeObject(handles);
            Assert.Empty(handles);
        }
    }
}
