/*
 * Draws a skinned Windows Forms button over the standard one. Each paint picks colors and an
 * optional background image from the hover, pressed or normal state, renders either that image or
 * a gradient "glass" face with borders and a glow, and then paints text and icon. It paints those
 * by copying this control's settings onto a hidden helper Button and invoking that helper's paint
 * onto the same Graphics. Mouse enter and leave drive a 30 ms timer that steps a frame offset
 * between 0 and 9, and the glow layer picks a prebuilt client-sized bitmap by that offset. Left
 * presses, and clicks that reach OnClick by other routes, toggle IsChecked and raise the class's
 * own Click event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using System.Drawing.Text;


namespace CCWin.SkinControl
{
    /// <summary>
    /// A Button whose whole face is painted by OnPaint; the appearance properties below only store
    /// values and invalidate, and every paint reads them afresh.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class SkinButton : Button
    {
        //动画渐变Timer
        private Timer dhTimer;
        /// <summary>
        /// Lazily creates the animation timer on first read, so the getter never returns null; its
        /// Tick handler advances frameOffset by animationDirection.
        /// </summary>
        public Timer DhTimer
        {
            get
            {
                if (dhTimer == null)
                {
                    dhTimer = new Timer();   //初始化timer 
                    dhTimer.Tick += new EventHandler(OnTimerOut_DhTimer); //动画绘图过程
                    // At 30 ms per tick the ten animation frames take about 300 ms to run from one
                    // end to the other.
                    dhTimer.Interval = 30;          //动画更新时间间隔设置
                }
                return dhTimer;
            }
            set { dhTimer = value; }
        }



        /// <summary>
        /// Init must run before BackColor is set to Transparent, because Control rejects a
        /// transparent BackColor unless SupportsTransparentBackColor is already on.
        /// </summary>
        public SkinButton()
        {
            Init();
            ResizeRedraw = true;
            this.BackColor = Color.Transparent;
        }



        /// <summary>
        /// Turns on double buffering and full painting in WM_PAINT so the layered drawing in
        /// OnPaint does not flicker, and allows a transparent BackColor.
        /// </summary>
        public void Init()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // SetStyle alone does not push the new styles to an existing window handle;
            // UpdateStyles applies them.
            UpdateStyles();
        }

        #region 公用变量

        /// <summary>
        /// Mirrors ControlStyles.Selectable; false keeps the button from taking focus.
        /// </summary>
        bool tabFocus = true;

        #region  外观设置變量

        /// <summary>
        /// Amount passed to Rectangle.Inflate before the inner border is drawn; the default -1,-1
        /// places the inner border one pixel inside the outer one.
        /// </summary>
        Size borderInflate = new Size(-1, -1);
        bool isDrawBorder = true;

        Color borderColor = Color.FromArgb(9, 163, 220);
        Color innerBorderColor = Color.FromArgb(200, 255, 255, 255);

        bool isDrawGlass = true;

        #region 额外功能变量

        bool foreColorSuit;

        bool isEnabledDraw = true;
        bool inheritColor;


		#endregion

		#region Glow效果变量
		/// <summary>
		/// 动画效果
		/// </summary>
		bool fadeGlow = true;
		Color glowColor = Color.White;
		#endregion

		#endregion

		#region 主体绘制变量

		/// <summary>
		/// When not NoStop, OnPaint copies this value into controlState on every paint, pinning the
		/// drawn state regardless of the mouse.
		/// </summary>
		StopStates stopState = StopStates.NoStop;

		DrawStyle drawType = DrawStyle.Draw;
        Color mouseBaseColor = Color.FromArgb(60, 195, 245);
        Color downBaseColor = Color.FromArgb(9, 140, 188);
        Color baseColor = Color.FromArgb(9, 163, 220);
        Size imageSize = new Size(18, 18);
        RoundStyle roundStyle;
        int radius = 8;
        /// <summary>
        /// Written straight by the mouse handlers and by OnPaint; the ControlState property is the
        /// only writer that compares first.
        /// </summary>
        ControlState controlState;

        #region 图像绘制变量

        /// <summary>
        /// Palace selects nine-grid stretching of the background image; create makes the control's
        /// Region follow the image shape instead of the rounded rectangle.
        /// </summary>
        bool palace;
        bool create;
        /// <summary>
        /// Nine-grid margins handed to ImageDrawRect.DrawRect in image mode.
        /// </summary>
        Rectangle backRectangle = new Rectangle(10, 10, 10, 10);
        Image mouseBack;
        Image downBack;
        Image normlBack;
        #endregion

        #endregion

        /// <summary>
        /// Hidden helper button, created on first paint, whose own paint code draws this control's
        /// text and image.
        /// </summary>
        private Button textButton;
        /// <summary>
        /// Inputs used for the last Region built, so UpdateRegion rebuilds only when one of them
        /// changes; the nullable fields start null so the first comparison always differs.
        /// </summary>
        Bitmap regionBitmap;
        Rectangle regionRect = Rectangle.Empty;
        int? regionRadius = null;
        RoundStyle? regionRoundStyle = null;

        /// <summary>
        /// Glow bitmaps by index: 0 disabled, 1 pressed, 2 resting, and 3 to 12 the animation
        /// frames of rising opacity; empty or null means rebuild on next use.
        /// </summary>
        List<Image> frames;

        /// <summary>
        /// Position within the ten animation frames, kept between 0 and 9 by the timer.
        /// </summary>
        int frameOffset;
        /// <summary>
        /// +1 while fading in, -1 while fading out, 0 when no animation is running.
        /// </summary>
        int animationDirection;

        Color? customColor = null;

        /// <summary>
        /// Only disposed, never assigned here, so it stays null unless set elsewhere.
        /// </summary>
        private IContainer components;
        #endregion

        /// <summary>
        /// Specifies whether the control can receive focus
        /// </summary>
        [Description("控件是否可以接收焦点")]
        [DefaultValue(true)]
        public bool TabFocus
        {
            get { return tabFocus; }
            set
            {
                tabFocus = value;
                // Selectable decides whether the control can get focus by tab or click;
                // UpdateStyles applies the change to the live handle.
                SetStyle(ControlStyles.Selectable, tabFocus);
                UpdateStyles();
            }
        }



        [Category("Border")]
        [Description("边框放大指定变量。")]
        [DefaultValue(typeof(Size), "-1,-1")]
        public Size BorderInflate
        {
            get { return borderInflate; }
            set
            {
                // As in most setters here, an unchanged value skips Invalidate, so reassigning the
                // same value triggers no repaint.
                if (borderInflate != value)
                {
                    borderInflate = value;
                    Invalidate();
                }
            }
        }

        [Category("Border")]
        [Description("是否绘制边框。)")]
        [DefaultValue(true)]
        public bool IsDrawBorder
        {
            set
            {
                if (isDrawBorder != value)
                {
                    isDrawBorder = value;
                    Invalidate();
                }
            }
            get
            {
                return isDrawBorder;

            }
        }

        [Description("外边框颜色。)")]
        [DefaultValue(typeof(Color), "9, 163, 220")]
        [Category("Border")]
        public Color BorderColor
        {
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
            get
            {
                return borderColor;

            }
        }

        [DefaultValue(typeof(Color), "200, 255, 255, 255")]
        [Description("内边框颜色。)")]
        [Category("Border")]
        public Color InnerBorderColor
        {
            set
            {
                if (innerBorderColor != value)
                {
                    innerBorderColor = value;
                    Invalidate();
                }
            }
            get
            {
                return innerBorderColor;
            }
        }

        [Category("Skin")]
        [Description("是否启用渐变色Glass效果。")]
        [DefaultValue(true)]
        public bool IsDrawGlass
        {
            set
            {
                if (isDrawGlass != value)
                {
                    isDrawGlass = value;
                    Invalidate();
                }
            }
            get
            {
                return isDrawGlass;
            }
        }


        [Description("是否根据背景色自动适应文本颜色。\n(背景色为暗色时文本显示白色，背景为亮色时文本显示黑色。)")]
        [DefaultValue(false)]
        [Category("Skin")]
        public bool ForeColorSuit
        {
            set
            {
                if (foreColorSuit != value)
                {
                    foreColorSuit = value;
                    Invalidate();
                }
            }
            get
            {
                return foreColorSuit;
            }
        }

        [Category("Skin")]
        [Description("是否画禁用状态下的效果。")]
        [DefaultValue(true)]
        public bool IsEnabledDraw
        {
            set
            {
                if (isEnabledDraw != value)
                {
                    isEnabledDraw = value;
                    Invalidate();
                }
            }
            get
            {
                return isEnabledDraw;
            }
        }

        [Category("Skin")]
        [Description("是否继承所在窗体的色调。")]
        [DefaultValue(typeof(bool), "false")]
        public bool InheritColor
        {
            set
            {
                if (inheritColor != value)
                {
                    inheritColor = value;
                    Invalidate();
                }
            }
            get
            {
                return inheritColor;
            }
        }

        [Category("Skin")]
        [Description("是否开启动画渐变效果(只有DrawType属性设置为Draw才有效)")]
        [DefaultValue(typeof(bool), "true")]
        public bool FadeGlow
        {
            set
            {
                if (fadeGlow != value)
                {

                    fadeGlow = value;
                    Invalidate();
                }
            }
            get
            {
                return fadeGlow;

            }
        }

        [Category("Skin")]
        [Description("动画渐变Glow颜色")]
        [DefaultValue(typeof(Color), "White")]
        public virtual Color GlowColor
        {
            set
            {
                if (glowColor != value)
                {
                    glowColor = value;
                    // The frame bitmaps bake in glowColor, so they are rebuilt here without the
                    // animation frames; DrawGlow adds those when an animation next needs them.
                    this.CreateBackgroundFrames();

                    // Without a handle there is nothing to repaint, and CreateBackgroundFrames has
                    // left the list empty so the first paint builds it.
                    if (IsHandleCreated)
                    {
                        Invalidate();
                    }

                }
            }
            get
            {
                return glowColor;

            }

        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Skin")]
        [Description("停止当前状态")]
        public StopStates StopState
        {
            get { return stopState; }
            set
            {
                // No equality check, so each assignment repaints even when the value is unchanged.
                stopState = value;
                Invalidate();

            }

        }


        [Category("Skin")]
        [Description("按钮的绘画模式")]
        [DefaultValue(typeof(DrawStyle), "2")]
        public DrawStyle DrawType
        {
            set
            {
                if (drawType != value)
                {
                    drawType = value;
                    Invalidate();
                }

            }
            get
            {
                return drawType;
            }
        }

        [Category("Skin")]
        [Description("Bottom悬浮时色调(非图片绘制时和Glass模式时生效)")]
        [DefaultValue(typeof(Color), "60,195,245")]
        public Color MouseBaseColor
        {
            set
            {

                // These three color setters invalidate on every assignment, equal value or not.
                mouseBaseColor = value;
                Invalidate();

            }
            get
            {
                return mouseBaseColor;
            }
        }

        [Category("Skin")]
        [Description("Bottom按下时色调(非图片绘制时和Glass模式时生效)")]
        [DefaultValue(typeof(Color), "9,140,188")]
        public Color DownBaseColor
        {
            set
            {

                downBaseColor = value;
                Invalidate();

            }
            get
            {
                return downBaseColor;
            }
        }

        [Category("Skin")]
        [Description("Bottom色调(非图片绘制模式时生效)")]
        [DefaultValue(typeof(Color), "9,163,220")]
        public Color BaseColor
        {
            set
            {
                baseColor = value;
                Invalidate();
            }
            get
            {
                return baseColor;
            }

        }

        [Category("Skin")]
        [Description("设置或获取图像的大小")]
        [DefaultValue(typeof(Size), "18,18")]
        public Size ImageSize
        {
            set
            {
                if (value != imageSize)
                {
                    imageSize = value;
                    Invalidate();
                }
            }
            get
            {
                return imageSize;

            }
        }

        [Category("Skin")]
        [Description("设置或获取按钮圆角的样式")]
        [DefaultValue(typeof(RoundStyle), "0")]
        public RoundStyle RoundStyle
        {
            set
            {
                if (roundStyle != value)
                {
                    roundStyle = value;
                    Invalidate();
                }
            }
            get
            {
                return roundStyle;
            }
        }

        [Category("Skin")]
        [Description("圆角大小")]
        [DefaultValue(typeof(int), "8")]
        public int Radius
        {
            set
            {
                if (radius != value)
                {
                    // Values below 4 are stored as 4, so setting 2 yields a Radius of 4; the
                    // inequality test runs before the clamp, so it still repaints.
                    radius = value < 4 ? 4 : value;
                    Invalidate();
                }
            }
            get
            {
                return radius;

            }
        }

        [Description("控件状态")]
        public ControlState ControlState
        {
            get
            {
                return controlState;
            }
            set
            {
                // Unlike the mouse handlers, which assign the field, this path repaints only on an
                // actual change.
                if (controlState != value)
                {
                    controlState = value;
                    Invalidate();
                }
            }
        }


        [Category("Skin")]
        [Description("是否开启九宫绘图")]
        [DefaultValue(typeof(bool), "false")]
        public bool Palace
        {
            set
            {
                if (palace != value)
                {

                    palace = value;
                    Invalidate();
                }
            }
            get
            {
                return palace;
            }
        }

        [Category("Skin")]
        [Description("是否开启:根据所绘图限制控件范围")]
        [DefaultValue(typeof(bool), "false")]
        public bool Create
        {
            set
            {
                if (create != value)
                {

                    create = value;
                    Invalidate();
                }
            }
            get
            {
                return create;
            }
        }


        [Category("Skin")]
        [Description("九宫绘画区域")]
        [DefaultValue(typeof(Rectangle), "10,10,10,10")]
        public Rectangle BackRectangle
        {
            set
            {
                if (backRectangle != value)
                {
                    backRectangle = value;
                }
                // Invalidate sits outside the comparison, so the control repaints even when the
                // rectangle is unchanged.
                Invalidate();
            }
            get
            {
                return backRectangle;

            }
        }

        [Category("MouseEnter")]
        [Description("悬浮时背景")]
        public Image MouseBack
        {
            set
            {
                if (mouseBack != value)
                {
                    mouseBack = value;
                    Invalidate();
                }
            }
            get
            {
                return mouseBack;
            }
        }

        [Category("MouseDown")]
        [Description("点击时背景")]
        public Image DownBack
        {
            set
            {
                if (downBack != value)
                {
                    downBack = value;
                    Invalidate();
                }
            }
            get
            {
                return downBack;
            }
        }

        [Category("MouseNorml")]
        [Description("初始时背景")]
        public Image NormlBack
        {
            set
            {
                if (normlBack != value)
                {
                    normlBack = value;
                    Invalidate();

                }
            }
            get
            {
                return normlBack;

            }
        }


        /// <summary>
        /// With a transparent BackColor the parent's color shows through, so a change there needs a
        /// repaint here.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The disabled look swaps colors and grays images, so a change in Enabled must
            // repaint.
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The glow frames are client-size bitmaps; the next paint rebuilds them at the new size.
            ClearBackgroundFrames();
        }

        /// <summary>
        /// Starts the glow fade-in only when FadeGlow is on; the state is set on the field and
        /// repainted explicitly.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (FadeGlow)
            {
                DhTimer_Start();
            }
            controlState = ControlState.Hover;
            Invalidate();

        }

        /// <summary>
        /// Reverses the fade from wherever frameOffset stands, so leaving halfway through fades out
        /// from that frame.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (FadeGlow)
            {
                DhTimer_End();
            }

            controlState = ControlState.Normal;
            Invalidate();
        }


        /// <summary>
        /// Releases the components container first, then after the base disposal stops and disposes
        /// the animation timer and drops the frame list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            if (disposing)
            {
                if (DhTimer != null)
                {
                    DhTimer.Dispose();
                    DhTimer = null;
                }
                if (frames != null && frames.Count > 0)
                {
                    frames.Clear();
                    frames = null;
                }
            }
        }
        /// <summary>
        /// The press, not the release, toggles IsChecked and raises this class's Click; OnMouseUp
        /// then keeps the release's click from doing it a second time.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Tests the Left flag bitwise, so right and middle presses change neither state nor
            // IsChecked.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                controlState = ControlState.Pressed;
                Invalidate();
                // Toggles on every left press, so two presses return the button to unchecked.
                this.IsChecked = !this.IsChecked;

                if (Click != null)
                {
                    Click(this, EventArgs.Empty);
                }
            }

        }
        /// <summary>
        /// Hides Button.Click; handlers added through a SkinButton reference get only the raises
        /// from OnMouseDown and OnClick, while handlers added through a Button or Control reference
        /// still get the base event.
        /// </summary>
        public new event EventHandler Click;
        // Set while the base handler of a release runs: the click it raises was raised on the press.
        private bool mouseReleasing;
        protected override void OnClick(EventArgs e)
        {
            // The base call raises the inherited Click event on every click, including the one
            // that follows a mouse release.
            base.OnClick(e);
            // The keyboard, the form's accept button and PerformClick reach only OnClick; they act
            // as a left press does.
            if (!mouseReleasing)
            {
                this.IsChecked = !this.IsChecked;
                if (Click != null)
                {
                    Click(this, EventArgs.Empty);
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Button.OnMouseUp raises OnClick when a left release lands inside the control; the
            // flag must be set around that call, and cleared after it, for OnClick to tell that
            // click apart.
            mouseReleasing = true;
            base.OnMouseUp(e);
            mouseReleasing = false;

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Releasing returns the look to Hover, since the pointer is still over the control
                // at that moment.
                controlState = ControlState.Hover;
                Invalidate();
            }
        }

        /// <summary>
        /// Paints in layers: background, skin (image or gradient plus glow), then text and image
        /// through the helper button; any exception ends the paint silently.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                // Repaints the background over the base paint, so the standard button face does
                // not show under the skin.
                this.OnPaintBackground(e);

                Graphics g = e.Graphics;
                Rectangle rect = this.ClientRectangle;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                Color _baseColor, _borderColor, _innerBorderColor;
                // The unadjusted base color; the state branch below derives the hover and pressed
                // shades from it, and the ForeColorSuit choice reads it directly.
                Color _flatBaseColor = this.BaseColor;
                Bitmap getImage = null;

                _borderColor = this.BorderColor;
                _innerBorderColor = this.InnerBorderColor;

                if (this.StopState != StopStates.NoStop)
                {
                    // Assigns the field, not the property, so no extra Invalidate is queued from
                    // inside the paint; the enum values are converted by number.
                    this.controlState = (ControlState)this.StopState;
                }
                if (this.InheritColor)
                {
                    // Takes the parent's color as the base; with no parent this throws and the
                    // catch at the end abandons the paint.
                    _flatBaseColor = this.Parent.BackColor;
                }

                // In glass mode hover and pressed darken the flat color; outside it they use
                // MouseBaseColor and DownBaseColor as given.
                switch (controlState)
                {
                    case ControlState.Hover:
                        getImage = (Bitmap)this.MouseBack;
                        if (IsDrawGlass)
                        {
                            // With the default base 9,163,220 this gives 0,155,217: red 9-13 would
                            // go negative and ChangeColor clamps it to 0.
                            _baseColor = ChangeColor(_flatBaseColor, 0, -13, -8, -3);
                        }
                        else
                        {
                            _baseColor = MouseBaseColor;
                        }

                        break;
                    case ControlState.Pressed:
                        getImage = (Bitmap)this.DownBack;
                        if (IsDrawGlass)
                        {
                            // Pressed darkens more: the default base becomes 0,139,211.
                            _baseColor = ChangeColor(_flatBaseColor, 0, -35, -24, -9);
                        }
                        else
                        {

                            _baseColor = DownBaseColor;
                        }


                        break;
                    default:
                        // Any state other than Hover and Pressed uses the normal image and the
                        // flat color unchanged.
                        getImage = (Bitmap)this.NormlBack;
                        _baseColor = _flatBaseColor;
                        break;
                }

                // When checked, CheckedImage replaces the state image in every state.
                if (this.IsChecked && this.CheckedImage != null)
                {
                    getImage = (Bitmap)this.CheckedImage;
                }

                // The disabled look applies only when IsEnabledDraw is set; otherwise a disabled
                // button keeps its state colors.
                if (!this.Enabled && IsEnabledDraw)
                {
                    _baseColor = SystemColors.ControlDark;
                    _borderColor = SystemColors.ControlDark;
                    _innerBorderColor = SystemColors.ControlDark;
                    Bitmap dImage;
                    Graphics dc;
                    if (getImage != null)
                    {
                        // Grays a separate bitmap of the same size so the caller's image is left
                        // as it was.
                        dImage = new Bitmap(getImage.Width, getImage.Height);
                        dc = Graphics.FromImage(dImage);
                        try
                        {
                            ControlPaint.DrawImageDisabled(dc, getImage, 0, 0, this.BaseColor);
                        }
                        finally
                        {
                            if (dc != null)//此检查是必须的
                            {
                                dc.Dispose();
                            }

                        }
                        getImage = dImage;
                    }
                }
                // Image mode with no image for the current state draws neither image nor gradient,
                // leaving only the background and the text.
                if (getImage != null && DrawType == DrawStyle.Img)
                {
                    // Sets the control's Region to the image shape or to the rounded rectangle;
                    // the rectangle itself comes back unchanged.
                    rect = UpdateRegion(rect, getImage);
                    if (Palace)
                    {
                        // Rectangle.FromLTRB reads BackRectangle's Width and Height as right and
                        // bottom coordinates, so the default 10,10,10,10 passes a zero-sized
                        // rectangle at 10,10.
                        ImageDrawRect.DrawRect(g, getImage, rect, Rectangle.FromLTRB(BackRectangle.X, BackRectangle.Y, BackRectangle.Width, BackRectangle.Height), 1, 1);
                    }
                    else
                    {
                        // Without nine-grid drawing the image is stretched to the full control
                        // size.
                        g.DrawImage(getImage, 0, 0, this.Width, this.Height);
                    }
                }
                else if (DrawType == DrawStyle.Draw)
                {
                    // 0.35 is where the gradient's upper band ends; the glow layer from DrawGlow
                    // goes on top.
                    RenderBackgroundInternal(g, rect, _baseColor, _borderColor, _innerBorderColor, RoundStyle, Radius, 0.35F, IsDrawBorder, IsDrawGlass, LinearGradientMode.Vertical);
                    if (this.FadeGlow)
                    {
                        DrawGlow(e.Graphics);
                    }
                }



                //文本绘制
                Image tImg = null;
                // The helper is built once and reused; its Parent is a TransparentHost that paints
                // nothing.
                if (textButton == null)
                {

                    textButton = new Button();
                    // Gives the transparent helper a parent whose background and paint are empty,
                    // so drawing the helper's see-through background adds nothing over the skin
                    // already drawn.
                    textButton.Parent = new TransparentHost();
                    // Layout stays suspended while the properties below are copied and resumes
                    // once before painting.
                    textButton.SuspendLayout();
                    textButton.BackColor = Color.Transparent;
                    textButton.FlatAppearance.BorderSize = 0;
                    textButton.FlatStyle = FlatStyle.Flat;
                }
                else
                {
                    textButton.SuspendLayout();
                }
                textButton.AutoEllipsis = AutoEllipsis;


                Color textColor;

                // ForeColor is the starting text color; ForeColorSuit swaps in white when
                // SkinTools.ColorSlantsDarkOrBright returns true for the flat base color, black
                // otherwise.
                if (this.Enabled)
                {
                    textColor = this.Enabled ? this.ForeColor : SystemColors.ControlDark;
                    if (this.ForeColorSuit)
                    {
                        if (SkinTools.ColorSlantsDarkOrBright(_flatBaseColor))
                        {
                            textColor = Color.White;
                        }
                        else
                        {
                            textColor = Color.Black;
                        }
                    }
                    textButton.ForeColor = textColor;
                }
                else
                {
                    // Disabled text is blended toward ControlDark by HuiseColor.
                    textButton.ForeColor = HuiseColor(this.ForeColor);
                }


                textButton.Font = this.Font;

                textButton.RightToLeft = this.RightToLeft;

                // The helper's old image copy is disposed and dropped before a new one replaces it,
                // so no image leaves it holding a disposed copy. The check against this.Image avoids
                // disposing the caller's own image.
                if (textButton.Image != this.Image && textButton.Image != null)
                {
                    textButton.Image.Dispose();
                    textButton.Image = null;
                }

                // With no Image set, the helper keeps no image of its own, since any earlier copy
                // was dropped above.
                if (this.Image != null)
                {
                    tImg = this.Image;

                    // An ImageList entry replaces Image when ImageIndex is set, but only when
                    // Image itself is non-null.
                    if (this.ImageList != null && this.ImageIndex != -1)
                    {
                        tImg = this.ImageList.Images[this.ImageIndex];
                    }
                    if (IsChecked && this.CheckedImage != null)
                    {
                        tImg = this.CheckedImage;

                    }


                    // The helper always gets a fresh copy scaled to ImageSize, which the cleanup
                    // above disposes on the next paint.
                    Bitmap imgCopy = new Bitmap(tImg, this.ImageSize);
                    // The icon copy is grayed whenever the control is disabled, independent of
                    // IsEnabledDraw.
                    if (!Enabled)
                    {
                        Graphics gph = Graphics.FromImage(imgCopy);
                        try
                        {
                            ControlPaint.DrawImageDisabled(gph, imgCopy, 0, 0, this.BaseColor);
                        }
                        finally
                        {
                            if (gph != null)//此检查是必须的
                            {
                                gph.Dispose();
                            }

                        }
                    }
                    textButton.Image = imgCopy;
                }

                textButton.ImageAlign = this.ImageAlign;
                textButton.ImageIndex = this.ImageIndex;
                textButton.ImageKey = this.ImageKey;
                textButton.ImageList = this.ImageList;
                textButton.Padding = this.Padding;
                // The helper matches this control's size so its text and image alignment land
                // where they would on this button.
                textButton.Size = this.Size;
                textButton.Text = this.Text;
                textButton.TextAlign = this.TextAlign;
                textButton.TextImageRelation = this.TextImageRelation;
                textButton.UseCompatibleTextRendering = this.UseCompatibleTextRendering;
                textButton.UseMnemonic = this.UseMnemonic;
                textButton.ResumeLayout();
                // Runs the helper's paint with this control's PaintEventArgs, so its text and
                // image are drawn onto this control's Graphics.
                InvokePaint(textButton, e);
            }
            catch
            {
            }
        }

        #region    主绘图函数

        /// <summary>
        /// 渲染函数
        /// </summary>
        public void RenderBackgroundInternal(Graphics g,
                    Rectangle rect,
                    Color baseColor,
                    Color borderColor,
                    Color innerBorderColor,
                    RoundStyle style,
                    int roundWidth,
                    float basePosition,
                    bool drawBorder,
                    bool drawGlass,
                    LinearGradientMode mode)
        {

            // Shrinks by one pixel so the right and bottom border strokes fall inside the client
            // area.
            rect.Width -= 1;
            rect.Height -= 1;

            // The two transparent colors are placeholders; InterpolationColors set below replaces
            // them.
            LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode);
            try
            {

                // Four stops lighten the base by different amounts; with the default base they are
                // 44,187,229; 22,171,223; 9,163,220; and 77,232,255, where blue 220+54 is clamped
                // to 255.
                Color[] colors = new Color[]{
				         ChangeColor(baseColor, 0, 35, 24, 9),
								         ChangeColor(baseColor, 0, 13, 8, 3),
								         baseColor,
								         ChangeColor(baseColor, 0, 68, 69, 54)
				    };

                ColorBlend cb = new ColorBlend();
                // With basePosition 0.35 the stops sit at 0, 0.35, 0.40 and 1, so the color steps
                // sharply between 35% and 40% of the height.
                cb.Positions = new float[]{
				         0,
				         basePosition,
				         basePosition+0.05F,
				         1 };
                cb.Colors = colors;
                brush.InterpolationColors = cb;
                // RoundStyle.None fills and outlines plain rectangles; every other style goes
                // through a rounded path from GraphicsPathHelper.
                if (style != RoundStyle.None)
                {




                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                    {

                        if (drawGlass)
                        {
                            g.FillPath(brush, path);
                            // The white highlight band is added only when the base color's alpha
                            // exceeds 80, so nearly transparent bases get no highlight.
                            if (baseColor.A > 80)
                            {
                                Rectangle highlightRect = rect;
                                if (mode == LinearGradientMode.Vertical)
                                {
                                    // The band covers the top basePosition of the height: for a
                                    // 29-pixel rect, (int)(29 × 0.35) = 10 pixels.
                                    highlightRect.Height = (int)(highlightRect.Height * basePosition);
                                }
                                else
                                {
                                    highlightRect.Width = (int)(rect.Width * basePosition);
                                }
                                // RoundStyle.Top rounds only the upper corners of the band,
                                // matching the rounded top of the button.
                                using (GraphicsPath arcrc = GraphicsPathHelper.CreatePath(highlightRect, roundWidth, RoundStyle.Top, false))
                                {


                                    using (Brush highlightBrush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                                    {
                                        g.FillPath(highlightBrush, arcrc);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without glass the face is one solid color with no gradient.
                            g.FillPath(new SolidBrush(baseColor), path);

                        }


                    }

                    if (drawGlass)
                    {
                        RectangleF topRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            // The ellipse starts at basePosition and is twice the remaining height
                            // tall, so its center falls on the bottom edge: for height 30, Y =
                            // 10.5 and height 39, centered at 30.
                            topRect.Y = rect.Y + rect.Height * basePosition;
                            topRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            topRect.X = rect.X + rect.Width * basePosition;
                            topRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        // Alpha 170 at the ellipse center fading to 0 at its edge; the
                        // square-cornered branch uses 200.
                        DrawTopGlow(g, topRect, 170, 0);
                    }
                    if (drawBorder)
                    {
                        if (borderColor != Color.Transparent)
                        {
                            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                            {

                                using (Pen p = new Pen(borderColor))
                                {
                                    g.DrawPath(p, path);
                                }
                            }
                        }
                        // Inflating by the default -1,-1 moves each edge in one pixel, so
                        // 0,0,79,29 becomes 1,1,77,27 for the inner border.
                        rect.Inflate(BorderInflate);
                        if (innerBorderColor != Color.Transparent)
                        {
                            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, roundWidth, style, false))
                            {

                                using (Pen p = new Pen(innerBorderColor))
                                {
                                    g.DrawPath(p, path);
                                }
                            }
                        }

                    }
                }
                else
                {

                    // Same layering as the rounded branch, drawn with rectangle calls and without
                    // the top-rounded highlight.
                    if (drawGlass)
                    {
                        g.FillRectangle(brush, rect);
                        if (baseColor.A > 80)
                        {
                            Rectangle highlightRect = rect;
                            if (mode == LinearGradientMode.Vertical)
                            {
                                highlightRect.Height = (int)(highlightRect.Height * basePosition);
                            }
                            else
                            {
                                highlightRect.Width = (int)(rect.Width * basePosition);
                            }

                            using (Brush highlightBrush = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                            {
                                g.FillRectangle(highlightBrush, highlightRect);
                            }

                        }
                    }
                    else
                    {
                        g.FillRectangle(new SolidBrush(baseColor), rect);
                    }
                    if (drawGlass)
                    {
                        RectangleF topRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            topRect.Y = rect.Y + rect.Height * basePosition;
                            topRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            topRect.X = rect.X + rect.Width * basePosition;
                            topRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        DrawTopGlow(g, topRect, 200, 0);
                    }

                    if (drawBorder)
                    {
                        if (borderColor != Color.Transparent)
                        {
                            using (Pen p = new Pen(borderColor))
                            {
                                g.DrawRectangle(p, rect);
                            }
                        }

                        // The inner border drawn one BorderInflate step inside the outer one, as
                        // in the rounded branch.
                        rect.Inflate(BorderInflate);
                        if (innerBorderColor != Color.Transparent)
                        {
                            using (Pen p = new Pen(innerBorderColor))
                            {
                                g.DrawRectangle(p, rect);
                            }
                        }
                    }

                }


            }
            finally
            {
                // The gradient brush is disposed even when drawing throws.
                if (brush != null)//此检查是必须的
                {
                    brush.Dispose();
                }

            }

        }
        #endregion

        #region  顶部按钮渐变色Blend绘制
        /// <summary>
        /// A white elliptical glow whose center alpha is alpha and whose edge alpha is innerAlpha.
        /// </summary>
        void DrawTopGlow(Graphics g, RectangleF topRect, int alpha, int innerAlpha)
        {
            DrawEllipseGlow(g, topRect, Color.White, alpha, innerAlpha);
        }

        /// <summary>
        /// 绘制圆形渐变色
        /// </summary>
        void DrawEllipseGlow(Graphics g, RectangleF rect, Color baseColor, int alpha, int innerAlpha)
        {
            // A PathGradientBrush over the ellipse blends from CenterColor at the given point to
            // SurroundColors on the outline.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {

                    brush.CenterColor = (Color.FromArgb(alpha, baseColor));

                    brush.SurroundColors = new Color[] { (Color.FromArgb(innerAlpha, baseColor)) };


                    // Centered on the rectangle, so the brightest point is the middle of the
                    // ellipse.
                    brush.CenterPoint = new PointF((rect.X + rect.Width / 2), (rect.Y + rect.Height / 2));
                    g.FillPath(brush, path);
                }
            }


        }
        #endregion


        #region 阴影颜色亮度计算
        /// <summary>
        /// Adds signed offsets to each channel and clamps the result to 0 to 255; for example red 9
        /// with offset -13 gives 0, blue 220 with +54 gives 255.
        /// </summary>
        Color ChangeColor(Color color, int alpha, int red, int green, int blue)
        {
            if (alpha + color.A > 255)
            {
                alpha = 255;
            }
            else
            {
                alpha = Math.Max(alpha + color.A, 0);
            }

            if (red + color.R > 255)
            {
                red = 255;
            }
            else
            {
                red = Math.Max(red + color.R, 0);
            }

            if (green + color.G > 255)
            {
                green = 255;
            }
            else
            {
                green = Math.Max(green + color.G, 0);
            }
            if (blue + color.B > 255)
            {
                blue = 255;
            }
            else
            {
                blue = Math.Max(blue + color.B, 0);
            }
            return Color.FromArgb(alpha, red, green, blue);
        }
        #endregion



        #region 动画效果


        /// <summary>
        /// Picks one prebuilt glow bitmap from the state and animation position and draws it at the
        /// origin over the face.
        /// </summary>
        private void DrawGlow(Graphics g)
        {
            int frameIndex;

            // Disabled takes priority, then pressed, then the resting frame when no animation runs
            // and the offset is 0.
            if (this.Enabled == false)
            {
                frameIndex = 0;
            }
            else if (this.ControlState == ControlState.Pressed)
            {
                frameIndex = 1;
            }
            else if (!IsAnimating && frameOffset == 0)
            {
                frameIndex = 2;
            }
            else
            {
                // Animation frames are built only when first needed, so a button never hovered
                // keeps just the first three.
                if (!HasAnimationFrames)
                {
                    CreateBackgroundFrames(true);
                }
                // Frames 3 to 12: after a completed fade-in frameOffset stays at 9, so a
                // still-hovered button keeps showing frame 12 at full opacity.
                frameIndex = 3 + frameOffset;
            }
            // Rebuilds the base frames after a resize or color change emptied the list; animation
            // frames come back through the check above.
            if (frames == null || frames.Count == 0)
            {
                this.CreateBackgroundFrames();
            }

            // The bitmap is client-sized and drawn unscaled at 0,0.
            g.DrawImage(frames[frameIndex], Point.Empty);
        }
        /// <summary>
        /// True while the timer is fading in or out.
        /// </summary>
        private bool IsAnimating
        {
            get
            { return animationDirection != 0; }
        }

        /// <summary>
        /// Only the three base frames means the ten animation frames have not been built.
        /// </summary>
        private bool HasAnimationFrames
        {
            get { return frames != null && frames.Count > 3; }
        }

        /// <summary>
        /// 绘制背景图片
        /// </summary>
        public Image CreateBackgroundFrame(bool pressed,
                                    bool hovered,
                                    bool animating,
                                    bool enabled,
                                    float glowOpacity)
        {
            // A zero width or height would make the Bitmap constructor throw, so each side is
            // raised to at least 1.
            Rectangle rectangle = ClientRectangle;

            if (rectangle.Width <= 0)
            {
                rectangle.Width = 1;
            }

            if (rectangle.Height <= 0)
            {
                rectangle.Height = 1;
            }
            // A new ARGB bitmap of client size, cleared to transparent so only the glow has color;
            // the caller owns and must dispose it.
            Image frame = new Bitmap(rectangle.Width, rectangle.Height);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.Transparent);
                RenderGlassGlow(g, rectangle, pressed, hovered, animating, enabled, glowColor, glowOpacity);
            }
            return frame;
        }

        /// <summary>
        /// 根据状态绘制当前背景
        /// </summary>
        private static void RenderGlassGlow(Graphics g, Rectangle bounds, bool pressed, bool hovered, bool animating, bool enabled, Color glowColor, float glowOpacity)
        {
            Rectangle glowRect;
            SmoothingMode smoothingMode;

            // Saves the smoothing mode to restore it after drawing with anti-aliasing.
            smoothingMode = g.SmoothingMode;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The net adjustment moves the rect in by one pixel at the top and left and shrinks it
            // by three, so 0,0,80,30 becomes 1,1,77,27.
            glowRect = bounds;

            glowRect.Width -= 1;

            glowRect.Height -= 1;

            glowRect.X += 1;

            glowRect.Y += 1;

            glowRect.Width -= 2;

            glowRect.Height -= 2;

            // The glow is drawn only when hovered or animating and not pressed, so the disabled,
            // pressed and resting frames come out fully transparent.
            if ((hovered || animating) && !pressed)
            {
                using (GraphicsPath glowPath = CreateRoundedRectPath(glowRect, 2))
                {
                    // Clips to a rounded rectangle of radius 2 so the oversized glow ellipse
                    // cannot spill past the button's corners.
                    g.SetClip(glowPath, CombineMode.Intersect);

                    using (GraphicsPath measurePath = CreateGlowPathFromRect(glowRect))
                    {
                        using (PathGradientBrush gBrush = new PathGradientBrush(measurePath))
                        {
                            // Opacity scales a maximum alpha of 178, rounded: 0 gives 0, 4/9 gives
                            // 79, 1 gives 178.
                            int alpha = (int)(178f * glowOpacity + 0.5f);

                            RectangleF pathBounds = measurePath.GetBounds();

                            // The center of the ellipse's bounds, which CreateGlowPathFromRect
                            // places at the bottom middle of the glow rect, so the glow is
                            // brightest there and fades upward.
                            gBrush.CenterPoint = new PointF((pathBounds.Left + pathBounds.Right) / 2, (pathBounds.Top + pathBounds.Bottom) / 2);
                            gBrush.CenterColor = Color.FromArgb(alpha, glowColor);
                            gBrush.SurroundColors = new Color[] { Color.FromArgb(0, glowColor) };

                            g.FillPath(gBrush, measurePath);
                        }
                    }
                    // ResetClip removes all clipping rather than restoring an earlier clip; the
                    // frame's fresh Graphics had none.
                    g.ResetClip();
                }
            }
            g.SmoothingMode = smoothingMode;
        }
        #endregion


        /// <summary>
        /// 获取圆角区域
        /// </summary>
        private static GraphicsPath CreateRoundedRectPath(Rectangle rect, int radius)
        {
            // Traces the four corner arcs clockwise from the top-left, joining them with straight
            // edges; the caller owns the returned path.
            GraphicsPath path;

            int x;
            x = rect.Left;

            int y;
            y = rect.Top;

            int width;
            width = rect.Width;

            int height;
            height = rect.Height;

            int diameter;

            path = new GraphicsPath();


            // The arcs are drawn in squares of twice the radius: radius 2 gives 4-pixel squares.
            diameter = radius << 1;
            path.AddArc(x, y, diameter, diameter, 180, 90);
            path.AddLine(x + radius, y, x + width - radius, y);
            path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
            path.AddLine(x + width, y + radius, x + width, y + height - radius);
            path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
            path.AddLine(x + width - radius, y + height, x + radius, y + height);
            path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
            path.AddLine(x, y + height - radius, x, y + radius);
            path.CloseFigure();

            return path;
        }
        /// <summary>
        /// 光晕椭圆区域
        /// </summary>
        private static GraphicsPath CreateGlowPathFromRect(Rectangle bounds)
        {
            // An ellipse 1.7 times as wide and 2.3 times as tall as the bounds, centered
            // horizontally on them, whose center lies on their bottom edge.
            GraphicsPath path = new GraphicsPath();

            RectangleF rect = bounds;


            // For 1,1,77,27 the ellipse spans x from about -25.95 over 130.9 and y from -3.05 over
            // 62.1, centered at x 39.5 and y 28, the bottom of the bounds.
            rect.X -= rect.Width * 0.35f;
            rect.Y -= rect.Height * 0.15f;
            rect.Width *= 1.7f;
            rect.Height *= 2.3f;
            path.AddEllipse(rect);
            path.CloseFigure();

            return path;
        }


        #region 生成背景资源图片

        /// <summary>
        /// Builds only the three base frames.
        /// </summary>
        private void CreateBackgroundFrames()
        {
            CreateBackgroundFrames(false);
        }

        private void CreateBackgroundFrames(bool withAnimationFrames)
        {
            // Old bitmaps are disposed first, so a call without a handle still leaves an empty
            // list.
            ClearBackgroundFrames();

            // Painting and the GlowColor setter are the callers; without a handle nothing is
            // built, and the next paint retries.
            if (!IsHandleCreated)
            {
                return;
            }

            if (frames == null)
            {
                frames = new List<Image>();
            }

            // The order fixes the indices DrawGlow uses: 0 disabled, 1 pressed, 2 resting.
            frames.Add(CreateBackgroundFrame(false, false, false, false, 0f));
            frames.Add(CreateBackgroundFrame(true, true, false, true, 0f));
            frames.Add(CreateBackgroundFrame(false, false, false, true, 0));

            if (withAnimationFrames)
            {
                // Ten frames with opacity i/9, from 0 to 1, stored at indices 3 to 12.
                for (int i = 0; i < 10; i++)
                {
                    frames.Add(CreateBackgroundFrame(false, true, true, true, i / 9f));
                }
            }
        }

        /// <summary>
        /// Disposes each bitmap and removes it from the end; the list object itself stays for
        /// reuse.
        /// </summary>
        private void ClearBackgroundFrames()
        {
            if (frames == null)
            {
                return;
            }
            while (frames.Count > 0)
            {
                frames[frames.Count - 1].Dispose();
                frames.RemoveAt(frames.Count - 1);
            }
        }


        #endregion

        /// <summary>
        /// Fade-in: the timer raises frameOffset tick by tick until it reaches 9.
        /// </summary>
        private void DhTimer_Start()
        {
            animationDirection = 1;
            DhTimer.Enabled = true;
        }

        /// <summary>
        /// Fade-out: the timer lowers frameOffset until it reaches 0.
        /// </summary>
        private void DhTimer_End()
        {
            animationDirection = -1;
            DhTimer.Enabled = true;
        }


        /// <summary>
        /// Each tick repaints at the current offset and then moves the offset one step, stopping at
        /// either end.
        /// </summary>
        private void OnTimerOut_DhTimer(object sender, EventArgs e)
        {
            // A tick that arrives after the timer was switched off does nothing.
            if (!DhTimer.Enabled)
            {
                return;
            }

            // Refresh paints synchronously, so the frame for the current offset is drawn before
            // the offset moves.
            Refresh();

            frameOffset += animationDirection;

            // Stepping past either end clamps back and stops: fading in from 0, the tenth tick
            // reaches 10, which becomes 9 with the timer off and direction 0.
            if (frameOffset == -1)
            {
                frameOffset = 0;
                DhTimer.Enabled = false;
                animationDirection = 0;
            }
            else if (frameOffset == 10)
            {
                frameOffset = 9;
                DhTimer.Enabled = false;
                animationDirection = 0;
            }
        }


        #region 按钮选择状态下相关变量和方法定义
        /// <summary>
        /// 用来被检测当前按钮的状态是否为“被按下”
        /// </summary>
        public bool IsChecked
        {
            // Read by OnPaint to choose CheckedImage; flipped by left presses and by OnClick
            // outside a mouse release.
            get { return isChecked; }
            set
            {
                
                // Repaints on each assignment, even when the value is unchanged.
                isChecked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 主要用来记录IsChecked状态为真的时候显示的上去的图片
        /// </summary>
        public Image CheckedImage
        {
            get
            {
                return checkedImage;
            }
            set
            {
                // Used both as the background image in image mode and as the icon source when
                // checked.
                checkedImage = value;
                Invalidate();
            }

        }

        /// <summary>
        /// Pairs SuspendLayout with ResumeLayout(false), which ends the suspension without forcing
        /// a layout.
        /// </summary>
        private void ResetCheckedLayout()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 判断该按钮是被是按下状态，主要是用来给右边的检测按钮的IsChecked状态
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Shown in place of the state image and the icon while isChecked is true.
        /// </summary>
        private Image checkedImage;

        #endregion


        /// <summary>
        /// 获得标准颜色
        /// </summary>
        public Color HuiseColor(Color c)
        {
            double R;
            double G;
            double B;

            // The shift binds looser than the addition, so each channel is (3 × channel +
            // ControlDark channel) / 4, a quarter of the way toward ControlDark: a channel of 0
            // with a ControlDark channel of 160 gives 40. The result is always opaque.
            R = 3 * c.R + SystemColors.ControlDark.R >> 2;
            G = 3 * c.G + SystemColors.ControlDark.G >> 2;
            B = 3 * c.B + SystemColors.ControlDark.B >> 2;
            return Color.FromArgb((int)R, (int)G, (int)B);
        }

        /// <summary>
        /// 根据所绘图或圆角设置控件区域
        /// </summary>
        Rectangle UpdateRegion(Rectangle rect, Bitmap bitmap)
        {
            // With Create on, the Region follows the image shape and is rebuilt only when a
            // different bitmap object arrives.
            if (Create)
            {
                // The comparison is by reference, so a new bitmap with the same pixels still
                // triggers a rebuild, such as the fresh grayed copy OnPaint makes each time a
                // disabled button is painted.
                if (bitmap != regionBitmap)
                {
                    SkinTools.CreateControlRegion(this, bitmap, 1);
                    regionBitmap = bitmap;
                }
            }
            else if (rect != regionRect || regionRadius != Radius || regionRoundStyle != RoundStyle)
            {
                // Otherwise the Region is the rounded rectangle, rebuilt only when size, Radius or
                // RoundStyle changed since the last build.
                SkinTools.CreateRegion(this, rect, Radius, RoundStyle);
                regionRect = rect;
                regionRadius = Radius;
                regionRoundStyle = RoundStyle;
            }
            return rect;
        }

        /// <summary>
        /// Parent for the helper button, with empty background and paint overrides so it
        /// contributes no pixels when the helper's transparent background is drawn.
        /// </summary>
        private class TransparentHost : Control
        {
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
            }
        }

    }
}
