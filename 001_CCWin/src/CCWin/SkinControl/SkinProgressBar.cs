/*
 * Draws a ProgressBar entirely by itself. WndProc takes over WM_PAINT, and Paint_Background
 * renders the track, then the filled bar or a marquee blob, then the optional text into a
 * BufferedGraphics back buffer, which is copied to a window DC. PaintRegion keeps the window
 * region in step: it is either rounded from Radius and RadiusStyle, or shaped from the Back image
 * when Create is on. The constructor allocates the buffer and OnResize reallocates it, so grafx
 * matches the current size. In Marquee style a 10 ms timer advances a shared start position and
 * invalidates, and each paint draws the blob at that position.
 */
using ButtonRendering;
using CCWin.SkinClass;
using CCWin.Win32;
using CCWin.Win32.Const;
using ResourceHost;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(ProgressBar))]
    public partial class SkinProgressBar : ProgressBar
    {
        /// <summary>
        /// Picks the text drawn over a value bar: none, the completed fraction passed through
        /// FormatString, or Value followed by a resource separator and Maximum.
        /// </summary>
        public enum TxtFormat
        {
            None,
            Percentage,
            Proportion
        }

        private BufferedGraphicsContext context;

        private BufferedGraphics grafx;

        /// <summary>
        /// Set for the span of the custom paint in WndProc; a WM_PAINT that arrives while it is
        /// true goes to the base handler instead of starting a second draw.
        /// </summary>
        private bool paintingOccurred = false;

        /// <summary>
        /// Left x of the 100-pixel marquee blob. Starting at -100 puts the blob fully off the left
        /// edge, so it slides in. MarqueeTimer_Tick moves it and resets it here once it passes the
        /// right edge.
        /// </summary>
        private int marqueeStartPosition = -100;

        /// <summary>
        /// Exists only while Style is Marquee; the Style setter creates it and disposes it.
        /// </summary>
        private Timer marqueeTimer = null;

        /// <summary>
        /// Composite format applied to the fraction (Value − Minimum) / (Maximum − Minimum) when
        /// TextFormat is Percentage.
        /// </summary>
        private string strFormatString = StringResources.GetMessage(13968);

        private bool _Create = false;

        private bool _BarGlass = true;

        private bool _Glass = true;

        private BackStyle _BarBackStyle;

        private Size _BarMinusSize = new Size(1, 1);

        private TxtFormat _TextFormat = TxtFormat.Percentage;

        private int _Radius = 2;

        private RoundStyle _RadiusStyle = RoundStyle.All;

        private int _BarRadius = 2;

        private RoundStyle _BarRadiusStyle = RoundStyle.All;

        private Image _Back;

        private Image _BarBack;

        private Color _TrackBack = Color.FromArgb(185, 185, 185);

        private Color _TrackFore = Color.FromArgb(15, 181, 43);

        private Color _Border = Color.FromArgb(158, 158, 158);

        private Color _InnerBorder = Color.FromArgb(200, 250, 250, 250);

        /// <summary>
        /// Last bitmap handed to SkinTools.CreateControlRegion. It is compared by reference, so
        /// passing the same instance again does not rebuild the region.
        /// </summary>
        private Bitmap regionBitmap;

        /// <summary>
        /// ReBounds, lastRadius and lastStyle record the size, radius and style the rounded region
        /// was last built for. PaintRegion rebuilds only when one differs; the null start values
        /// force the first build.
        /// </summary>
        private Rectangle ReBounds = Rectangle.Empty;

        private int? lastRadius = null;

        private RoundStyle? lastStyle = null;

        /// <summary>
        /// The back buffer is allocated here at the current size, so a WM_PAINT that comes before
        /// any resize still has a target to draw into.
        /// </summary>
        public SkinProgressBar()
        {
            InitializeBaseControl(this);
            context = BufferedGraphicsManager.Current;
            context.MaximumBuffer = new Size(base.Width + 1, base.Height + 1);
            grafx = context.Allocate(CreateGraphics(), new Rectangle(Point.Empty, base.Size));
            // Default colour for the text drawn over the bar.
            ForeColor = Color.Red;
            SetStyles();
        }

        private void SetStyles()
        {
            // SupportsTransparentBackColor has to be on before BackColor is set to
            // Color.Transparent below, because WinForms rejects a transparent back colour without
            // that style. ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            UpdateStyles();
        }

        [Description("是否开启:根据所绘图限制控件范围")]
        [Category("Skin")]
        [DefaultValue(typeof(bool), "false")]
        public bool Create
        {
            get
            {
                return _Create;
            }
            set
            {
                if (_Create != value)
                {
                    _Create = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(bool), "true")]
        [Description("滚动条是否启用颜色渐变")]
        [Category("Bar")]
        public bool BarGlass
        {
            get
            {
                return _BarGlass;
            }
            set
            {
                if (_BarGlass != value)
                {
                    _BarGlass = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(bool), "true")]
        [Category("Skin")]
        [Description("控件是否启用颜色渐变")]
        public bool Glass
        {
            get
            {
                return _Glass;
            }
            set
            {
                if (_Glass != value)
                {
                    _Glass = value;
                    Invalidate();
                }
            }
        }

        [Category("Bar")]
        [Description("进度条的图像绘制模式")]
        [DefaultValue(typeof(BackStyle), "0")]
        public BackStyle BarBackStyle
        {
            get
            {
                return _BarBackStyle;
            }
            set
            {
                if (_BarBackStyle != value)
                {
                    _BarBackStyle = value;
                    Invalidate();
                }
            }
        }

        [Category("Bar")]
        [DefaultValue(typeof(Size), "1,1")]
        [Description("自减宽高。")]
        public Size BarMinusSize
        {
            get
            {
                return _BarMinusSize;
            }
            set
            {
                if (_BarMinusSize != value)
                {
                    _BarMinusSize = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [DefaultValue(typeof(TxtFormat), "1")]
        [Description("进度条文本格式")]
        public TxtFormat TextFormat
        {
            get
            {
                return _TextFormat;
            }
            set
            {
                if (_TextFormat != value)
                {
                    _TextFormat = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(int), "2")]
        [Description("控件圆角大小")]
        [Category("Skin")]
        public int Radius
        {
            get
            {
                return _Radius;
            }
            set
            {
                if (_Radius != value)
                {
                    // Values below 1 are stored as 1, so 0 or -3 both become 1. The region is
                    // rebuilt at once because this radius shapes the window itself, not only the
                    // drawing.
                    _Radius = ((value < 1) ? 1 : value);
                    PaintRegion();
                    Invalidate();
                }
            }
        }

        [Description("控件圆角样式")]
        [DefaultValue(typeof(RoundStyle), "1")]
        [Category("Skin")]
        public RoundStyle RadiusStyle
        {
            get
            {
                return _RadiusStyle;
            }
            set
            {
                if (_RadiusStyle != value)
                {
                    _RadiusStyle = value;
                    PaintRegion();
                    Invalidate();
                }
            }
        }

        [Category("Bar")]
        [DefaultValue(typeof(int), "2")]
        [Description("进度条圆角大小")]
        public int BarRadius
        {
            get
            {
                return _BarRadius;
            }
            set
            {
                if (_BarRadius != value)
                {
                    // Same clamp to at least 1 as Radius, but only a repaint follows, since the
                    // bar radius affects drawing and not the window region.
                    _BarRadius = ((value < 1) ? 1 : value);
                    Invalidate();
                }
            }
        }

        [Description("进度条圆角样式")]
        [Category("Bar")]
        [DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle BarRadiusStyle
        {
            get
            {
                return _BarRadiusStyle;
            }
            set
            {
                if (_BarRadiusStyle != value)
                {
                    _BarRadiusStyle = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [Description("控件背景图片")]
        public Image Back
        {
            get
            {
                return _Back;
            }
            set
            {
                // Reference comparison: assigning the same Image instance does nothing, while a
                // different instance with identical pixels still repaints.
                if ((object)_Back != value)
                {
                    _Back = value;
                    Invalidate();
                }
            }
        }

        [Description("进度条图片")]
        [Category("Bar")]
        public Image BarBack
        {
            get
            {
                return _BarBack;
            }
            set
            {
                if ((object)_BarBack != value)
                {
                    _BarBack = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [Description("进度百分比格式")]
        [DefaultValue("{0:0.0%}")]
        public string FormatString
        {
            get
            {
                return strFormatString;
            }
            set
            {
                // Both sides are cast to string, so this is a value comparison and setting equal
                // text does not repaint.
                if ((string)strFormatString != (string)value)
                {
                    strFormatString = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [DefaultValue(typeof(Color), "185, 185, 185")]
        public Color TrackBack
        {
            get
            {
                return _TrackBack;
            }
            set
            {
                if (_TrackBack != value)
                {
                    _TrackBack = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(Color), "15, 181, 43")]
        [Category("Bar")]
        public Color TrackFore
        {
            get
            {
                return _TrackFore;
            }
            set
            {
                if (_TrackFore != value)
                {
                    _TrackFore = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [DefaultValue(typeof(Color), "158, 158, 158")]
        public Color Border
        {
            get
            {
                return _Border;
            }
            set
            {
                if (_Border != value)
                {
                    _Border = value;
                    Invalidate();
                }
            }
        }

        [Category("Skin")]
        [DefaultValue(typeof(Color), "200, 250, 250, 250")]
        public Color InnerBorder
        {
            get
            {
                return _InnerBorder;
            }
            set
            {
                if (_InnerBorder != value)
                {
                    _InnerBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Hides the base Style so that entering Marquee can start the animation timer. Each switch
        /// into Marquee replaces any old timer. In the designer the timer is created but not
        /// started, which matches Paint_Background drawing a static bar there. Leaving Marquee
        /// disposes the timer.
        /// </summary>
        public new ProgressBarStyle Style
        {
            get
            {
                return base.Style;
            }
            set
            {
                if (base.Style == value)
                {
                    return;
                }
                base.Style = value;
                if (value == System.Windows.Forms.ProgressBarStyle.Marquee)
                {
                    if (marqueeTimer != null)
                    {
                        marqueeTimer.Dispose();
                    }
                    marqueeTimer = new Timer();
                    // Ticks every 10 ms; each tick moves the blob by the step worked out in
                    // MarqueeTimer_Tick.
                    marqueeTimer.Interval = 10;
                    marqueeTimer.Tick += MarqueeTimer_Tick;
                    if (!base.DesignMode)
                    {
                        marqueeTimer.Start();
                    }
                }
                else if (marqueeTimer != null)
                {
                    marqueeTimer.Dispose();
                    marqueeTimer = null;
                }
            }
        }

        /// <summary>
        /// Overridden only to carry Browsable(true), so Font is listed in the property grid; get
        /// and set pass straight through to the base.
        /// </summary>
        [Browsable(true)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The region is built once the handle exists, because it is applied to the window.
            PaintRegion();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            PaintRegion();
            // The buffer limit is kept one pixel larger than the control, and the back buffer is
            // reallocated at the new size on every resize. The window Graphics it is made for is
            // freed after; the buffer is rendered through a DC of its own.
            context.MaximumBuffer = new Size(base.Width + 1, base.Height + 1);
            if (grafx != null)
            {
                grafx.Dispose();
                grafx = null;
            }
            Graphics target = CreateGraphics();
            grafx = context.Allocate(target, new System.Drawing.Rectangle(Point.Empty, base.Size));
            target.Dispose();
        }

        /// <summary>
        /// Only WM_PAINT is handled here. BeginPaint and EndPaint bracket the drawing and
        /// ValidateRect clears the update area, so Windows stops resending the message. An
        /// exception from Paint_Background is discarded, so EndPaint and the reset of
        /// paintingOccurred still run. Result is set without calling the base, so the stock
        /// ProgressBar drawing never runs on this path.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM.WM_PAINT:
                    {
                        if (paintingOccurred)
                        {
                            base.WndProc(ref m);
                            break;
                        }
                        paintingOccurred = true;
                        CCWin.Win32.Struct.PAINTSTRUCT ps = default(CCWin.Win32.Struct.PAINTSTRUCT);
                        NativeMethods.BeginPaint(m.HWnd, ref ps);
                        try
                        {
                            Paint_Background(m.HWnd);
                        }
                        catch
                        {
                        }
                        NativeMethods.ValidateRect(m.HWnd, ref ps.rcPaint);
                        NativeMethods.EndPaint(m.HWnd, ref ps);
                        paintingOccurred = false;
                        m.Result = Result.TRUE;
                        break;
                    }
                default:
                    {
                        base.WndProc(ref m);
                        break;
                    }
            }
        }

        /// <summary>
        /// The base is disposed first, then the timer and the back buffer. The context is only
        /// dropped and not disposed, because it is the shared BufferedGraphicsManager.Current
        /// context and not owned by this control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (marqueeTimer != null)
                {
                    marqueeTimer.Dispose();
                    marqueeTimer = null;
                }
                if (grafx != null)
                {
                    grafx.Dispose();
                    grafx = null;
                }
                if (context != null)
                {
                    context = null;
                }
            }
        }

        /// <summary>
        /// Layers are painted in order, each over the last: cleared buffer, track (Back image or
        /// gradient body), bar or marquee blob, then text. The finished frame is copied to the
        /// window in one step.
        /// </summary>
        private void Paint_Background(IntPtr hWnd)
        {
            Graphics graphics = grafx.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Clearing the whole buffer first means a longer bar from an earlier frame does not
            // stay visible when Value drops.
            graphics.Clear(Color.Transparent);
            Rectangle rect = new Rectangle(Point.Empty, base.Size);
            // isValueBar is true for a normal bar, and also for a marquee bar in the designer, so
            // the designer shows a static fill instead of an animation.
            bool isValueBar = base.Style != System.Windows.Forms.ProgressBarStyle.Marquee || base.DesignMode;
            // Value bars and the marquee blob pass different position arguments to
            // ButtonPainter.PaintGradientBody.
            float basePosition = isValueBar ? 0.3f : 0.45f;
            SmoothingModeGraphics smoothingModeGraphics = new SmoothingModeGraphics(graphics);
            if (Back != null)
            {
                // The bitmap scaled to the control size is used only to shape the region when
                // Create is on, and is freed after. The image itself is drawn straight into rect.
                Bitmap bitmap = new Bitmap(Back, base.Size);
                if (Create)
                {
                    PaintRegion(bitmap);
                }
                bitmap.Dispose();
                graphics.DrawImage(Back, rect);
            }
            else
            {
                ButtonPainter.PaintGradientBody(graphics, rect, TrackBack, Border, InnerBorder, RadiusStyle, Radius, basePosition, true, Glass, LinearGradientMode.Vertical);
            }
            Rectangle rectangle = rect;
            // Negative inflation shrinks every side. With the default 1,1 on a 200×20 control the
            // bar area becomes 198×18 at (1,1). The track keeps using the full rect.
            rectangle.Inflate(0 - BarMinusSize.Width, 0 - BarMinusSize.Height);
            if (isValueBar)
            {
                // The width is scaled by the completed fraction and truncated by the int cast.
                // Example: Minimum 0, Maximum 100, Value 25 on a 198-wide area gives 0.25 × 198 =
                // 49.5, which becomes 49 px.
                rectangle.Width = (int)((double)(Value - Minimum) / (Maximum - Minimum) * rectangle.Width);
                if (BarBack != null)
                {
                    // Any BarBackStyle other than the default scales the image to the whole
                    // control size. It is then drawn unscaled from the bar's corner and clipped to
                    // the bar, so a growing bar uncovers more of one picture. The default style
                    // tiles the image across the bar instead.
                    if (BarBackStyle != default(BackStyle))
                    {
                        Bitmap scaledBarBack = new Bitmap(BarBack, base.Size);
                        graphics.DrawImageUnscaledAndClipped(scaledBarBack, rectangle);
                        scaledBarBack.Dispose();
                    }
                    else
                    {
                        using (TextureBrush textureBrush = new TextureBrush(BarBack))
                        {
                            textureBrush.WrapMode = WrapMode.Tile;
                            graphics.FillRectangle(textureBrush, rectangle);
                        }
                    }
                }
                else
                {
                    rectangle.Height--;
                    ButtonPainter.PaintGradientBody(graphics, rectangle, TrackFore, Border, InnerBorder, BarRadiusStyle, BarRadius, basePosition, false, BarGlass, LinearGradientMode.Vertical);
                }
                // Text is centred over the whole control, not the bar. Percentage needs a
                // non-empty FormatString; with an empty one no text is drawn, because the
                // Proportion branch is not taken either. Example: "{0:0.0%}" with a fraction of
                // 0.25 gives "25.0%".
                if (!string.IsNullOrEmpty(FormatString) && TextFormat == TxtFormat.Percentage)
                {
                    TextRenderer.DrawText(graphics, string.Format(FormatString, (double)(Value - Minimum) / (Maximum - Minimum)), Font, rect, ForeColor, TextFormatFlags.WordEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                }
                else if (TextFormat == TxtFormat.Proportion)
                {
                    // Shows Value and Maximum as they are, without subtracting Minimum. With
                    // Minimum 10, Value 30 and Maximum 50 it shows 30 and 50 even though the bar
                    // is half full.
                    TextRenderer.DrawText(graphics, string.Concat(Value, StringResources.GetMessage(5368), Maximum), Font, rect, ForeColor, TextFormatFlags.WordEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                }
            }
            else
            {
                // The clip is first set to the inset track, so the blob never paints outside it.
                // It is then intersected with an ellipse over the 100-pixel blob, which turns the
                // rectangular gradient body into an oval. Restoring the saved state removes both
                // clips.
                GraphicsState gstate = graphics.Save();
                graphics.SetClip(rectangle);
                rectangle.X = marqueeStartPosition;
                rectangle.Width = 100;
                using (GraphicsPath graphicsPath = new GraphicsPath())
                {
                    graphicsPath.AddEllipse(rectangle);
                    graphics.SetClip(graphicsPath, CombineMode.Intersect);
                }
                ButtonPainter.PaintGradientBody(graphics, rectangle, TrackFore, Border, InnerBorder, RoundStyle.None, 8, basePosition, false, BarGlass, LinearGradientMode.Vertical);
                // At angle 0 the gradient runs left to right. Blend factors 0, 1, 0 at positions
                // 0, 0.5, 1 give full InnerBorder at both ends of the blob and full transparency
                // at its centre, so the blob shows a light rim at its edges.
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rectangle, InnerBorder, Color.Transparent, 0f))
                {
                    Blend blend = new Blend();
                    blend.Factors = new float[3]
                    {
                        0f,
                        1f,
                        0f
                    };
                    blend.Positions = new float[3]
                    {
                        0f,
                        0.5f,
                        1f
                    };
                    linearGradientBrush.Blend = blend;
                    graphics.FillRectangle(linearGradientBrush, rectangle);
                }
                graphics.Restore(gstate);
            }
            smoothingModeGraphics.Dispose();
            // The back buffer is drawn, through a Graphics made on it, to a DC taken from the window
            // handle; both are released straight after. Any hdc from BeginPaint is not used.
            IntPtr hdc = NativeMethods.GetDC(hWnd);
            Graphics screen = Graphics.FromHdc(hdc);
            grafx.Render(screen);
            screen.Dispose();
            NativeMethods.ReleaseDC(hWnd, hdc);
        }

        /// <summary>
        /// Works in one of two modes. With Create on, the region is rebuilt only when a bitmap is
        /// passed that differs from the last one. Calls without a bitmap, as from OnResize and the
        /// radius setters, leave the current region alone. With Create off, a rounded region is
        /// rebuilt only when the size, Radius or RadiusStyle has changed since the last build.
        /// </summary>
        private void PaintRegion(Bitmap bitmap = null)
        {
            if (Create)
            {
                if (bitmap != regionBitmap && bitmap != null)
                {
                    SkinTools.CreateControlRegion(this, bitmap, 200);
                    regionBitmap = bitmap;
                }
                return;
            }
            Rectangle bounds = new Rectangle(Point.Empty, base.Size);
            if (bounds != ReBounds || !lastRadius.HasValue || lastRadius.GetValueOrDefault() != Radius || !lastStyle.HasValue || lastStyle.GetValueOrDefault() != RadiusStyle)
            {
                SkinTools.CreateRegion(this, bounds, _Radius, RadiusStyle);
                ReBounds = bounds;
                lastRadius = new int?(Radius);
                lastStyle = new RoundStyle?(RadiusStyle);
            }
        }

        private void MarqueeTimer_Tick(object sender, EventArgs e)
        {
            // Step per tick = ceil(Width / MarqueeAnimationSpeed), so a larger speed value gives
            // smaller steps. Example: Width 200 with speed 100 moves 2 px per tick; with speed 30
            // it moves ceil(6.67) = 7 px.
            marqueeStartPosition += (int)Math.Ceiling((float)base.Width / base.MarqueeAnimationSpeed);
            if (marqueeStartPosition > base.Width)
            {
                // The blob returns to fully off the left edge once its left side passes the right
                // edge, so the sweep repeats.
                marqueeStartPosition = -100;
            }
            Invalidate();
        }
    }
}
