/*
 * Checks whether an image was decoded from GIF data by comparing format GUIDs, and saves an image
 * to a path. Any failure from Image.Save propagates unchanged.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 图片的格式判断与保存
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 图片的原始格式是否为 GIF
        /// </summary>
        public static bool IsGif(Image image)
        {
            return image.RawFormat.Guid == ImageFormat.Gif.Guid;
        }

        /// <summary>
        /// 以指定格式保存图片
        /// </summary>
        public static void Save(Image image, string path, ImageFormat format)
        {
            image.Save(path, format);
        }
    }
}
