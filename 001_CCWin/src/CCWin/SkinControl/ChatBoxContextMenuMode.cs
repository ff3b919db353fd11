namespace CCWin.SkinControl
{
    /// <summary>
    /// 聊天框右键菜单的模式
    /// </summary>
    public enum ChatBoxContextMenuMode
    {
        /// <summary>
        /// 没有右键菜单
        /// </summary>
        None,
        /// <summary>
        /// 输入框：复制、粘贴、插入图片
        /// </summary>
        ForInput,
        /// <summary>
        /// 消息显示框：复制、另存为、单张播放、清屏
        /// </summary>
        ForOutput
    }
}
