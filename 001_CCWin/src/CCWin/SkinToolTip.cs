/*
 * An owner-drawn ToolTip that paints a vertical gradient box with a border, an optional icon, a
 * bold title and the tip text, all faded by Opacity. When Opacity is below 1, the Popup handler
 * calls Update, which copies the screen pixels under the tip window into _popBitmap.
 * ToolTipSkin_Draw then paints that snapshot first so the translucent fill blends over it. The
 * tip's window handle is not public, so it is read through reflection and is zero in design mode.
 * The colour and icon properties only store values, and ToolTipSkin_Draw reads them on the next
 * paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Reflection;
using CCWin.SkinClass;
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Struct;
using SkinPainting;

namespace CCWin
{
    /// <summary>
    /// 皮肤工具提示控件
    /// </summary>
    [ToolboxBitmap(typeof(ToolTip))]
    public class SkinToolTip : ToolTip
    {
        /// <summary>
        /// Snapshot of the desktop under the tip window, read by ToolTipSkin_Draw; each Update and
        /// Dispose disposes the previous one before replacing or clearing it.
        /// </summary>
        private CCWin.SkinClass.ImageDc _popBitmap;
        private Image img;
        /// <summary>
        /// Kept within 0 to 1 by the Opacity setter and scaled to an alpha of 0 to 255 when
        /// drawing.
        /// </summary>
        private double opacity = 1d;
        private Font titleFont = new Font("宋体", 9F, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// Size of the drawn icon; the ImageSize setter caps each side at 32.
        /// </summary>
        private Size imageSize = SystemInformation.SmallIconSize;
        private Color borderColor = Color.FromArgb(204, 153, 51);
        private Color back2 = Color.FromArgb(255, 180, 105);
        private Color titleFore = Color.Brown;
        private Color tipFore = Color.Chocolate;

        public SkinToolTip()
            : base()
        {
            InitializeComponent();
        }

        public SkinToolTip(System.ComponentModel.IContainer cont)
            :base(cont)
        {
            InitializeComponent();
        }

        /// <summary>
        /// OwnerDraw must be true or the Draw handler is never raised; the delays are in
        /// milliseconds.
        /// </summary>
        private void InitializeComponent() 
        {
            this.ReshowDelay = 800;
            this.InitialDelay = 500;
            this.OwnerDraw = true;
            this.Draw += new DrawToolTipEventHandler(ToolTipSkin_Draw);
            this.Popup += new PopupEventHandler(SkinToolTip_Popup);
        }

        void SkinToolTip_Popup(object sender, PopupEventArgs e)
        {
            // A fully opaque tip covers its whole area, so it skips the screen capture.
            if (this.Opacity < 1)
            {
                Update();
            }
        }

        /// <summary>
        /// 更新快照
        /// </summary>
        void Update()
        {
            // The handle is zero in design mode or when the reflected property is missing, and
            // then there is no window to capture.
            IntPtr hWnd = Handle;
            if (hWnd == IntPtr.Zero)
            {
                return;
            }

            RECT dsk = new RECT();
            // Screen coordinates of the tip window; for example, Left 100 and Right 250 give a
            // snapshot 150 pixels wide.
            CCWin.Win32.NativeMethods.GetWindowRect(hWnd, ref dsk);

            Size wsz = new Size(dsk.Right - dsk.Left, dsk.Bottom - dsk.Top);

            if (_popBitmap != null)
            {
                _popBitmap.Dispose();
            }
            _popBitmap = new CCWin.SkinClass.ImageDc(wsz.Width, wsz.Height);

            IntPtr hWndDesk = CCWin.Win32.NativeMethods.GetDesktopWindow();
            // The DC belongs to the whole desktop, so the copy takes whatever is on screen at the
            // tip's position; it is released right after the copy.
            IntPtr hdc = CCWin.Win32.NativeMethods.GetDC(hWndDesk);

            // Copies from screen offset (dsk.Left, dsk.Top) to the origin of the memory bitmap, so
            // bitmap point 0,0 matches the tip's top-left corner.
            CCWin.Win32.NativeMethods.BitBlt(_popBitmap.Hdc, 0, 0, wsz.Width, wsz.Height, hdc, dsk.Left, dsk.Top, TernaryRasterOperations.SRCCOPY);
            CCWin.Win32.NativeMethods.ReleaseDC(hWndDesk, hdc);
        }

        /// <summary>
        /// 绘制Tip
        /// </summary>
        void ToolTipSkin_Draw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            Rectangle rect = e.Bounds;

            // The cast truncates, so an Opacity of 0.5 gives an Alpha of 127.
            int Alpha = (int)(this.Opacity * 255);
            // imgLeft and imgTop describe the 20-pixel title band. Left and Top are the text
            // margins, 5 and 3 by default, and an icon or a title moves the text below that band.
            int imgLeft = 5;
            int imgTop = 20;
            int Left = 5;
            int Top = 3;

            // The saved screen goes down first, and the gradient below, drawn with the same alpha,
            // blends over it.
            if (Handle != IntPtr.Zero && this.Opacity < 1)
            {
                IntPtr iDC = g.GetHdc();
                CCWin.Win32.NativeMethods.BitBlt(iDC, 0, 0, rect.Width, rect.Height, _popBitmap.Hdc, 0, 0, TernaryRasterOperations.SRCCOPY);
                g.ReleaseHdc(iDC);
            }
            // Fill, border and text share one alpha, so they fade together.
            Color c1 = Color.FromArgb(Alpha, BackColor);
            Color c2 = Color.FromArgb(Alpha, BackColor2);
            Color borderColor = Color.FromArgb(Alpha, Border);
            using (LinearGradientBrush drawBrushB = new LinearGradientBrush(rect, c1, c2, LinearGradientMode.Vertical))
            {
                g.FillRectangle(drawBrushB, rect);
            }
            ControlPaint.DrawBorder(g, rect, borderColor, ButtonBorderStyle.Solid);

            Rectangle imgRect = Rectangle.Empty;
            if (ToolTipIcon != ToolTipIcon.None)
            {
                Left = imgLeft;
                Top = imgTop;
                // A 16x16 icon lands at X+5, Y+4. A 32x32 icon shifts left by (32-16)/2=8 to X-3,
                // and Y becomes rect.Y+(20-32)/2+2 = rect.Y-4.
                imgRect = new Rectangle(rect.X + imgLeft - (ImageSize.Width - 16) / 2, rect.Y + (imgTop - imageSize.Height) / 2 + 2, imageSize.Width, imageSize.Height);
                Image drawImg = Image;
                // Only a bitmap converted here from a system icon is disposed; a set Image is
                // never disposed by drawing.
                bool ToDispose = false;
                if (drawImg == null)
                {
                    Icon icon = GetIcon();
                    if (icon != null)
                    {
                        drawImg = icon.ToBitmap();
                        ToDispose = true;
                    }
                }
                if (drawImg != null)
                {
                    using (InterpolationModeGraphics imgGraphics = new InterpolationModeGraphics(g))
                    {
                        // A translucent tip passes Opacity so the icon fades too, while an opaque
                        // tip scales the whole source image into imgRect.
                        if (this.Opacity < 1)
                        {
                            g.DrawImage(drawImg, imgRect, (float)this.Opacity);
                        }
                        else
                        {
                            g.DrawImage(drawImg, imgRect, 0, 0, drawImg.Width, drawImg.Height, GraphicsUnit.Pixel);
                        }
                    }
                    if (ToDispose)
                    {
                        drawImg.Dispose();
                    }
                }
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            if (!String.IsNullOrEmpty(ToolTipTitle))
            {
                Left = imgLeft;
                Top = imgTop;
                // The title starts 3 pixels right of the icon, or at the 5-pixel margin, and fills
                // a 20-pixel band starting 2 pixels below the top.
                int titLeft = imgRect.IsEmpty ? imgLeft : imgRect.Right + 3;
                Rectangle titRect = new Rectangle(titLeft, rect.Y + 2, rect.Width - titLeft, imgTop);
                using (Brush tit = new SolidBrush(Color.FromArgb(Alpha, TitleFore)))
                {
                    g.DrawString(ToolTipTitle, TitleFont, tit, titRect, sf);
                }
            }
            if (!String.IsNullOrEmpty(e.ToolTipText))
            {
                // Beside an icon the text lines up with the title; without one it uses the Left
                // margin, which is 5 in both cases. It ends at the same margin from the right edge.
                int tipLeft = imgRect.IsEmpty ? rect.X + Left : imgRect.Right + 3;
                // Example: rect from 0 to 200 and a 16-pixel icon at 5 give imgRect.Right 21 and
                // tipLeft 24, so the width is 200-5-24 = 171 and the height is rect.Height less
                // Top.
                Rectangle tipRect = new Rectangle(tipLeft, rect.Y + Top, rect.Right - Left - tipLeft, rect.Height - Top);
                sf.Dispose();
                // The typographic format leaves out the extra padding GDI+ adds around strings by
                // default.
                sf = StringFormat.GenericTypographic;
                using (Brush tip = new SolidBrush(Color.FromArgb(Alpha, TipFore)))
                {
                    g.DrawString(e.ToolTipText, e.Font, tip, tipRect, sf);
                }
            }
            sf.Dispose();
        }

        /// <summary>
        /// 获取ToolTip类型
        /// </summary>
        private Icon GetIcon()
        {
            // Maps the three standard kinds to system icons, and None gives null so no icon is
            // drawn.
            switch (ToolTipIcon)
            {
                case ToolTipIcon.Info:
                    return SystemIcons.Information;
                case ToolTipIcon.Warning:
                    return SystemIcons.Warning;
                case ToolTipIcon.Error:
                    return SystemIcons.Error;
                default:
                    return null;
            }
        }

        #region Properties
        /// <summary>
        /// These setters only store the value and do not repaint, so a change appears the next time
        /// the tip is drawn.
        /// </summary>
        [Category("Skin"), Description("边框颜色。"), DefaultValue(typeof(Color), "204, 153, 51")]
        public Color Border
        {
            get
            {
                return borderColor;
            }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                }
            }
        }

        /// <summary>
        /// Hidden from the designer because drawing uses TitleFore and TipFore instead.
        /// </summary>
        [Browsable(false)]
        public new Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        /// <summary>
        /// The first gradient stop, at the top of the vertical fill; BackColor2 is the bottom stop.
        /// </summary>
        [Category("Skin"), Description("渐变背景色1。")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
        [Category("Skin"), Description("渐变背景色2。"), DefaultValue(typeof(Color), "255, 180, 105")]
        public Color BackColor2
        {
            get
            {
                return back2;
            }
            set
            {
                if (back2 != value)
                {
                    back2 = value;
                }
            }
        }

        [Category("Skin"), Description("标题字体色。"), DefaultValue(typeof(Color), "Brown")]
        public Color TitleFore
        {
            get
            {
                return titleFore;
            }
            set
            {
                if (titleFore != value)
                {
                    titleFore = value;
                }
            }
        }

        [Category("Skin"), Description("提示字体色。"), DefaultValue(typeof(Color), "Chocolate")]
        public Color TipFore
        {
            get
            {
                return tipFore;
            }
            set
            {
                if (tipFore != value)
                {
                    tipFore = value;
                }
            }
        }

        [DefaultValue(typeof(Font), "宋体, 9pt, style=Bold")]
        private Font TitleFont
        {
            get
            {
                return titleFont;
            }
            set
            {
                if (titleFont == null) throw new ArgumentNullException("此属性值不能为空。");
                // The replaced font is disposed unless it is a system font.
                if (!titleFont.IsSystemFont)
                {
                    titleFont.Dispose();
                }
                titleFont = value;
            }
        }
        [Description("ICon图标模式。")]
        [Category("Skin")]
        public new ToolTipIcon ToolTipIcon
        {
            get
            {
                return base.ToolTipIcon;
            }
            set
            {
                // While a custom Image is set, any assignment turns into Info, which keeps the
                // icon branch of drawing active.
                if (Image != null)
                {
                    base.ToolTipIcon = ToolTipIcon.Info;
                    return;
                }
                base.ToolTipIcon = value;
            }
        }
        [Category("Skin"), DefaultValue((string)(null)), Description("ICon图标。")]
        public Image Image
        {
            get
            {
                return img;
            }
            set
            {
                img = value;
                // Info only marks that an icon is shown: drawing uses the Image itself rather than
                // the Info system icon, and clearing the Image turns the icon off.
                if (img != null)
                {
                    base.ToolTipIcon = ToolTipIcon.Info;
                }
                else
                {
                    base.ToolTipIcon = ToolTipIcon.None;
                }
            }
        }
        [DefaultValue(typeof(Size), "16, 16")]
        private Size ImageSize
        {
            get
            {
                return imageSize;
            }
            set
            {
                if (imageSize != value)
                {
                    imageSize = value;
                    // Each side is capped on its own, so setting 48x20 stores 32x20.
                    if (imageSize.Width > 32)
                    {
                        imageSize.Width = 32;
                    }
                    if (imageSize.Height > 32)
                    {
                        imageSize.Height = 32;
                    }
                }
            }
        }

        [Category("Skin"), TypeConverter(typeof(OpacityConverter)), Description("透明度。"), DefaultValue(1d)]
        public double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                // Values outside 0 to 1 throw instead of being clamped.
                if (value > 1)
                {
                    throw new ArgumentOutOfRangeException("Opacity");
                }
                else if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("Opacity");
                }
                else
                {
                    opacity = value;
                }
            }
        }
        protected IntPtr Handle
        {
            get
            {
                // In design mode the handle is always zero, which also turns off the snapshot and
                // the translucent background copy.
                if (DesignMode)
                {
                    return IntPtr.Zero;
                }
                Type type = typeof(ToolTip);
                // Reads ToolTip's non-public instance Handle property, since the tip window handle
                // is not exposed publicly.
                PropertyInfo pi = type.GetProperty("Handle", BindingFlags.Instance | BindingFlags.NonPublic);
                // A runtime whose ToolTip has no such property (Mono) gives no handle.
                return pi == null ? IntPtr.Zero : (IntPtr)pi.GetValue(this, null);
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Frees the snapshot DC and any title font that is not a system font, then clears the
        /// fields; the Image is only let go, not disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (_popBitmap != null)
                {
                    _popBitmap.Dispose();
                    _popBitmap = null;
                }
                if (titleFont != null && !titleFont.IsSystemFont)
                {
                    titleFont.Dispose();
                }
                titleFont = null;
                img = null;
            }
        }
        #endregion
    }
}
