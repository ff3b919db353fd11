using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// Tracks the pointer over the canvas, which sets the cursor, repositions the toolbar and,
        /// while a drag is active, draws a preview into bmpSnapshot. Coordinates are shifted by the
        /// selection's top-left, because the snapshot covers only the selection. Shape tools clear
        /// the snapshot on every move, so only the latest shape is shown. The free tool never
        /// clears it, so its segments build up into a stroke.
        /// </summary>
        private void HandleCanvasMouseMove(object sender, MouseEventArgs e)
        {
            // dragEnd is read below as the arrow's end point.
            this.dragEnd = e.Location;
            // The cross cursor appears only inside a drawn selection with a tool checked. Outside
            // the selection the cursor goes back to Default; inside it with no tool checked, the
            // current cursor is left unchanged.
            if (this.imageBox.SelectedRectangle.Contains(e.Location) && this.IsAnyButtonChecked() && this.imageBox.IsDrawed)
            {
                this.imageBox.Cursor = Cursors.Cross;
            }
            else if (!this.imageBox.SelectedRectangle.Contains(e.Location))
            {
                this.imageBox.Cursor = Cursors.Default;
            }
            if (this.imageBox.IsStartDraw && this.toolbarPanel.Visible)
            {
                this.LayoutToolbar();
            }
            // Drawing needs both an active drag and a snapshot bitmap, which mouse-up creates when
            // the toolbar first appears.
            if (!this.isDragging || this.bmpSnapshot == null)
            {
                return;
            }
            Graphics graphics = Graphics.FromImage(this.bmpSnapshot);
            try
            {
                // Pen widths are 1, 3 and 5. Large is tested after medium, so it wins if both are
                // selected.
                int penWidth = 1;
                if (this.mediumSizeButton.IsSelected)
                {
                    penWidth = 3;
                }
                if (this.largeSizeButton.IsSelected)
                {
                    penWidth = 5;
                }
                Pen pen = new Pen(this.colorPicker.SelectedColor, penWidth);
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                if (this.rectangleButton.IsSelected)
                {
                    // The rectangle is normalised so it can be dragged in any direction. For
                    // example, start (100,80) and pointer (60,120) give left 60, top 80, width 40,
                    // height 40, before the selection offset is subtracted.
                    int left = e.X - this.dragStart.X > 0 ? this.dragStart.X : e.X;
                    int top = e.Y - this.dragStart.Y > 0 ? this.dragStart.Y : e.Y;
                    // Clearing erases the previous move's preview so the shape follows the
                    // pointer.
                    graphics.Clear(Color.Transparent);
                    graphics.DrawRectangle(pen, left - this.imageBox.SelectedRectangle.Left, top - this.imageBox.SelectedRectangle.Top, Math.Abs(e.X - this.dragStart.X), Math.Abs(e.Y - this.dragStart.Y));
                    this.imageBox.Invalidate();
                }
                if (this.ellipseButton.IsSelected)
                {
                    graphics.Clear(Color.Transparent);
                    graphics.DrawEllipse(pen, this.dragStart.X - this.imageBox.SelectedRectangle.Left, this.dragStart.Y - this.imageBox.SelectedRectangle.Top, e.X - this.dragStart.X, e.Y - this.dragStart.Y);
                    this.imageBox.Invalidate();
                }
                if (this.arrowButton.IsSelected)
                {
                    graphics.Clear(Color.Transparent);
                    // The arrow cap is a filled 5-by-5 head at the line's end point.
                    pen.CustomEndCap = new AdjustableArrowCap(5f, 5f, true);
                    graphics.DrawLine(pen, this.dragStart - (Size)this.imageBox.SelectedRectangle.Location, this.dragEnd - (Size)this.imageBox.SelectedRectangle.Location);
                    this.imageBox.Invalidate();
                }
                if (this.freeButton.IsSelected)
                {
                    // Each move draws a segment from the last point to the current one. Advancing
                    // dragStart below makes the next segment continue from here.
                    Point from = this.dragStart - (Size)this.imageBox.SelectedRectangle.Location;
                    pen.LineJoin = LineJoin.Round;
                    graphics.DrawLine(pen, from, e.Location - (Size)this.imageBox.SelectedRectangle.Location);
                    this.dragStart = e.Location;
                    this.imageBox.Invalidate();
                }
                pen.Dispose();
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles a canvas release. A right-click throws away all drawing and hides both panels.
        /// The first release after a selection shows the toolbar and allocates the layers. A
        /// finished drag commits the preview.
        /// </summary>
        private void HandleCanvasMouseUp(object sender, MouseEventArgs e)
        {
            // A release can still arrive after a double-click has closed (hidden or disposed) the
            // form; it must not read the selection again from the released screen image.
            if (this.IsDisposed || !this.Visible)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                this.IsEditing = false;
                this.imageBox.ClearDraw();
                this.imageBox.IsDrawOperationDot = false;
                this.capturedBitmaps.Clear();
                this.bmpLayerCurrent = null;
                this.bmpSnapshot = null;
                this.ClearToolSelection();
                this.toolbarPanel.Visible = false;
                this.optionsPanel.Visible = false;
            }
            if (!this.imageBox.IsDrawed)
            {
                this.IsEditing = false;
                this.imageBox.IsDrawOperationDot = false;
            }
            else if (!this.toolbarPanel.Visible)
            {
                this.LayoutToolbar();
                this.toolbarPanel.Visible = true;
                this.bmpLayerCurrent = this.imageBox.GetResultBmp();
                // The snapshot matches the selection image's size, so the selection-relative
                // offsets used while drawing line up with it.
                this.bmpSnapshot = new Bitmap(this.bmpLayerCurrent.Width, this.bmpLayerCurrent.Height);
            }
            // The selection was moved (SizeAll cursor with a changed position), so the current
            // layer is re-read from the new area.
            if (this.imageBox.Cursor == Cursors.SizeAll && this.dragStart != e.Location)
            {
                this.bmpLayerCurrent.Dispose();
                this.bmpLayerCurrent = this.imageBox.GetResultBmp();
            }
            if (!this.isDragging)
            {
                return;
            }
            // Any cursor clipping is released once the drag ends.
            Cursor.Clip = Rectangle.Empty;
            this.isDragging = false;
            // A click without movement commits nothing for shape tools; the free tool still
            // commits.
            if (e.Location == this.dragStart && !this.freeButton.IsSelected)
            {
                return;
            }
            this.CommitPreviewLayer();
        }

        /// <summary>
        /// The newest committed bitmap is painted first and the preview snapshot over it, both at
        /// the selection's top-left. This order keeps the preview on top.
        /// </summary>
        private void OnCanvasPaint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            if (this.capturedBitmaps.Count > 0)
            {
                graphics.DrawImage(this.capturedBitmaps[this.capturedBitmaps.Count - 1], this.imageBox.SelectedRectangle.Location);
            }
            if (this.bmpSnapshot != null)
            {
                graphics.DrawImage(this.bmpSnapshot, this.imageBox.SelectedRectangle.Location);
            }
        }

        private void OnTextInputChanged(object sender, EventArgs e)
        {
            // The editor grows to fit its text. Empty text measures as an empty size, so the
            // fallback of 50 pixels wide by one line high keeps the box visible.
            Size size = TextRenderer.MeasureText(this.textEditor.Text, this.textEditor.Font);
            if (size.IsEmpty)
            {
                size = new Size(50, this.textEditor.Font.Height);
            }
            this.textEditor.Size = size;
        }

        /// <summary>
        /// When the text editor loses focus, it is hidden. Text that is only whitespace is
        /// discarded. Otherwise the text is drawn onto the current layer at the editor's position,
        /// relative to the selection, in the picked colour.
        /// </summary>
        private void CommitTextOnValidating(object sender, CancelEventArgs e)
        {
            this.textEditor.Visible = false;
            if (string.IsNullOrEmpty(this.textEditor.Text.Trim()))
            {
                this.textEditor.Text = string.Empty;
                return;
            }
            Graphics graphics = Graphics.FromImage(this.bmpLayerCurrent);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                SolidBrush solidBrush = new SolidBrush(this.colorPicker.SelectedColor);
                graphics.DrawString(this.textEditor.Text, this.textEditor.Font, solidBrush, this.textEditor.Left - this.imageBox.SelectedRectangle.Left, this.textEditor.Top - this.imageBox.SelectedRectangle.Top);
                solidBrush.Dispose();
                this.textEditor.Text = string.Empty;
                // The text is already on bmpLayerCurrent when the commit runs, so the commit
                // includes it.
                this.CommitPreviewLayer();
                this.imageBox.Invalidate();
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
        }

        private void UpdateTextFontSize(object sender, EventArgs e)
        {
            // Font sizes 10, 12 and 14 follow the same small, medium and large choice as pen
            // widths, with large winning.
            int fontSize = 10;
            if (this.mediumSizeButton.IsSelected)
            {
                fontSize = 12;
            }
            if (this.largeSizeButton.IsSelected)
            {
                fontSize = 14;
            }
            // The editor's font is replaced only when its point size differs.
            if (this.textEditor.Font.Size == fontSize)
            {
                return;
            }
            // The new font uses the form's font family, not the editor's previous one.
            this.textEditor.Font = new Font(this.Font.FontFamily, fontSize);
        }

        /// <summary>
        /// Clears the preview and removes the newest entry from capturedBitmaps. The current layer
        /// is rebuilt from the entry that is now newest, or from the selection image once none are
        /// left. With an empty history, undo leaves editing mode and hides the panels.
        /// </summary>
        private void UndoLastCapture(object sender, EventArgs e)
        {
            Graphics graphics = Graphics.FromImage(this.bmpSnapshot);
            try
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.Clear(Color.Transparent);
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            if (this.capturedBitmaps.Count > 0)
            {
                this.capturedBitmaps[this.capturedBitmaps.Count - 1].Dispose();
                this.capturedBitmaps.RemoveAt(this.capturedBitmaps.Count - 1);
                // The old layer is disposed before it is replaced, to free its bitmap.
                this.bmpLayerCurrent.Dispose();
                if (this.capturedBitmaps.Count > 0)
                {
                    // A clone is used, so later drawing on the current layer leaves the stored
                    // entry unchanged.
                    this.bmpLayerCurrent = this.capturedBitmaps[this.capturedBitmaps.Count - 1].Clone() as Bitmap;
                }
                else
                {
                    this.bmpLayerCurrent = this.imageBox.GetResultBmp();
                }
                this.imageBox.Invalidate();
                return;
            }
            this.IsEditing = false;
            this.imageBox.ClearDraw();
            this.imageBox.IsDrawOperationDot = false;
            this.toolbarPanel.Visible = false;
            this.optionsPanel.Visible = false;
        }
    }
}
