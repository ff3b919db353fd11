using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 可嵌入 SkinChatRichTextBox 的控件的基类。嵌入（OLE）的控件收不到鼠标消息，
    /// 由聊天框把鼠标按下和拖动转交过来，坐标已换算到控件左上角。
    /// </summary>
    public class RichTxtControl : Control
    {
        /// <summary>
        /// 聊天框里在本控件上按下鼠标；默认引发本控件的 MouseDown。
        /// </summary>
        public virtual void CtrlMouseDown(SkinChatRichTextBox owner, Point location, MouseEventArgs e)
        {
            // Only the coordinates are replaced by location. Button, click count and wheel delta
            // come from the chat box event.
            this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta));
        }

        /// <summary>
        /// 聊天框里按住鼠标在本控件上移动；默认引发本控件的 MouseMove。
        /// </summary>
        public virtual void CtrlMouseMove(SkinChatRichTextBox owner, Point location, MouseEventArgs e)
        {
            this.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, location.X, location.Y, e.Delta));
        }
    }
}
