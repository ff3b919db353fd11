using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 无窗口按钮：按主题颜色绘制背景和边框，中间绘制可旋转的前景图形（如箭头），
    /// 并随鼠标进入、离开、按下切换状态。
    /// </summary>
    public class WLButton : WLContainerBase
    {
        static readonly object EventPaint = new object();

        SkinButtonThemeBase theme;
        SkinButtonState state;
        bool isDrawBorder = true;

        public WLButton(Control owner)
            : base(owner)
        {
        }

        /// <summary>
        /// 在按钮背景和前景图形绘制之后发生；ClipRectangle 为按钮的边界。
        /// </summary>
        public event PaintEventHandler Paint
        {
            add { Events.AddHandler(EventPaint, value); }
            remove { Events.RemoveHandler(EventPaint, value); }
        }

        /// <summary>
        /// 按钮状态
        /// </summary>
        public SkinButtonState State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    state = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否绘制边框
        /// </summary>
        public bool IsDrawBorder
        {
            get { return isDrawBorder; }
            set { isDrawBorder = value; }
        }

        /// <summary>
        /// 按下后鼠标移出按钮时，是否仍按按下状态绘制
        /// </summary>
        public bool PressedLeaveDrawAsPressed { get; set; }

        /// <summary>
        /// 前景图形的朝向
        /// </summary>
        public ForePathRatoteDirection RotateDirection { get; set; }

        /// <summary>
        /// 前景图形（朝上）
        /// </summary>
        public ButtonForePathGetter ForePathGetter { get; set; }

        /// <summary>
        /// 前景图形的大小（朝上时）
        /// </summary>
        public Size ForePathSize { get; set; }

        /// <summary>
        /// 前景图形的绘制方式
        /// </summary>
        public ForePathRenderMode HowForePathRender { get; set; }

        /// <summary>
        /// 按钮外形
        /// </summary>
        public ButtonBorderType BorderType { get; set; }

        /// <summary>
        /// 设置按钮主题
        /// </summary>
        public void SetNewTheme(SkinButtonThemeBase theme)
        {
            this.theme = theme;
            Invalidate();
        }

        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBackground(g, clipRect);
            if (theme == null)
            {
                return;
            }
            BasicBlockPainter.RenderFlatBackground(g, Bounds, GetBackColor(), BorderType, theme.RoundedRadius, theme.RoundedStyle);
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
            if (ForePathGetter != null && theme != null && ForePathSize.Width > 0 && ForePathSize.Height > 0)
            {
                Rectangle rect = new Rectangle(
                    Bounds.X + (Bounds.Width - ForePathSize.Width) / 2,
                    Bounds.Y + (Bounds.Height - ForePathSize.Height) / 2,
                    ForePathSize.Width, ForePathSize.Height);
                using (GraphicsPath path = ForePathGetter(rect))
                using (new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
                {
                    float angle = RotateDirection == ForePathRatoteDirection.Down ? 180 :
                        RotateDirection == ForePathRatoteDirection.Left ? 270 :
                        RotateDirection == ForePathRatoteDirection.Right ? 90 : 0;
                    if (angle != 0)
                    {
                        using (Matrix matrix = new Matrix())
                        {
                            matrix.RotateAt(angle, new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
                            path.Transform(matrix);
                        }
                    }
                    if (HowForePathRender == ForePathRenderMode.Fill)
                    {
                        using (Brush brush = new SolidBrush(GetForeColor()))
                        {
                            g.FillPath(brush, path);
                        }
                    }
                    else
                    {
                        using (Pen pen = new Pen(GetForeColor()))
                        {
                            g.DrawPath(pen, path);
                        }
                    }
                }
            }
            PaintEventHandler handler = (PaintEventHandler)Events[EventPaint];
            if (handler != null)
            {
                handler(this, new PaintEventArgs(g, Bounds));
            }
        }

        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            if (IsDrawBorder && theme != null)
            {
                BasicBlockPainter.RenderBorder(g, Bounds, GetBorderColor(), BorderType, theme.RoundedRadius, theme.RoundedStyle);
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            State = MouseCaptured ? SkinButtonState.Pressed : SkinButtonState.Hover;
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            State = MouseCaptured && PressedLeaveDrawAsPressed ? SkinButtonState.Pressed : SkinButtonState.Normal;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                State = SkinButtonState.Pressed;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            State = MouseInside ? SkinButtonState.Hover : SkinButtonState.Normal;
        }

        private Color GetBackColor()
        {
            ButtonColorTable t = theme.ColorTable;
            return PickColor(t.BackColorNormal, t.BackColorHover, t.BackColorPressed, t.BackColorDisabled);
        }

        private Color GetBorderColor()
        {
            ButtonColorTable t = theme.ColorTable;
            return PickColor(t.BorderColorNormal, t.BorderColorHover, t.BorderColorPressed, t.BorderColorDisabled);
        }

        private Color GetForeColor()
        {
            ButtonColorTable t = theme.ColorTable;
            return PickColor(t.ForeColorNormal, t.ForeColorHover, t.ForeColorPressed, t.ForeColorDisabled);
        }

        /// <summary>
        /// 按启用状态和按钮状态选取颜色
        /// </summary>
        private Color PickColor(Color normal, Color hover, Color pressed, Color disabled)
        {
            if (!Enabled)
            {
                return disabled;
            }
            switch (state)
            {
                case SkinButtonState.Hover:
                    return hover;
                case SkinButtonState.Pressed:
                    return pressed;
                default:
                    return normal;
            }
        }
    }
}
