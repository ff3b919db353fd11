using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 艺术字样式
    /// </summary>
    public enum ArtTextStyle
    {
        /// <summary>
        /// 普通文字
        /// </summary>
        None = 0
    }

    /// <summary>
    /// 透明背景的标签
    /// </summary>
    [ToolboxBitmap(typeof(Label))]
    public class SkinLabel : Label
    {
        public SkinLabel()
        {
            // The transparent back color lets the parent's background show through behind the
            // text.
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// 艺术字样式
        /// </summary>
        [Category("Skin")]
        [Description("艺术字样式")]
        [DefaultValue(typeof(ArtTextStyle), "0")]
        public ArtTextStyle ArtTextStyle { get; set; }
    }
}
