/*
 * Serves named bitmaps to the skin forms and controls. Every getter calls Blank, so each access
 * builds a new, fully transparent 32-bit ARGB bitmap of the listed size instead of returning a
 * cached image. Callers therefore get a separate object each time and must dispose it, and two
 * reads of the same property never return the same reference.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin.Properties
{
    /// <summary>
    /// 皮肤库的图片资源。原图不在源码中，每一项都是同尺寸的空白（全透明）占位图。
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A new Format32bppArgb bitmap starts with every pixel zero, which is transparent black.
        /// Width and height must be positive, or the Bitmap constructor throws.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }

        // FrmPrintscreen: 最大化时的关闭按钮 按下/经过/正常，关闭按钮 按下/经过/正常，边框
        internal static Bitmap nav42e2VNZ { get { return Blank(45, 20); } }
        /// <summary>
        /// The six button images in this group share the 45x20 size, so swapping one for another
        /// leaves the layout unchanged.
        /// </summary>
        internal static Bitmap G5J4RfGusI { get { return Blank(45, 20); } }
        internal static Bitmap tno4wQjb5t { get { return Blank(45, 20); } }
        internal static Bitmap GJi4CqZc3t { get { return Blank(45, 20); } }
        internal static Bitmap NPJ4xKBVoO { get { return Blank(45, 20); } }
        internal static Bitmap rGL4GgoEK6 { get { return Blank(45, 20); } }
        /// <summary>
        /// The border image is square at 30x30, unlike the button images before it.
        /// </summary>
        internal static Bitmap xHM5H85LHh { get { return Blank(30, 30); } }

        // Skin_DevExpress: 关闭、最大化、最小化、还原按钮 按下/经过/正常
        internal static Bitmap PyM5MBapeo { get { return Blank(45, 20); } }
        /// <summary>
        /// The first three images are 45x20 and the following nine are 25x20, the same
        /// close-versus-other widths the VS group uses below.
        /// </summary>
        internal static Bitmap kBB5kLGCnj { get { return Blank(45, 20); } }
        internal static Bitmap HA350Za2Li { get { return Blank(45, 20); } }
        internal static Bitmap ytBgMTbZIJ { get { return Blank(25, 20); } }
        internal static Bitmap Sakgk37QQk { get { return Blank(25, 20); } }
        internal static Bitmap cbDg0Oc5Qw { get { return Blank(25, 20); } }
        internal static Bitmap utBgvlYqvL { get { return Blank(25, 20); } }
        internal static Bitmap h9UgiggIkM { get { return Blank(25, 20); } }
        internal static Bitmap p0tgnlVGA4 { get { return Blank(25, 20); } }
        internal static Bitmap zOd1Bif7Lp { get { return Blank(25, 20); } }
        internal static Bitmap Rbl1vyEliw { get { return Blank(25, 20); } }
        internal static Bitmap gcI1iR1ZLU { get { return Blank(25, 20); } }

        // Skin_VS: 关闭、最大化、最小化、还原按钮
        internal static Bitmap VsCloseNormal { get { return Blank(45, 20); } }
        /// <summary>
        /// The close images are 45x20 and the maximize, minimize and restore images are 25x20, so a
        /// row of one close button and three other buttons spans 45 + 3 × 25 = 120 pixels.
        /// </summary>
        internal static Bitmap VsCloseDown { get { return Blank(45, 20); } }
        internal static Bitmap VsCloseMouse { get { return Blank(45, 20); } }
        internal static Bitmap VsMaxNormal { get { return Blank(25, 20); } }
        internal static Bitmap VsMaxDown { get { return Blank(25, 20); } }
        internal static Bitmap VsMaxMouse { get { return Blank(25, 20); } }
        internal static Bitmap VsMiniNormal { get { return Blank(25, 20); } }
        internal static Bitmap VsMiniDown { get { return Blank(25, 20); } }
        internal static Bitmap VsMiniMouse { get { return Blank(25, 20); } }
        internal static Bitmap VsRestoreNormal { get { return Blank(25, 20); } }
        internal static Bitmap VsRestoreDown { get { return Blank(25, 20); } }
        internal static Bitmap VsRestoreMouse { get { return Blank(25, 20); } }

        // SkinMonthCalendar: 背景、关闭、翻年翻月
        internal static Bitmap DateBack { get { return Blank(230, 200); } }
        /// <summary>
        /// The calendar background is 230x200, and each navigation icon is 16x16.
        /// </summary>
        internal static Bitmap DateClose { get { return Blank(16, 16); } }
        internal static Bitmap DateLastYear { get { return Blank(16, 16); } }
        internal static Bitmap DateLastMonth { get { return Blank(16, 16); } }
        internal static Bitmap DateNextMonth { get { return Blank(16, 16); } }
        internal static Bitmap DateNextYear { get { return Blank(16, 16); } }

        // SkinDateTimePicker: 三帧横排（正常/经过/按下）
        internal static Bitmap AlDateTimePicker { get { return Blank(150, 24); } }

        // SkinChatRichTextBox: 滚动条
        internal static Bitmap scroll_thumb_horiz { get { return Blank(16, 16); } }
        /// <summary>
        /// Every scroll bar thumb and arrow image is 16x16.
        /// </summary>
        internal static Bitmap scroll_thumb_top { get { return Blank(16, 16); } }
        internal static Bitmap scroll_thumb_middle { get { return Blank(16, 16); } }
        internal static Bitmap scroll_thumb_bottom { get { return Blank(16, 16); } }
        internal static Bitmap scroll_arrow_up { get { return Blank(16, 16); } }
        internal static Bitmap scroll_arrow_left { get { return Blank(16, 16); } }
        internal static Bitmap scroll_arrow_right { get { return Blank(16, 16); } }
        internal static Bitmap scroll_arrow_down { get { return Blank(16, 16); } }

        // FrmCapture: 工具栏分隔线（1x17）与 13 个工具图标
        internal static Bitmap cMDMj2IG2P { get { return Blank(1, 17); } }
        /// <summary>
        /// The separator is a 1x17 strip, and each of the thirteen tool icons is 16x16.
        /// </summary>
        internal static Bitmap IHVMArjkaV { get { return Blank(16, 16); } }
        internal static Bitmap ynwgH59HW8 { get { return Blank(16, 16); } }
        internal static Bitmap g30gBUxXCq { get { return Blank(16, 16); } }
        internal static Bitmap piTY7g2YlA { get { return Blank(16, 16); } }
        internal static Bitmap A4C1u9etZX { get { return Blank(16, 16); } }
        internal static Bitmap eWd56QjCl3 { get { return Blank(16, 16); } }
        internal static Bitmap OOK1nCH25C { get { return Blank(16, 16); } }
        internal static Bitmap XgI5lxIJvI { get { return Blank(16, 16); } }
        internal static Bitmap qHvMByep87 { get { return Blank(16, 16); } }
        internal static Bitmap Kd95KawEU1 { get { return Blank(16, 16); } }
        internal static Bitmap jR05uYwmeN { get { return Blank(16, 16); } }
        internal static Bitmap IlI4WWH8rJ { get { return Blank(16, 16); } }
        internal static Bitmap zLA1MtnZFK { get { return Blank(16, 16); } }
    }
}
