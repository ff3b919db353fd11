/*
 * Draws one frame of a horizontal strip image into a target rectangle as a nine-slice: the corners
 * keep their pixel size while the edges and the center stretch.
 */
using System.Drawing;

namespace CCWin
{
    /// <summary>
    /// 九宫格绘图：四角原样画出，四边与中间拉伸
    /// </summary>
    public static class ImageDrawRect
    {
        /// <summary>
        /// 把横向排列的 totalIndex 帧图片中第 index 帧（从 1 起）按九宫格画进 r。
        /// lr 的 Left/Top/Right/Bottom 是四边不拉伸的宽度。
        /// </summary>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle lr, int index, int totalIndex)
        {
            if (img == null || totalIndex < 1)
            {
                return;
            }
            // Frame width uses integer division, so a 150-pixel strip with totalIndex 3 gives
            // frames 50 wide, and index 2 starts at x 50.
            int width = img.Width / totalIndex;
            Rectangle src = new Rectangle(width * (index - 1), 0, width, img.Height);
            // The insets are read from lr's edge properties, so Right is lr.X plus lr.Width:
            // Rectangle(4, 4, 4, 4) yields left 4, top 4, right 8 and bottom 8.
            int left = lr.Left, top = lr.Top, right = lr.Right, bottom = lr.Bottom;
            int[] sx = { src.X, src.X + left, src.Right - right, src.Right };
            int[] sy = { src.Y, src.Y + top, src.Bottom - bottom, src.Bottom };
            int[] dx = { r.X, r.X + left, r.Right - right, r.Right };
            int[] dy = { r.Y, r.Y + top, r.Bottom - bottom, r.Bottom };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Rectangle dest = Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]);
                    Rectangle part = Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]);
                    // Cells with no area are skipped, such as the middle column when r is narrower
                    // than left plus right.
                    if (dest.Width > 0 && dest.Height > 0 && part.Width > 0 && part.Height > 0)
                    {
                        g.DrawImage(img, dest, part, GraphicsUnit.Pixel);
                    }
                }
            }
        }
    }
}
