using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 列表滚动条（cTreeView）的图片。原图不在源码中，都是空白（全透明）占位图；
    /// 箭头图两帧横排（起端、末端）。
    /// </summary>
    public static class ScrollBarDrawImage
    {
        /// <summary>
        /// Each read creates a new Bitmap that the caller owns and must dispose. Two reads never
        /// return the same instance.
        /// </summary>
        public static Bitmap ScrollHorzShaft { get { return Blank(16, 16); } }
        /// <summary>
        /// The image is 32 pixels wide: two 16-pixel arrow frames. Frame(image, 1, 2) yields the
        /// end arrow.
        /// </summary>
        public static Bitmap ScrollHorzArrow { get { return Blank(32, 16); } }
        public static Bitmap ScrollHorzThumb { get { return Blank(16, 16); } }
        public static Bitmap ScrollVertShaft { get { return Blank(16, 16); } }
        public static Bitmap ScrollVertArrow { get { return Blank(32, 16); } }
        public static Bitmap ScrollVertThumb { get { return Blank(16, 16); } }
        public static Bitmap Fader { get { return Blank(16, 16); } }

        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }
    }
}
