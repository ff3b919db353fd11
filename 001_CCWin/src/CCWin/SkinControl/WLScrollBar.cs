/*
 * Draws a windowless scroll bar inside a host control and keeps an integer Value between Minimum
 * and Maximum, with a draggable thumb (the middle button) set between two optional side buttons.
 * Value and thumb position are tied together through CPVPresenter, which maps value indices to
 * pixel positions along the thumb's slide range. Setting Value moves the thumb through
 * MiddleButtonUpdateBasedonValue, and dragging the thumb sets Value through MoveMiddleButtonBy. A
 * mouse press goes through HitTest: a press on the thumb starts a drag, while a press elsewhere
 * scrolls once and starts autoScrollTimer. Every layout rectangle is built from XTheme and the
 * control's absolute CtlLeft/CtlTop, so it is rebuilt on size, location, theme or thumb-length
 * changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using CCWin.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 滚动条控件
    /// </summary>
    public partial class WLScrollBar : WLContainerBase
    {
        /// <summary>
        /// 滚动条上可被鼠标命中的部位
        /// </summary>
        private enum HitTestPart
        {
            /// <summary>
            /// None means the point is outside every part; HitTest checks the other parts in a
            /// fixed priority order, so an earlier part wins when rectangles touch.
            /// </summary>
            None = 0,
            StartButton = 1,
            EndButton = 2,
            MiddleButton = 3,
            BeforeMiddleBlock = 4,
            AfterMiddleBlock = 5
        }

        /// <summary>
        /// 指示中间按钮的可停靠点的范围以及其中每点代表的值
        /// </summary>
        CutePointAndValuePresenter CPVPresenter;

        /// <summary>
        /// 指示鼠标是否以中间按钮为目标进行了按下操作（正在拖动中间按钮）
        /// </summary>
        bool IsMouseDownTargeted;

        /// <summary>
        /// 指示是否按下了两侧按钮或空白处以进行自动滚动
        /// </summary>
        bool IsAutoScrollPressed;

        /// <summary>
        /// 记录当前按下的位置
        /// </summary>
        HitTestPart MouseDownHot;

        /// <summary>
        /// 记录自动滚动期间鼠标的最新位置
        /// </summary>
        Point LastMousePoint;

        /// <summary>
        /// 记录常规Point，用于如中间按钮的拖动操作
        /// </summary>
        Point DragPoint;

        /// <summary>
        /// 点击按下两侧按钮或者空白处时的自动滚动计时器
        /// </summary>
        Timer autoScrollTimer;

        /// <summary>
        /// 点击左侧或上侧按钮实现反向滚动
        /// </summary>
        WLButton WLLeftUpButton;

        /// <summary>
        /// 点击右侧或下侧按钮实现正向滚动
        /// </summary>
        WLButton WLRightDownButton;

        /// <summary>
        /// 中间可拖动的按钮
        /// </summary>
        WLButton WLScrollMiddleButton;

        /// <summary>
        /// 当值发生变化后要触发的事件
        /// </summary>
        static readonly object EventValueChanged = new object();

        /// <summary>
        /// 是否画中间按钮的边框
        /// </summary>
        bool isDrawMiddleBorder;

        /// <summary>
        /// 中间按钮当前的位置
        /// </summary>
        int movePosStore;

        /// <summary>
        /// 指示滚动条的主题。
        /// </summary>
        SkinScrollBarThemeBase iTheme;

        /// <summary>
        /// 滚动条的最小值
        /// </summary>
        int minimum;

        /// <summary>
        /// 滚动条的最大值
        /// </summary>
        int maximum;

        /// <summary>
        /// 指示滚动条当前的值
        /// </summary>
        int intValueStore;

        /// <summary>
        /// 点击滚动条两端按钮时的单击附加效果
        /// </summary>
        int smallChange;

        /// <summary>
        /// 点击滚动条侧边空白处时的单击附加效果
        /// </summary>
        int largeChange;

        /// <summary>
        /// 中间按钮的长度百分比，最小值可以是1，最大值可以是99。
        /// </summary>
        int middleBtnLengthPercent;

        /// <summary>
        /// 指示滚动条的方向
        /// </summary>
        Orientation barOrientation;

        /// <summary>
        /// 指示中间按钮是否可见
        /// </summary>
        private bool IsMiddleButtonVisible
        {
            get
            {
                // The thumb is hidden when the control is disabled or when the free track is 10 px
                // or shorter.
                return CanShowMiddleButton() && Enabled;
            }
        }

        /// <summary>
        /// 指示当前主题是否显示两侧的按钮。
        /// </summary>
        private bool isSideBtnSupported
        {
            get
            {
                // Reading XTheme creates a default theme on first use, so this never sees a null
                // theme.
                return XTheme.ShowSideButtons;
            }
        }

        public bool IsDrawMiddleBorder
        {
            get { return isDrawMiddleBorder; }
            // The thumb button must already exist here, because the flag is forwarded to it and
            // the thumb is repainted at once.
            set
            {
                isDrawMiddleBorder = value;
                WLScrollMiddleButton.IsDrawBorder = value;
                WLScrollMiddleButton.Invalidate();
            }
        }

        /// <summary>
        /// 去掉内边距、两侧按钮和中间按钮外侧间距后可供中间按钮使用的长度
        /// </summary>
        private int TrackLength
        {
            get
            {
                // Only the track between the side buttons counts. For example, a bar 200 long with
                // padding 1, side buttons 16 and outer space 1 gives 200 - 2 - 32 - 2 = 164.
                int mdlBtnRngOffsetByBothBtns = isSideBtnSupported ? XTheme.SideButtonLength * 2 : 0;
                return GetBarLength() - XTheme.InnerPaddingWidth * 2 - mdlBtnRngOffsetByBothBtns - XTheme.MiddleButtonOutterSpace1 * 2;
            }
        }

        /// <summary>
        /// 中间停靠按钮的停靠范围长度（移动的范围长度）
        /// </summary>
        private int LengthofPosRange
        {
            get
            {
                // Counts every pixel that the thumb's leading edge can occupy, with both ends
                // included, hence the +1. A 164 px track with a 41 px thumb gives 124 positions.
                return TrackLength - MiddleButtonLength + 1;
            }
        }

        /// <summary>
        /// 中间按钮的长度
        /// </summary>
        protected int MiddleButtonLength
        {
            get
            {
                // A percentage of the track with the fraction truncated, so 25 % of 164 gives 41.
                int value = (int)((float)TrackLength * MiddleButtonLengthPercentage / 100F);

                // At least 10 px are kept free for the thumb to move in. On very short tracks the
                // floor of 10 below still wins, so the thumb can fill the whole track.
                if (TrackLength - value < 10)
                {
                    value = TrackLength - 10;
                }

                // 10 px is the smallest thumb; CanShowMiddleButton hides the thumb when the track
                // is no longer than this.
                return Math.Max(10, value);
            }
        }

        /// <summary>
        /// 指示中间按钮的滑动范围的最大点
        /// </summary>
        protected int MiddleButtonMaxPositionDot
        {
            get
            {
                // The last legal leading-edge position. With a start of 18 and 124 positions, this
                // is 141, and the thumb then ends at 141 + 41 = 182, which is exactly the end of
                // the track.
                return SlideRangeStartPointIndex + LengthofPosRange - 1;
            }
        }

        /// <summary>
        /// 指示中间按钮当前的位置
        /// </summary>
        protected int MiddleButtonCurrentPositionDot
        {
            get
            {
                return movePosStore;
            }
            set
            {
                // An unchanged position returns before the bounds are reassigned. Any other value
                // is clamped into the slide range from SlideRangeStartPointIndex to
                // MiddleButtonMaxPositionDot.
                if (movePosStore == value)
                {
                    return;
                }
                else if (value > MiddleButtonMaxPositionDot)
                {
                    movePosStore = MiddleButtonMaxPositionDot;
                }
                else if (value < SlideRangeStartPointIndex)
                {
                    movePosStore = SlideRangeStartPointIndex;
                }
                else
                {
                    movePosStore = value;
                }

                // The thumb's bounds follow the stored position, and the whole bar is repainted so
                // the blocks before and after the thumb redraw too.
                WLScrollMiddleButton.Bounds = GetMiddleButtonRange();

                Invalidate();
            }
        }

        /// <summary>
        /// 当滚动条值变化时触发的事件。
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                // Handlers are kept in the base Events list under the shared static key, so no
                // per-instance delegate field is needed.
                base.Events.AddHandler(EventValueChanged, value);
            }
            remove
            {
                base.Events.RemoveHandler(EventValueChanged, value);
            }
        }

        /// <summary>
        /// 引发 ValueChanged 事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            // Handlers are looked up at raise time, so a handler added or removed during scrolling
            // takes effect on the next change.
            EventHandler eventValueChanged = (EventHandler)base.Events[EventValueChanged];
            
            if (eventValueChanged != null)
            {
                eventValueChanged(this, e);
            }
        }

        /// <summary>
        /// 指示滚动条的主题。
        /// </summary>
        public SkinScrollBarThemeBase XTheme
        {
            get
            {
                // The default theme is created lazily and applied at once. ApplyTheme touches all
                // three buttons, so the first read must happen after CreateButtons has assigned
                // them, as it does inside ApplyThemeToButtons.
                if (this.iTheme == null)
                {
                    iTheme = new SkinScrollBarThemeBase();
                    ApplyTheme();
                }
                return iTheme;
            }
        }

        /// <summary>
        /// 指示滚动条的方向
        /// </summary>
        public Orientation BarOrientation
        {
            // Read-only here, because the side-button arrow directions and all geometry are
            // derived from it.
            get { return barOrientation; }
        }

        /// <summary>
        /// Gets or sets a value indicating the current position of the scroll box.
        /// 指示滚动条的当前值。
        /// </summary>
        public int Value
        {
            get
            {
                return intValueStore;
            }
            set
            {
                // The equality check runs before clamping. So a request outside the range that
                // clamps back to the current value still reaches the thumb update and raises
                // ValueChanged, for example setting 150 while Value is already at a Maximum of
                // 100.
                if (intValueStore == value)
                {
                    return;
                }

                if (value < Minimum)
                {
                    value = Minimum;
                }

                if (value > Maximum) {
                    value = Maximum;
                }

                intValueStore = value;

                // The thumb moves before the event fires, so handlers see a thumb that already
                // matches Value.
                MiddleButtonUpdateBasedonValue();
                this.OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the lower limit of values of the scrollable range.
        /// 滚动范围的最小值
        /// </summary>
        public int Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                // If the new minimum is above the maximum, maximum is raised first. This keeps the
                // Value assignment below from being clamped back by the old Maximum. For example,
                // with 0..10 and Value 5, setting Minimum to 20 makes maximum 20 and Value 20.
                if (minimum == value)
                {
                    return;
                }

                if (value > maximum)
                {
                    maximum = value;
                }

                if (Value < value)
                {
                    Value = value;
                }

                // The field is stored only after Value is adjusted. The mapping is then rebuilt,
                // because the value count Maximum - Minimum + 1 has changed.
                minimum = value;
                RecalculateScrollBar();
            }
        }

        /// <summary>
        /// Gets or sets the upper limit of values of the scrollable range.
        /// 滚动范围的最大值
        /// </summary>
        public int Maximum
        {
            get { return maximum; }
            set
            {
                // Mirrors Minimum: a new maximum below minimum lowers minimum, and Value is pulled
                // down before the field is stored and the mapping rebuilt.
                if (maximum == value)
                {
                    return;
                }

                if (value < minimum)
                {
                    minimum = value;
                }

                if (Value > value)
                {
                    Value = value;
                }

                maximum = value;
                RecalculateScrollBar();
            }
        }

        /// <summary>
        /// Gets or sets a value to be added or subtracted to the Value property when the scroll box is
        ///     clicked and moved a little within the ScrollBar.
        /// 单击滚动条两端按钮时Value增加或减少的量，最小为1
        /// </summary>
        public int SmallChange
        {
            get
            {
                return smallChange;
            }
            set
            {
                // Values below 1 become 1, so a side-button click always asks for a move of at
                // least one.
                smallChange = value < 1 ? 1 : value;
            }
        }

        /// <summary>
        /// Gets or sets a value to be added or subtracted to the Value property when the scroll box is
        ///     clicked and moved a lot within the ScrollBar.
        /// 单击滚动条两侧空白处时Value增加或减少的量，最小为1
        /// </summary>
        public int LargeChange
        {
            get
            {
                return largeChange;
            }

            set
            {
                // Same floor of 1 as SmallChange, applied to clicks on the empty track.
                largeChange = value < 1 ? 1 : value;
            }
        }

        public int MiddleButtonLengthPercentage
        {
            // The setter clamps to 1..99 and then rebuilds the mapping, because a new thumb length
            // changes LengthofPosRange and so the point count. The thumb bounds are reassigned
            // afterwards in case the position did not change.
            get { return middleBtnLengthPercent; }
            set
            {
                if (middleBtnLengthPercent == value)
                {
                    return;
                }

                if (value < 1)
                {
                    middleBtnLengthPercent = 1;
                }
                else if (value > 99)
                {
                    middleBtnLengthPercent = 99;
                }
                else
                {
                    middleBtnLengthPercent = value;
                }

                RecalculateScrollBar();
                WLScrollMiddleButton.Bounds = GetMiddleButtonRange();
            }
        }

        /// <summary>
        /// Sets a new skin value to this scrollbar.
        /// 为滚动条设置新的皮肤值。
        /// </summary>
        /// <param name="xtheme"></param>
        public void SetNewTheme(SkinScrollBarThemeBase xtheme)
        {
            // A null theme is rejected before anything is replaced, so XTheme never returns null
            // once a theme is set.
            if (xtheme == null)
            {
                throw new ArgumentNullException("xtheme");
            }

            this.iTheme = xtheme;

            // Pushes the theme into the buttons and re-runs the layout, since lengths and paddings
            // come from the theme.
            ApplyTheme();
            Invalidate();
        }

        /// <summary>
        /// Add a certain amount of value to property Value.
        /// 直接向Value中增加指定的值。
        /// </summary>
        /// <param name="amount">amount of adding.</param>
        public void ValueAdd(int amount)
        {
            // Clamps before assigning; for example, Value 95 with Maximum 100 and an amount of 10
            // becomes 100.
            int value = Value;

            value += amount;

            if (value < Minimum)
            {
                value = Minimum;
            }

            if (value > Maximum)
            {
                value = Maximum;
            }

            Value = value;
        }

        /// <summary>
        /// Compatible method for computer science text book owners.
        /// </summary>
        public void SmallAdd()
        {
            // These four helpers route through ValueAdd, so they share its clamping and raise
            // ValueChanged only through the Value setter.
            ValueAdd(SmallChange);
        }

        /// <summary>
        /// Compatible method for computer science text book owners.
        /// </summary>
        public void SmallSub()
        {
            ValueAdd(-SmallChange);
        }

        /// <summary>
        /// Compatible method for computer science text book owners.
        /// </summary>
        public void LargeAdd()
        {
            ValueAdd(LargeChange);
        }

        /// <summary>
        /// Compatible method for computer science text book owners.
        /// </summary>
        public void LargeSub()
        {
            ValueAdd(-LargeChange);
        }

        /// <summary>
        /// 绘制背景以及两侧按钮之间的附加中线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            // Paint order is base first, then the theme background, then the extra line. This
            // keeps the line on top of the background.
            base.OnPaintBackground(g, clipRect);

            if (XTheme.DrawBackground)
            {
                DrawBackgroundBlock(g);
            }

            if (XTheme.DrawExtraMiddleLine)
            {
                // High-speed smoothing is used only inside this using block, for a plain rectangle
                // fill.
                using (new NewSmoothModeGraphics(g, SmoothingMode.HighSpeed))
                using (var b = new SolidBrush(XTheme.ExtraMiddleLineColor))
                {
                    // When side buttons are off, the boundary is Rectangle.Empty, so the fill
                    // covers nothing.
                    g.FillRectangle(b, GetExtraMiddleLineBoundary());
                }
            }
        }

        /// <summary>
        /// 绘制滚动条的背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackgroundBlock(Graphics g)
        {
            // The background covers the whole Bounds with the theme radius on every corner; it is
            // drawn only when the theme enables it.
            CCWin.Imaging.BasicBlockPainter.RenderFlatBackground(g, Bounds, XTheme.BackColor, CCWin.SkinClass.ButtonBorderType.Rectangle, XTheme.BackgroundRadius, CCWin.SkinClass.RoundStyle.All);
        }

        /// <summary>
        /// 绘制边框
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);

            // The border is drawn only when the theme enables it, over the same Bounds and radius
            // as the background.
            if (XTheme.DrawBorder)
            {
                DrawBorderBlock(g);
            }
        }

        /// <summary>
        /// 绘制滚动条的边框
        /// </summary>
        /// <param name="g"></param>
        private void DrawBorderBlock(Graphics g)
        {
            CCWin.Imaging.BasicBlockPainter.RenderBorder(g, Bounds, XTheme.BorderColor, CCWin.SkinClass.ButtonBorderType.Rectangle, XTheme.BackgroundRadius, CCWin.SkinClass.RoundStyle.All);
        }

        /// <summary>
        /// 绘制内容区域
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clipRect"></param>
        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
        }

        /// <summary>
        /// 当鼠标左键按下时，依据按下的位置开始拖动或滚动。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only the left button starts a drag or scroll; the release handler below resets only
            // on the left button as well.
            if (e.Button == MouseButtons.Left)
            {
                HandleMouseDown(e.Location);
            }
        }

        /// <summary>
        /// 当松开鼠标左键时结束拖动和自动滚动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {   
                // Clears both modes so later mouse moves neither drag the thumb nor update the
                // auto-scroll point.
                IsMouseDownTargeted = false;
                IsAutoScrollPressed = false;
                MouseDownHot = HitTestPart.None;

                //停止自动滚动计时器并恢复初始间隔
                autoScrollTimer.Enabled = false;
                // Restores the first delay of 400 ms, so the next press waits before repeating.
                // The first tick then drops it to 50 ms.
                autoScrollTimer.Interval = 400;
            }
        }

        /// <summary>
        /// 鼠标移动时记录位置或拖动中间按钮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // During auto-scroll only the pointer position is stored. The timer tick checks
            // whether it is still over the pressed part.
            if (IsAutoScrollPressed)
            {
                UpdateLastMousePoint(e.Location);
            }

            if (IsMouseDownTargeted)
            {
                // Both flags are never set by one press, because HandleMouseDown returns after
                // starting a drag.
                UpdateMiddleButtonPos(e.Location);
            }
        }

        /// <summary>
        /// 控件大小发生变化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Every rectangle includes CtlLeft/CtlTop, so a resize must recompute all button
            // bounds and the mapping.
            UpdateLayout();
        }

        /// <summary>
        /// 控件位置发生变化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // A move also changes the absolute coordinates the thumb position is stored in, so the
            // layout is rebuilt here as well.
            UpdateLayout();
        }

        /// <summary>
        /// 启用状态切换时同步各按钮的状态
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);

            // The three buttons are assigned one after another in CreateButtons, so this check
            // skips enable changes that arrive before they exist.
            if (WLLeftUpButton != null)
            {
                WLRightDownButton.Enabled = Enabled;
                WLLeftUpButton.Enabled = Enabled;
                // Disabling hides the thumb through IsMiddleButtonVisible, while the side buttons
                // stay visible but disabled.
                WLScrollMiddleButton.Visible = IsMiddleButtonVisible;

                Invalidate();
            }
        }

        /// <summary>
        /// 刷新各按钮的可见性、边界以及数值范围
        /// </summary>
        public void Refresh()
        {
            // Unlike UpdateLayout, this also resets the side-button visibility from the theme
            // before laying out.
            WLScrollMiddleButton.Visible = IsMiddleButtonVisible;
            WLLeftUpButton.Visible = isSideBtnSupported;
            WLRightDownButton.Visible = isSideBtnSupported;

            WLLeftUpButton.Bounds = GetStartSideButtonBoundary();
            WLRightDownButton.Bounds = GetEndSideButtonBoundary();
            WLScrollMiddleButton.Bounds = GetMiddleButtonRange();

            RecalculateScrollBar();
        }
        
        public void RefreshNew()
        {
            // Simply calls Refresh.
            Refresh();
        }

        /// <summary>
        /// 重新布置各按钮的边界
        /// </summary>
        private void UpdateLayout()
        {
            // Side-button visibility is not touched here; ApplyThemeToButtons and Refresh set it.
            WLScrollMiddleButton.Visible = IsMiddleButtonVisible;
            WLLeftUpButton.Bounds = GetStartSideButtonBoundary();
            WLRightDownButton.Bounds = GetEndSideButtonBoundary();
            WLScrollMiddleButton.Bounds = GetMiddleButtonRange();

            // The mapping is rebuilt after the bounds are set, and it re-positions the thumb from
            // Value. If the counts are unchanged, it still re-anchors the thumb to the moved
            // track.
            RecalculateScrollBar();
        }

        /// <summary>
        /// 应用主题并重新布局
        /// </summary>
        private void ApplyTheme()
        {
            // The buttons get the theme first, because the layout that follows reads theme lengths
            // and the buttons' visibility.
            ApplyThemeToButtons();

            UpdateLayout();

            Invalidate();
        }

        /// <summary>
        /// 将主题中的设置应用到各个按钮
        /// </summary>
        private void ApplyThemeToButtons()
        {
            // Both side buttons share one theme and one arrow path; only their rotation, set in
            // CreateButtons, tells them apart.
            WLLeftUpButton.SetNewTheme(XTheme.SideButtonTheme);
            WLRightDownButton.SetNewTheme(XTheme.SideButtonTheme);
            WLScrollMiddleButton.SetNewTheme(XTheme.MdlButtonTheme);

            WLLeftUpButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            WLRightDownButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            WLLeftUpButton.ForePathSize = XTheme.SideButtonForePathSize;
            WLRightDownButton.ForePathSize = XTheme.SideButtonForePathSize;
            WLLeftUpButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            WLRightDownButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;

            WLLeftUpButton.BorderType = WLRightDownButton.BorderType = XTheme.SideButtonBorderType;
            // Hidden side buttons also drop out of TrackLength and SlideRangeStartPointIndex,
            // which read the same ShowSideButtons flag.
            WLLeftUpButton.Visible = WLRightDownButton.Visible = XTheme.ShowSideButtons;
        }

        /// <summary>
        /// 先将所有按钮恢复为常规状态，再把鼠标所在按钮设为给定状态
        /// </summary>
        /// <param name="p">鼠标位置</param>
        /// <param name="state">要设置的状态</param>
        private void SetButtonStateAt(Point p, SkinButtonState state)
        {
            // Every button is reset first, so at most one button ends up in the given state.
            WLLeftUpButton.State = SkinButtonState.Normal;
            WLRightDownButton.State = SkinButtonState.Normal;
            WLScrollMiddleButton.State = SkinButtonState.Normal;

            switch (HitTest(p))
            {
                case HitTestPart.StartButton:
                    WLLeftUpButton.State = state;
                    break;
                case HitTestPart.EndButton:
                    WLRightDownButton.State = state;
                    break;
                case HitTestPart.MiddleButton:
                    WLScrollMiddleButton.State = state;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 依据给定的量移动中间按钮，并由新位置更新Value
        /// </summary>
        /// <param name="amount">需要改变的量</param>
        private void MoveMiddleButtonBy(int amount)
        {
            int offset;
            int valueIndex;

            // The setter clamps the new position to the slide range, so large drag deltas stop at
            // either end.
            MiddleButtonCurrentPositionDot += amount;

            // The position is turned into an offset from the start of the slide range before
            // mapping. For example, a position of 60 with a start of 18 gives point index 42, and
            // Value becomes Minimum plus the mapped value index.
            offset = MiddleButtonCurrentPositionDot - SlideRangeStartPointIndex;
            CPVPresenter.GetExactValueIndexFromPointIndex(offset, out valueIndex);

            Value = Minimum + valueIndex;
        }

        /// <summary>
        /// 在中间按钮上绘制三道双色的握持线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MiddleButtonPaint(object sender, PaintEventArgs e)
        {
            Pen pen1, pen2;
            Rectangle rect;
            int lineHeight;
            int i, posY, posX, posY2, posX2;

            // The grip lines are drawn only when the theme asks for them.
            if (XTheme.DrawLinesInMiddleButton == false)
            {
                return;
            }

            // Three pairs of lines spaced 3 px apart cover offsets 0 to 7, which is 8 px in all.
            lineHeight = 8;
            // Thumbs too short to fit the 8 px grip plus the margins at both ends get no lines.
            if (MiddleButtonLength < lineHeight + XTheme.MiddleBtnLineOutterSpace1 * 2)
            {
                return;
            }

            pen1 = new Pen(XTheme.MiddleButtonLine1Color);
            pen2 = new Pen(XTheme.MiddleButtonLine2Color);
            // The clip rectangle of the button's paint event is used as the area to center the
            // grip in.
            rect = e.ClipRectangle;

            if (BarOrientation == Orientation.Vertical)
            {
                posX = rect.Left + XTheme.MiddleBtnLineOutterSpace2;
                // The -1 is needed because Right is exclusive and DrawLine includes its end point.
                posX2 = rect.Right - XTheme.MiddleBtnLineOutterSpace2 - 1;
                // Centers the grip along the thumb; for a thumb 41 px long this is (41 - 8) / 2 =
                // 16 px from the top.
                posY = rect.Top + (rect.Height - lineHeight) / 2;

                for (i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, posX, posY, posX2, posY);
                    e.Graphics.DrawLine(pen2, posX, posY + 1, posX2, posY + 1);
                    posY += 3;
                }
            }
            else
            {
                // Horizontal bars get vertical lines, centered along the width the same way.
                posX = rect.Left + (rect.Width - lineHeight) / 2;
                posY = rect.Top + XTheme.MiddleBtnLineOutterSpace2;
                posY2 = rect.Bottom - XTheme.MiddleBtnLineOutterSpace2 - 1;

                for (i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, posX, posY, posX, posY2);
                    e.Graphics.DrawLine(pen2, posX + 1, posY, posX + 1, posY2);
                    posX += 3;
                }
            }

            // The pens are created on every paint and disposed here.
            pen1.Dispose();
            pen2.Dispose();
        }

        /// <summary>
        /// 创建新的滚动条。
        /// </summary>
        /// <param name="owner">宿主容器。</param>
        public WLScrollBar(Control owner)
            : this(owner, Orientation.Vertical)
        {
        }

        #region Methods

        /// <summary>
        /// Initializes and sets up each control.
        /// 创建并设置滚动条的三个按钮。
        /// </summary>
        private void CreateButtons()
        {
            // All three buttons live on the same Owner and are added to WLControls, so they are
            // positioned in the owner's coordinates, like every rectangle here.
            WLLeftUpButton = new WLButton(Owner);
            WLRightDownButton = new WLButton(Owner);
            WLScrollMiddleButton = new WLButton(Owner);

            WLScrollMiddleButton.PressedLeaveDrawAsPressed = true;
            WLLeftUpButton.PressedLeaveDrawAsPressed = true;
            WLRightDownButton.PressedLeaveDrawAsPressed = true;

            WLControls.Add(WLLeftUpButton);
            WLControls.Add(WLRightDownButton);
            WLControls.Add(WLScrollMiddleButton);

            // The arrow rotations depend on BarOrientation, so the orientation must be set before
            // this runs.
            WLLeftUpButton.RotateDirection = GetStartButtonRotateDirection();
            WLRightDownButton.RotateDirection = GetEndButtonRotateDirection();

            // This reads XTheme; on first use that creates the default theme and runs ApplyTheme,
            // which needs all three buttons already assigned above.
            ApplyThemeToButtons();

            // The grip is drawn on top of the thumb's own paint through this handler.
            WLScrollMiddleButton.Paint += new PaintEventHandler(MiddleButtonPaint);
        }

        /// <summary>
        /// Gets a value from either the Height or Width property depending on the OrientationKind.
        /// 根据滚动条的方向获取它的高度或者宽度。
        /// </summary>
        /// <returns></returns>
        private int GetBarLength()
        {
            // The length along the scrolling axis, which every track calculation starts from.
            if (BarOrientation == Orientation.Vertical)
            {
                return CtlSize.Height;
            }

            return CtlSize.Width;
        }

        /// <summary>
        /// Gets the start point index of the sliding area. As in min, not the value we have in mind.
        /// <para>返回中间按钮滑动范围的起始点；它指示了最小位置，并非滚动条上的值。</para>
        /// </summary>
        /// <returns></returns>
        private int SlideRangeStartPointIndex
        {
            get
            {
                // Hidden side buttons take up no length, so the slide range starts right after the
                // padding and the outer space.
                int sideBtnLength = isSideBtnSupported ? XTheme.SideButtonLength : 0;

                int pointer = BarOrientation == Orientation.Horizontal ? CtlLeft : CtlTop;

                // An absolute coordinate; with CtlTop 0, padding 1, side buttons 16 and outer
                // space 1, it is 18.
                return pointer + XTheme.InnerPaddingWidth + sideBtnLength + XTheme.MiddleButtonOutterSpace1;
            }
        }

        /// <summary>
        /// 返回左侧或上侧按钮的边界
        /// </summary>
        /// <returns></returns>
        private Rectangle GetStartSideButtonBoundary()
        {
            int width = 0;
            int height = 0;

            if (isSideBtnSupported)
            {
                // When the bar is too short for two full side buttons, each gets half the room.
                // For example, a bar 20 long with padding 1 gives room 18 and buttons 9 px long.
                int room = Math.Max(0, GetBarLength() - XTheme.InnerPaddingWidth * 2);
                int length = room < XTheme.SideButtonLength * 2 ? room / 2 : XTheme.SideButtonLength;

                if (BarOrientation == Orientation.Vertical)
                {
                    width = CtlSize.Width - XTheme.InnerPaddingWidth * 2;
                    height = length;
                }
                else
                {
                    width = length;
                    height = CtlSize.Height - XTheme.InnerPaddingWidth * 2;
                }
            }

            // Without side buttons this is a zero-size rectangle. Contains never matches it, so
            // HitTest falls through to the later parts.
            return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, CtlTop + XTheme.InnerPaddingWidth, width, height);
        }

        /// <summary>
        /// 返回右侧或下侧按钮的边界
        /// </summary>
        /// <returns></returns>
        private Rectangle GetEndSideButtonBoundary()
        {
            // The end button copies the start button's size and is placed against the far edge
            // inside the padding.
            Rectangle start = GetStartSideButtonBoundary();

            if (BarOrientation == Orientation.Vertical)
            {
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, Bounds.Bottom - XTheme.InnerPaddingWidth - start.Height, start.Width, start.Height);
            }

            return new Rectangle(Bounds.Right - XTheme.InnerPaddingWidth - start.Width, CtlTop + XTheme.InnerPaddingWidth, start.Width, start.Height);
        }

        /// <summary>
        /// 获取当前滚动条的中间按钮的边界范围
        /// </summary>
        /// <returns></returns>
        private Rectangle GetMiddleButtonRange()
        {
            if (BarOrientation == Orientation.Vertical)
            {
                // Across the bar the thumb is inset by the padding and MiddleButtonOutterSpace2 on
                // both sides; along it, the thumb starts at the stored position with
                // MiddleButtonLength.
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2, MiddleButtonCurrentPositionDot, CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2, MiddleButtonLength);
            }

            return new Rectangle(MiddleButtonCurrentPositionDot, CtlTop + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2, MiddleButtonLength, CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2);
        }

        /// <summary>
        /// 获取中间按钮之前（上方或左方）的空白区域
        /// </summary>
        /// <returns></returns>
        private Rectangle GetBeforeMiddleBlockRange()
        {
            if (BarOrientation == Orientation.Vertical)
            {
                // Runs from the start of the slide range to the thumb's leading edge, so it has
                // zero length, and is never hit, while the thumb sits at the start.
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, SlideRangeStartPointIndex, CtlSize.Width - XTheme.InnerPaddingWidth * 2, MiddleButtonCurrentPositionDot - SlideRangeStartPointIndex);
            }

            return new Rectangle(SlideRangeStartPointIndex, CtlTop + XTheme.InnerPaddingWidth, MiddleButtonCurrentPositionDot - SlideRangeStartPointIndex, CtlSize.Height - XTheme.InnerPaddingWidth * 2);
        }

        /// <summary>
        /// 获取中间按钮之后（下方或右方）的空白区域
        /// </summary>
        /// <returns></returns>
        private Rectangle GetAfterMiddleBlockRange()
        {
            Rectangle middle = GetMiddleButtonRange();
            Rectangle end = GetEndSideButtonBoundary();

            if (BarOrientation == Orientation.Vertical)
            {
                // Runs from the thumb's end to the end side button, less the outer space kept
                // before that button.
                int height = end.Top - middle.Bottom - XTheme.MiddleButtonOutterSpace1;
                if (!isSideBtnSupported)
                {
                    height += XTheme.SideButtonLength;
                }

                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, middle.Bottom, CtlSize.Width - XTheme.InnerPaddingWidth * 2, height);
            }

            int width = end.Left - middle.Right - XTheme.MiddleButtonOutterSpace1;
            if (!isSideBtnSupported)
            {
                width += XTheme.SideButtonLength;
            }

            return new Rectangle(middle.Right, CtlTop + XTheme.InnerPaddingWidth, width, CtlSize.Height - XTheme.InnerPaddingWidth * 2);
        }
        
        /// <summary>
        /// Gets a forepath rotation direction according to the orientation, using in the end side button.
        /// </summary>
        /// <returns></returns>
        private ForePathRatoteDirection GetEndButtonRotateDirection() {
            // Vertical bars point the end arrow down and horizontal bars point it right.
            return BarOrientation == Orientation.Vertical ? ForePathRatoteDirection.Down : ForePathRatoteDirection.Right;
        }

        /// <summary>
        /// Gets a forepath rotation direction according to the orientation, using in the start side button.
        /// </summary>
        /// <returns></returns>
        private ForePathRatoteDirection GetStartButtonRotateDirection() {
            // Vertical bars point the start arrow up and horizontal bars point it left.
            return BarOrientation == Orientation.Vertical ? ForePathRatoteDirection.Up : ForePathRatoteDirection.Left;
        }

        /// <summary>
        /// Gets the boundary for the line which between the bothsides buttons.
        /// 获取两头按钮之间附加中线的绘制边界；不显示两侧按钮时为空
        /// </summary>
        /// <returns></returns>
        private Rectangle GetExtraMiddleLineBoundary()
        {
            if (!isSideBtnSupported)
            {
                return Rectangle.Empty;
            }

            if (BarOrientation == Orientation.Vertical)
            {
                // Centered across the bar, with ExtraMiddleLineLength as its thickness.
                int x = CtlLeft + (CtlSize.Width - XTheme.ExtraMiddleLineLength) / 2;
                // Runs from the middle of the start button to the middle of the end button. For a
                // bar 200 long with padding 1 and side buttons 16, it starts 9 px in and is 182
                // long, ending 9 px from the far edge.
                int y = CtlTop + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                int height = CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;

                return new Rectangle(x, y, XTheme.ExtraMiddleLineLength, height);
            }
            else
            {
                // The horizontal case swaps the axes of the same calculation.
                int x = CtlLeft + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2;
                int y = CtlTop + (CtlSize.Height - XTheme.ExtraMiddleLineLength) / 2;
                int width = CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength;

                return new Rectangle(x, y, width, XTheme.ExtraMiddleLineLength);
            }
        }

        /// <summary>
        /// 按照给定的坐标确定鼠标所在的滚动条部位。
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private HitTestPart HitTest(Point p)
        {
            // Side buttons are tested first, so they win where rectangles touch.
            if (GetStartSideButtonBoundary().Contains(p))
            {
                return HitTestPart.StartButton;
            }

            if (GetEndSideButtonBoundary().Contains(p))
            {
                return HitTestPart.EndButton;
            }

            // A hidden thumb is never hit. Because the blocks end and begin at its edges, a point
            // over a hidden thumb usually returns None.
            if (GetMiddleButtonRange().Contains(p) && IsMiddleButtonVisible)
            {
                return HitTestPart.MiddleButton;
            }

            if (GetBeforeMiddleBlockRange().Contains(p))
            {
                return HitTestPart.BeforeMiddleBlock;
            }

            if (GetAfterMiddleBlockRange().Contains(p))
            {
                return HitTestPart.AfterMiddleBlock;
            }

            return HitTestPart.None;
        }

        /// <summary>
        /// 处理鼠标按下：按在中间按钮上时开始拖动，否则滚动一次并启动自动滚动。
        /// </summary>
        /// <param name="coor">表述鼠标的坐标</param>
        private void HandleMouseDown(Point coor)
        {
            // A thumb press records where the drag starts; any other part except None scrolls at
            // once and starts auto-repeat.
            HitTestPart part = HitTest(coor);

            if (part == HitTestPart.MiddleButton)
            {
                IsMouseDownTargeted = true;
                DragPoint = coor;
                return;
            }

            if (part == HitTestPart.None)
            {
                return;
            }

            IsAutoScrollPressed = true;
            MouseDownHot = part;
            LastMousePoint = coor;
            // Scrolls once right away, so a single click moves Value even if it is released before
            // the first timer tick.
            ScrollByPart(part);
            autoScrollTimer.Enabled = true;
        }

        /// <summary>
        /// 依据被点击的部位改变Value。
        /// </summary>
        /// <param name="part">操作目标。</param>
        private void ScrollByPart(HitTestPart part)
        {
            // MiddleButton and None leave the offset at 0, so no ValueAdd call and no event
            // follow.
            int offset = 0;

            switch (part)
            {
                case HitTestPart.StartButton:
                    offset = -SmallChange;
                    break;
                case HitTestPart.EndButton:
                    offset = SmallChange;
                    break;
                case HitTestPart.BeforeMiddleBlock:
                    offset = -LargeChange;
                    break;
                case HitTestPart.AfterMiddleBlock:
                    offset = LargeChange;
                    break;
                default:
                    break;
            }

            if (offset != 0)
            {
                ValueAdd(offset);
            }
        }

        /// <summary>
        /// 记录鼠标的最新位置
        /// </summary>
        /// <param name="p"></param>
        private void UpdateLastMousePoint(Point p)
        {
            LastMousePoint = p;
        }

        /// <summary>
        /// 使中间按钮跟随鼠标拖动的位置而进行位置上的移动
        /// </summary>
        /// <param name="mousePos">鼠标拖动到的坐标</param>
        private void UpdateMiddleButtonPos(Point mousePos)
        {
            int coordinate;
            int lastCoordinate;

            if (BarOrientation == Orientation.Vertical)
            {
                coordinate = mousePos.Y;
                lastCoordinate = DragPoint.Y;
            }
            else
            {
                coordinate = mousePos.X;
                lastCoordinate = DragPoint.X;
            }

            // Mouse positions outside the span from the slide start to the end of the track are
            // ignored. DragPoint is then not updated, so when the pointer returns, the whole delta
            // is applied in one step and clamped by the position setter.
            if (coordinate < SlideRangeStartPointIndex || coordinate > MiddleButtonMaxPositionDot + MiddleButtonLength)
            {
                return;
            }

            // The thumb moves by the pointer's change since the last accepted move, not to the
            // pointer's absolute position.
            int offset = coordinate - lastCoordinate;
            if (offset != 0)
            {
                MoveMiddleButtonBy(offset);
            }

            DragPoint = mousePos;
        }

        /// <summary>
        /// 自动滚动计时器的处理：鼠标仍在按下的部位上时继续滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AutoScrollTimerTick(object sender, EventArgs e)
        {
            // Any tick after the 400 ms start switches to 50 ms repeats until the button is
            // released.
            if (autoScrollTimer.Interval != 50)
            {
                autoScrollTimer.Interval = 50;
            }

            // Repeats only while the last pointer position still hits the pressed part. So a press
            // on the empty track stops once the thumb passes under the pointer, and leaving a side
            // button pauses the repeat.
            if (MouseDownHot == HitTest(LastMousePoint))
            {
                ScrollByPart(MouseDownHot);
            }
        }

        /// <summary>
        /// 依据值的范围和可停靠点数重新计算滚动条
        /// </summary>
        private void RecalculateScrollBar()
        {
            // The mapping object is not there yet during early layout calls, so nothing is
            // computed then.
            if (CPVPresenter == null)
            {
                return;
            }

            // Both ends are counted, so a range of 0..100 gives 101 values.
            int valueCount = Maximum - Minimum + 1;
            int pointCount = LengthofPosRange;

            // If neither count has changed, the mapping is left as it is. Frequent size and
            // location events then cost no recalculation, but the thumb still follows a track
            // that has moved, since its position is an absolute coordinate.
            if (valueCount == CPVPresenter.ValueCount && pointCount == CPVPresenter.PointCount)
            {
                MiddleButtonUpdateBasedonValue();
                return;
            }

            // The mapping is rebuilt first, so the thumb is placed from Value by the new ratio.
            CPVPresenter.SetPointAndValueCount(pointCount, valueCount);
            MiddleButtonUpdateBasedonValue();
            Invalidate();
        }

        /// <summary>
        /// 依据当前值更新中间按钮的位置
        /// </summary>
        private void MiddleButtonUpdateBasedonValue()
        {
            int nowDotStart;
            int nowDotEnd;
            int startPoint = SlideRangeStartPointIndex;

            // The presenter returns the span of point indices for the current value index,
            // relative to the slide start, and both ends are shifted into absolute coordinates.
            CPVPresenter.GetPointIndexFromValueIndex(Value - Minimum, out nowDotStart, out nowDotEnd);
            nowDotStart += startPoint;
            nowDotEnd += startPoint;

            // A thumb already inside the value's span is left where it is, so dragging within one
            // value's pixels does not snap it back.
            if (MiddleButtonCurrentPositionDot >= nowDotStart && MiddleButtonCurrentPositionDot <= nowDotEnd)
            {
                return;
            }

            // Otherwise the thumb snaps to the span's start, or to its end at Maximum, so the
            // thumb reaches the very end of the track at the top value.
            MiddleButtonCurrentPositionDot = Value == Maximum ? nowDotEnd : nowDotStart;

            Invalidate();
        }

        /// <summary>
        /// 判断是否有足够的空间显示中间按钮
        /// </summary>
        /// <returns></returns>
        private bool CanShowMiddleButton()
        {
            // This is the same length as TrackLength. The limit of 10 matches the 10 px
            // minimum thumb length.
            int btnTot = GetBarLength() - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace1 * 2;

            if (isSideBtnSupported)
            {
                btnTot -= XTheme.SideButtonLength * 2;
            }

            // Strictly greater than 10, so a track of exactly 10 px hides the thumb.
            return btnTot > 10;
        }
        #endregion
    }
}
