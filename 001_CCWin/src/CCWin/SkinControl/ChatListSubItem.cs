using System.ComponentModel;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 聊天列表中的一个联系人项；属性表中可展开（ChatListSubItemConverter）。
    /// </summary>
    [TypeConverter(typeof(ChatListSubItemConverter))]
    public class ChatListSubItem
    {
    }
}
