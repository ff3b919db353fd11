using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 按钮前景图形（如箭头）的朝向；前景图形按朝上绘制，再依此旋转。
    /// </summary>
    public enum ForePathRatoteDirection
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }

    /// <summary>
    /// 按钮前景图形的绘制方式
    /// </summary>
    public enum ForePathRenderMode
    {
        /// <summary>
        /// 填充
        /// </summary>
        Fill = 0,
        /// <summary>
        /// 描边
        /// </summary>
        Draw = 1
    }

    /// <summary>
    /// 返回在给定区域内、朝上的按钮前景图形
    /// </summary>
    public delegate GraphicsPath ButtonForePathGetter(Rectangle rect);
}
