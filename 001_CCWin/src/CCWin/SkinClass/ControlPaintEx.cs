/*
 * Paints control backgrounds: a glass highlight handed to GlassPainter, and a background image
 * drawn over a color fill in one of the ImageLayout modes.
 */
using System.Drawing;
using System.Windows.Forms;
using CCWin.Imaging;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 控件绘制的补充方法
    /// </summary>
    public static class ControlPaintEx
    {
        /// <summary>
        /// 在矩形内画一个椭圆形的白色玻璃光晕，中心 alphaCenter，边缘 alphaSurround
        /// </summary>
        public static void DrawGlass(Graphics g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            // The float rectangle is rounded to whole pixels, and the call always passes
            // GlassPosition.Fill and white.
            GlassPainter.RenderEllipseGlass(g, Rectangle.Round(glassRect), GlassPosition.Fill, 0.5f, Color.White, alphaCenter, alphaSurround);
        }

        /// <summary>
        /// 先用背景色填充 clipRect，再按布局把背景图画进 bounds
        /// </summary>
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                // The fill covers clipRect, not bounds, so the visible area is painted even when
                // there is no image or the image does not cover it.
                g.FillRectangle(brush, clipRect);
            }
            if (backgroundImage == null)
            {
                return;
            }
            Size size = backgroundImage.Size;
            switch (backgroundImageLayout)
            {
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(backgroundImage, System.Drawing.Drawing2D.WrapMode.Tile))
                    {
                        // Translating the brush anchors the tiles at the top-left of bounds
                        // instead of the Graphics origin. Only the overlap of bounds and clipRect
                        // is filled.
                        brush.TranslateTransform(bounds.X, bounds.Y);
                        g.FillRectangle(brush, Rectangle.Intersect(bounds, clipRect));
                    }
                    return;
                case ImageLayout.Center:
                    // An image larger than bounds gets a negative offset and overflows evenly on
                    // both sides.
                    g.DrawImage(backgroundImage, new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
                    return;
                case ImageLayout.Stretch:
                    g.DrawImage(backgroundImage, bounds);
                    return;
                case ImageLayout.Zoom:
                    // Taking the smaller ratio keeps the aspect ratio: a 100x100 image in 200x100
                    // bounds gets scale 1 and is drawn 100x100 at bounds.X + 50.
                    float scale = System.Math.Min((float)bounds.Width / size.Width, (float)bounds.Height / size.Height);
                    int w = (int)(size.Width * scale);
                    int h = (int)(size.Height * scale);
                    g.DrawImage(backgroundImage, new Rectangle(bounds.X + (bounds.Width - w) / 2, bounds.Y + (bounds.Height - h) / 2, w, h));
                    return;
                default:
                    g.DrawImage(backgroundImage, new Rectangle(bounds.Location, size));
                    return;
            }
        }
    }
}
