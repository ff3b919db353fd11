/*
 * Holds the default look of a themed button: text padding, corner rounding, per-state colours and
 * a text font. The constructor fills every property, and Dispose releases the font.
 */
using CCWin.SkinClass;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class SkinButtonThemeBase : IDisposable
    {
        public Padding InnerPadding { get; set; }
        public RoundStyle RoundedStyle { get; set; }
        public int RoundedRadius { get; set; }
        public ButtonColorTable ColorTable { get; set; }
        public Font TextFont { get; set; }

        public SkinButtonThemeBase()
        {
            //“主题按钮”边框大小
            InnerPadding = new System.Windows.Forms.Padding(16, 6, 16, 6);
            ///每部分圆角样式
            RoundedStyle = RoundStyle.All;
            RoundedRadius = 4;
            //颜色配置表
            ColorTable = InitColorTable();
            //文本字体
            TextFont = new Font("微软雅黑", 9);
        }

        private ButtonColorTable InitColorTable()
        {
            ButtonColorTable colorTable = new ButtonColorTable();
            //字体颜色
            colorTable.ForeColorNormal = Color.Black;
            colorTable.ForeColorHover = Color.Black;
            colorTable.ForeColorPressed = Color.Black;
            colorTable.ForeColorDisabled = Color.Gray;
            //文本边框
            colorTable.BorderColorNormal = Color.FromArgb(178, 183, 189);
            // Hover and pressed borders reuse the normal border colour, so the border stays the
            // same across these states.
            colorTable.BorderColorHover = colorTable.BorderColorNormal;
            colorTable.BorderColorPressed = colorTable.BorderColorNormal;
            colorTable.BorderColorDisabled = Color.FromArgb(178, 183, 189);
            //背景颜色
            colorTable.BackColorNormal = Color.FromArgb(231, 236, 242);
            // Hover and pressed backgrounds are derived from BackColorNormal, so changing that one
            // colour shifts both, while the disabled background is derived from gray instead.
            colorTable.BackColorHover = ColorHelper.GetLighterColor(colorTable.BackColorNormal, 40);
            colorTable.BackColorPressed = ColorHelper.GetDarkerColor(colorTable.BackColorNormal, 10);
            colorTable.BackColorDisabled = ColorHelper.GetLighterColor(Color.Gray, 90);

            return colorTable;
        }

        public void Dispose()
        {
            // This checks whatever font TextFont holds at this point, including one assigned after
            // construction, and system fonts are left undisposed.
            if (TextFont != null && !TextFont.IsSystemFont)
            {
                TextFont.Dispose();
            }
        }
    }
}
