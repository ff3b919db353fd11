using System.ComponentModel;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 承载任意控件的下拉框
    /// </summary>
    [ToolboxItem(false)]
    public class SkinDropDown : ToolStripDropDown
    {
        private ToolStripControlHost host;

        /// <summary>
        /// 创建下拉框，大小与所承载的控件一致
        /// </summary>
        /// <param name="content">下拉显示的控件</param>
        public SkinDropDown(Control content)
        {
            // With AutoSize off and no margin or padding, the drop-down matches the content size
            // exactly.
            this.AutoSize = false;
            this.Margin = Padding.Empty;
            this.Padding = Padding.Empty;
            // The content becomes hosted by this drop-down, and the host is the only item.
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.Size = content.Size;
            this.Items.Add(host);
            this.Size = content.Size;
        }

        /// <summary>
        /// 打开后按所承载控件此时的大小（构造之后按字体缩放过）设置宿主和下拉框；
        /// 打开之前设置时，Mono 不重新摆放尚不可见的宿主中的控件
        /// </summary>
        protected override void OnOpened(System.EventArgs e)
        {
            host.Size = host.Control.Size;
            this.Size = host.Control.Size;
            base.OnOpened(e);
        }
    }
}
