/*
 * A panel that reserves a frame of BorderWidth pixels around its client area and paints that frame
 * itself. WmNcCalcSize shrinks the client area by the frame width. WmNcPaint runs after the base
 * handling of both WM_PAINT and WM_NCPAINT: it copies the parent's pixels behind the panel, fills
 * the ring inside a rounded path with the background image or color, and outlines that path.
 * OnPaintBackground fills the client area so it lines up with the frame. Changing BorderWidth
 * calls ChangeFrame so the frame is recalculated, and changing Radius or RoundStyle calls Redraw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Struct;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxItem(false), Browsable(false), DesignTimeVisible(false)]
    public class NCPanel : Panel
    {
        public NCPanel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // With AutoScroll on, the base handling draws scroll bars in the non-client area
            // inside the frame, which WmNcPaint leaves unpainted.
            this.AutoScroll = true;
        }


        private PanelColorTable _colorTable;
        /// <summary>
        /// 配色表
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PanelColorTable ColorTable
        {
            get
            {
                // Created on first read, so after the setter is given null the next read returns a
                // new default table.
                if (_colorTable == null)
                {
                    _colorTable = new PanelColorTable();
                }
                return _colorTable;
            }
            set
            {
                _colorTable = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 外边框宽度
        /// </summary>
        private int _borderWidth = 2;


        private int _radius = 6;
        /// <summary>
        /// 圆角半径
        /// </summary>
        [DefaultValue(6)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (value != _radius)
                {
                    // Compares before clamping, so any value below 2 stores 2: setting 0 stores 2,
                    // and setting 1 while the radius is already 2 still calls Redraw.
                    _radius = value < 2 ? 2 : value;
                    Redraw();
                }
            }
        }

        private RoundStyle _style = RoundStyle.All;
        /// <summary>
        /// 圆角类型
        /// </summary>
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RoundStyle
        {
            get { return _style; }
            set
            {
                if (value == _style) return;

                _style = value;
                Redraw();
            }
        }

        /// <summary>
        /// 边框类型
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }
            // Assignments are discarded, so the panel keeps the base border style and the only
            // visible frame is the one drawn here.
            set
            {

            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }
        /// <summary>
        /// 外边框宽度
        /// </summary>
        [DefaultValue(2)]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                if (_borderWidth != value)
                {
                    // Clamped to at least 1. The client size depends on this value only when
                    // WM_NCCALCSIZE is handled, so ChangeFrame must force that message again.
                    _borderWidth = value < 1 ? 1 : value;
                    ChangeFrame();
                }
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The frame is redrawn after every client repaint as well, so it is drawn again
                // whenever the window is painted.
                case WM.WM_PAINT:
                    base.WndProc(ref m);
                    WmNcPaint(ref m);
                    break;
                // The rectangle is inset before the base handling runs, so the base handling
                // starts from a rectangle that already excludes the frame.
                case WM.WM_NCCALCSIZE:
                    WmNcCalcSize(ref m);
                    base.WndProc(ref m);
                    break;
                case WM.WM_NCHITTEST:
                    base.WndProc(ref m);
                    break;
                case WM.WM_NCPAINT:
                    base.WndProc(ref m);
                    WmNcPaint(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (BackgroundImage != null)
            {
                Graphics g = e.Graphics;
                Rectangle bounds = new Rectangle(Point.Empty, this.Size);
                Rectangle clientRect = this.ClientRectangle;
                WINDOWINFO windowInfo = this.GetWindowInfo();
                // Offset of the client origin from the window origin, for example (2,2) when
                // BorderWidth is 2. The image is rendered at full window size and only the
                // client-sized part at this offset is copied, so it continues the image painted in
                // the frame.
                Point worldOffset = new Point(windowInfo.rcClient.Left - windowInfo.rcWindow.Left, windowInfo.rcClient.Top - windowInfo.rcWindow.Top);
                // The Graphics object stays locked while the HDC is held, so ReleaseHdc sits in
                // the finally block.
                IntPtr hDC = g.GetHdc();
                try
                {
                    ImageDc dC = new ImageDc(bounds.Width, bounds.Height);
                    try
                    {
                        using (Graphics gd = Graphics.FromHdc(dC.Hdc))
                        {
                            ControlPaintEx.DrawBackgroundImage(gd, BackgroundImage, BackColor, BackgroundImageLayout, bounds, bounds);
                        }
                        NativeMethods.BitBlt(hDC, clientRect.X, clientRect.Y, clientRect.Width, clientRect.Height, dC.Hdc, worldOffset.X, worldOffset.Y, TernaryRasterOperations.SRCCOPY);
                    }
                    finally
                    {
                        dC.Dispose();
                    }
                }
                catch
                {
                }
                finally
                {
                    g.ReleaseHdc(hDC);
                }
                return;
            }

            // An opaque color is filled by the base handler. Only Color.Transparent falls through
            // to copying the parent.
            if (BackColor != Color.Transparent)
            {
                base.OnPaintBackground(e);
                return;
            }

            Graphics graphics = e.Graphics;
            IntPtr hdc = graphics.GetHdc();
            try
            {
                WINDOWINFO windowInfo = this.GetWindowInfo();
                Point worldOffset = new Point(windowInfo.rcClient.Left - windowInfo.rcWindow.Left, windowInfo.rcClient.Top - windowInfo.rcWindow.Top);
                // Location is relative to the parent's client area, so adding it indexes into the
                // parent's rendered client bitmap: Location (10,20) with a 2-pixel frame reads
                // from (12,22).
                worldOffset += (Size)this.Location;
                DrawTransparentBackground(hdc, this.ClientRectangle, worldOffset);
            }
            catch
            {
            }
            finally
            {
                graphics.ReleaseHdc(hdc);
            }
        }

        protected virtual void WmNcCalcSize(ref Message m)
        {
            // When WParam is zero, LParam points to a single RECT. Otherwise it points to
            // NCCALCSIZE_PARAMS, whose first rectangle is the proposed client area. Either way
            // each side moves in by BorderWidth, so a 100x80 window with BorderWidth 2 gets a
            // 96x76 client area.
            if (m.WParam == IntPtr.Zero)
            {
                RECT rect = (RECT)m.GetLParam(typeof(RECT));
                rect.Left = rect.Left + BorderWidth;
                rect.Right = rect.Right - BorderWidth;
                rect.Top = rect.Top + BorderWidth;
                rect.Bottom = rect.Bottom - BorderWidth;
                Marshal.StructureToPtr(rect, m.LParam, true);
            }
            else
            {
                NCCALCSIZE_PARAMS rect = (NCCALCSIZE_PARAMS)m.GetLParam(typeof(NCCALCSIZE_PARAMS));

                rect.rgrc0.Left = rect.rgrc0.Left + BorderWidth;
                rect.rgrc0.Top = rect.rgrc0.Top + BorderWidth;
                rect.rgrc0.Right = rect.rgrc0.Right - BorderWidth;
                rect.rgrc0.Bottom = rect.rgrc0.Bottom - BorderWidth;
                Marshal.StructureToPtr(rect, m.LParam, false);
            }
            // Zero tells Windows to use the adjusted rectangle as the client area.
            m.Result = Result.FALSE;
        }

        protected virtual void WmNcPaint(ref Message m)
        {

            // The window DC covers the whole window, non-client part included, with its origin at
            // the window's top-left corner.
            IntPtr hDC = NativeMethods.GetWindowDC(m.HWnd);

            if (hDC == IntPtr.Zero)
            {
                return;
            }

            try
            {
                Rectangle bounds = new Rectangle(Point.Empty, this.Size);
                // With a 100x80 window and BorderWidth 2 this is (2,2,96,76): the client area plus
                // any scroll bars, matching the inset made in WmNcCalcSize.
                Rectangle paintRect = new Rectangle(0, 0, this.Width - BorderWidth * 2, this.Height - BorderWidth * 2);
                // Everything inside the frame, at BorderWidth from the window origin in window
                // coordinates, must not be painted: the client area and the scroll bars that the
                // base handler draws beside it.
                paintRect.X = BorderWidth;
                paintRect.Y = BorderWidth;

                ImageDc dC = new ImageDc(this.Width, this.Height);
                try
                {
                    // Limits the parent copy to the frame ring in the memory bitmap.
                    NativeMethods.ExcludeClipRect(dC.Hdc, paintRect.Left, paintRect.Top, paintRect.Right, paintRect.Bottom);

                    //外圈透明
                    DrawTransparentBackground(dC.Hdc, bounds, this.Location);

                    using (Graphics g = Graphics.FromHdc(dC.Hdc))
                    {
                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, Radius, RoundStyle, true))
                        {
                            // Clipping to the rounded path and then removing the inner rectangle
                            // limits the fill to the rounded ring.
                            g.SetClip(path);
                        }
                        g.ExcludeClip(paintRect);

                        if (this.BackgroundImage != null)
                        {
                            ControlPaintEx.DrawBackgroundImage(g, BackgroundImage, BackColor, BackgroundImageLayout, bounds, bounds);
                        }
                        else if (this.BackColor != Color.Transparent)
                        {
                            using (SolidBrush br = new SolidBrush(this.BackColor))
                            {
                                g.FillRectangle(br, bounds);
                            }
                        }
                        // The clip is cleared so the outline is drawn along the whole path, not
                        // only inside the ring.
                        g.ResetClip();

                        using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, Radius, RoundStyle, true))
                        {
                            using (new SmoothingModeGraphics(g))
                            {
                                g.DrawPath(Pens.Black, path);
                            }
                        }
                    }

                    // The same exclusion on the window DC keeps the full-size copy below from
                    // overwriting the client area and the scroll bars.
                    NativeMethods.ExcludeClipRect(hDC, paintRect.Left, paintRect.Top, paintRect.Right, paintRect.Bottom);

                    NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, dC.Hdc, 0, 0,
                        TernaryRasterOperations.SRCCOPY);
                }
                finally
                {
                    dC.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                // Pairs with GetWindowDC and runs even if painting fails.
                NativeMethods.ReleaseDC(m.HWnd, hDC);
            }
        }

        internal WINDOWINFO GetWindowInfo()
        {
            WINDOWINFO windowInfo = new WINDOWINFO();
            // GetWindowInfo requires cbSize to hold the structure size before the call.
            windowInfo.cbSize = (uint)Marshal.SizeOf(windowInfo);
            NativeMethods.GetWindowInfo(this.Handle, ref windowInfo);
            return windowInfo;
        }

        protected void ChangeFrame()
        {
            // Keeps position, size and z-order but flags the frame as changed, which makes Windows
            // send WM_NCCALCSIZE again with the new BorderWidth.
            NativeMethods.SetWindowPos(this.Handle, IntPtr.Zero, 0, 0, 0, 0, SWP.SWP_NOZORDER | SWP.SWP_NOMOVE | SWP.SWP_NOSIZE | SWP.SWP_FRAMECHANGED);
        }

        protected void Redraw()
        {
            // Requests painting with RDW_FRAME for the non-client area, leaves child windows out
            // and processes the painting before returning.
            NativeMethods.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, RedrawWindowFlags.RDW_INTERNALPAINT | RedrawWindowFlags.RDW_NOCHILDREN | RedrawWindowFlags.RDW_UPDATENOW | RedrawWindowFlags.RDW_FRAME);
        }

        protected void DrawTransparentBackground(IntPtr hDC, Rectangle bounds, Point offset)
        {
            // Without a usable parent nothing is copied and the target DC keeps whatever it
            // already holds.
            if (this.Parent == null) return;
            if (!this.Parent.IsHandleCreated) return;
            if (this.Parent.IsDisposed) return;
            Size size = this.Parent.ClientSize;
            // Sized to the parent's client area, because offset is given in the parent's client
            // coordinates.
            ImageDc dC = new ImageDc(size.Width, size.Height);

            try
            {
                // The parent erases and then paints into the memory DC passed in wParam, so the
                // result is the parent's current look with no help from the screen.
                NativeMethods.SendMessage(this.Parent.Handle, WM.WM_ERASEBKGND, dC.Hdc, IntPtr.Zero);

                NativeMethods.SendMessage(this.Parent.Handle, WM.WM_PAINT, dC.Hdc, IntPtr.Zero);

                // Copies the bounds-sized block starting at offset in the parent's image to bounds
                // in the target DC.
                NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, dC.Hdc, offset.X, offset.Y, TernaryRasterOperations.SRCCOPY);
            }
            finally
            {
                 dC.Dispose();
            }
        }
    }
}
