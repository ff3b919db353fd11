using System;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 列表、树这类窗口的图片滚动条（见 ScrollBarHelper）。每个方向一张滑道、一张箭头图
    /// （两帧横排：起端、末端）和一张滑块；fader 在按住滑块时盖在滑块上。
    /// </summary>
    public class cTreeView : ScrollBarHelper
    {
        public cTreeView(IntPtr hwnd, Bitmap horzShaft, Bitmap horzArrow, Bitmap horzThumb,
            Bitmap vertShaft, Bitmap vertArrow, Bitmap vertThumb, Bitmap fader)
            : base(hwnd, new Bitmap[] { horzShaft, Frame(horzArrow, 0, 2), Frame(horzArrow, 1, 2), null, horzThumb, null },
                new Bitmap[] { vertShaft, Frame(vertArrow, 0, 2), Frame(vertArrow, 1, 2), null, vertThumb, null }, fader)
        {
        }
    }
}
