/*
 * Scoped setter: the constructor saves the Graphics interpolation mode and switches to
 * high-quality bicubic, and Dispose puts the saved mode back. It is meant to be used in a using
 * block.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 在 using 块内使用高质量插值绘图，结束时恢复原值
    /// </summary>
    public class InterpolationModeGraphics : IDisposable
    {
        private readonly Graphics _graphics;
        private readonly InterpolationMode _oldMode;

        public InterpolationModeGraphics(Graphics graphics)
        {
            _graphics = graphics;
            _oldMode = graphics.InterpolationMode;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        }

        public void Dispose()
        {
            _graphics.InterpolationMode = _oldMode;
        }
    }
}
