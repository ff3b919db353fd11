namespace CCWin
{
    /// <summary>
    /// 标题的绘制效果
    /// </summary>
    public enum TitleType
    {
        /// <summary>不绘制标题</summary>
        None = 0,
        /// <summary>绘制标题文字</summary>
        Title = 1
    }
}
