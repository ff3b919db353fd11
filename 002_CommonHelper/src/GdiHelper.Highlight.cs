using System;
using System.Drawing;

namespace CommonHelper
{
    public static partial class GdiHelper
    {
        /// <summary>
        /// 焦点框的边框厚度（象素）
        /// </summary>
        private const int FrameThickness = 3;

        /// <summary>
        /// 创建高亮画刷：白色实心画刷，PATINVERT 时把屏幕反色
        /// </summary>
        private static IntPtr CreateHighlightBrush()
        {
            return WinAPI.CreateSolidBrush(ColorTranslator.ToWin32(Color.White));
        }
    }
}
