/*
 * Lightens or darkens a color by blending each RGB channel linearly toward white or black, keeping
 * alpha unchanged.
 */
using System.Drawing;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 颜色的明暗调整
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// 向白色靠近 percent%（0..100）
        /// </summary>
        public static Color GetLighterColor(Color color, int percent)
        {
            return Mix(color, Color.White, percent);
        }

        /// <summary>
        /// 向黑色靠近 percent%（0..100）
        /// </summary>
        public static Color GetDarkerColor(Color color, int percent)
        {
            return Mix(color, Color.Black, percent);
        }

        private static Color Mix(Color color, Color target, int percent)
        {
            // Percent is clamped to 0..100, so every channel stays within 0..255. With integer
            // math, R 100 moved 50% toward white becomes 100 + 155 × 50 / 100 = 177.
            percent = percent < 0 ? 0 : (percent > 100 ? 100 : percent);
            return Color.FromArgb(color.A,
                color.R + (target.R - color.R) * percent / 100,
                color.G + (target.G - color.G) * percent / 100,
                color.B + (target.B - color.B) * percent / 100);
        }
    }
}
