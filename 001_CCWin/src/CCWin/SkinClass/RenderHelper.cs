/*
 * Both methods pass their arguments unchanged to ButtonRendering.ButtonPainter and add no checks
 * or conversions, so all behavior, including how channel values are handled, happens there.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ButtonRendering;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 渐变底色的绘制，交给 ButtonRendering.ButtonPainter
    /// </summary>
    public static class RenderHelper
    {
        public static Color GetColor(Color colorBase, int a, int r, int g, int b)
        {
            return ButtonPainter.ClampColorChannels(colorBase, a, r, g, b);
        }

        public static void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            ButtonPainter.PaintGradientBody(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
        }
    }
}
