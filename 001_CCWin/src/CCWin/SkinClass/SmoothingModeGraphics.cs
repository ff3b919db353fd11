/*
 * Scoped smoothing-mode switch: the constructor records the current SmoothingMode and applies the
 * requested one, and Dispose restores the recorded value. SmoothingModeGraphics fixes the mode to
 * AntiAlias. Nested scopes work when the inner one is disposed first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 在 using 块内设置 Graphics 的平滑模式，结束时恢复原值
    /// </summary>
    public class NewSmoothModeGraphics : IDisposable
    {
        private readonly Graphics _graphics;
        private readonly SmoothingMode _oldMode;

        public NewSmoothModeGraphics(Graphics graphics, SmoothingMode newMode)
        {
            _graphics = graphics;
            _oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = newMode;
        }

        public void Dispose()
        {
            _graphics.SmoothingMode = _oldMode;
        }
    }

    /// <summary>
    /// 在 using 块内打开抗锯齿，结束时恢复原值
    /// </summary>
    public class SmoothingModeGraphics : NewSmoothModeGraphics
    {
        public SmoothingModeGraphics(Graphics graphics)
            : base(graphics, SmoothingMode.AntiAlias)
        {
        }
    }
}
