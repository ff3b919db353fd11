namespace CCWin.SkinControl
{
    /// <summary>
    /// 文件传输项的样式
    /// </summary>
    public enum FileTransfersItemStyle
    {
        /// <summary>
        /// 发送（显示取消按钮）
        /// </summary>
        Send = 0,
        /// <summary>
        /// 接收（显示取消按钮）
        /// </summary>
        Receive = 1,
        /// <summary>
        /// 准备接收（显示保存、另存为、拒绝按钮）
        /// </summary>
        ReadyReceive = 2
    }
}
