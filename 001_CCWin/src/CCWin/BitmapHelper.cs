/*
 * Computes the mean color of a bitmap by locking its pixels as 32-bit ARGB, summing each channel
 * over every pixel through an unsafe pointer, and dividing by the pixel count. Any exception
 * yields a fixed gray instead of being thrown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
namespace CCWin
{
    /// <summary>
    /// 提供一系列静态方法来获取Bitmap的平均颜色值。
    /// </summary>
    public static class BitmapHelper
    {
        #region public static Color GetImageAverageColor(Bitmap bitmap)
        /// <summary>
        /// 返回指定的 Bitmap 的平均颜色值。
        /// </summary>
        /// <param name="bitmap">Bitmap</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public unsafe static Color GetImageAverageColor(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            int width = bitmap.Width;
            int height = bitmap.Height;

            Rectangle imageRectangle = new Rectangle(0, 0, width, height);
            try
            {
                // Requesting Format32bppArgb makes GDI+ return four bytes per pixel in blue,
                // green, red, alpha order, whatever the bitmap's own pixel format is.
                BitmapData bitData = bitmap.LockBits(imageRectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                int stride = bitData.Stride;

                byte* pointerPixel;
                int alpha = 0;
                long totalGreen = 0, totalRed = 0, totalBlue = 0;
                int totalPixels;

                pointerPixel = (byte*)(void*)bitData.Scan0;
                int widthOff = bitData.Width * 4;

                int x, y;
                // These are the padding bytes between the end of one row's pixels and the start of
                // the next row. With four-byte pixels the stride is width times four, so this is
                // zero.
                int offsetHeight = stride - widthOff;
                for (y = 0; y < height; y++)
                {
                    for (x = 0; x < width; x++)
                    {
                        totalBlue += *(pointerPixel++);
                        totalGreen += *(pointerPixel++);
                        totalRed += *(pointerPixel++);
                        alpha += *(pointerPixel++);
                    }
                    pointerPixel += offsetHeight;
                }

                bitmap.UnlockBits(bitData);
                // Integer division truncates. A 2x1 bitmap of pure red and pure blue sums to red
                // 255 and blue 255, so the result is (127, 0, 127).
                totalPixels = width * height;

                totalBlue /= totalPixels;
                totalGreen /= totalPixels;
                totalRed /= totalPixels;
                alpha /= totalPixels;

                return Color.FromArgb(255, (int)totalRed, (int)totalGreen, (int)totalBlue);
            }
            catch
            {
                // Reached on any exception, including division by zero when the bitmap has no
                // pixels. The result is opaque mid gray.
                return Color.FromArgb(127, 127, 127);
            }
        }
        #endregion
    }
}
