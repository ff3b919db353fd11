/*
 * Groups the text, border and background colors for the four button states. It holds data only,
 * and any color never assigned stays Color.Empty, the default value of the Color struct.
 */
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 按钮各状态（常规、悬浮、按下、禁用）下的文字、边框和背景颜色
    /// </summary>
    public class ButtonColorTable
    {
        public Color ForeColorNormal { get; set; }
        public Color ForeColorHover { get; set; }
        public Color ForeColorPressed { get; set; }
        public Color ForeColorDisabled { get; set; }

        public Color BorderColorNormal { get; set; }
        public Color BorderColorHover { get; set; }
        public Color BorderColorPressed { get; set; }
        public Color BorderColorDisabled { get; set; }

        public Color BackColorNormal { get; set; }
        public Color BackColorHover { get; set; }
        public Color BackColorPressed { get; set; }
        public Color BackColorDisabled { get; set; }
    }
}
