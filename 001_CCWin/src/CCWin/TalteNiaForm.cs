/*
 * Draws a shadow around a TalteNiaMain window using a borderless layered window that is kept out
 * of the taskbar and sized and placed around the main window. The constructor copies TopMost,
 * geometry and icon from the main window and subscribes to its location, size and visibility
 * events. It then renders through SetBits. SetBits builds an ARGB bitmap from a ShadowPalace
 * image, a straight outline from CreateShadowImage, or gradient edges and corners from DrawShadow,
 * and pushes it to the window with UpdateLayeredWindow. Native bitmap handles stay in
 * BitmapHandles while in use, and disposal unhooks the events and releases any that are left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using CCWin.Win32;

namespace CCWin
{
    /// <summary>
    /// 负责将某个窗体放到主窗体上
    /// </summary>
    public class TalteNiaForm : Form
    {
        #region 变量

        /// <summary>
        /// The window this form shadows. Its ShadowWidth, Radius, ShadowColor and shadow flags
        /// drive all layout and drawing here, and its events drive repositioning and redraws.
        /// </summary>
        private TalteNiaMain Main;

        /// <summary>
        /// 阴影颜色数组
        /// </summary>
        public Color[] ShadowColors = new Color[] { Color.FromArgb(60, Color.Black), Color.Transparent };
        /// <summary>
        /// 窗体圆角下面那一部分相应颜色数组（色彩过渡）
        /// </summary>
        public Color[] CornerColors = new Color[] { Color.FromArgb(155, Color.Black), Color.Transparent };

        /// <summary>
        /// GetBitMapInptr adds each GDI bitmap handle here, and SetBits removes it after deleting
        /// it. Anything still listed at disposal goes to DisposeObject.
        /// </summary>
        private List<IntPtr> BitmapHandles = new List<IntPtr>();
        private System.ComponentModel.IContainer components;

        #endregion 变量

        /// <summary>
        /// 构造 主窗体
        /// </summary>
        /// <param name="main"></param>
        public TalteNiaForm(TalteNiaMain main)
        {
            Main = main;
            InitializeComponent();
            SetStyles();
            // Init reads Main and ends with SetBits, which reads Handle. This creates the native
            // window here if it does not exist yet.
            Init();
            this.Disposed += new EventHandler(TalteNiaForm_Disposed);
        }

        /// <summary>
        /// 初始化阴影窗体并跟随主窗体
        /// </summary>
        private void Init()
        {
            // Both windows end up with the same TopMost value, and BringToFront then keeps the
            // main window above its shadow.
            bool topMost = Main.TopMost;
            this.TopMost = topMost;
            Main.TopMost = topMost;
            Main.BringToFront();
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // Example: a main window at (100, 100) with ShadowWidth 10 puts the shadow at (90,
            // 90). With the size lines below it is 20 pixels wider and taller, leaving a 10-pixel
            // margin on every side.
            this.Location = new Point(Main.Location.X - Main.ShadowWidth, Main.Location.Y - Main.ShadowWidth);
            this.Icon = Main.Icon;
            this.ShowIcon = Main.ShowIcon;
            this.Width = Main.Width + Main.ShadowWidth * 2;
            this.Height = Main.Height + Main.ShadowWidth * 2;
            // TalteNiaForm_Disposed removes these three subscriptions. Without that, the main
            // window would keep calling handlers on a disposed form.
            Main.LocationChanged += new EventHandler(Main_LocationChanged);
            Main.SizeChanged += new EventHandler(Main_SizeChanged);
            Main.VisibleChanged += new EventHandler(Main_VisibleChanged);
            SetBits();
            SetLayeredStyle();
        }

        /// <summary>
        /// 构造 阴影窗体
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The extended style bit is added before the handle is created, so it is present
                // from creation rather than only after SetLayeredStyle runs.
                cp.ExStyle |= 0x00080000;
                return cp;
            }
        }

        /// <summary>
        /// 设置绘制样式
        /// </summary>
        private void SetStyles()
        {
            // These styles control how WinForms paints the form. The visible shadow image itself
            // is handed over through UpdateLayeredWindow in SetBits.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// 更改背景窗体位置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_LocationChanged(object sender, EventArgs e)
        {
            // A move keeps the size, so only Location is updated and the existing layered image is
            // reused without a redraw.
            this.Location = new Point(Main.Left - Main.ShadowWidth, Main.Top - Main.ShadowWidth);
        }

        /// <summary>
        /// 更改背景窗体大小事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_SizeChanged(object sender, EventArgs e)
        {
            // A size change needs a new bitmap because edge lengths and corner positions depend on
            // the form size. SetBits also resizes and repositions this form.
            this.SetBits();
        }

        /// <summary>
        /// 窗体可见性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_VisibleChanged(object sender, EventArgs e)
        {
            // With the main window's Shadow flag off, its visibility changes are ignored, so this
            // form keeps its current visibility.
            if (Main.Shadow)
            {
                this.Visible = Main.Visible;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing this form disposes it at once, which runs TalteNiaForm_Disposed: it unhooks
            // the main window's events and frees the stored bitmap handles.
            this.Dispose();
        }

        #region 方法

        /// <summary>
        /// 设置分层、鼠标穿透的扩展样式
        /// </summary>
        private void SetLayeredStyle()
        {
            CCWin.Win32.NativeMethods.GetWindowLong(this.Handle, -20);
            CCWin.Win32.NativeMethods.SetWindowLong(this.Handle, -20, 524320);
        }

        /// <summary>
        /// 画阴影
        /// </summary>
        /// <param name="g"></param>
        private void DrawShadow(Graphics g)
        {
            // Edge gradients run from Transparent at the outer border to ShadowColor at alpha 60
            // next to the main window.
            ShadowColors[0] = Color.FromArgb(60, Main.ShadowColor);
            int shadowWidth = Main.ShadowWidth;
            int alpha;
            // Corner alpha by width: up to 4 gives 180, 5–15 gives 155, 16–50 gives 140, 51–100
            // gives 135, and anything above 100 gives 180. For example, ShadowWidth 10 gives 155.
            if (shadowWidth <= 4)
            {
                alpha = 180;
            }
            else if (shadowWidth <= 15)
            {
                alpha = 155;
            }
            else if (shadowWidth <= 50)
            {
                alpha = 140;
            }
            else if (shadowWidth <= 100)
            {
                alpha = 135;
            }
            else
            {
                alpha = 180;
            }
            CornerColors[0] = Color.FromArgb(alpha, Main.ShadowColor);
            // Example: ShadowWidth 10, Radius 5 and a 200x100 main window give a 220x120 form and
            // 15x15 corner squares. The vertical edges are then 10x90 and the horizontal edges
            // 190x10.
            Size corSize = new Size(Main.ShadowWidth + Main.Radius, Main.ShadowWidth + Main.Radius);
            Size lineSizeV = new Size(Main.ShadowWidth, this.Size.Height - corSize.Height * 2);
            Size lineSizeH = new Size(this.Size.Width - corSize.Width * 2, Main.ShadowWidth);
            // Edges fill the strips between the corner squares, and the corners are painted
            // afterwards into the four remaining squares.
            DrawLines(g, corSize, lineSizeV, lineSizeH);
            DrawCorners(g, corSize);
        }
        #region 坐标阵列
        //    LT-                     RT
        //        |                 |
        //        |                 |
        //        W2               W3
        //        |                 |
        //        |     LB-W4-RB    |
        //       -----------------
        #endregion
        private void DrawCorners(Graphics g, Size corSize)
        {
            // Values 1, 3 and 7 select top-left, top-right and bottom-left. The value 9 falls to
            // the default branch, which is bottom-right.
            CornerShadowPainter painter = new CornerShadowPainter();
            painter.graphics = g;
            painter.corSize = corSize;
            painter.Owner = this;
            painter.DrawCornerShadow(1);
            painter.DrawCornerShadow(3);
            painter.DrawCornerShadow(7);
            painter.DrawCornerShadow(9);
        }

        private void DrawLines(Graphics g, Size corSize, Size lineSizeV, Size lineSizeH)
        {
            // Each strip starts corSize in from a corner. The left and right strips use
            // corSize.Width for Y, which equals its height because corSize is square.
            Rectangle top = new Rectangle(new Point(corSize.Width, 0), lineSizeH);
            Rectangle left = new Rectangle(new Point(0, corSize.Width), lineSizeV);
            Rectangle right = new Rectangle(new Point(this.Size.Width - Main.ShadowWidth, corSize.Width), lineSizeV);
            Rectangle bottom = new Rectangle(new Point(corSize.Width, this.Size.Height - Main.ShadowWidth), lineSizeH);
            // Colour order sets the gradient direction. Top and left go from Transparent to the
            // shadow colour, while right and bottom go the reverse way, so every strip is darkest
            // beside the main window.
            using (LinearGradientBrush topBrush = new LinearGradientBrush(top, ShadowColors[1], ShadowColors[0], LinearGradientMode.Vertical))
            using (LinearGradientBrush leftBrush = new LinearGradientBrush(left, ShadowColors[1], ShadowColors[0], LinearGradientMode.Horizontal))
            using (LinearGradientBrush rightBrush = new LinearGradientBrush(right, ShadowColors[0], ShadowColors[1], LinearGradientMode.Horizontal))
            using (LinearGradientBrush bottomBrush = new LinearGradientBrush(bottom, ShadowColors[0], ShadowColors[1], LinearGradientMode.Vertical))
            {
                g.FillRectangle(topBrush, top);
                g.FillRectangle(leftBrush, left);
                g.FillRectangle(rightBrush, right);
                g.FillRectangle(bottomBrush, bottom);
            }
        }

        /// <summary>
        /// 获取背景图
        /// </summary>
        /// <returns></returns>
        private Bitmap GetShadowBitmap()
        {
            // SetBits has just sized the borderless form to Main plus ShadowWidth on each side, so
            // the client area is the whole window.
            return (Bitmap)CreateShadowImage(Main.ShadowColor, new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height));
        }

        /// <summary>
        /// 画阴影图
        /// </summary>
        /// <param name="color"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        private Image CreateShadowImage(Color color, Rectangle rect)
        {
            Rectangle outer = rect;
            // Traces an outline one pixel outside the main window. With ShadowWidth 10 and a
            // 200x100 main window, the rectangle starts at (9, 9) and is 201x101, just around the
            // window's pixels 10–209 by 10–109.
            Rectangle inner = new Rectangle(Main.ShadowWidth - 1, Main.ShadowWidth - 1, Main.Width + 1, Main.Height + 1);
            Bitmap bitmap = new Bitmap(outer.Width, outer.Height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(bitmap);
            using (Pen outerPen = new Pen(Color.FromArgb(30, color)))
            {
                // The pen is centred on the bitmap border, so only half its width lands inside the
                // bitmap. For ShadowWidth 10, width 18 leaves a 9-pixel band reaching the inner
                // outline.
                outerPen.Width = Main.ShadowWidth * 2 - 2;
                g.DrawRectangle(outerPen, outer);
            }
            using (Pen innerPen = new Pen(Color.FromArgb(60, color)))
            {
                g.DrawRectangle(innerPen, inner);
            }
            // Flushing and disposing the Graphics here completes the drawing and leaves the caller
            // owning only the bitmap.
            g.Flush();
            g.Dispose();
            return bitmap;
        }

        /// <summary>
        /// 重绘图像
        /// </summary>
        public void SetBits()
        {
            // SetBits is public and can still be called once this form is disposed; reading Handle
            // on a disposed form would throw.
            if (this.IsDisposed)
            {
                return;
            }
            // A zero handle stops the method before any native call that needs a real window.
            if (IntPtr.Zero == this.Handle)
            {
                return;
            }
            // Geometry is recomputed from Main on every call, so SetBits alone brings size and
            // position in line with the main window.
            this.Width = Main.Width + Main.ShadowWidth * 2;
            this.Height = Main.Height + Main.ShadowWidth * 2;
            this.Location = new Point(Main.Left - Main.ShadowWidth, Main.Top - Main.ShadowWidth);
            // A new Bitmap is 32bpp ARGB and starts transparent. When Main is maximized, has
            // Shadow off or is an MDI child, nothing is drawn and the window shows an empty image.
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (Main.WindowState != FormWindowState.Maximized && Main.Shadow && !Main.IsMdiChild)
            {
                if (Main.ShadowPalace != null)
                {
                    Rectangle shadowRect = Main.ShadowRectangle;
                    ImageDrawRect.DrawRect(g, (Bitmap)Main.ShadowPalace, this.ClientRectangle, Rectangle.FromLTRB(shadowRect.X, shadowRect.Y, shadowRect.Width, shadowRect.Height), 1, 1);
                }
                else if (Main.IsShadowStraight)
                {
                    // The straight outline replaces the whole bitmap, so the Graphics g set up
                    // above is not used for this path, and both are freed first.
                    g.Dispose();
                    bitmap.Dispose();
                    bitmap = GetShadowBitmap();
                }
                else
                {
                    DrawShadow(g);
                }
            }
            // Per-pixel blending in UpdateLayeredWindow needs an alpha pixel format, and this
            // check rejects any bitmap without one before native handles are made.
            if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat))
            {
                throw new ApplicationException(GetLocalizedString(0));
            }
            IntPtr oldBitmap = IntPtr.Zero;
            // The screen DC and the compatible memory DC are both released in the finally block,
            // even if a later step throws.
            IntPtr screenDC = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr memDC = NativeMethods.CreateCompatibleDC(screenDC);
            try
            {
                NativeMethods.Point topLoc = new NativeMethods.Point(this.Left, this.Top);
                NativeMethods.Size bitMapSize = new NativeMethods.Size(this.Width, this.Height);
                NativeMethods.BLENDFUNCTION blendFunc = default(NativeMethods.BLENDFUNCTION);
                NativeMethods.Point srcLoc = new NativeMethods.Point(0, 0);
                // The handle is recorded in BitmapHandles until the finally block deletes it.
                hBitmap = CommonHelperMelmeza.GetBitMapInptr(bitmap, Color.FromArgb(0), BitmapHandles);
                // Keeping the previously selected object lets the finally block select it back,
                // because GDI cannot delete a bitmap that is still selected into a DC.
                oldBitmap = NativeMethods.SelectObject(memDC, hBitmap);
                blendFunc.BlendOp = 0;
                // Constant alpha comes from string resource 504 and must parse as a byte. If it
                // does not, byte.Parse throws before the window is updated, and the finally block
                // still frees everything.
                blendFunc.SourceConstantAlpha = byte.Parse(GetLocalizedString(504));
                blendFunc.AlphaFormat = 1;
                blendFunc.BlendFlags = 0;
                // Position, size and image are applied in one call, so the window never shows the
                // new size with an old image.
                NativeMethods.UpdateLayeredWindow(this.Handle, screenDC, ref topLoc, ref bitMapSize, memDC, ref srcLoc, 0, ref blendFunc, 2);
            }
            finally
            {
                // The bitmap is only restored, deleted and unlisted if GetBitMapInptr returned a
                // handle. The DCs, Graphics and managed bitmap are freed on every path.
                if (hBitmap != IntPtr.Zero)
                {
                    NativeMethods.SelectObject(memDC, oldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                    BitmapHandles.Remove(hBitmap);
                }
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDC);
                NativeMethods.DeleteDC(memDC);
                g.Dispose();
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Looks up messages in ResourceHost.StringResources by index. These supply the
        /// pixel-format error text, the form's Name and Text, and the constant alpha.
        /// </summary>
        private static string GetLocalizedString(int index)
        {
            return ResourceHost.StringResources.GetMessage(index);
        }

        #endregion 方法

        #region 释放资源

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion 释放资源

        #region InitializeComponent

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(259, 271);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = GetLocalizedString(514);
            this.Text = GetLocalizedString(44);
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        #endregion InitializeComponent

        /// <summary>
        /// 释放图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TalteNiaForm_Disposed(object sender, EventArgs e)
        {
            // Removing a new delegate instance works because delegates compare by target and
            // method, so these lines undo the subscriptions made in Init.
            Main.LocationChanged -= new EventHandler(Main_LocationChanged);
            Main.SizeChanged -= new EventHandler(Main_SizeChanged);
            Main.VisibleChanged -= new EventHandler(Main_VisibleChanged);
            // Releases any handles still recorded, since SetBits removes each one it deletes
            // itself.
            CommonHelperMelmeza.DisposeObject(BitmapHandles);
        }

        /// <summary>
        /// 公共类，其中包含设置任务栏的方法，需要窗体集成
        /// </summary>
        public class CommonClass
        {
            private const int GWL_STYLE = -16;
            private const int WS_SYSMENU = 0x80000;
            private const int WS_MINIMIZEBOX = 0x20000;

            /// <summary>
            /// 改变任务栏系统菜单图标
            /// </summary>
            public static void SetTaskMenu(System.Windows.Forms.Form form)
            {
                // Reads the current style and ORs in the two flags, so bits already set are kept.
                // Reading form.Handle creates the window if needed.
                int lngStyle = NativeMethods.GetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE);
                NativeMethods.SetWindowLong(new HandleRef(form, form.Handle), GWL_STYLE, lngStyle | WS_SYSMENU | WS_MINIMIZEBOX);
            }

            public CommonClass() { }
        }

        /// <summary>
        /// Holds the Graphics, corner size and owner shared by the four DrawCornerShadow calls, so
        /// each call only chooses a corner.
        /// </summary>
        private sealed class CornerShadowPainter
        {
            public TalteNiaForm Owner;
            public Graphics graphics;
            public Size corSize;

            /// <summary>
            /// 画圆角阴影
            /// </summary>
            /// <param name="n">角的位置：1 左上，3 右上，7 左下，其余 右下</param>
            public void DrawCornerShadow(int n)
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    TalteNiaMain main = Owner.Main;
                    // The outer ellipse is twice the corner square, so one quarter arc spans that
                    // square. The inner ellipse is twice Radius: with corSize 15 and Radius 5 they
                    // are 30x30 and 10x10.
                    Size outerSize = new Size(corSize.Width * 2, corSize.Height * 2);
                    Size innerSize = new Size(main.Radius * 2, main.Radius * 2);
                    Point location, innerLocation, lineStart, lineEnd;
                    PointF center;
                    float startAngle;
                    Rectangle outerRect, innerRect;
                    // GDI+ measures angles clockwise from the positive x-axis, so 180, 270, 90 and
                    // 0 start the quarter arcs for top-left, top-right, bottom-left and
                    // bottom-right.
                    switch (n)
                    {
                        case 1:
                            location = new Point(0, 0);
                            startAngle = 180;
                            center = new PointF(outerSize.Width - innerSize.Width * 0.5f, outerSize.Height - innerSize.Height * 0.5f);
                            lineStart = new Point(corSize.Width, main.ShadowWidth);
                            lineEnd = new Point(main.ShadowWidth, corSize.Height);
                            break;
                        case 3:
                            location = new Point(Owner.Width - outerSize.Width, 0);
                            startAngle = 270;
                            center = new PointF(location.X + innerSize.Width * 0.5f, outerSize.Height - innerSize.Height * 0.5f);
                            lineStart = new Point(Owner.Width - main.ShadowWidth, corSize.Height);
                            lineEnd = new Point(Owner.Width - corSize.Width, main.ShadowWidth);
                            break;
                        case 7:
                            location = new Point(0, Owner.Height - outerSize.Height);
                            startAngle = 90;
                            center = new PointF(outerSize.Width - innerSize.Width * 0.5f, location.Y + innerSize.Height * 0.5f);
                            lineStart = new Point(main.ShadowWidth, Owner.Height - corSize.Height);
                            lineEnd = new Point(corSize.Width, Owner.Height - main.ShadowWidth);
                            break;
                        default:
                            location = new Point(Owner.Width - outerSize.Width, Owner.Height - outerSize.Height);
                            startAngle = 0;
                            center = new PointF(location.X + innerSize.Width * 0.5f, location.Y + innerSize.Height * 0.5f);
                            lineStart = new Point(Owner.Width - corSize.Width, Owner.Height - main.ShadowWidth);
                            lineEnd = new Point(Owner.Width - main.ShadowWidth, Owner.Height - corSize.Height);
                            break;
                    }
                    outerRect = new Rectangle(location, outerSize);
                    // Centres the inner ellipse in the outer one. At top-left with the sizes above
                    // it sits at (10, 10), so its arc runs from (10, 15) to (15, 10) along the
                    // main window's rounded corner.
                    innerLocation = new Point(location.X + (outerSize.Width - innerSize.Width) / 2, location.Y + (outerSize.Height - innerSize.Height) / 2);
                    innerRect = new Rectangle(innerLocation, innerSize);
                    // The outer arc is followed by the inner arc swept backwards, which closes the
                    // path as a curved band between the two arcs. When Radius is 3 or less, a
                    // straight line from lineStart to lineEnd stands in for the inner arc.
                    path.AddArc(outerRect, startAngle, 90);
                    if (main.Radius > 3)
                    {
                        path.AddArc(innerRect, startAngle + 90, -90);
                    }
                    else
                    {
                        path.AddLine(lineStart, lineEnd);
                    }
                    using (PathGradientBrush brush = new PathGradientBrush(path))
                    {
                        Color[] colors = new Color[2];
                        float[] positions = new float[2];
                        ColorBlend blend = new ColorBlend();
                        // For a PathGradientBrush, position 0 is the path boundary and position 1
                        // is CenterPoint. The boundary therefore gets CornerColors[1]
                        // (Transparent), and the colour shades toward CornerColors[0] at the
                        // centre.
                        colors[0] = Owner.CornerColors[1];
                        colors[1] = Owner.CornerColors[0];
                        positions[0] = 0;
                        positions[1] = 1.0F;
                        blend.Colors = colors;
                        blend.Positions = positions;
                        brush.InterpolationColors = blend;
                        brush.CenterPoint = center;
                        graphics.FillPath(brush, path);
                    }
                }
            }
        }
    }
}
