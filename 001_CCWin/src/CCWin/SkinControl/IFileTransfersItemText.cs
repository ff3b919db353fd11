namespace CCWin.SkinControl
{
    /// <summary>
    /// 文件传输项的界面文本
    /// </summary>
    public interface IFileTransfersItemText
    {
        /// <summary>
        /// 保存
        /// </summary>
        string Save { get; }

        /// <summary>
        /// 另存为
        /// </summary>
        string SaveTo { get; }

        /// <summary>
        /// 拒绝接收
        /// </summary>
        string RefuseReceive { get; }

        /// <summary>
        /// 取消传送
        /// </summary>
        string CancelTransfers { get; }
    }
}
