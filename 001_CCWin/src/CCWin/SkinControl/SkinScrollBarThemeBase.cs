using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 滚动条的主题：尺寸、颜色以及两侧按钮和中间按钮的按钮主题
    /// </summary>
    public class SkinScrollBarThemeBase
    {
        public SkinScrollBarThemeBase()
        {
            ShowSideButtons = true;
            DrawBackground = true;
            DrawExtraMiddleLine = false;
            DrawBorder = false;
            DrawLinesInMiddleButton = true;

            SideButtonLength = 16;
            InnerPaddingWidth = 0;
            MiddleButtonOutterSpace1 = 1;
            MiddleButtonOutterSpace2 = 1;
            ExtraMiddleLineLength = 3;
            BackgroundRadius = 0;
            MiddleBtnLineOutterSpace1 = 4;
            MiddleBtnLineOutterSpace2 = 4;

            ExtraMiddleLineColor = Color.FromArgb(200, 200, 200);
            BackColor = Color.FromArgb(240, 240, 240);
            BorderColor = Color.FromArgb(178, 183, 189);
            MiddleButtonLine1Color = Color.FromArgb(140, 146, 153);
            MiddleButtonLine2Color = Color.FromArgb(250, 250, 250);

            SideButtonTheme = new SkinButtonThemeBase();
            SideButtonTheme.RoundedStyle = RoundStyle.None;
            MdlButtonTheme = new SkinButtonThemeBase();

            SideButtonForePathGetter = new ButtonForePathGetter(CreateArrowPath);
            SideButtonForePathSize = new Size(7, 4);
            HowSideButtonForePathDraw = ForePathRenderMode.Fill;
            SideButtonBorderType = ButtonBorderType.Rectangle;
        }

        /// <summary>是否显示两侧按钮</summary>
        public bool ShowSideButtons { get; set; }
        /// <summary>是否绘制背景</summary>
        public bool DrawBackground { get; set; }
        /// <summary>是否绘制两侧按钮之间的附加中线</summary>
        public bool DrawExtraMiddleLine { get; set; }
        /// <summary>是否绘制边框</summary>
        public bool DrawBorder { get; set; }
        /// <summary>是否在中间按钮上绘制握持线</summary>
        public bool DrawLinesInMiddleButton { get; set; }

        /// <summary>两侧按钮的长度</summary>
        public int SideButtonLength { get; set; }
        /// <summary>内边距</summary>
        public int InnerPaddingWidth { get; set; }
        /// <summary>中间按钮在滚动方向上的外侧间距</summary>
        public int MiddleButtonOutterSpace1 { get; set; }
        /// <summary>中间按钮在横向上的外侧间距</summary>
        public int MiddleButtonOutterSpace2 { get; set; }
        /// <summary>附加中线的粗细</summary>
        public int ExtraMiddleLineLength { get; set; }
        /// <summary>背景圆角大小</summary>
        public int BackgroundRadius { get; set; }
        /// <summary>握持线在滚动方向上留出的间距</summary>
        public int MiddleBtnLineOutterSpace1 { get; set; }
        /// <summary>握持线在横向上留出的间距</summary>
        public int MiddleBtnLineOutterSpace2 { get; set; }

        public Color ExtraMiddleLineColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color MiddleButtonLine1Color { get; set; }
        public Color MiddleButtonLine2Color { get; set; }

        /// <summary>两侧按钮的主题</summary>
        public SkinButtonThemeBase SideButtonTheme { get; set; }
        /// <summary>中间按钮的主题</summary>
        public SkinButtonThemeBase MdlButtonTheme { get; set; }

        /// <summary>两侧按钮的前景图形（朝上）</summary>
        public ButtonForePathGetter SideButtonForePathGetter { get; set; }
        /// <summary>两侧按钮前景图形的大小</summary>
        public Size SideButtonForePathSize { get; set; }
        /// <summary>两侧按钮前景图形的绘制方式</summary>
        public ForePathRenderMode HowSideButtonForePathDraw { get; set; }
        /// <summary>两侧按钮的外形</summary>
        public ButtonBorderType SideButtonBorderType { get; set; }

        /// <summary>
        /// 朝上的三角箭头，充满给定区域
        /// </summary>
        private static GraphicsPath CreateArrowPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new PointF[]
            {
                new PointF(rect.Left, rect.Bottom),
                new PointF(rect.Right, rect.Bottom),
                new PointF(rect.Left + rect.Width / 2f, rect.Top)
            });
            return path;
        }
    }
}
