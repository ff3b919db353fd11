/*
 * A plain settable bag of message box settings. Nothing is validated, so unset reference
 * properties stay null and the enums default to their zero member.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    /// <summary>
    /// MessageBoxForm 显示的内容：标题、文本、图标、所有者与按钮
    /// </summary>
    public class MessageBoxArgs
    {
        public IWin32Window Owner { get; set; }
        public string Text { get; set; }
        public string Caption { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public Icon Icon { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
    }
}
