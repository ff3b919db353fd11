namespace CCWin.SkinControl
{
    /// <summary>
    /// 无窗口按钮的状态
    /// </summary>
    public enum SkinButtonState
    {
        /// <summary>
        /// 常规
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 鼠标悬浮
        /// </summary>
        Hover = 1,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        Pressed = 2
    }
}
