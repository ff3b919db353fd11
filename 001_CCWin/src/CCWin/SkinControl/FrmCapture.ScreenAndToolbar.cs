/*
 * Handles the capture form's toolbar actions and its screen work. The actions save, copy or pin
 * bmpLayerCurrent, the image most of them read, and then close the form with a dialog result. The
 * screen work grabs the primary screen into a bitmap, optionally with the cursor painted in or a
 * clipboard image centred over a dimmed shot. It also finds the deepest window under the cursor to
 * preselect its bounds, and places the toolbar and options panel around the selection.
 * CommitPreviewLayer flattens bmpSnapshot onto bmpLayerCurrent and stores a copy in
 * capturedBitmaps.
 */
#pragma warning disable 1591

namespace CCWin.SkinControl
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using CCWin.Win32;
    using CCWin.Win32.Struct;

    public partial class FrmCapture : Form
    {
        private void SaveClick(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "保存图片";
            dialog.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png";
            // Index 2 preselects PNG; the default name gets a timestamp suffix from GetTimestamp.
            dialog.FilterIndex = 2;
            dialog.FileName = "Capture" + this.GetTimestamp();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // FilterIndex now holds the filter the user picked; any other value saves nothing and
            // leaves the form open.
            switch (dialog.FilterIndex)
            {
                case 1:
                    // JPEG has no alpha channel, so a 24bpp copy is saved, while PNG below keeps
                    // the layer's own pixel format.
                    this.bmpLayerCurrent.Clone(new Rectangle(0, 0, this.bmpLayerCurrent.Width, this.bmpLayerCurrent.Height), PixelFormat.Format24bppRgb).Save(dialog.FileName, ImageFormat.Jpeg);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;

                case 2:
                    this.bmpLayerCurrent.Save(dialog.FileName, ImageFormat.Png);
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

        private void ConfirmClick(object sender, EventArgs e)
        {
            // With no layer the clipboard is left alone, but the form still closes with OK.
            if (this.bmpLayerCurrent != null)
            {
                Clipboard.SetImage(this.bmpLayerCurrent);
                if (this.notesBox != null)
                {
                    this.notesBox.Paste();
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnPinClick(object sender, EventArgs e)
        {
            // The pinned window receives a clone of the layer, not the layer itself, and this form
            // then closes with Cancel rather than OK.
            new FrmOut(this.bmpLayerCurrent.Clone() as Bitmap).Show();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Behaves exactly like ConfirmClick: clipboard, optional paste into notesBox, close with
        /// OK.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            if (this.bmpLayerCurrent != null)
            {
                Clipboard.SetImage(this.bmpLayerCurrent);
                if (this.notesBox != null)
                {
                    this.notesBox.Paste();
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FollowCursor(object sender, EventArgs e)
        {
            // Skipped once the form is disposed, because imageBox can no longer be used then.
            if (!this.IsDisposed)
            {
                this.imageBox.SetInfoPoint(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
        }

        private void FindWindowUnderCursor()
        {
            var point = new NativeMethods.Point();
            point.x = System.Windows.Forms.Cursor.Position.X;
            point.y = System.Windows.Forms.Cursor.Position.Y;
            // Flag 3 combines the skip-invisible and skip-disabled options, so the top-level hit
            // ignores hidden or disabled windows.
            IntPtr handle = NativeMethods.ChildWindowFromPointEx(NativeMethods.GetDesktopWindow(), point, 3u);
            if (handle == IntPtr.Zero)
            {
                return;
            }

            IntPtr child = handle;
            // Descends one child level per pass: convert the point to the current window's client
            // coordinates, then ask which child contains it. The loop ends when there is no child
            // or the window returns itself.
            while (true)
            {
                NativeMethods.ScreenToClient(child, ref point);
                child = NativeMethods.ChildWindowFromPointEx(handle, point, 1u);
                if (child == IntPtr.Zero || child == handle)
                {
                    break;
                }

                handle = child;
                // ScreenToClient overwrote point, so it is reset to screen coordinates before the
                // next, deeper conversion.
                point.x = System.Windows.Forms.Cursor.Position.X;
                point.y = System.Windows.Forms.Cursor.Position.Y;
            }

            var rect = new RECT();
            NativeMethods.GetWindowRect(handle, ref rect);
            // GetWindowRect gives screen coordinates as edges; for example, Left 100 and Right 400
            // give a width of 300.
            this.imageBox.SetSelectRect(new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top));
        }

        private static Bitmap ComposeImage(bool captureCursor, bool fromClipBoard)
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            // The bitmap matches the primary screen only, and the copy starts at its top-left
            // corner.
            Bitmap bitmap = new Bitmap(bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            if (captureCursor)
            {
                // Paints the mouse cursor onto the screen, so the copy below holds it.
                DrawCurToScreen();
            }

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.CopyFromScreen(0, 0, 0, 0, bitmap.Size);
                if (!fromClipBoard)
                {
                    // Without the clipboard option the plain screenshot is returned straight away.
                    return bitmap;
                }

                using (Image image = Clipboard.GetImage())
                {
                    if (image != null)
                    {
                        // A black brush with alpha 150 darkens the screenshot. The clipboard image
                        // is then centred: a 1920-wide screen and an 800-wide image give x = 560.
                        // A larger image gets a negative offset and is cropped evenly on both
                        // sides.
                        using (var brush = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                        {
                            graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                            graphics.DrawImage(image, (bitmap.Width - image.Width) >> 1, (bitmap.Height - image.Height) >> 1, image.Width, image.Height);
                        }
                    }
                }
            }

            return bitmap;
        }

        public static Rectangle DrawCurToScreen()
        {
            // A Graphics made from a zero window handle draws on the screen itself, not on a
            // bitmap.
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                var pci = default(NativeMethods.PCURSORINFO);
                pci.cbSize = Marshal.SizeOf(typeof(NativeMethods.PCURSORINFO));
                NativeMethods.GetCursorInfo(out pci);
                if (pci.hCursor == IntPtr.Zero)
                {
                    // Returns Rectangle.Empty when no cursor handle is reported.
                    return Rectangle.Empty;
                }

                var cursor = new System.Windows.Forms.Cursor(pci.hCursor);
                // The hotspot is subtracted so it lands on the pointer: a position of (500,300)
                // with hotspot (10,5) puts the top-left at (490,295).
                var curRect = new Rectangle(System.Windows.Forms.Cursor.Position - (Size)cursor.HotSpot, cursor.Size);
                graphics.CopyFromScreen(0, 0, 0, 0, Screen.PrimaryScreen.Bounds.Size);
                cursor.Draw(graphics, curRect);
                return curRect;
            }
        }

        private void LayoutToolbar()
        {
            int left = this.imageBox.SelectedRectangle.Left;
            // The toolbar is placed 5 pixels below the selection by default. The options panel's
            // height, plus a 2-pixel gap, counts only while it is visible.
            int top = this.imageBox.SelectedRectangle.Bottom + 5;
            int optionsHeight = this.optionsPanel.Visible ? (this.optionsPanel.Height + 2) : 0;
            if (top + this.toolbarPanel.Height + optionsHeight >= this.Height)
            {
                // If the toolbar would reach the form's bottom edge, it moves above the selection,
                // leaving room for one line of imageBox text.
                top = this.imageBox.SelectedRectangle.Top - this.toolbarPanel.Height - 10 - this.imageBox.Font.Height;
            }

            // If there is no room above either, the toolbar goes inside the selection near its
            // top, pushed lower when the selection starts too close to the top edge.
            if (top - optionsHeight <= 0)
            {
                if (this.imageBox.SelectedRectangle.Top - 5 - this.imageBox.Font.Height < 0)
                {
                    top = this.imageBox.SelectedRectangle.Top + 10 + this.imageBox.Font.Height;
                }
                else
                {
                    top = this.imageBox.SelectedRectangle.Top + 5;
                }
            }

            if (left + this.toolbarPanel.Width >= this.Width)
            {
                // Keeps a 5-pixel margin from the right edge.
                left = this.Width - this.toolbarPanel.Width - 5;
            }

            this.toolbarPanel.Left = left;
            this.optionsPanel.Left = left;
            this.toolbarPanel.Top = top;
            // The options panel sits above the toolbar when the toolbar is above the selection;
            // otherwise it goes 2 pixels below the toolbar.
            this.optionsPanel.Top = (this.imageBox.SelectedRectangle.Top > top) ? (top - optionsHeight) : (this.toolbarPanel.Bottom + 2);
        }

        /// <summary>
        /// Returns true when any of the five drawing tools is selected; textButton is checked last.
        /// </summary>
        private bool IsAnyButtonChecked()
        {
            if (this.rectangleButton.IsSelected)
            {
                return true;
            }

            if (this.ellipseButton.IsSelected)
            {
                return true;
            }

            if (this.arrowButton.IsSelected)
            {
                return true;
            }

            if (this.freeButton.IsSelected)
            {
                return true;
            }

            return this.textButton.IsSelected;
        }

        private void ClearToolSelection()
        {
            this.rectangleButton.IsSelected = this.ellipseButton.IsSelected = this.arrowButton.IsSelected = this.freeButton.IsSelected = this.textButton.IsSelected = false;
        }

        private void CommitPreviewLayer()
        {
            // Does nothing while the form is disposing.
            if (this.Disposing)
            {
                return;
            }

            using (Graphics graphics = Graphics.FromImage(this.bmpLayerCurrent))
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.DrawImage(this.bmpSnapshot, 0, 0);
            }

            // A clone is stored, so later drawing on bmpLayerCurrent does not change the saved
            // entry.
            this.capturedBitmaps.Add(this.bmpLayerCurrent.Clone() as Bitmap);
        }

        private string GetTimestamp()
        {
            var now = DateTime.Now;
            // Removes slashes and colons, which are not allowed in file names; the culture's date
            // and time formats decide what is left.
            return now.Date.ToShortDateString().Replace("/", "") + "_" + now.ToLongTimeString().Replace(":", "");
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
