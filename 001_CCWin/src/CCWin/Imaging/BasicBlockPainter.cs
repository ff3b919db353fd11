/*
 * Fills or outlines a rounded rectangle or an ellipse with a solid or linear-gradient brush.
 * Outlines are built through GraphicsPathHelper.CreatePath and drawn with anti-aliasing, and
 * NewSmoothModeGraphics restores the smoothing mode afterwards. The public fill methods create a
 * brush and pass it to FillBlock, which disposes only its own path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;

namespace CCWin.Imaging
{
    /// <summary>
    /// 矩形（可带圆角）或椭圆色块的填充与描边
    /// </summary>
    public static class BasicBlockPainter
    {
        public static void RenderFlatBackground(Graphics g, Rectangle rect, Color backColor, ButtonBorderType borderType, int radius, RoundStyle roundType)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                FillBlock(g, rect, brush, borderType, radius, roundType);
            }
        }

        public static void RenderBorder(Graphics g, Rectangle rect, Color borderColor, ButtonBorderType borderType, int radius, RoundStyle roundType)
        {
            // Shrinking by one pixel keeps the pen's right and bottom strokes inside rect, because
            // a one-pixel line drawn on Right or Bottom would fall outside it. CreatePath is
            // therefore called without its own correction.
            rect.Width--;
            rect.Height--;
            using (new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
            using (Pen pen = new Pen(borderColor))
            {
                if (borderType == ButtonBorderType.Ellipse)
                {
                    g.DrawEllipse(pen, rect);
                }
                else
                {
                    using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundType, false))
                    {
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        public static void RenderLinearGradientBackground(Graphics g, Rectangle rect, Color color1, Color color2, float angle, int radius, RoundStyle roundType)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, angle))
            {
                // The gradient fill always uses the rectangle shape, so it never draws an ellipse.
                FillBlock(g, rect, brush, ButtonBorderType.Rectangle, radius, roundType);
            }
        }

        private static void FillBlock(Graphics g, Rectangle rect, Brush brush, ButtonBorderType borderType, int radius, RoundStyle roundType)
        {
            using (new NewSmoothModeGraphics(g, SmoothingMode.AntiAlias))
            {
                if (borderType == ButtonBorderType.Ellipse)
                {
                    g.FillEllipse(brush, rect);
                    // Returning inside the using block still disposes NewSmoothModeGraphics, so
                    // the smoothing mode is restored on this path too.
                    return;
                }
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, roundType, false))
                {
                    g.FillPath(brush, path);
                }
            }
        }
    }
}
