namespace CCWin.SkinControl
{
    /// <summary>
    /// 背景图片的绘制方式
    /// </summary>
    public enum BackStyle
    {
        /// <summary>
        /// 平铺
        /// </summary>
        Tile = 0,
        /// <summary>
        /// 拉伸
        /// </summary>
        Stretch = 1
    }
}
