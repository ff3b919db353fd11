using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Struct;
using SCROLLBARINFO = CCWin.Win32.NativeMethods.SCROLLBARINFO;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 用图片重绘窗口自带的滚动条（WS_VSCROLL / WS_HSCROLL）。子类化窗口，在它画完自己
    /// （非客户区、客户区、滚动、尺寸变化）之后，按 GetScrollBarInfo 给出的位置把滑道、
    /// 两端箭头和滑块画在系统滚动条上；鼠标仍由系统滚动条处理。窗口销毁时自动解除。
    /// </summary>
    public class ScrollBarHelper : NativeWindow, IDisposable
    {
        private const int OBJID_HSCROLL = -6;
        private const int OBJID_VSCROLL = -5;
        private const int STATE_SYSTEM_PRESSED = 0x8;
        private const int STATE_SYSTEM_INVISIBLE = 0x8000;
        private const int STATE_SYSTEM_OFFSCREEN = 0x10000;

        // 每个方向：滑道、起端箭头、末端箭头、滑块的头/中/尾（头尾按原长画，中间拉伸）；为 null 的不画
        private readonly Bitmap[] horz;
        private readonly Bitmap[] vert;
        private readonly Bitmap fader;

        /// <summary>
        /// 竖向滑块分三段（上、中、下），横向滑块一整张；四个方向的箭头各一张。
        /// </summary>
        public ScrollBarHelper(IntPtr hwnd, Bitmap thumbHoriz, Bitmap thumbTop, Bitmap thumbMiddle, Bitmap thumbBottom,
            Bitmap arrowUp, Bitmap arrowLeft, Bitmap arrowDown, Bitmap arrowRight)
            : this(hwnd, new Bitmap[] { null, arrowLeft, arrowRight, null, thumbHoriz, null },
                new Bitmap[] { null, arrowUp, arrowDown, thumbTop, thumbMiddle, thumbBottom }, null)
        {
        }

        protected ScrollBarHelper(IntPtr hwnd, Bitmap[] horz, Bitmap[] vert, Bitmap fader)
        {
            this.horz = horz;
            this.vert = vert;
            this.fader = fader;
            // This subclasses the window until Dispose or window destruction. The bitmaps stay
            // owned by the caller.
            AssignHandle(hwnd);
        }

        /// <summary>
        /// 把横向排列的 count 帧图片中的第 index 帧（从 0 起）取出来
        /// </summary>
        protected static Bitmap Frame(Bitmap image, int index, int count)
        {
            // The division truncates: a 33-pixel strip with count 2 gives 16-pixel frames and
            // drops the last column.
            int width = image.Width / count;
            return image.Clone(new Rectangle(width * index, 0, width, image.Height), image.PixelFormat);
        }

        protected override void WndProc(ref Message m)
        {
            // The window paints first, and the images are drawn over the result. Drawing before
            // would be covered by the system's own paint.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                // After any of these messages, the system may have redrawn the scroll bars, so the
                // images are redrawn.
                case 0x0005: // WM_SIZE
                case WM.WM_PAINT:
                case WM.WM_NCPAINT:
                case 0x0114: // WM_HSCROLL
                case 0x0115: // WM_VSCROLL
                case 0x020A: // WM_MOUSEWHEEL
                case 0x00A1: // WM_NCLBUTTONDOWN
                case 0x00A2: // WM_NCLBUTTONUP
                    // Handle is zero once the window is destroyed and the subclass has been
                    // released.
                    if (Handle != IntPtr.Zero)
                    {
                        DrawScrollBars();
                    }
                    break;
            }
        }

        private void DrawScrollBars()
        {
            SCROLLBARINFO h = GetInfo(OBJID_HSCROLL);
            SCROLLBARINFO v = GetInfo(OBJID_VSCROLL);
            bool showH = IsShown(h), showV = IsShown(v);
            if (!showH && !showV)
            {
                return;
            }
            RECT window = new RECT();
            NativeMethods.GetWindowRect(Handle, ref window);
            // The window DC includes the non-client area where the bars live. Its origin is the
            // window's top-left corner, so DrawBar offsets the screen rectangles.
            IntPtr hdc = NativeMethods.GetWindowDC(Handle);
            if (hdc == IntPtr.Zero)
            {
                return;
            }
            try
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    if (showH)
                    {
                        DrawBar(g, h, window, true, horz);
                    }
                    if (showV)
                    {
                        DrawBar(g, v, window, false, vert);
                    }
                }
            }
            finally
            {
                // The DC is released even if drawing throws.
                NativeMethods.ReleaseDC(Handle, hdc);
            }
        }

        private SCROLLBARINFO GetInfo(int id)
        {
            SCROLLBARINFO info = new SCROLLBARINFO();
            info.cbSize = Marshal.SizeOf(typeof(SCROLLBARINFO));
            // The array is allocated so that rgstate[0] can be read even when the call fails. A
            // failure marks the bar invisible, so it is skipped.
            info.rgstate = new int[6];
            if (!NativeMethods.GetScrollBarInfo(Handle, id, ref info))
            {
                info.rgstate[0] = STATE_SYSTEM_INVISIBLE;
            }
            return info;
        }

        private static bool IsShown(SCROLLBARINFO info)
        {
            // rgstate[0] is the state of the whole bar.
            return (info.rgstate[0] & (STATE_SYSTEM_INVISIBLE | STATE_SYSTEM_OFFSCREEN)) == 0;
        }

        /// <summary>
        /// 画一条滚动条。info 的矩形是屏幕坐标，换算到窗口左上角；滑块位置相对滚动条起点。
        /// </summary>
        private void DrawBar(Graphics g, SCROLLBARINFO info, RECT window, bool horizontal, Bitmap[] images)
        {
            Rectangle bar = info.rcScrollBar.Rect;
            bar.Offset(-window.Left, -window.Top);
            int length = horizontal ? bar.Width : bar.Height;
            Draw(g, images[0], Part(bar, horizontal, 0, length));
            Draw(g, images[1], Part(bar, horizontal, 0, info.dxyLineButton));
            // The arrows are dxyLineButton long. For a 200-pixel bar with 17-pixel buttons, they
            // cover 0..17 and 183..200.
            Draw(g, images[2], Part(bar, horizontal, length - info.dxyLineButton, length));
            // A thumb with no length is not drawn, but the shaft and arrows already are.
            if (info.xyThumbBottom <= info.xyThumbTop)
            {
                return;
            }
            int start = info.xyThumbTop, end = info.xyThumbBottom;
            // Head and tail are each capped at half the thumb so they never overlap. For a
            // 20-pixel thumb with 16-pixel caps, each becomes 10 and the middle is 0.
            int head = images[3] == null ? 0 : Math.Min(horizontal ? images[3].Width : images[3].Height, (end - start) / 2);
            int tail = images[5] == null ? 0 : Math.Min(horizontal ? images[5].Width : images[5].Height, (end - start) / 2);
            Draw(g, images[3], Part(bar, horizontal, start, start + head));
            Draw(g, images[4], Part(bar, horizontal, start + head, end - tail));
            Draw(g, images[5], Part(bar, horizontal, end - tail, end));
            // rgstate[3] is the thumb's state. The fader covers the thumb only while it is
            // pressed.
            if (fader != null && (info.rgstate[3] & STATE_SYSTEM_PRESSED) != 0)
            {
                Draw(g, fader, Part(bar, horizontal, start, end));
            }
        }

        private static Rectangle Part(Rectangle bar, bool horizontal, int from, int to)
        {
            return horizontal ? new Rectangle(bar.X + from, bar.Y, to - from, bar.Height)
                : new Rectangle(bar.X, bar.Y + from, bar.Width, to - from);
        }

        private static void Draw(Graphics g, Bitmap image, Rectangle rect)
        {
            // Null slots and zero or negative sizes are skipped, so unused parts and an empty
            // thumb middle draw nothing.
            if (image != null && rect.Width > 0 && rect.Height > 0)
            {
                g.DrawImage(image, rect);
            }
        }

        public void Dispose()
        {
            // This stops the subclassing only. No bitmap is disposed here.
            ReleaseHandle();
        }
    }
}
