/*
 * Decides whether a color reads as dark, and builds control regions either from a rounded
 * rectangle via GraphicsPathHelper or from the opaque pixels of a bitmap. The bitmap route scans
 * pixel rows into one-pixel-high rectangles, and their union becomes the control's Region.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 皮肤公用方法：颜色明暗判断与控件区域
    /// </summary>
    public static class SkinTools
    {
        /// <summary>
        /// 颜色偏暗返回 true（宜用白色文字），偏亮返回 false
        /// </summary>
        public static bool ColorSlantsDarkOrBright(Color c)
        {
            // Uses weighted luminance with weights 0.299, 0.587 and 0.114: pure red scores 76.2,
            // which is below 128, so it counts as dark.
            return c.R * 0.299 + c.G * 0.587 + c.B * 0.114 < 128;
        }

        /// <summary>
        /// 按位图中 Alpha 不小于 alpha 的像素设置控件的区域
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap, int alpha)
        {
            if (control == null || bitmap == null)
            {
                return;
            }
            control.Region = new Region(CalculateControlGraphicsPath(bitmap, alpha));
        }

        /// <summary>
        /// 按圆角矩形设置控件的区域
        /// </summary>
        public static void CreateRegion(Control control, Rectangle bounds, int radius, RoundStyle roundStyle)
        {
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, radius, roundStyle, false))
            {
                control.Region = new Region(path);
            }
        }

        private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap, int alpha)
        {
            GraphicsPath path = new GraphicsPath();
            int width = bitmap.Width;
            int height = bitmap.Height;
            // Cloning to 32bpp ARGB gives a known layout whatever the source format, so each int
            // read below holds alpha in its top byte.
            using (Bitmap argb = bitmap.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format32bppArgb))
            {
                BitmapData data = argb.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                // Stride is measured in bytes and may include row padding, so it is divided by 4
                // to index ints per row.
                int[] pixels = new int[data.Stride / 4 * height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                argb.UnlockBits(data);
                int stride = data.Stride / 4;
                for (int y = 0; y < height; y++)
                {
                    int x = 0;
                    while (x < width)
                    {
                        // Each row alternates between skipping pixels below the threshold and
                        // collecting a run at or above it. An alpha of 0 makes every pixel
                        // qualify, which gives one full-width rectangle per row.
                        while (x < width && ((pixels[y * stride + x] >> 24) & 0xFF) < alpha)
                        {
                            x++;
                        }
                        int start = x;
                        while (x < width && ((pixels[y * stride + x] >> 24) & 0xFF) >= alpha)
                        {
                            x++;
                        }
                        if (x > start)
                        {
                            path.AddRectangle(new Rectangle(start, y, x - start, 1));
                        }
                    }
                }
            }
            return path;
        }
    }
}
