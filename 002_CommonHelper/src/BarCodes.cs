using System.Collections.Generic;
using System.Drawing;

namespace CommonHelper
{
    /// <summary>
    /// 打印机的二维码、一维码字节：与 PublicHelper.qrcode2 一样，用方块字符 219/223/220/32
    /// 每行画两行模块，行尾 13, 10
    /// </summary>
    public static class BarCodes
    {
        /// <summary>
        /// 二维码字节，每行先空 left 格
        /// </summary>
        public static byte[] GetQrCode(string text, int left)
        {
            return PublicHelper.qrcode2(text, left);
        }

        /// <summary>
        /// CODE_128 一维码字节：PublicHelper.CreateBarCode(width, height) 的图，一个象素一个字符，
        /// 宽度不够时按码的最小宽度
        /// </summary>
        public static byte[] GetBarCode(string text, int width, int height)
        {
            var list = new List<byte>();
            using (var bitmap = PublicHelper.CreateBarCode(width, height, text))
            {
                for (var y = 0; y < bitmap.Height; y += 2)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var upper = IsDark(bitmap, x, y);
                        var lower = y + 1 < bitmap.Height && IsDark(bitmap, x, y + 1);
                        list.Add(upper && lower ? (byte)219 : upper ? (byte)223 : lower ? (byte)220 : (byte)32);
                    }
                    list.Add(13);
                    list.Add(10);
                }
            }
            return list.ToArray();
        }

        private static bool IsDark(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
        }
    }
}
