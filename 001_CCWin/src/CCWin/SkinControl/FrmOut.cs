/*
 * Shows a bitmap in a borderless, always-on-top window that the user can zoom, drag, nudge, resize
 * and save. The window is always the bitmap drawn at Scale plus a 1-pixel cyan border, and every
 * size change passes through SetBoundsCore, which limits it to between 100x30 and the primary
 * screen. Mouse handlers keep hover flags and hit rectangles that OnPaint both reads and updates,
 * and clicks act on those flags. A translucent overlay with size details and small save buttons
 * appears while the mouse is inside, and it also blinks from a background thread when the window
 * loads or is restored. The form owns the bitmap and disposes it when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
namespace CCWin.SkinControl
{
    public class FrmOut : Form
    {
        /// <summary>
        /// Stored as passed, not copied; FrmOut_FormClosing disposes it, so neither the caller's
        /// Bitmap nor the Bmp property can be used after the window closes.
        /// </summary>
        private Bitmap bmp;
        private Point mouseDownLocation;
        private bool isMouseInside;
        private bool flashOn;
        /// <summary>
        /// Both flags are recomputed by SetBoundsCore on every bounds change; OnMouseWheel skips
        /// keeping the cursor point fixed while either is set.
        /// </summary>
        private bool atMinimumSize;
        private bool atMaximumSize;
        /// <summary>
        /// The canvas size at Scale 1. It starts as bmp.Size, the canvas dialog and the t/g/f/h
        /// keys change it, and the wheel multiplies it by Scale to get the window size.
        /// </summary>
        private Size bitmapSize;
        /// <summary>
        /// Hides Form.Scale; it is the zoom factor, starting at 1 in OnLoad and changed in steps of
        /// 0.1 by the wheel.
        /// </summary>
        private new float Scale;
        /// <summary>
        /// Set only by OnPaint while the overlay is drawn; until then they are empty, so
        /// OnMouseMove never marks a button as hovered.
        /// </summary>
        private Rectangle saveAllButtonRect;
        private Rectangle saveButtonRect;
        private bool saveAllHover;
        private bool saveHover;
        private bool closeHover;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip MouseMenu;
        private System.Windows.Forms.ToolStripMenuItem copyAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator1;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator2;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem canvasMenuItem;
        private System.Windows.Forms.ToolStripSeparator separator3;

        public FrmOut(Bitmap bmp)
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            this.bmp = bmp;
            this.FormClosing += new FormClosingEventHandler(this.FrmOut_FormClosing);
            // With user painting, painting only in WM_PAINT and double buffering, OnPaint draws
            // everything without flicker; ResizeRedraw repaints the whole window after each zoom
            // step.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public Bitmap Bmp
        {
            get { return bmp; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The extra 2 pixels leave room for the 1-pixel border on each side, which OnPaint
            // draws around the image.
            this.Width = bmp.Width + 2;
            this.Height = bmp.Height + 2;
            bitmapSize = bmp.Size;
            Scale = 1f;
            StartFlash();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Over the close box a right click opens the context menu instead. Elsewhere it only
            // closes the window, which disposes the bitmap, so no save follows.
            if (e.Button == MouseButtons.Right && !closeHover)
            {
                this.Close();
                return;
            }
            // Left clicks close the window inside the top-right 20x20 close box; the save checks
            // below still run on the hover flags that OnMouseMove keeps.
            if (e.Button == MouseButtons.Left)
            {
                if (e.X >= this.Width - 20 && e.Y <= 20)
                {
                    this.Close();
                }
            }
            if (saveHover)
            {
                SaveImage(false);
            }
            if (saveAllHover)
            {
                SaveImage(true);
            }
            base.OnMouseClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Double click switches between maximized and normal; only the return to normal blinks
            // the overlay again.
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                StartFlash();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // With no border, client coordinates equal the grab point's offset from the window's
            // corner, which OnMouseMove subtracts while dragging.
            mouseDownLocation = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Middle)
            {
                // Dragging with the left or middle button keeps the grabbed point under the
                // cursor: the screen position minus that offset gives the new top-left corner.
                this.Location = Control.MousePosition - (Size)mouseDownLocation;
            }

            // Each hover flag repaints only its own button and only when it changes, not on every
            // move.
            if (saveAllButtonRect.Contains(e.Location))
            {
                if (!saveAllHover)
                {
                    saveAllHover = true;
                    this.Invalidate(saveAllButtonRect);
                }
            }
            else if (saveAllHover)
            {
                saveAllHover = false;
                this.Invalidate(saveAllButtonRect);
            }

            if (saveButtonRect.Contains(e.Location))
            {
                if (!saveHover)
                {
                    saveHover = true;
                    this.Invalidate(saveButtonRect);
                }
            }
            else if (saveHover)
            {
                saveHover = false;
                this.Invalidate(saveButtonRect);
            }

            // The top-right 20x20 area is the close box. The context menu is attached only while
            // the cursor is over it; elsewhere a right click closes the window (OnMouseClick).
            if (e.X >= this.Width - 20 && e.Y <= 20)
            {
                if (!closeHover)
                {
                    closeHover = true;
                    this.ContextMenuStrip = MouseMenu;
                    this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
                }
            }
            else if (closeHover)
            {
                closeHover = false;
                this.ContextMenuStrip = null;
                this.Invalidate(new Rectangle(this.Width - 20, 1, 19, 19));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isMouseInside = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Hiding the overlay here also stops the save buttons from reacting until the mouse
            // comes back and the overlay is painted again.
            saveHover = saveAllHover = isMouseInside = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (isMouseInside)
            {
                // A Delta of 0 leaves step at 0, so the size is only recomputed.
                float step = 0f;
                if (e.Delta > 0)
                {
                    // Zooming in stops once both sides fill the primary screen; zooming out stops
                    // once both sides are at the 100x30 floor.
                    if (this.Width >= Screen.PrimaryScreen.Bounds.Width && this.Height >= Screen.PrimaryScreen.Bounds.Height)
                        return;
                    step = 0.1f;
                }
                if (e.Delta < 0)
                {
                    if (this.Width <= 100 && this.Height <= 30)
                        return;
                    step = -0.1f;
                }
                Scale += step;
                if (!atMinimumSize && !atMaximumSize)
                {
                    // e.X / (Scale - step) is the bitmap pixel under the cursor at the old scale,
                    // and multiplying by the new Scale gives its new offset. For example, with e.X
                    // = 200 and a zoom from 1.0 to 1.1, Left becomes MousePosition.X - 220, so
                    // that pixel stays under the cursor.
                    this.Left = (int)(Control.MousePosition.X - (int)(e.X / (Scale - step)) * Scale);
                    this.Top = (int)(Control.MousePosition.Y - (int)(e.Y / (Scale - step)) * Scale);
                }
                // For example, a 400x300 canvas at Scale 1.1 gives a 442x332 window; SetBoundsCore
                // may then clamp it.
                this.Width = (int)(bitmapSize.Width * Scale + 2f);
                this.Height = (int)(bitmapSize.Height * Scale + 2f);
            }
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (bmp == null)
            {
                MessageBox.Show(ResourceHost.StringResources.GetMessage(12520));
                this.Close();
            }
            Graphics g = e.Graphics;
            // The bitmap is stretched to fill the area inside the border, so the zoom is shown
            // only by the window size.
            g.DrawImage(bmp, 1, 1, this.Width - 2, this.Height - 2);
            g.DrawRectangle(Pens.Cyan, 0, 0, this.Width - 1, this.Height - 1);
            // The overlay shows while the mouse is inside the window or while FlashLoop has
            // flashOn set.
            if (isMouseInside || flashOn)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                {
                    g.FillRectangle(brush, 1, 1, this.Width - 2, this.Height - 2);
                    brush.Color = Color.FromArgb(150, 0, 255, 255);
                    StringFormat format = new StringFormat();
                    // The text combines the bitmap's size, the displayed size and each axis's
                    // ratio of displayed to bitmap size, with resource strings between the numbers
                    // and one resource string as the number format for the ratios.
                    string info = string.Concat(new object[] {
                        ResourceHost.StringResources.GetMessage(12568),
                        bmp.Width,
                        ResourceHost.StringResources.GetMessage(10852),
                        bmp.Height,
                        ResourceHost.StringResources.GetMessage(12594),
                        ((double)(this.Width - 2) / bmp.Width).ToString(ResourceHost.StringResources.GetMessage(12614)),
                        ResourceHost.StringResources.GetMessage(12622),
                        this.Width - 2,
                        ResourceHost.StringResources.GetMessage(10852),
                        this.Height - 2,
                        ResourceHost.StringResources.GetMessage(12594),
                        ((double)(this.Height - 2) / bmp.Height).ToString(ResourceHost.StringResources.GetMessage(12614)),
                        ResourceHost.StringResources.GetMessage(12656) });
                    // The tab stops are 60 pixels apart; the text is measured with the window
                    // width as its limit, and the box behind it grows by 1 pixel on each side.
                    format.SetTabStops(0f, new float[] { 60f, 60f });
                    Rectangle rect = new Rectangle(new Point(1, 1), g.MeasureString(info, this.Font, this.Width, format).ToSize());
                    rect.Inflate(1, 1);
                    g.FillRectangle(brush, rect);
                    g.DrawString(info, this.Font, Brushes.Wheat, rect, format);

                    // The bottom band is two font lines tall. One text is aligned right, and the
                    // other starts 12 pixels in to leave space for the buttons.
                    rect = new Rectangle(0, this.Height - 2 * this.Font.Height - 1, this.Width, this.Font.Height * 2);
                    format.Alignment = StringAlignment.Far;
                    g.FillRectangle(brush, rect);
                    g.DrawString(ResourceHost.StringResources.GetMessage(12666), this.Font, Brushes.Wheat, rect, format);
                    g.DrawString(ResourceHost.StringResources.GetMessage(12808), this.Font, Brushes.Wheat, rect.X + 12, rect.Y);

                    // The close box is shaded here and turns red while the cursor is over it;
                    // OnMouseMove invalidates the matching area.
                    g.FillRectangle(brush, this.Width - 21, 1, 20, 20);
                    if (closeHover)
                    {
                        g.FillRectangle(Brushes.Red, this.Width - 20, 1, 19, 19);
                    }

                    brush.Color = saveAllHover ? Color.Red : Color.Wheat;
                    // The two 10-pixel-wide buttons sit on the band's first and second text lines.
                    // Their rectangles are stored for OnMouseMove's hit tests and follow the
                    // window's size.
                    saveAllButtonRect = new Rectangle(2, rect.Y + 2, 10, this.Font.Height - 3);
                    g.FillRectangle(brush, saveAllButtonRect);

                    brush.Color = saveHover ? Color.Red : Color.Wheat;
                    saveButtonRect = new Rectangle(2, rect.Y + this.Font.Height + 1, 10, this.Font.Height - 2);
                    g.FillRectangle(brush, saveButtonRect);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // w/a/s/d move the window by one pixel; t/g and f/h shrink or grow the height and
            // width by one pixel.
            if (e.KeyChar == 'w')
            {
                this.Top = this.Top - 1;
            }
            if (e.KeyChar == 's')
            {
                this.Top = this.Top + 1;
            }
            if (e.KeyChar == 'a')
            {
                this.Left = this.Left - 1;
            }
            if (e.KeyChar == 'd')
            {
                this.Left = this.Left + 1;
            }
            if (e.KeyChar == 't')
            {
                // The new height, minus the border and divided by Scale, becomes the canvas
                // height, so later zooming keeps the change. For example, at Scale 1.5 a height of
                // 302 becomes 301, giving (int)(299 / 1.5) = 199.
                bitmapSize.Height = (int)(((this.Height -= 1) - 2) / Scale);
            }
            if (e.KeyChar == 'g')
            {
                bitmapSize.Height = (int)(((this.Height += 1) - 2) / Scale);
            }
            if (e.KeyChar == 'f')
            {
                bitmapSize.Width = (int)(((this.Width -= 1) - 2) / Scale);
            }
            if (e.KeyChar == 'h')
            {
                bitmapSize.Width = (int)(((this.Width += 1) - 2) / Scale);
            }
            base.OnKeyPress(e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Every change to size or position lands here, so the 100x30 minimum and the
            // screen-size maximum hold for the wheel, the keys, the canvas dialog and OnLoad
            // alike.
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            if (width < 100)
                width = 100;
            if (width > screenWidth)
                width = screenWidth;
            if (height < 30)
                height = 30;
            if (height > screenHeight)
                height = screenHeight;
            // Hitting either limit on one axis is enough to set the flag.
            atMinimumSize = width == 100 || height == 30;
            atMaximumSize = width == screenWidth || height == screenHeight;
            if (atMaximumSize)
            {
                // At the maximum the window is pinned to the screen's top-left corner, whatever
                // position was asked for.
                x = y = 0;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void CopyAllMenuItem_Click(object sender, EventArgs e)
        {
            CopyImage(true);
        }

        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            CopyImage(false);
        }

        private void SaveAllMenuItem_Click(object sender, EventArgs e)
        {
            SaveImage(true);
        }

        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            SaveImage(false);
        }

        private void CanvasMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog starts with the displayed size without the border.
            FrmSize FS = new FrmSize(new Size(this.Width - 2, this.Height - 2));
            if (FS.ShowDialog() == DialogResult.OK)
            {
                this.Width = FS.ImageSize.Width + 2;
                this.Height = FS.ImageSize.Height + 2;
                // Dividing by Scale keeps the current zoom. For example, 300 pixels at Scale 1.5
                // gives a canvas of 200, which the next wheel step scales from.
                bitmapSize.Width = (int)((this.Width - 2) / Scale);
                bitmapSize.Height = (int)((this.Height - 2) / Scale);
            }
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("C# Drawing\r\nAuthor:Sample Author\r\nsample.author@mail.example\r\n" + "SharpDX");
        }

        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void StartFlash()
        {
            // A background thread lets the blink wait between steps without blocking the UI
            // thread, and it does not keep the process running.
            Thread thread = new Thread(new ThreadStart(FlashLoop));
            thread.IsBackground = true;
            thread.Start();
        }

        private void CopyImage(bool bAll)
        {
            // The clipboard may keep the image object itself rather than a copy of its pixels (Mono
            // does, and reads it when another program pastes), so it gets a bitmap of its own that
            // is never disposed here; bmp itself is disposed when the form closes.
            if (bAll)
            {
                Clipboard.SetImage((Bitmap)bmp.Clone());
            }
            else
            {
                // Without "all", the copy is the image as currently displayed: it is redrawn at
                // the window size minus the border in 24-bit RGB.
                Bitmap b = new Bitmap(this.Width - 2, this.Height - 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.DrawImage(bmp, 0, 0, this.Width - 2, this.Height - 2);
                }
                Clipboard.SetImage(b);
            }
        }

        private void SaveImage(bool bAll)
        {
            System.Windows.Forms.SaveFileDialog saveImageDialog = new System.Windows.Forms.SaveFileDialog();
            saveImageDialog.Filter = "Bitmap File (*.bmp;*.bitmap)|*.bmp;*.bitmap|JPEG File (*.jpg)| *.jpg";
            // The second filter, JPEG, is selected first; after the dialog closes, FilterIndex
            // holds the user's choice.
            saveImageDialog.FilterIndex = 2;
            // The time stamp is added to the suggested name so that repeated saves get different
            // names.
            saveImageDialog.FileName = "ScreenCapture" + this.GetTimeStamp();

            // Cancelling the dialog leaves without creating any bitmap.
            if (saveImageDialog.ShowDialog() != DialogResult.OK) return;

            Bitmap bmp_mb;
            if (bAll )
            {
                // A clone is used so that the using block below disposes only the copy and never
                // the form's bitmap.
                bmp_mb = this.bmp.Clone() as Bitmap;
            }
            else
            {
                bmp_mb = new Bitmap(this.Width - 2, this.Height - 2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            }
            using (bmp_mb)
            {
                if (bAll == false)
                {
                    using (Graphics grap = Graphics.FromImage(bmp_mb))
                    {
                        grap.DrawImage(this.bmp, 0, 0, this.Width - 2, this.Height - 2);
                    }
                }  
                // The file format follows the chosen filter, not the extension typed by the user;
                // indexes other than 1 and 2 write nothing.
                switch (saveImageDialog.FilterIndex)
                {
                    case 1:
                        bmp_mb.Save(saveImageDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp); break;
                    case 2:
                        bmp_mb.Save(saveImageDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg); break;
                    default: break;
                }
            }
        }

        private string GetTimeStamp()
        {
            var now = DateTime.Now;

            // The culture's date and time separators '/' and ':' are replaced with '-', because
            // Windows does not allow them in file names.
            return now.Date.ToShortDateString().Replace("/", "-") + "-" + now.ToLongTimeString().Replace(":", "-"); 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing )
            {
                // components owns MouseMenu. The bitmap is not disposed here but in
                // FrmOut_FormClosing.
                if ( components != null )
                    components.Dispose( );
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the context menu in the order copy, save, canvas settings, then about and close,
        /// with separators between the groups. The menu is not attached to the form here;
        /// OnMouseMove attaches it only while the cursor is over the close box.
        /// </summary>
        private void InitializeComponent( )
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOut));
            this.MouseMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.canvasMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MouseMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // MouseMenu
            // 
            this.MouseMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAllMenuItem,
            this.copyMenuItem,
            this.separator1,
            this.saveAllMenuItem,
            this.saveMenuItem,
            this.separator2,
            this.canvasMenuItem,
            this.separator3,
            this.aboutMenuItem,
            this.closeMenuItem});
            this.MouseMenu.Name = "MouseMenu";
            this.MouseMenu.Size = new System.Drawing.Size(185, 198);
            // 
            // saveAllMenuItem
            // 
            this.saveAllMenuItem.Name = "saveAllMenuItem";
            this.saveAllMenuItem.Size = new System.Drawing.Size(184, 22);
            this.saveAllMenuItem.Text = "全部保存";
            this.saveAllMenuItem.Click += new System.EventHandler(this.SaveAllMenuItem_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.Size = new System.Drawing.Size(184, 22);
            this.saveMenuItem.Text = "保存为(&S)";
            this.saveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(181, 6);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(181, 6);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(184, 22);
            this.aboutMenuItem.Text = "关于";
            this.aboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Size = new System.Drawing.Size(184, 22);
            this.closeMenuItem.Text = "关闭(&X)";
            this.closeMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
            // 
            // canvasMenuItem
            // 
            this.canvasMenuItem.Name = "canvasMenuItem";
            this.canvasMenuItem.Size = new System.Drawing.Size(184, 22);
            this.canvasMenuItem.Text = "画布设置(&C)";
            this.canvasMenuItem.Click += new System.EventHandler(this.CanvasMenuItem_Click);
            // 
            // separator3
            // 
            this.separator3.Name = "separator3";
            this.separator3.Size = new System.Drawing.Size(181, 6);
            // 
            // copyAllMenuItem
            // 
            this.copyAllMenuItem.Name = "copyAllMenuItem";
            this.copyAllMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyAllMenuItem.Text = "全部复制(&A)";
            this.copyAllMenuItem.Click += new System.EventHandler(this.CopyAllMenuItem_Click);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyMenuItem.Text = "复制(&C)";
            this.copyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);

            // 
            // FrmOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 268);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOut";
            this.MouseMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void FrmOut_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing always disposes the bitmap, so any save or copy has to happen before this
            // point.
            bmp.Dispose();
        }

        private void FlashLoop()
        {
            // Four toggles 250 ms apart blink the overlay twice over about a second. Starting from
            // off, the flag ends off again.
            for (int i = 0; i < 4; i++)
            {
                flashOn = !flashOn;
                this.Invalidate();
                Thread.Sleep(250);
            }
        }
    }
}
