/*
 * Draws focus frames straight onto the screen and supplies shared GDI drawing objects that are
 * built lazily. A caller either passes a rectangle, which CreateRectangleRegion turns into a
 * hollow frame, or passes a region directly. DrawRegion then clips the whole-screen device context
 * to that region and inverts the pixels inside it with the highlight brush. Because inversion is
 * an XOR, painting the same pixels twice restores them. The pen, fonts, format and brush are
 * created on first access and reused by every later caller, and s_excludeWindow is shared state
 * that flips on each DrawRegion call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CommonHelper
{
    /// <summary>
    /// GDI 绘制辅助类
    /// </summary>
    public static partial class GdiHelper
    {
        /// <summary>
        /// 高亮画刷
        /// </summary>
        private static IntPtr s_highlightBrush = IntPtr.Zero;
        /// <summary>
        /// 虚线画笔
        /// </summary>
        private static Pen s_dashedPen;
        /// <summary>
        /// Both fonts are SimSun at 8.25 points and differ only in style; each is built on first
        /// use.
        /// </summary>
        private static Font s_boldFont;
        private static Font s_underlineFont;      
        /// <summary>
        /// Created lazily by CenterFormat, which centres text only vertically.
        /// </summary>
        private static StringFormat s_centerFormat;
        /// <summary>
        /// 每次画Region时切换，为true时去掉窗口所在区域
        /// </summary>
        private static bool s_excludeWindow;
        /// <summary>
        /// GetHighlightBrush
        /// </summary>
        public static IntPtr HighlightBrush
        {
            // CreateHighlightBrush runs only on the first read; every later read returns the same
            // cached handle.
            get
            {
                if (s_highlightBrush == IntPtr.Zero)
                {
                    s_highlightBrush = CreateHighlightBrush();
                }
                return s_highlightBrush;
            }
        }

        /// <summary>
        /// A dark-gray pen with a dotted style, created on first access and then shared by all
        /// callers.
        /// </summary>
        public static Pen DashedPen
        {
            get
            {
                if (s_dashedPen == null)
                {
                    s_dashedPen = new Pen(Color.DarkGray);
                    s_dashedPen.DashStyle = DashStyle.Dot;
                }
                return s_dashedPen;
            }
        }
        /// <summary>
        /// Bold Font
        /// </summary>
        public static Font BoldFont
        {
            get
            {
                if (s_boldFont == null)
                {
                    s_boldFont = new Font("SimSun", 8.25f, FontStyle.Bold, GraphicsUnit.Point);
                }
                return s_boldFont;
            }
        }
        /// <summary>
        /// Underline Font
        /// </summary>
        public static Font UnderlineFont
        {
            get
            {
                if (s_underlineFont == null)
                {
                    s_underlineFont = new Font("SimSun", 8.25f, FontStyle.Underline, GraphicsUnit.Point);
                }
                return s_underlineFont;
            }
        }
        /// <summary>
        /// StringFormat
        /// </summary>
        public static StringFormat CenterFormat
        {
            // Text stays on one line, is aligned to the near edge horizontally and is centred
            // vertically; nothing centres it horizontally.
            get
            {
                if (s_centerFormat == null)
                {
                    s_centerFormat = new StringFormat(StringFormatFlags.NoWrap);
                    s_centerFormat.Alignment = StringAlignment.Near;
                    s_centerFormat.LineAlignment = StringAlignment.Center;
                }
                return s_centerFormat;
            }
        }
        
        /// <summary>
        /// 创建矩形Region
        /// 指定区域厚度，比如说200*200大小的矩形，如果指定一个厚度，
        /// 可以使他变为一个空心的，比如说指定5个象素的厚度， 之间的部分镂空，
        /// 成为一个边框为5个象素的矩形。
        /// </summary>
        /// <param name="rect">矩形区域</param>
        /// <param name="thickness">边框厚度</param>
        /// <returns>Region</returns>
        public static Region CreateRectangleRegion(Rectangle rect, int thickness)
        {
            Region region = null;
            region = new Region(rect);
            // The inner rectangle is cut out only when it keeps a positive size. For example,
            // 200×200 at (10,10) with thickness 5 becomes a 190×190 hole at (15,15), leaving a
            // 5-pixel frame. With width 10 and thickness 5, 10 > 10 fails and the region stays
            // solid. A thickness of zero or less also gives a solid region.
            if (rect.Width > (2 * thickness)
                && rect.Height > (2 * thickness)
                && thickness > 0)
            {
                // rect is a copy passed by value, so shrinking it here leaves the caller's
                // rectangle unchanged.
                rect.X += thickness;
                rect.Y += thickness;
                rect.Width -= (2 * thickness);
                rect.Height -= (2 * thickness);
                // 镂空内部矩形
                region.Xor(rect);
            }

            return region;
        }
        /// <summary>
        /// 画焦点框
        /// </summary>
        /// <param name="rct">屏幕坐标矩形区域</param>
        /// <param name="handle">窗口句柄</param>
        public static void DrawRegion(
            Rectangle rct,
            IntPtr handle)
        {
            // The region is built from FrameThickness, so its coordinates must be screen
            // coordinates to line up with the screen DC used below.
            DrawRegion(CreateRectangleRegion(rct, FrameThickness), handle);
        }
        /// <summary>
        /// 画一个Region
        /// </summary>
        /// <param name="region">要画的Region</param>
        /// <param name="handle">窗口句柄</param>
        public static void DrawRegion(
            Region region, 
            IntPtr handle)
        {
            IntPtr hdc = IntPtr.Zero;
            IntPtr hOldBrush = IntPtr.Zero;
            WinAPI.RECT clipBox = new WinAPI.RECT();
            WinAPI.RECT winRect;
            if (region == null)
            {
                return;
            }
            // The flag is shared across calls, so window exclusion happens on every other call:
            // the first call excludes the window, the second does not, and so on.
            s_excludeWindow = !s_excludeWindow;
            // Exclude changes the caller's Region object itself, not a copy.
            if (s_excludeWindow)
            {
                // 获得窗口边框（绝对坐标）
                WinAPI.GetWindowRect(
                    handle,
                    out winRect);
                // 把WinAPI.RECT转换成.NET Rectangle
                Rectangle rect = new Rectangle(
                    winRect.Left,
                    winRect.Top,
                    winRect.Width,
                    winRect.Height);
                // 去掉窗口所在区域
                region.Exclude(rect);
            }
            // A null window handle gives the device context of the whole screen, so the region is
            // painted over every window at its screen coordinates.
            hdc = WinAPI.GetDC(IntPtr.Zero);
            // 设置Clip区域
            Graphics graphics = Graphics.FromHdc(hdc);
            // GetHrgn returns a new GDI region handle that the Region owns. It has to be given
            // back through ReleaseHrgn once the clip no longer needs it.
            IntPtr hRgn = region.GetHrgn(graphics);
            WinAPI.SelectClipRgn(
                hdc,
                hRgn);
            // The clip box is the bounding rectangle of the clip region. PatBlt fills that whole
            // box, but the clip confines the change to the region's own pixels, such as the frame
            // ring only.
            WinAPI.GetClipBox(hdc, ref clipBox);
            // 画Region（反色）
            hOldBrush = WinAPI.SelectObject(hdc, HighlightBrush);
            // PATINVERT XORs the selected brush pattern with the screen pixels, so a second call
            // over the same pixels erases the frame.
            WinAPI.PatBlt(
                hdc,
                clipBox.Left,
                clipBox.Top,
                (clipBox.Right - clipBox.Left),
                (clipBox.Bottom - clipBox.Top),
                0x005A0049u); // PATINVERT
            // The old brush is put back and the clip cleared, and the region handle and graphics
            // freed, before the screen device context is released.
            WinAPI.SelectObject(hdc, hOldBrush);
            WinAPI.SelectClipRgn(hdc, IntPtr.Zero);
            if (hRgn != IntPtr.Zero)
            {
                region.ReleaseHrgn(hRgn);
            }
            graphics.Dispose();
            WinAPI.ReleaseDC(IntPtr.Zero, hdc);
        }
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static GdiHelper()
        {
            // Runs before the first use of any static member, so the brush starts unset and the
            // first DrawRegion call excludes the window.
            s_highlightBrush = System.IntPtr.Zero;
            s_excludeWindow = false;
        }
    }
}
